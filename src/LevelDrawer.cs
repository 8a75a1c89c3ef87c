/*
 * Shows one level's name, type, image and done marker on a menu entry. Start fetches the
 * LevelEntity and subscribes Redraw to progress changes until OnDestroy. Select opens the tank
 * window only if the level is at most one step past the player's progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelDrawer : MonoBehaviour
{
    public int LevelId;

    [Header("Display settings")]
    public Text LevelName;
    public Text LevelType;
    public Image LevelImage;
    public GameObject Done;

    LevelEntity le;
    public int Zone = 1;

    void Start()
    {
        le = LevelsContainer.I.GetLevel(Zone, LevelId);
        LevelsContainer.I.OnProgressChanged += Redraw;
        Draw();
    }

    public void Load()
    {
        LevelsContainer.I.LoadLevel(Zone, LevelId);
    }

    public void Select()
    {
        // Example: with progress 3, a level requiring 4 opens, while one requiring 5 does nothing.
        if (LevelsContainer.getProgress(Zone,LevelId) > GameManager.progress + 1)
        {
            return;
        }
        LevelsContainer.I.SelectLevel(Zone, LevelId);
        MainMenuController.i.ScreenManager.OpenPanel(MainMenuController.i.SelectTankWindow);
    }
    void Redraw(int zone,int progress)
    {
        Draw();
    }

    private void OnEnable()
    {
        if (le != null)
            Draw();
    }

    private void OnDestroy()
    {
        LevelsContainer.I.OnProgressChanged -= Redraw;
    }

    public void Draw()
    {
        LevelName.text = le.Name;
        LevelType.text = le.Type.ToString();
        LevelImage.sprite = le.Image;
        // Writes Done back onto the shared entity as well as showing it.
        le.Done = GameManager.progress >= LevelsContainer.getProgress(Zone, LevelId);
        Done.SetActive(le.Done);
    }
}
