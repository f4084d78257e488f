// The host's part: builds the throwing scene in code as the Unity scene holds it, runs its frames,
// and takes typed touches and button clicks on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene {
    public GameObject model;
    public Transform colouredRing;
    public Text pokeballsLeft;
    public ParticleSystem sparkles;
    public TouchHandler touchHandler;
    public RingScaler ringScaler;
    private GameObject feedbackPanel, cameraQuad, background;
    private Text feedbackText, curveballText, spawnButton;
    private ParticleSystem leaves;
    private EventSystem eventSystem;
    private Dictionary<string, Action> buttons;

    public Scene() {
        // GameObject's constructor adds each object to PlayerLoop's static scene list, so clearing
        // it first keeps objects from an earlier Scene, such as the previous test's, out of this
        // one's frames, and timeScale goes back to 1.
        PlayerLoop.Clear();
        // Portrait 1080 by 1920: the stub camera's aspect is 0.5625 and screen x 540 is the centre
        // line.
        Screen.width = 1080;
        Screen.height = 1920;
        // The camera test expects the second entry, Back Camera, to end up playing.
        WebCamTexture.devices = new[] { new WebCamDevice { name = "Front Camera", isFrontFacing = true }, new WebCamDevice { name = "Back Camera" } };
        // Kept so Frame can set, per frame, whether the pointer is over the UI.
        eventSystem = EventSystem.current = Make("EventSystem").AddComponent<EventSystem>();
        // The MainCamera tag is what Camera.main looks up.
        Make("Main Camera", null, default, "MainCamera").AddComponent<Camera>();

        GameObject canvas = Make("Canvas");
        pokeballsLeft = Make("Pokeballs", canvas).AddComponent<Text>();
        spawnButton = Make("Spawn Button", canvas).AddComponent<Text>();
        feedbackPanel = Make("Feedback Panel", canvas);
        feedbackPanel.SetActive(false);
        feedbackText = Make("Feedback", feedbackPanel).AddComponent<Text>();
        curveballText = Make("Curveball", feedbackPanel).AddComponent<Text>();

        GameObject ring = Make("Ring", null, new Vector3(0f, 0f, 20f));
        colouredRing = Make("Coloured Ring", ring).transform;
        colouredRing.gameObject.AddComponent<CircleCollider2D>();
        ringScaler = colouredRing.gameObject.AddComponent<RingScaler>();
        Make("White Ring", ring).transform.localScale = new Vector3(4f, 4f, 1f);

        GameObject[] dummies = { Dummy("Dummy 1"), Dummy("Dummy 2") };
        SpawnHandler spawnHandler = Make("Spawner").AddComponent<SpawnHandler>();
        spawnHandler.PossibleSpawns = dummies;
        Serialize(spawnHandler, "button", spawnButton);
        // Centred at y −4 and 2 high, the box spans y −5 to −3, below the ball's resting y of −2,
        // and z −10 to 50; a body counts as inside only while its centre is.
        Make("Ground", null, new Vector3(0f, -4f, 20f), "Ground").AddComponent<BoxCollider>().size = new Vector3(40f, 2f, 60f);

        background = Make("Background");
        background.AddComponent<Resize>();
        leaves = Make("Leaves").AddComponent<ParticleSystem>();
        leaves.Play();
        cameraQuad = Make("Camera Quad");
        cameraQuad.AddComponent<Renderer>();
        cameraQuad.SetActive(false);
        BackgroundHandler backgroundHandler = Serialize(Make("Background Handler").AddComponent<BackgroundHandler>(),
            "groundMat", new Material(), "leaveParticle", leaves, "cameraARGO", cameraQuad);

        Transform pokeball = Make("Pokeball", null, new Vector3(0f, -2f, 5f)).transform;
        model = Make("Model", pokeball.gameObject);
        PokeballCollider pokeballCollider = model.AddComponent<PokeballCollider>();
        Rigidbody body = model.AddComponent<Rigidbody>();
        // Off at first, so Move adds no fall while the ball has no velocity; the swipe test sees
        // velocity y fall once thrown.
        body.useGravity = false;
        sparkles = Make("Sparkles").AddComponent<ParticleSystem>();
        // Ball position plus (0, 0.2, −0.3) is where SparklesFollowBall expects the sparkles.
        Serialize(sparkles.gameObject.AddComponent<FollowObject>(), "ObjectToFollow", model.transform, "OffsetFromFront", -0.3f, "OffsetFromTop", 0.2f);
        touchHandler = Serialize(pokeball.gameObject.AddComponent<TouchHandler>(), "MainTransform", pokeball, "ModelRigidbody", body,
            "ModelTransform", model.transform, "PokeballTransform", model.transform, "PokeballAnimator", model.AddComponent<Animator>(),
            "WarpAnimator", Make("Warp", pokeball.gameObject).AddComponent<Animator>(), "sparkleParticles", sparkles,
            "pokeCollider", pokeballCollider, "touchZ", 5f);
        Serialize(pokeballCollider, "pokeballsLeft", pokeballsLeft, "theTouchHandler", touchHandler, "feedbackText", feedbackText,
            "curveballText", curveballText, "feedbackPanel", feedbackPanel);
        buttons = new Dictionary<string, Action> {
            ["spawn"] = spawnHandler.ChangeDummy, ["camera"] = backgroundHandler.SwitchCamera, ["resume"] = pokeballCollider.ResumeGame
        };
        // One idle frame so every behaviour's Start has run before the first command.
        Frame(false, false, false, false);
    }

    /// <summary>
    /// First Dummy-tagged object, in creation order, that is active in the hierarchy; the inactive
    /// templates never match, and null means none stands.
    /// </summary>
    private static GameObject StandingDummy => GameObject.FindWithTag("Dummy");

    public string Run(string line) {
        // A blank line has no words, so FirstOrDefault gives null and the reply is empty.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (words.FirstOrDefault()) {
                case null:
                    return "";
                case "wait":
                    // A missing count throws IndexOutOfRangeException and a non-number
                    // FormatException; both end as unknown command.
                    for (int i = int.Parse(words[1]); i > 0; i--) {
                        Frame(false, false, false, false);
                    }
                    return "";
                case "down":
                case "move":
                case "up":
                    Frame(words[0] == "down", words[0] != "up", words[0] == "up", false, new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f));
                    return "";
                // An unknown button name matches no case and falls to unknown command; a missing
                // name throws in the guard and is caught below.
                case "click" when buttons.ContainsKey(words[1]):
                    // Press and release get a frame each with the pointer over the UI, around the
                    // handler, at the last touch position.
                    Frame(true, true, false, true);
                    buttons[words[1]]();
                    Frame(false, false, true, true);
                    return "";
                case "variation":
                    StandingDummy?.GetComponent<PokeballAnimatorController>().RandomiseVariation();
                    return "";
                case "show":
                    return Show();
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
        }
        return "unknown command: " + line + "\n";
    }

    private string Show() {
        // Null unless the quad's material holds a webcam texture; then the device name and playing
        // state print blank.
        WebCamTexture webCam = cameraQuad.GetComponent<Renderer>().material.mainTexture as WebCamTexture;
        GameObject dummy = StandingDummy;
        return $"ball {model.transform.position} released {touchHandler.IsReleased()}\n"
            + $"ring scale {colouredRing.localScale} time {ringScaler.GetTime():F3}\n"
            + $"panel {(feedbackPanel.activeSelf ? "shown" : "hidden")}: {feedbackText.text} | {curveballText.text}\n"
            + $"pokeballs {pokeballsLeft.text}\n"
            + $"spawn button {spawnButton.text}, dummy {dummy?.name ?? "none"}, idle_variation {dummy?.GetComponent<Animator>().GetInteger("idle_variation")}\n"
            + $"camera quad {(cameraQuad.activeSelf ? "shown" : "hidden")}, {webCam?.deviceName} playing {webCam?.isPlaying}, leaves playing {leaves.isPlaying} with {leaves.particleCount} particles\n"
            + $"sparkles playing {sparkles.isPlaying} at {sparkles.transform.position}\n"
            + $"background {background.transform.position} scale {background.transform.localScale}\n";
    }

    /// <summary>
    /// Input and the pointer flag stay as set until the next call; a null position keeps the last
    /// one, which click relies on.
    /// </summary>
    private void Frame(bool down, bool held, bool up, bool overUI, Vector3? position = null) {
        Input.buttonDown = down;
        Input.button = held;
        Input.buttonUp = up;
        Input.mousePosition = position ?? Input.mousePosition;
        eventSystem.pointerOverUI = overUI;
        PlayerLoop.RunFrame();
    }

    private static GameObject Dummy(string name) {
        // Default box size 1 scaled by (3, 6, 3) gives bounds 3 by 6 by 3 around (0, 0, 20).
        GameObject dummy = Make(name, null, new Vector3(0f, 0f, 20f), "Dummy");
        dummy.transform.localScale = new Vector3(3f, 6f, 3f);
        dummy.AddComponent<BoxCollider>();
        dummy.AddComponent<Animator>().SetInteger("idle_variation", 0);
        dummy.AddComponent<PokeballAnimatorController>();
        // Inactive, so PlayerLoop runs none of its behaviours and FindWithTag skips it.
        dummy.SetActive(false);
        return dummy;
    }

    private static GameObject Make(string name, GameObject parent = null, Vector3 position = default, string tag = "Untagged") {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = position;
        return made;
    }

    /// <summary>
    /// fields alternates field name and value; names are looked up among non-public instance fields
    /// of the static type T, and one not found makes SetValue throw.
    /// </summary>
    private static T Serialize<T>(T target, params object[] fields) {
        for (int i = 0; i < fields.Length; i += 2) {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
        return target;
    }

    public static void Main() {
        Scene scene = new Scene();
        // Runs until end of input; each reply already ends in a newline.
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) {
            Console.Write(scene.Run(line));
        }
    }
}
