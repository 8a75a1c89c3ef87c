/*
 * Checks the menu scene through Game, which resets the game's statics and drives a host with typed
 * commands such as click, tap, stick, release, wait and show. Most tests build a new Game on a
 * fresh data folder and get past the language window first. Several then call Restart on the same
 * Game, so the asserted state must survive the reset of statics that Restart performs. Others
 * reach into scene components, such as LoadingUI, TanksContainer or the scroll panel, to set or
 * read values that no command exposes.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>The menu scene's jobs: language, curtain, tank choice, shop, TanksContainer, ads.</summary>
public class MenuTests
{
    /// <summary>Marks the first level done, so the tanks that it unlocks are listed.</summary>
    static void FirstLevelDone()
    {
        // Writes the record for level 0 straight into the save data, the same call FlowTests.After
        // makes, so a test gets the unlocked tanks without fighting a battle.
        GameManager.SaveData.SaveLevel(GameManager.SaveData.Levels.Create(0, true, false, false));
    }

    [Fact]
    public void LanguageWindowClosesTranslatesAndIsKept()
    {
        var game = new Game();
        // SetLanguage switches the live language at once, before the window is confirmed.
        game.Do("click SetLanguage ru");
        Assert.Equal("ru", LocalizationManager.CurrentLanguageCode);
        // ChangeLang toggles between the two languages, so the next click returns to ru.
        game.Do("click ChangeLang");
        Assert.Equal("en", LocalizationManager.CurrentLanguageCode);
        game.Do("click ChangeLang", "click SelectLang");
        // Confirming with SelectLang is what stores the choice under the Lang key.
        Assert.Equal("ru", PlayerPrefs.GetString("Lang"));
        // The window is gone after confirming, so the host reports the button as missing.
        Assert.StartsWith("no button", game.Do("click SelectLang"));
        game.Do("wait 4", "tap LevelDrawler 0", "wait 3");
        // The label's prefix is translated, while the level's own name is not.
        Assert.Equal("Уровень: Level 1", game.Shown("LevelText"));

        game.Restart();
        // After Restart the stored language skips the window, and the skill label comes up in
        // Russian without a choice being made.
        Assert.StartsWith("no button", game.Do("click SelectLang"));
        game.Do("wait 4", "tap LevelDrawler 0", "wait 3");
        Assert.Equal("Ускорение", game.Shown("currSkillText"));
    }

    [Fact]
    public void CurtainOpensOnTheMap()
    {
        var game = new Game();
        LoadingUI curtain = Game.Find<LoadingUI>();
        // Both halves cover the screen at the start, and the left half is still shown 1.5 s later.
        Assert.True(curtain.leftPanel.activeSelf && curtain.rightPanel.activeSelf);
        game.Do("wait 1.5");
        Assert.True(curtain.leftPanel.activeSelf);
        game.Do("wait 1");
        // By 2.5 s both halves are hidden and the left one has slid to x = -640, compared to one
        // decimal place.
        Assert.False(curtain.leftPanel.activeSelf || curtain.rightPanel.activeSelf);
        Assert.Equal(-640, curtain.leftPanel.transform.localPosition.x, 1);

        // The map's panel, opened again in the frame that it was closed in, stays open.
        ScreenManager screens = MainMenuController.i.ScreenManager;
        // No wait separates these two calls, so the close and the reopen happen in one frame.
        screens.OpenPanel(MainMenuController.i.SelectTankWindow);
        screens.OpenLast();
        game.Do("wait 0.1");
        Assert.True(screens.initiallyOpen.gameObject.activeSelf);
    }

    [Fact]
    public void AChosenTankHoldsThroughABattleAndTheNextStartAndTheResetBringsBackTheScout()
    {
        var game = new Game().PastLanguage();
        FirstLevelDone();
        game.Do("click SaveData", "tap LevelDrawler 0", "wait 3");
        Assert.Equal("Common", game.Shown("GunTypeText"));
        // Element 2 exists only because level 0 is marked done; without that the list holds a
        // single element.
        game.Do("tap TankSelectionElement 2", "wait 0.5", "click PlayButton", "wait 4");
        Assert.Equal("PlayerPlasma0(Clone)", GamemodeManager.Player.name);
        game.Do("click OpenPauseMenu", "click LoadMenu", "wait 4", "tap LevelDrawler 0", "wait 3");
        // Back on the map, the window still shows the chosen tank's gun and ammo rather than the
        // default Common gun.
        Assert.Equal("AutomatGun", game.Shown("GunTypeText"));
        Assert.Equal("20", game.Shown("AmmoText"));

        game.Restart();
        game.Do("wait 4", "tap LevelDrawler 0", "wait 3");
        Assert.Equal("AutomatGun", game.Shown("GunTypeText"));
        // DeffaulData restores the defaults, which brings back the scout and its Common gun.
        game.Do("click OpenLastMenu", "wait 3", "click DeffaulData", "tap LevelDrawler 0", "wait 3");
        Assert.Equal("Common", game.Shown("GunTypeText"));
        game.Do("click PlayButton", "wait 4");
        Assert.Equal("PlayerScout0(Clone)", GamemodeManager.Player.name);
    }

    [Fact]
    public void TankListSnapsToNearestElementOnceLetGo()
    {
        var game = new Game().PastLanguage();
        FirstLevelDone();
        game.Do("tap LevelDrawler 0", "wait 3");
        RectTransform panel = Game.Find<ScrollRectSnap>().panel;
        float origin = panel.anchoredPosition.x;
        // A stick of 0 0 holds the scroll pressed without dragging it, so no snap happens while
        // the panel is moved by hand.
        game.Do("stick TankSelectionScroll 0 0");
        panel.anchoredPosition = new Vector2(origin - 130, 0);
        game.Do("wait 1");
        Assert.Equal(origin - 130, panel.anchoredPosition.x);
        game.Do("release TankSelectionScroll", "wait 2");
        // From origin - 130 the snap goes to origin - 210, which is 80 away against 130 for the
        // origin, so it is the nearer element.
        Assert.Equal(origin - 210, panel.anchoredPosition.x, 1);
    }

    [Fact]
    public void AFastSwipeGlidesTheMapOnAndComesToRestInsideItAndATapDoesNotMoveIt()
    {
        var game = new Game().PastLanguage();
        game.Do("wait 6");
        Transform camera = GameObject.Find("MapCamera").transform;
        game.Do("stick Map -300 0", "release Map");
        float released = camera.position.x;
        game.Do("wait 0.2");
        // The camera keeps moving after the release, more than 10 units in 0.2 s.
        Assert.True(camera.position.x > released + 10);
        game.Do("wait 1");
        float stopped = camera.position.x;
        // A tap without a drag must leave the resting camera exactly where it stopped.
        game.Do("tap Map", "wait 1");
        Assert.Equal(stopped, camera.position.x);

        // Two frames on, the last fixed step before the release sees more than deltaForce of drag:
        // the glide still ends, and the camera comes to rest inside the map's limits.
        game.Do("wait 0.034", "stick Map 300 0", "release Map", "wait 30");
        Vector2 limits = Game.Find<SelectLevelCamera>().limiterPosX;
        float rest = camera.position.x;
        // Wherever the glide ends, the camera must lie within limiterPosX, and one more second
        // must not move it.
        Assert.InRange(rest, limits.x, limits.y);
        game.Do("wait 1");
        Assert.Equal(rest, camera.position.x);
    }

    [Fact]
    public void ShopUpgradeTakesThePriceAndRefusesWhenShort()
    {
        var game = new Game().PastLanguage();
        // DeffaulData sets the money to 3150 before the shop opens.
        game.Do("click DeffaulData", "click OpenMenu", "wait 3");
        Assert.Equal("3150", game.Shown("MoneyText"));
        Assert.Equal("500", game.Shown("priceLabel"));
        // Money set to one below the 500 price means the press changes neither money nor grade.
        GameManager.Moneys = 499;
        game.Do("click OnUpgradePressed");
        Assert.Equal("499", game.Shown("MoneyText"));
        Assert.Equal("1 GRADE", game.Shown("TankLevel"));

        GameManager.Moneys = 500;
        // Exactly the price buys grade 2 and leaves 0.
        game.Do("click OnUpgradePressed");
        Assert.Equal("0", game.Shown("MoneyText"));
        Assert.Equal("2 GRADE", game.Shown("TankLevel"));
        // Once grade 2 is reached, the upgrade button is no longer offered.
        Assert.StartsWith("no button", game.Do("click OnUpgradePressed"));

        game.Restart();
        game.PastLanguage().Do("click OpenMenu", "wait 3");
        Assert.Equal("0", game.Shown("MoneyText"));
        Assert.Equal("2 GRADE", game.Shown("TankLevel"));
    }

    [Fact]
    public void TanksContainerSelectsByNameAndUpgradesTheSelected()
    {
        var game = new Game().PastLanguage();
        game.Do("click DeffaulData");
        TanksContainer tanks = Game.Find<TanksContainer>();
        TankEntity raised = null;
        tanks.OnSelectedChanged += te => raised = te;
        tanks.SelectTankByName("Scout");
        Assert.Equal("Scout", raised.Name);
        raised = null;
        // An unknown name raises no event and leaves the scout selected.
        tanks.SelectTankByName("NoSuchTank");
        Assert.Null(raised);
        Assert.Equal("Scout", tanks.selectedTank.Name);

        // The stage goes from 0 to 1 and the price comes off the money DeffaulData gave: 3150 -
        // 500 = 2650.
        tanks.UpgradeSelected();
        Assert.Equal(1, tanks.GetTankByName("Scout").UpgradeStage);
        Assert.Equal(2650, (int)GameManager.Moneys);
    }

    [Fact]
    public void InterstitialShowsThroughTheLevelsAdmobManagerAndFailsWithoutOne()
    {
        var game = new Game().PastLanguage();
        int closed = 0, failed = 0;
        // Called from the map, the request fails during the call itself: failed is already 1 with
        // no wait.
        AdsController.ShowInterstitialAd(() => closed++, () => failed++);
        Assert.Equal(1, failed);

        game.Play(0);
        AdsController.ShowInterstitialAd(() => closed++, () => failed++);
        // Inside the level, the close callback has run within 0.2 s, and the show output lists the
        // AdmobManager call and the close handler.
        game.Do("wait 0.2");
        Assert.Equal((1, 1), (closed, failed));
        string screen = game.Do("show");
        Assert.Contains("gui: AdmobManager: ShowInterstitial", screen);
        Assert.Contains("gui: OnInterstitialClose", screen);
    }

    [Fact]
    public void VideoAdCallsTheClosedCallback()
    {
        bool closed = false;
        // No Game is built and no time passes, so the callback must run during the call.
        AdsController.ShowVideoAd(() => closed = true);
        Assert.True(closed);
    }
}
