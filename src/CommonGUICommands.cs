/*
 * Handlers for UI events: loading scenes, entering multiplayer tank selection, saving, loading or
 * resetting progress, switching the localization language and firing a skill. Save and load move
 * money between GameManager and its SaveData. Resetting writes default values into SaveData and
 * the loaded tanks, then reloads everything through LoadData.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CommonGUICommands : MonoBehaviour
{
    public void LoadLevel(int id)
    {
        // id is a scene build index.
        Application.LoadLevel(id);
    }

    public void SelectTankToMultiplayer()
    {
        // Builds a fresh level description so that tank selection runs against the multiplayer
        // scene instead of a campaign level.
        LevelEntity entity = new LevelEntity();
        entity.Name = "Multiplayer";
        entity.SceneName = "MultiplayerLevel";
        entity.Type = LevelType.DestroyAll;
        GameManager.SelectedLevel = entity;
        LoadingUI.instance.OpenMenu(MainMenuController.i.SelectTankWindow);
    }

    public void SaveData()
    {
        GameManager.SaveData.Moneys = GameManager.Moneys;
        GameManager.SaveData.SaveTanks();
    }

    public void LoadData()
    {
        GameManager.Moneys = GameManager.SaveData.Moneys;
        GameManager.SaveData.LoadLevels();
        // Runs after LoadLevels and sets zone 0's Done flags from GameManager.progress.
        LevelsContainer.I.UpdateZoneProgress(GameManager.progress);
        GameManager.SaveData.LoadTanks();
    }

    /// <summary>
    /// Resets the money to 3150, resets the levels, every tank's upgrade stage and the chosen tank
    /// (back to the Scout, id 0), saves, and then reloads everything into the live game state.
    /// </summary>
    public void DeffaulData()
    {
        GameManager.SaveData.Moneys = 3150;
        GameManager.SaveData.DeffaultLevels();
        GameManager.SaveData.DefaultTankId = 0;

        // Changes the tank objects held in memory by PlayerTank_all, so that SaveTanks writes the
        // reset stages.
        foreach (var tank in PlayerTank_all.List.Values)
            tank.Entity.UpgradeStage = 0;
        GameManager.SaveData.SaveTanks();
        LoadData();
    }

    #region Language


    public void ChangeLang()
    {

        // Toggles only between ru and en; any other current code is left as it is.
        if (LocalizationManager.CurrentLanguageCode == "ru")
            LocalizationManager.CurrentLanguageCode = "en";
        else if (LocalizationManager.CurrentLanguageCode == "en")
            LocalizationManager.CurrentLanguageCode = "ru";
    }
    public void SetLanguage(string lang = "") {
        // The empty default leaves the language unchanged.
        if(lang != string.Empty)
            LocalizationManager.CurrentLanguageCode = lang;
        
       
    }
    public void SelectLang() {
        PlayerPrefs.SetString("Lang", LocalizationManager.CurrentLanguageCode);
        // Re-enables input through the callback if one is registered, then removes the language
        // window.
        if (MainMenuController.i.InputActive != null)
            MainMenuController.i.InputActive.Invoke(true);
        Destroy(MainMenuController.i.LangSelectWindow);
    }

    #endregion

    public void UseSkill()
    {
        SkillsManager.Singleton.RunSkill();
    }
}
