/*
 * Prepares the main menu scene and opens the menu window that GameManager.ThereState selects. The
 * first time through, it clears every tank's upgrade stage and active flag, loads money and tanks
 * from save data, and marks GameManager initialized so later visits skip that step. Each visit
 * initializes the menu camera and window before picking an animator. Every branch resets
 * ThereState to SelectLevel, so the next load defaults to level selection unless the state is set
 * again.
 */
using UnityEngine;

public class InitializeLists : MonoBehaviour {

    public SelectLevelWindow MainMenu;
    public SelectLevelCamera MainMenuCamera;
    public ScreenManager MainScreenManager;

    public Animator ShopAnimator;
    public Animator SelectTankAnimator;
    public Animator SelectLevelAnimator;

    void Awake()
    {
        
    }

    void Start()
    {
        if(!GameManager.IsInitialized)
        {
            foreach(var tank in PlayerTank_all.List.Values)
            {
                tank.Entity.UpgradeStage = 0;
                tank.Entity.Active = false;
            }
            GameManager.Moneys = GameManager.SaveData.Moneys;
            GameManager.SaveData.LoadTanks();
            GameManager.IsInitialized = true;
        }

        MainMenuCamera.Init();
        MainMenu.Init();

        switch (GameManager.ThereState)
        {
            case GameManager.StateWindows.Shop:
                GameManager.ThereState = GameManager.StateWindows.SelectLevel;
                LoadingUI.instance.ShowHiddenObj = true;
                LoadingUI.instance.OpenMenu(ShopAnimator);
                break;
            case GameManager.StateWindows.SelectTank:
                GameManager.ThereState = GameManager.StateWindows.SelectLevel;
                LoadingUI.instance.OpenMenu(SelectTankAnimator);
                break;
            default:
                GameManager.ThereState = GameManager.StateWindows.SelectLevel;
                LoadingUI.instance.OpenMenu(SelectLevelAnimator);
                break;
        }
    }
}
