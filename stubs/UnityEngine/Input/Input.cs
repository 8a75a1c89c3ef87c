// Part of the stand-in of the Unity engine: Input (mouse buttons, mouse position, touches), set by the host through Pointer.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
        static readonly List<Touch> s_Touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static int touchCount { get { return s_Touches.Count; } }

        public static bool GetMouseButton(int button) { return s_Held[button]; }
        public static bool GetMouseButtonDown(int button) { return s_Down[button]; }
        public static bool GetMouseButtonUp(int button) { return s_Up[button]; }

        /// <summary>Mouse button 0 and finger 0 go down, move or come up at the screen point.</summary>
        internal static void Press(Vector2 point)
        {
            mousePosition = point;
            s_Held[0] = s_Down[0] = true;
            s_Touches.Clear();
            s_Touches.Add(new Touch { fingerId = 0, position = point, phase = TouchPhase.Began });
        }

        internal static void MoveTo(Vector2 point)
        {
            Vector2 delta = point - (Vector2)mousePosition;
            mousePosition = point;
            if (s_Touches.Count == 0) return;
            Touch t = s_Touches[0];
            t.deltaPosition += delta;
            t.position = point;
            if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
            s_Touches[0] = t;
        }

        internal static void Release(Vector2 point)
        {
            MoveTo(point);
            s_Held[0] = false;
            s_Up[0] = true;
            if (s_Touches.Count == 0) return;
            Touch t = s_Touches[0];
            t.phase = TouchPhase.Ended;
            s_Touches[0] = t;
        }

        /// <summary>End of a frame: the one-frame flags go, an ended touch goes, a held one becomes stationary.</summary>
        internal static void NextFrame()
        {
            for (int i = 0; i < 3; i++) s_Down[i] = s_Up[i] = false;
            for (int i = s_Touches.Count - 1; i >= 0; i--)
            {
                Touch t = s_Touches[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { s_Touches.RemoveAt(i); continue; }
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
        }

        /// <summary>Forgets every button and touch (the engine's Reset).</summary>
        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) s_Held[i] = false;
            s_Touches.Clear();
            NextFrame();
            mousePosition = Vector3.zero;
            Pointer.Reset();
        }
    }
}
