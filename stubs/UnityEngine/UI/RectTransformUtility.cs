// Part of the stand-in of the Unity engine: RectTransformUtility, screen points and UI rects.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The world point of the rect's plane under the screen point: the point itself for an
        /// overlay canvas (no camera), else where the camera's ray meets the plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            worldPoint = Vector3.zero;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Vector3 normal = rect.rotation * Vector3.back;
            float den = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(den) < 1E-6f) return false;
            float d = Vector3.Dot(rect.position - ray.origin, normal) / den;
            if (d < 0f) return false;
            worldPoint = ray.GetPoint(d);
            return true;
        }

        /// <summary>The screen rect of a UI object of an overlay canvas: its world position is the pivot
        /// point, its size the sizeDelta times the lossy scale.</summary>
        internal static Rect ScreenRect(RectTransform rt)
        {
            Vector3 pos = rt.position, scale = rt.lossyScale;
            float w = rt.sizeDelta.x * scale.x, h = rt.sizeDelta.y * scale.y;
            return new Rect(pos.x - rt.pivot.x * w, pos.y - rt.pivot.y * h, w, h);
        }
    }
}
