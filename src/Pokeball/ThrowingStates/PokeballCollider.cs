/*
 * Decides what a collision of the thrown ball means. A ground hit during a throw ends it through
 * the TouchHandler. A "Dummy" hit counts as a catch: it grades the throw from the shared ring,
 * adds one to the stored "Pokeballs" count and pauses until ResumeGame. validForCatch gates both
 * cases: a ground hit clears it, and it is set again by Valid on each release or when the pause
 * ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PokeballCollider : MonoBehaviour {

    [SerializeField]
    private Text pokeballsLeft;

    [SerializeField]
    private TouchHandler theTouchHandler;

    private bool validForCatch = true;

    /// <summary>
    /// Static and set in RingScaler.Start, so every instance reads the most recently started ring.
    /// </summary>
    private static RingScaler theActiveRing;
    private static bool curveball;

    [SerializeField]
    private Text feedbackText;

    [SerializeField]
    private Text curveballText;

    [SerializeField]
    private GameObject feedbackPanel;

    private bool incremented;

    private bool pressed = true;

    public static void SetActiveRing(RingScaler r) {
        theActiveRing = r;
    }
    public void Valid() {
        validForCatch = true;
    }

    // Use this for initialization
    void Start () {
        // Stores the counter as 0 on first run, so the read below and later increments start from
        // a known value.
        if (!PlayerPrefs.HasKey("Pokeballs")) {
            PlayerPrefs.SetInt("Pokeballs", 0);
        }
        pokeballsLeft.text = PlayerPrefs.GetInt("Pokeballs").ToString();

    }

    void OnCollisionEnter(Collision col) {
        incremented = false;
        pressed = false;
        if (col.gameObject.tag == "Ground" && validForCatch && theTouchHandler.IsReleased()) {
            Debug.Log("Hit");
            validForCatch = false;
            theTouchHandler.ResetPokeball();
        }
        else if (validForCatch && col.gameObject.tag == "Dummy") {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // The ring timer is still frozen here, since TouchHandler calls Threw on release and
            // Resume only on reset, so it reflects the ring size at release.
            SetFeedbackText(theActiveRing.GetTime());
            SetCurveballText(theTouchHandler.IsCurveball());
            feedbackPanel.SetActive(true);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            if (!incremented) {
                incremented = true;
                PlayerPrefs.SetInt("Pokeballs", PlayerPrefs.GetInt("Pokeballs") + 1);
                pokeballsLeft.text = PlayerPrefs.GetInt("Pokeballs").ToString();
            }
            StartCoroutine("Caught");
            
            
        }
    }

    public void ResumeGame() {
        pressed = true;
    }

    private void SetCurveballText(bool curve) {
        if (curve) {
            curveballText.text = "Curveball";
        }
        else {
            curveballText.text = string.Empty;
        }
    }

    private void SetFeedbackText(float timeCaptured) {
        // The ring check comes before timing, and a larger timer means a smaller ring: 0.8 inside
        // the ring gives "Excellent throw!", 0.3 gives "Nice throw!", and any hit outside the ring
        // gives "Caught!".
        if (theActiveRing.IsCollided(transform.position)) {
            if (timeCaptured > 0.75f) {
                feedbackText.text = "Excellent throw!";
            }
            else if (timeCaptured > 0.5f) {
                feedbackText.text = "Great throw!";
            }
            else if (timeCaptured > 0.25f) {
                feedbackText.text = "Nice throw!";
            }
            else {
                feedbackText.text = "Caught!";
            }
        }else {
            feedbackText.text = "Caught!";
        }
    }

    IEnumerator Caught() {
        // Freezes scaled time and physics, then yields once a frame until ResumeGame sets pressed;
        // afterwards it restores time and readies the ball for the next throw.
        Time.timeScale = 0f;
        while (!pressed) {
            yield return 0;
        }
        Time.timeScale = 1;

        theTouchHandler.ResetPokeball();
        validForCatch = true;
        feedbackPanel.SetActive(false);
     
    }

}
