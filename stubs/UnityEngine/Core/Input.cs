// Stand-in for the Unity engine (UnityEngine): Input, keyboard and mouse state. There is no
// device: the start program feeds events (SetKey, SetMouseButton, SetMousePosition,
// SetMouseScrollDelta, SetAxis). Key, mouse button and scroll events apply at the start of the
// next RunFrame, where a key or button that changed state is down (or up) for that one frame; the
// game reads mousePosition.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> s_Queued = new List<KeyValuePair<KeyCode, bool>>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Vector2 s_QueuedScroll, s_Scroll;

        // ---- fed by the start program ----

        /// <summary>Presses (true) or releases (false) a key; seen from the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed) => s_Queued.Add(new KeyValuePair<KeyCode, bool>(key, pressed));

        public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);

        public static void SetMousePosition(Vector3 position) => mousePosition = position;

        /// <summary>Scroll for the next frame only.</summary>
        public static void SetMouseScrollDelta(Vector2 delta) => s_QueuedScroll = delta;

        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;

        // ---- read by the game ----

        public static Vector3 mousePosition { get; private set; }

        /// <summary>True while the key is held (from the frame its press applied until its release).</summary>
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);

        /// <summary>True in the one frame in which the key's press applied.</summary>
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);

        /// <summary>True in the one frame in which the key's release applied.</summary>
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);

        /// <summary>Mouse buttons (0 left, 1 right, 2 middle) are the keys Mouse0, Mouse1, ...</summary>
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        // ---- frame ----

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyValuePair<KeyCode, bool> e in s_Queued)
            {
                if (e.Value)
                {
                    if (s_Held.Add(e.Key)) s_Down.Add(e.Key);
                }
                else if (s_Held.Remove(e.Key)) s_Up.Add(e.Key);
            }
            s_Queued.Clear();
            s_Scroll = s_QueuedScroll;
            s_QueuedScroll = new Vector2(0f, 0f);
        }

        internal static void ResetAll()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Queued.Clear();
            s_Axes.Clear();
            s_Scroll = s_QueuedScroll = new Vector2(0f, 0f);
            mousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
