// Stand-in for the Unity engine's UI: a text label and the event system that knows whether the pointer is over the UI.
namespace UnityEngine.UI {
    public class Text : Component {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : Component {
        public static EventSystem current { get; set; }

        public bool pointerOverUI { get; set; }

        /// <summary>
        /// Returns the host's flag. Unity raycasts the pointer.
        /// </summary>
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}
