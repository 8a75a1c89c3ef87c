using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round end window: shows GameManager.LastLevelResult once shown.
/// </summary>
public class WinMenu : EndMenu
{
    public Text EnemiesKilledText;
    public Text TimeText;
    public Text ShootsText;
    public Text HitsText;

    public override void OnEndAnimate()
    {
        RoundResult result = GameManager.LastLevelResult;
        // The game modes keep -1 until their first kill; the window shows that as none.
        EnemiesKilledText.text = Mathf.Max(0, result.EnemiesKilled).ToString();
        int seconds = Mathf.FloorToInt(result.TimePassed);
        TimeText.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        ShootsText.text = result.Shoots.ToString();
        HitsText.text = result.Hits.ToString();
    }
}
