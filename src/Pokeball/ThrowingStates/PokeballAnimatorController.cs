/*
 * Keeps a copy of the Animator's "idle_variation" integer, read once in Start, and lets callers
 * overwrite it with a random value.
 */
using UnityEngine;

public class PokeballAnimatorController : MonoBehaviour {

    private Animator theAnimator;

    [SerializeField]
    private int idle_variation;

    // Use this for initialization
    void Start() {
        theAnimator = GetComponent<Animator>();
        this.idle_variation = theAnimator.GetInteger("idle_variation");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RandomiseVariation() {
        // Integer Random.Range excludes its upper bound, so this gives 0 or 1.
        this.idle_variation =  Random.Range(0, 2);
        theAnimator.SetInteger("idle_variation", idle_variation);
    }
}
