using UnityEngine;
using UnityEngine.UI;
using Types = CodeStage.AntiCheat.ObscuredTypes;

public class ZoneBinder : MonoBehaviour
{
    [Header("Display settings")]
    public Text Progress;

    public int Zone = 1;

    void Start() {
        // Redraws whenever any zone's progress changes, not only this Zone's.
        LevelsContainer.I.OnProgressChanged += ChangeInfo;
        Draw();
    }
    void OnDestroy() {
        LevelsContainer.I.OnProgressChanged -= ChangeInfo;
    }

    void ChangeInfo(int zone, int progress)
    {
        Draw();
    }

    void OnEnable()
    {
        Draw();
    }

    void Draw() {
        // Shows this zone's share of the progress as one-based, e.g. progress 2 in a first zone
        // of 10 levels reads "3 / 10"; levels of the zones before it are not counted.
        int levels = LevelsContainer.CountLevel(Zone);
        int progress = Mathf.Clamp(GameManager.progress - LevelsContainer.getProgress(Zone - 1, 0), -1, levels - 1);
        Progress.text = progress + 1 + " / " + levels;
    }
}
