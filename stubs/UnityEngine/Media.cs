// Stand-in for the Unity engine: animator, particles, renderer, material and the phone's camera texture.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Component {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public string state { get; private set; }

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value) {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value) {
            parameters[name] = value;
        }

        public int GetInteger(string name) => parameters.TryGetValue(name, out object value) ? (int)value : 0;

        public void Play(string stateName) {
            state = stateName;
        }

        internal override Component CopyTo(GameObject owner) {
            Animator copy = (Animator)base.CopyTo(owner);
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public int particleCount { get; internal set; }

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }

        public void Clear() {
            particleCount = 0;
        }
    }

    public class Texture : Object {
    }

    public class Material : Object {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component {
        public Material material { get; set; } = new Material();
    }

    public struct WebCamDevice {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    public class WebCamTexture : Texture {
        /// <summary>
        /// Settable here so the host can list cameras; in Unity this list is read-only and comes
        /// from the device.
        /// </summary>
        public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];

        public string deviceName { get; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// The requested size and frame rate are ignored; in Unity they are requests the device
        /// tries to meet.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) {
            this.deviceName = deviceName;
        }

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }
    }
}
