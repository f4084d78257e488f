/*
 * Turns mouse or touch input into a pokeball throw. While the pointer is held, the ball follows it
 * and circular motion spins it up. On release, a long enough swipe launches the rigidbody with
 * extra gravity and an optional sideways curve; otherwise the ball resets. A throw ends in
 * ResetPokeball, called here on timeout, on leaving bounds or on a UI press, and by
 * PokeballCollider. Each mouse release freezes the shared ring and re-arms pokeCollider with
 * Valid.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class TouchHandler : MonoBehaviour
{
    [SerializeField]
    private Transform MainTransform;
    [SerializeField]
    private Rigidbody ModelRigidbody;
    [SerializeField]
    private Transform ModelTransform;

    [SerializeField]
    private Transform PokeballTransform;

    [SerializeField]
    private Animator PokeballAnimator;

    private float POWER = 30.0f;
    private float SWIPEPOWER = 90.0f;
    private float INITIALGRAVITY = 10.0f;
    private float CURVEOFFSET = 8.0f;
    private float CURVEBALLMULTIPLIER = 1.0f;
    private float RELEASEVELOCITYX = 0.1f;
    private float RELEASEVELOCITYZ = 3.0f;

    [SerializeField]
    private float touchZ;

    private Vector3 DIRECTIONAL;

    /// <summary>
    /// Extra downward acceleration added by hand each frame during a flight, on top of the Unity
    /// gravity switched on at launch.
    /// </summary>
    private float GRAVITY = 30.0f;

    /// <summary>
    /// The last three pointer positions, oldest first; index 0 gives the swipe delta on release,
    /// and all three give the spin direction while the pointer is held.
    /// </summary>
    private int SAMPLES = 3;
    private List<Vector3> mouseLastFrame = new List<Vector3>();

    private bool released = false;

    [SerializeField]
    private Animator WarpAnimator;

    [SerializeField]
    private ParticleSystem sparkleParticles;

    private static RingScaler theActiveRing;

    public static void SetActiveRing(RingScaler r) {
        theActiveRing = r;
    }

    [SerializeField]
    private PokeballCollider pokeCollider;

    private bool curveball;
    private float curveStrength;

    [SerializeField]
    private float lifeTime = 5.0f;

    private Vector3 initialMainPosition;

    /// <summary>
    /// World point the swipe distance is measured from; it moves whenever the pointer nearly stops,
    /// so only the final stroke counts.
    /// </summary>
    private Vector3 startSwipePoint;

    // Use this for initialization
    void Start()
    {
        initialMainPosition = MainTransform.position;

        ModelRigidbody.maxAngularVelocity = 50f;
    }

    // Update is called once per frame
    void Update()
    {
        if (released) {
            lifeTime -= Time.deltaTime;
            // Ends a flight after the lifetime runs out, or once the model drops below local y -15
            // or passes local z 37.5.
            if (lifeTime < 0f || ModelTransform.localPosition.y < -15f || ModelTransform.localPosition.z > 37.5f) {
                ResetPokeball();
            }

        }
        if (released)
        {
            Vector3 velocity = ModelRigidbody.velocity;

            velocity.y -= (GRAVITY * Time.deltaTime);

            if (curveball)
            {
                // Sideways drift grows with the spin stored at launch, and the sign of
                // curveStrength sets its direction.
                velocity.x -= (curveStrength * Time.deltaTime * CURVEBALLMULTIPLIER);
            }
            ModelRigidbody.velocity = velocity;
        }


        // Presses over UI elements or during a flight are ignored; the model is zeroed under
        // MainTransform and its motion cleared, so it hangs in place.
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && !released)
        {
            if (PokeballAnimator != null) {
                PokeballAnimator.SetBool("held", true);
            }
            released = false;
            MainTransform.position = initialMainPosition;
            startSwipePoint = getMousePosition();

            ModelRigidbody.useGravity = false;
            ModelRigidbody.velocity = Vector3.zero;
            ModelRigidbody.angularVelocity = Vector3.zero;
            ModelTransform.localPosition = Vector3.zero;
            ModelTransform.localEulerAngles = Vector3.zero;

            ModelRigidbody.angularDrag = 1.5f;
        }
        if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject() && !released)
        {
            lifeTime = 5.0f;
            
            if (WarpAnimator != null) {
                WarpAnimator.Play("Idle");
                WarpAnimator.SetFloat("AngularVelocity", 0.0f);
            }
            if (PokeballAnimator != null) {
                PokeballAnimator.SetBool("held", false);
                PokeballAnimator.SetBool("released", false);
            }

            sparkleParticles.Stop();
            pokeCollider.Valid();

            // Freezes the ring so PokeballCollider can grade the throw by the ring size at
            // release; ResetPokeball resumes it.
            theActiveRing.Threw();
            if (mouseLastFrame.Count > 0)
            {
                
                Vector3 mousePosition = getMousePosition();
                float yMovement = mousePosition.y - mouseLastFrame[0].y;

                Debug.Log("Released position: " + Vector3.Distance(mousePosition, startSwipePoint));
                // Swipes shorter than 0.05 world units count as a tap and fall through to the
                // reset below.
                if (Vector3.Distance(mousePosition, startSwipePoint) > 0.05f) {
                    if (PokeballAnimator != null) {
                        PokeballAnimator.SetBool("released", true);
                    }
                    curveball = false;
                    if (PokeballAnimator != null) {
                        PokeballAnimator.speed = 0f;
                    }
                    ModelRigidbody.useGravity = true;


                    float xMovement = mousePosition.x - mouseLastFrame[0].x;

                    if (Mathf.Abs(ModelRigidbody.angularVelocity.z) > 20f) {
                        curveball = true;

                    }

                    // Horizontal speed mixes the sideways drag with spin, then its sign is forced
                    // to match the drag direction, so spin only changes its size.
                    float xRelease = (xMovement * CURVEOFFSET) + (ModelRigidbody.angularVelocity.z * RELEASEVELOCITYX);

                    if (((xMovement < 0f) && (xRelease > 0f)) || ((xMovement > 0f) && (xRelease < 0f))) {
                        xRelease = xRelease * -1f;
                    }

                    Debug.Log("Release power: " + yMovement * SWIPEPOWER + ", X: " + xRelease + ", Diff = " + xMovement + ", from (xdiff)" + xMovement * CURVEOFFSET + " & (curve)" + ModelRigidbody.angularVelocity.z * RELEASEVELOCITYX);
                    
                    // With no spin, yMovement 0.5 and xMovement 0.1 give velocity (0.8, 5, 45);
                    // upward speed is capped at 60, and spin adds three times its z value to
                    // forward speed.
                    ModelRigidbody.velocity = new Vector3(xRelease, Mathf.Min(60f, Mathf.Abs(yMovement * INITIALGRAVITY)), (yMovement * SWIPEPOWER) + (ModelRigidbody.angularVelocity.z * RELEASEVELOCITYZ));

                    curveStrength = ModelRigidbody.angularVelocity.z;

                    ModelRigidbody.angularVelocity.Normalize();

                    released = true;
                }
                
                
            }

            if (!released) {
                ResetPokeball();
            }

            if (mouseLastFrame.Count > 0)
            {
                // Keeps only the newest sample.
                mouseLastFrame.RemoveRange(0, mouseLastFrame.Count - 1);
            }
        }

        if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject() && !released)
        {
            if (PokeballAnimator != null) {
                PokeballAnimator.Play("Still");
            }
            Vector3 mousePosition = getMousePosition();

            if (mouseLastFrame.Count > 0 && Vector3.Distance(mousePosition, mouseLastFrame[mouseLastFrame.Count - 1]) < 0.04f) {
                startSwipePoint = mousePosition;
            }

            // Moves halfway toward the pointer each frame, at the holder's current depth, which
            // smooths the drag.
            MainTransform.position = Vector3.Lerp(MainTransform.position, new Vector3(mousePosition.x, mousePosition.y, MainTransform.position.z), 0.5f);
            ModelTransform.localPosition = Vector3.zero;

            if (mouseLastFrame.Count == SAMPLES)
            {
                // The cross product of two successive pointer steps points along z, with a sign
                // set by the turning direction, so drawing circles builds spin one way or the
                // other; POWER scales what each frame adds.
                DIRECTIONAL = Vector3.Cross((mouseLastFrame[1] - mouseLastFrame[0]), (mouseLastFrame[2] - mouseLastFrame[1]));
                ModelRigidbody.angularVelocity += DIRECTIONAL * POWER;

                // The same 20 threshold marks a curveball on release, so the sparkles show that
                // the throw will curve.
                if (Mathf.Abs(ModelRigidbody.angularVelocity.z) > 20f)
                {
                    if (sparkleParticles.isStopped) {
                        sparkleParticles.Play();
                    }
                }else if (sparkleParticles.isPlaying) {
                    sparkleParticles.Stop();
                }

                WarpAnimator.SetFloat("AngularVelocity", ModelRigidbody.angularVelocity.z);
            }

            AddToList(mousePosition);

        }else if (!released) {
            // With no hold, the ball glides back toward its start at up to 0.8 units per frame.
            MainTransform.position = Vector3.MoveTowards(MainTransform.position, initialMainPosition, 0.8f);
        }

        // Holding over a UI element cancels any hold or flight in progress.
        if (Input.GetMouseButton(0) && EventSystem.current.IsPointerOverGameObject()) {
            ResetPokeball();
        }
    }

    public bool IsCurveball()
    {
        return curveball;
    }

    /// <summary>
    /// Converts the pointer's screen position to world space at camera distance touchZ, so all
    /// samples lie in one plane.
    /// </summary>
    private Vector3 getMousePosition() {
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = touchZ;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        return mousePosition;
    }

    private void AddToList(Vector3 pos)
    {
        if (mouseLastFrame.Count == SAMPLES) {
            mouseLastFrame.RemoveAt(0);
        }
        mouseLastFrame.Add(pos);
    }

    public bool IsReleased()
    {
        return released;
    }

    /// <summary>
    /// Returns the ball to rest: it resumes the ring, zeroes motion and rotation, puts
    /// MainTransform back at its start, clears released so input is accepted again, resets both
    /// animators and stops the sparkles.
    /// </summary>
    public void ResetPokeball() {
        theActiveRing.Resume();
        

        ModelRigidbody.velocity = Vector3.zero;
        ModelRigidbody.angularVelocity = Vector3.zero;
        ModelTransform.localEulerAngles = Vector3.zero;

        MainTransform.position = initialMainPosition;

        ModelTransform.localPosition = Vector3.zero;

        ModelRigidbody.useGravity = false;

        ModelRigidbody.angularDrag = 1.5f;

        released = false;

        if (PokeballAnimator != null) {
            PokeballAnimator.speed = 1f;
            PokeballAnimator.Play("Still");
            PokeballAnimator.SetBool("held", false);
            PokeballAnimator.SetBool("released", false);
        }

        if (mouseLastFrame.Count > 0)
        {
            mouseLastFrame.RemoveRange(0, mouseLastFrame.Count - 1);
        }

        if (WarpAnimator != null) {
            WarpAnimator.SetFloat("AngularVelocity", 0.0f);
            WarpAnimator.Play("Idle");
        }

        sparkleParticles.Stop();

    }
}
