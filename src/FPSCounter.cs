using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate over each UpdateInterval, coloured by threshold.
/// </summary>
public class FPSCounter : MonoBehaviour
{
    public Text FpsText;
   
    public float UpdateInterval = 0.5F;

    private float _accum = 0f; // FPS accumulated over the interval
    private int _frames = 0; // Frames drawn over the interval
    private float _timeleft; // Left time for current interval

    public Color GoodFps = Color.green;
    public Color NormalFps = Color.yellow;
    public Color BadFps = Color.red;

    private void Start()
    {
        if (!FpsText)
        {
            FpsText = GetComponent<Text>();

            if (!FpsText)
            {
                Debug.Log("Utility FramesPerSecond needs a Text component!");
                enabled = false;
                return;
            }
        }

        _timeleft = UpdateInterval;
    }

    private void Update()
    {
        if (Time.deltaTime == 0) return; // paused: a frame of no time has no rate
        _timeleft -= Time.deltaTime;
        // Each frame adds its own rate, scaled by timeScale. For example, 25 frames of 0.02 s at
        // timeScale 1 each add 50, giving an average of 50 FPS. At timeScale 0.5 each frame adds
        // only 25.
        _accum += Time.timeScale / Time.deltaTime;
        ++_frames;

        // Interval ended - update GUI text and start new interval
        if (_timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = _accum / _frames;
            FpsText.text = string.Format("{0:F2} FPS", fps);

            // Above 30 is good and below 10 is bad. 10 to 30 inclusive is normal.
            if (fps > 30f)
            {
                FpsText.color = GoodFps;
            }
            else if (fps < 10f)
            {
                FpsText.color = BadFps;
            } else
            {
                FpsText.color = NormalFps;
            }

            // Leftover overshoot is dropped, so each interval restarts at the full length.
            _timeleft = UpdateInterval;
            _accum = 0.0F;
            _frames = 0;
        }
    }
}
