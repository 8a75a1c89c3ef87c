// Part of the stand-in of the Unity engine: Pointer, the host's finger/mouse; it sets Input and sends UI pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The host presses, moves and releases one pointer (mouse button 0 and finger 0). Each call sets
    /// Input at once and sends the UI events to the topmost active UI object whose screen rect holds the
    /// point, looking the handler up on that object and then up its parents.
    /// </summary>
    public static class Pointer
    {
        static PointerEventData s_Data;
        static GameObject s_Pressed;

        public static void Down(Vector2 screenPoint)
        {
            Input.Press(screenPoint);
            s_Data = new PointerEventData { position = screenPoint, pressPosition = screenPoint };
            s_Pressed = HitUI(screenPoint);
            Send<IPointerDownHandler>(s_Pressed, h => h.OnPointerDown(s_Data));
        }

        public static void Move(Vector2 screenPoint)
        {
            Input.MoveTo(screenPoint);
            if (s_Data == null) return;
            s_Data.delta = screenPoint - s_Data.position;
            s_Data.position = screenPoint;
            if (!s_Data.dragging)
            {
                s_Data.dragging = true;
                Send<IBeginDragHandler>(s_Pressed, h => h.OnBeginDrag(s_Data));
            }
            Send<IDragHandler>(s_Pressed, h => h.OnDrag(s_Data));
        }

        public static void Up(Vector2 screenPoint)
        {
            Input.Release(screenPoint);
            if (s_Data == null) return;
            PointerEventData data = s_Data;
            GameObject pressed = s_Pressed;
            s_Data = null;
            s_Pressed = null;
            data.delta = screenPoint - data.position;
            data.position = screenPoint;
            Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            IPointerClickHandler click = Handler<IPointerClickHandler>(pressed);
            if (click != null && (!data.dragging || ReferenceEquals(click, Handler<IPointerClickHandler>(HitUI(screenPoint)))))
                click.OnPointerClick(data);
            if (data.dragging) Send<IEndDragHandler>(pressed, h => h.OnEndDrag(data));
            data.dragging = false;
        }

        internal static void Reset() { s_Data = null; s_Pressed = null; }

        static void Send<T>(GameObject target, System.Action<T> call) where T : class
        {
            T handler = Handler<T>(target);
            if (handler != null) call(handler);
        }

        /// <summary>The first enabled script of the object or of its parents that handles the event.</summary>
        static T Handler<T>(GameObject target) where T : class
        {
            for (Transform t = target != null ? target.transform : null; t != null; t = t.parent)
                foreach (Component c in t.gameObject.GetComponents<Component>())
                    if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) return handler;
            return null;
        }

        /// <summary>The topmost active UI object holding the point: drawn last, children after their parents.</summary>
        internal static GameObject HitUI(Vector2 point)
        {
            GameObject top = null;
            foreach (GameObject go in Engine.Objects)
                if (go.transform.parent == null) Visit(go.transform, false, point, ref top);
            return top;
        }

        static void Visit(Transform t, bool underCanvas, Vector2 point, ref GameObject top)
        {
            if (!t.gameObject.activeSelf) return;
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return;
            underCanvas |= canvas != null;
            if (underCanvas && t is RectTransform rt && RectTransformUtility.ScreenRect(rt).Contains(point)) top = t.gameObject;
            for (int i = 0; i < t.childCount; i++) Visit(t.GetChild(i), underCanvas, point, ref top);
        }
    }
}
