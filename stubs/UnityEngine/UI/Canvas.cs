// Part of the stand-in of the Unity engine: Canvas, the root of a screen-overlay UI.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
