/*
 * Gives the whole game one on-screen text log. The instance property returns the scene's Log, or
 * creates a GameObject with one. Add appends lines, and OnGUI draws every stored line in green, 32
 * px text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Log : MonoBehaviour
{
    private static Log _instance = null;
    public static Log instance {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<Log>();
            if (_instance == null) {
                var log = new GameObject("Log");
                _instance = log.AddComponent<Log>();
            }
            return _instance;
        }
    }

    GUIStyle style;
    private List<string> logHistory = new List<string>();

    void Awake()
    {
        style = new GUIStyle();
        style.fontSize = 32;
        style.normal.textColor = Color.green;
        // Keeps the log object alive through scene loads, so the lines it has stored stay on
        // screen.
        DontDestroyOnLoad(gameObject);
    }

    public void Add(string text)
    {
        logHistory.Add(text);
    }

    void OnGUI()
    {
        // Each row is fontSize + 4 = 36 px tall, so line i is drawn at y = 10 + 36·i; for example,
        // the third line (i = 2) sits at y = 82.
        for (int i = 0; i < logHistory.Count; i++)
            GUI.Label(new Rect(10, 10 + i * (style.fontSize + 4), Screen.width - 20, style.fontSize + 4), logHistory[i], style);
    }
}
