// Stand-in for the Unity engine: the frame loop that Unity runs on a loaded scene (Start, physics, collisions, Update, coroutines).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class PlayerLoop {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        // Empties the scene for a new one to be built, with time running again.
        public static void Clear() {
            scene.Clear();
            coroutines.Clear();
            started.Clear();
            Time.timeScale = 1f;
        }

        public static void RunFrame() {
            // A fixed sixtieth of a second times timeScale; Unity measures real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            List<MonoBehaviour> starting;
            while ((starting = Components<MonoBehaviour>(Active()).Where(started.Add).ToList()).Count > 0) {
                foreach (MonoBehaviour behaviour in starting) {
                    Call(behaviour, "Start");
                }
            }
            List<GameObject> active = Active();
            foreach (Rigidbody body in Components<Rigidbody>(active)) {
                Move(body, active);
            }
            foreach (ParticleSystem particles in Components<ParticleSystem>(active).Where(p => p.isPlaying)) {
                particles.particleCount++;
            }
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>(active)) {
                Call(behaviour, "Update");
            }
            // Any yielded value resumes next frame, so a WaitForSeconds lasts one frame here,
            // unlike Unity.
            foreach (IEnumerator routine in coroutines.ToList()) {
                if (!routine.MoveNext()) {
                    coroutines.Remove(routine);
                }
            }
        }

        private static List<GameObject> Active() => scene.Where(g => g.activeInHierarchy).ToList();

        private static List<T> Components<T>(List<GameObject> objects) => objects.SelectMany(g => g.components.OfType<T>()).ToList();

        private static void Move(Rigidbody body, List<GameObject> active) {
            if (body.useGravity) {
                body.velocity += new Vector3(0f, -9.81f * Time.deltaTime, 0f);
            }
            body.transform.position += body.velocity * Time.deltaTime;
            foreach (BoxCollider box in Components<BoxCollider>(active).Where(b => b.gameObject != body.gameObject)) {
                // Only the body's centre point is tested, and only the body hears
                // OnCollisionEnter; Unity tests collider shapes and tells both sides.
                if (!box.bounds.Contains(body.transform.position)) {
                    body.touching.Remove(box);
                } else if (body.touching.Add(box)) {
                    foreach (MonoBehaviour behaviour in body.gameObject.components.OfType<MonoBehaviour>()) {
                        Call(behaviour, "OnCollisionEnter", new Collision(box.gameObject));
                    }
                }
            }
        }

        private static void Call(MonoBehaviour behaviour, string method, params object[] arguments) {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && behaviour.gameObject.activeInHierarchy && scene.Contains(behaviour.gameObject)) {
                info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : arguments);
            }
        }
    }
}
