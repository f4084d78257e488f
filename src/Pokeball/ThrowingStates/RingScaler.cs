/*
 * Shrinks a ring over and over, from the size of its sibling white ring down to 0.2. Its timer is
 * read by PokeballCollider to grade throws. Start registers the ring with both PokeballCollider
 * and TouchHandler; TouchHandler freezes the timer with Threw on release and restarts it with
 * Resume on reset.
 */
using UnityEngine;

public class RingScaler : MonoBehaviour {

    private Transform WhiteRing;

    private Vector3 startScale;
    private Vector3 endScale;

    private float CurrentTime;

    private float TimeToFinish = 1.0f;

    private float speed = 0.4f;

    private bool change = true;

    public float GetTime() {
        return CurrentTime;
    }

    public void Threw() {
        change = false;
    }
    public void Resume() {
        change = true;
    }

	// Use this for initialization
	void Start () {
        PokeballCollider.SetActiveRing(this);
        TouchHandler.SetActiveRing(this);
        // The parent's second child is the white ring whose scale and position set the start
        // state.
        WhiteRing = transform.parent.GetChild(1);
        if (WhiteRing == null) {
            Application.Quit();
        }
        transform.localScale = WhiteRing.localScale;
        transform.position = WhiteRing.position;
        startScale = WhiteRing.localScale;
        startScale.z = 100.0f;
        endScale = new Vector3(0.2f, 0.2f, 100.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if (change) {
            transform.localScale = Vector3.Lerp(startScale, endScale, CurrentTime);
            // At speed 0.4 a full shrink from start to end scale takes 2.5 seconds, then wraps
            // back to 0.
            CurrentTime += (Time.deltaTime * speed);
            if (CurrentTime > TimeToFinish) {
                CurrentTime = 0.0f;
            }
        }
    }

    public bool IsCollided(Vector3 pos) {
       
        // Tests the ball's x and y at the ring's own depth against the collider's axis-aligned
        // bounds box.
        Debug.Log(this.GetComponent<CircleCollider2D>().bounds.Contains(new Vector3(pos.x, pos.y, transform.position.z)));

        return this.GetComponent<CircleCollider2D>().bounds.Contains(new Vector3(pos.x, pos.y, transform.position.z));
    }
}
