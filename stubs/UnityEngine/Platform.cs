// Stand-in for the Unity engine: camera, screen, touch input, time, saved settings, log and quit.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Camera : Component {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public float fieldOfView { get; set; } = 60f;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f) * position.z;
            float x = (position.x / Screen.width * 2f - 1f) * halfHeight * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * halfHeight;
            return transform.position + new Vector3(x, y, position.z);
        }
    }

    public static class Screen {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Input {
        public static bool buttonDown { get; set; }
        public static bool button { get; set; }
        public static bool buttonUp { get; set; }
        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// The button index is ignored, so every index reports the one simulated touch; Unity
        /// answers per button.
        /// </summary>
        public static bool GetMouseButtonDown(int index) => buttonDown;
        public static bool GetMouseButton(int index) => button;
        public static bool GetMouseButtonUp(int index) => buttonUp;
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Held in memory only, so values last until the process ends; Unity keeps them between
        /// runs.
        /// </summary>
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) {
            values[key] = value;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application {
        public static void Quit() {
            Environment.Exit(0);
        }
    }
}
