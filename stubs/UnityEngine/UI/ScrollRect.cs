// Part of the stand-in of the Unity engine: UnityEngine.UI.ScrollRect, dragging moves the content.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;

        /// <summary>Pixels a second of the last drag; zero once it ends (no inertia).</summary>
        public Vector2 velocity { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData) { velocity = Vector2.zero; }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 delta = new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            content.anchoredPosition += delta;
            if (Time.deltaTime > 0f) velocity = delta / Time.deltaTime;
        }

        public virtual void OnEndDrag(PointerEventData eventData) { velocity = Vector2.zero; }
    }
}
