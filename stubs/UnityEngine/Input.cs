// Stand-in for UnityEngine.Time, Input and Touch: the clock and the input state that the host
// sets for each frame. Not Unity's code.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float time;
        public static float deltaTime;
        public static int frameCount;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public sealed class Input
    {
        internal static Vector3 pendingMousePosition;
        internal static bool pendingMouseDown;
        internal static Touch[] pendingTouches = new Touch[0];
        private static bool mouseDown;
        private static bool mouseWasDown;

        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        internal static void BeginFrame()
        {
            mouseWasDown = mouseDown;
            mouseDown = pendingMouseDown;
            mousePosition = pendingMousePosition;
            touches = pendingTouches;
        }

        internal static void Reset()
        {
            pendingMouseDown = mouseDown = mouseWasDown = false;
            pendingMousePosition = mousePosition = Vector3.zero;
            pendingTouches = touches = new Touch[0];
        }

        /// <summary>
        /// Only button 0 can read as held, so buttons 1 and 2 always give false in this stub,
        /// unlike Unity, which reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown && !mouseWasDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouseDown && mouseWasDown;
        }
    }
}
