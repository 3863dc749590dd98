// Stand-in for the Unity engine's input: one pointer, pressed and released by the host. A press is also one
// touch, as on a phone.
namespace UnityEngine
{
    public enum TouchPhase { Began, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool held, pressed, released;
        internal static Vector3 pointer;

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
        public static Vector3 mousePosition { get { return pointer; } }
        public static int touchCount { get { return held || released ? 1 : 0; } }

        public static Touch[] touches
        {
            get
            {
                if (touchCount == 0) return new Touch[0];
                TouchPhase phase = pressed ? TouchPhase.Began : released ? TouchPhase.Ended : TouchPhase.Stationary;
                return new[] { new Touch { position = pointer, phase = phase } };
            }
        }
    }
}
