// Part of the stand-in of the Unity engine: immediate GUI text (into Engine.GuiLabels), Cursor and Screen.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Adds the text to what the host shows for this frame.</summary>
        public static void Label(Rect position, string text) { Engine.GuiLabels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>A fixed 1280x720 screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }
}
