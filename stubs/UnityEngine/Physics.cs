// Stand-in for the Unity engine: the rigidbody, colliders and collision that the scripts call.
using System.Collections.Generic;

namespace UnityEngine {
    public class Rigidbody : Component {
        private Vector3 spin;
        internal HashSet<BoxCollider> touching = new HashSet<BoxCollider>();

        public Vector3 velocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public bool useGravity { get; set; } = true;
        public float angularDrag { get; set; } = 0.05f;

        /// <summary>
        /// Only stored and capped; unlike Unity, nothing here turns the body or applies
        /// angularDrag.
        /// </summary>
        public Vector3 angularVelocity {
            get => spin;
            set => spin = value.magnitude > maxAngularVelocity ? value.normalized * maxAngularVelocity : value;
        }
    }

    public class Collision {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject) {
            this.gameObject = gameObject;
        }
    }

    public class BoxCollider : Component {
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        public Bounds bounds => new Bounds(transform.position, new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, size.z * transform.localScale.z));
    }

    public class CircleCollider2D : Component {
        public float radius { get; set; } = 0.5f;

        public Bounds bounds {
            get {
                float diameter = 2f * radius * transform.localScale.x;
                return new Bounds(transform.position, new Vector3(diameter, diameter, 0f));
            }
        }
    }
}
