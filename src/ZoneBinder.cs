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
        // Shows progress as one-based, e.g. progress 2 in a zone of 10 levels reads "3 / 10".
        Progress.text = GameManager.progress + 1 + " / " + LevelsContainer.CountLevel(Zone);
    }
}
