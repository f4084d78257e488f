/*
 * Cycles through PossibleSpawns, keeping one live instance and showing its name on a button label;
 * each ChangeDummy destroys the previous instance first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnHandler : MonoBehaviour {
    
    public GameObject[] PossibleSpawns;

    [SerializeField]
    private Text button;

    private GameObject tracker;

    private int count = 0;

	// Use this for initialization
	void Start () {
        this.ChangeDummy();
	}
    public void ChangeDummy() {

        if (tracker != null) {
            Destroy(tracker);
        }

        GameObject g = SpawnSomething(count++);

        if (g != null) {

            tracker = Instantiate(g);
            tracker.SetActive(true);

            button.text = g.name;
        }else {
            button.text = "empty";
        }

        // The cycle has one empty step: with two entries, calls spawn index 0, then 1, then
        // nothing ("empty"), as count reaches 3 and wraps to 0.
        if (count > PossibleSpawns.Length) {
            count = 0;
        }
    }

    private GameObject SpawnSomething(int i) {
        if (i == PossibleSpawns.Length) {
            return null;
        }

        return PossibleSpawns[i];
    }
}
