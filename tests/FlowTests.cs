using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's flows as a user plays them with the host's commands: the first start, a win in each
/// mode, a loss, pause, retry, the next level, the shop, what a restart keeps, the multiplayer level.
/// </summary>
public class FlowTests
{
    /// <summary>
    /// Plays as a user reading `show` does, with Mega ammo chosen: backs off from a tank that is near
    /// enough to see the player, drives toward a target out of reach, else uses the skill and taps
    /// the target (the base or boss first, else the nearest tank). True once the win window shows.
    /// `killed` gets the enemy tanks (not turrets) seen destroyed before the round ended: it looks
    /// every 0.1 s, inside the 0.2 s that the round waits before it ends and clears the field.
    /// </summary>
    static bool Fight(Game game, float seconds = 90, ISet<ChaseTank> killed = null)
    {
        var seen = new HashSet<ChaseTank>();
        void Wait()
        {
            for (int i = 0; i < 5; i++)
            {
                seen.UnionWith(Object.FindObjectsOfType<ChaseTank>());
                game.Do("wait 0.1");
                if (Game.Find<WinMenu>() != null)
                    return;
                killed?.UnionWith(seen.Where(t => t == null && !t.I_Turret));
            }
        }
        for (float t = 0; t < seconds; t += 0.5f)
        {
            if (Game.Find<WinMenu>() != null)
                return true;
            PlayerController player = Game.Find<PlayerController>();
            if (player == null || player.Lives <= 0)
                return false;
            Vector3 me = player.transform.position;
            float Distance(GameObject go) => Vector3.Distance(new Vector3(go.transform.position.x, 0, go.transform.position.z), new Vector3(me.x, 0, me.z));
            GameObject[] enemies = Engine.Objects.Where(go => go.activeInHierarchy
                && (go.GetComponent<ChaseTank>() is ChaseTank tank ? tank.Lives > 0 : go.GetComponent<EnemyBase>() != null))
                .OrderBy(Distance).ToArray();
            if (enemies.Length == 0)
            {
                Wait();
                continue;
            }
            GameObject threat = enemies.FirstOrDefault(go => go.GetComponent<ChaseTank>() is ChaseTank tank && Distance(go) < tank.LookDistance + 3);
            GameObject target = threat ?? enemies.FirstOrDefault(go => go.name == "Boss(Clone)" || go.GetComponent<EnemyBase>() != null) ?? enemies[0];
            if (threat != null || Distance(target) > 50)
            {
                Vector3 d = (target.transform.position - me).normalized * (threat != null ? -60 : 60);
                game.Do($"stick LeftJoystick {d.x:F0} {d.z:F0}");
                Wait();
                game.Do("release LeftJoystick");
                continue;
            }
            int k = Engine.Objects.Where(go => go.activeInHierarchy && go.name == target.name).ToList().IndexOf(target);
            game.Do("click UseSkill", $"tap {target.name} {k}");
            Wait();
        }
        return Game.Find<WinMenu>() != null;
    }

    /// <summary>From the map: the level's button in the list (the map shows only the first two
    /// markers), Mega ammo, Play.</summary>
    static Game Play(Game game, int level)
    {
        game.Do($"tap Select {level}", "wait 3", "tap SkillDrawler 1", "click PlayButton", "wait 4");
        Assert.Equal("Level" + (level + 1), Application.loadedLevelName);
        return game;
    }

    /// <summary>A fresh game whose first `done` levels are finished, past the language window.</summary>
    static Game After(int done)
    {
        var game = new Game();
        for (int i = 0; i < done; i++)
            GameManager.SaveData.SaveLevel(GameManager.SaveData.Levels.Create(i, true, false, false));
        game.Restart();
        return game.PastLanguage();
    }

    /// <summary>Drives into the enemies and waits there until the death window shows.</summary>
    static Game Die(Game game)
    {
        game.Do("stick LeftJoystick 0 60", "wait 6", "release LeftJoystick");
        for (int i = 0; i < 60 && Game.Find<PlayerController>().Lives > 0; i++)
            game.Do("wait 1");
        Assert.NotNull(Game.Find<MenuWindow>());
        Assert.Equal("DeathMenu", Game.Find<MenuWindow>().name);
        return game;
    }

    [Fact]
    public void FirstStartGoesFromTheLanguageThroughLevelTankAndSkillIntoTheBattle()
    {
        var game = new Game();
        Assert.True(GameObject.Find("LangSelectWindow") != null);
        game.Do("click SetLanguage en", "click SelectLang", "wait 4");
        Assert.True(GameObject.Find("LangSelectWindow") == null);
        Assert.Equal("0 / 10", game.Shown("Progress"));
        Assert.Equal("0", game.Shown("MoneyLabel"));

        game.Do("tap LevelDrawler 1", "wait 3");
        Assert.Null(game.Shown("LevelText"));
        game.Do("tap LevelDrawler 0", "wait 3");
        Assert.Equal("Level: Level 1", game.Shown("LevelText"));
        Assert.Equal("Mission: Destroy all enemies", game.Shown("LevelTypeText"));
        Assert.Single(Engine.Objects, go => go.activeInHierarchy && go.name == "TankSelectionElement(Clone)");
        game.Do("tap TankSelectionElement 0", "tap SkillDrawler 2");
        Assert.Equal("Unlimited ammo", game.Shown("currSkillText"));

        game.Do("click PlayButton", "wait 4");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal("PlayerScout0(Clone)", GamemodeManager.Player.name);
        Assert.Equal("UnlimitedAmmo", SkillsManager.getSelectedSkill.nameSkill);
        Assert.Equal(2, Object.FindObjectsOfType<ChaseTank>().Length);
    }

    /// <summary>Each mode is won by firing at its enemies, and the win window counts the tanks killed; the map then counts the level done
    /// against the zone's ten levels (ZoneBinder) and pays a reward.</summary>
    [Theory]
    [InlineData(0, "DestroyAll")]
    [InlineData(1, "Boss")]
    [InlineData(2, "DestroyBase")]
    [InlineData(3, "Arena")]
    public void EachModeIsWonByFiringAtItsEnemies(int level, string mode)
    {
        Game game = Play(After(level), level);
        Assert.Equal(mode, GamemodeManager.CurrentGamemode.GetGamemodeType().ToString());
        var killed = new HashSet<ChaseTank>();
        Assert.True(Fight(game, killed: killed));
        Assert.Equal(killed.Count.ToString(), game.Shown("EnemiesKilledText"));
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain(Object.FindObjectsOfType<ChaseTank>(), t => t.Lives > 0);
        Assert.True(GamemodeManager.CurrentGamemode.BossObject == null);
        Assert.NotNull(game.Shown("TimeText"));

        game.Do("click OnWinPanelOkClick", "wait 4");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(level + 1 + " / 10", game.Shown("Progress"));
        Assert.True(int.Parse(game.Shown("MoneyLabel")) > 0);
        Assert.Equal(level + 1, GameManager.SaveData.LastLevel);
    }

    [Fact]
    public void LosingShowsTheDeathWindowAndLeavesToTheMenuWithNothingWon()
    {
        Game game = Die(Play(After(0), 0));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0", game.Shown("hpView"));
        Assert.True(GameObject.Find("LeftJoystick") == null);
        Assert.Null(Game.Find<WinMenu>());

        game.Do("click OnDeathPanelMenuClick", "wait 4");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("0 / 10", game.Shown("Progress"));
        Assert.Equal("0", game.Shown("MoneyLabel"));
    }

    [Fact]
    public void RetryAfterALossStartsTheSameLevelAfresh()
    {
        Game game = Die(Play(After(1), 1));
        game.Do("click OnDeathPanelRetryClick", "wait 4");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, GamemodeManager.Player.Lives);
        Assert.Null(Game.Find<MenuWindow>());
        Assert.Equal(25, GamemodeManager.CurrentGamemode.BossObject.GetComponent<ChaseTank>().Lives);
        Assert.True(GameObject.Find("LeftJoystick") != null);
    }

    [Fact]
    public void PauseFreezesTheBattleUntilClosed()
    {
        Game game = Play(After(0), 0);
        game.Do("click OpenPauseMenu");
        Assert.Equal("PauseMenu", Game.Find<MenuWindow>().name);
        Vector3[] before = Object.FindObjectsOfType<ChaseTank>().Select(t => t.transform.position).ToArray();
        float time = Time.time;
        game.Do("wait 2");
        Assert.Equal(time, Time.time);
        Assert.Equal(before, Object.FindObjectsOfType<ChaseTank>().Select(t => t.transform.position));

        game.Do("click ClosePauseMenu", "wait 0.5");
        Assert.Matches(@"^\d+\.\d\d FPS$", game.Shown("FpsText"));
        game.Do("wait 1.5");
        Assert.Null(Game.Find<MenuWindow>());
        Assert.True(Time.time > time + 1.9f);
        Assert.NotEqual(before, Object.FindObjectsOfType<ChaseTank>().Select(t => t.transform.position));

        // The end window opened from the pause goes on to the next level's tank window.
        game.Do("click OpenPauseMenu", "click OpenEndMenu", "click NextLevel", "wait 4");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("Level: Level 2", game.Shown("LevelText"));
    }

    /// <summary>NextLevel on the win window opens the tank window for the next level; from level 9
    /// it reaches level 10, and on the tenth it goes nowhere and the end window hides its button.</summary>
    [Fact]
    public void NextLevelGoesOnUpToTheTenthLevel()
    {
        Game game = Play(After(0), 0);
        Assert.True(Fight(game));
        game.Do("click NextLevel", "wait 4");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("Level: Level 2", game.Shown("LevelText"));
        game.Do("click PlayButton", "wait 4");
        Assert.Equal("Level2", Application.loadedLevelName);

        game = Play(After(8), 8);
        Assert.True(Fight(game));
        game.Do("click NextLevel", "wait 4");
        Assert.Equal("Level: Level 10", game.Shown("LevelText"));
        game.Do("tap SkillDrawler 1", "click PlayButton", "wait 4");
        Assert.Equal("Level10", Application.loadedLevelName);
        Assert.True(Fight(game));
        Assert.StartsWith("no button", game.Do("click NextLevel"));
        Game.Find<InputManager>().NextLevel();
        game.Do("wait 4");
        Assert.Equal("Level10", Application.loadedLevelName);
        Assert.Equal(9, LevelsContainer.I.SelectedLevelId);
    }

    /// <summary>An upgrade bought in the shop and a won level's money and stars outlast a restart,
    /// and the map's level buttons then open the levels up to the saved progress.</summary>
    [Fact]
    public void AShopUpgradeAndAWinLastToTheNextStart()
    {
        var game = new Game();
        GameManager.SaveData.Moneys = 600;
        game.Restart();
        game.PastLanguage().Do("click OpenMenu", "wait 3");
        Assert.Equal("500", game.Shown("priceLabel"));
        game.Do("click OnUpgradePressed");
        Assert.Equal("2 GRADE", game.Shown("TankLevel"));
        Assert.Equal("100", game.Shown("MoneyText"));
        Assert.Null(game.Shown("priceLabel"));
        game.Do("click OpenLastMenu", "wait 3");
        Assert.Equal("100", game.Shown("MoneyLabel"));

        Play(game, 0);
        Assert.Equal("PlayerScout1(Clone)", GamemodeManager.Player.name);
        Assert.True(Fight(game));
        game.Do("click OnWinPanelOkClick", "wait 4");
        string money = game.Shown("MoneyLabel"), stars = game.Shown("StarsBelt");
        Assert.NotEqual("0 stars", stars);

        game.Restart();
        game.Do("wait 4");
        Assert.Equal(money, game.Shown("MoneyLabel"));
        Assert.Equal(stars, game.Shown("StarsBelt"));
        Assert.Equal("1 / 10", game.Shown("Progress"));
        game.Do("click OpenMenu", "wait 3");
        Assert.Equal("2 GRADE", game.Shown("TankLevel"));

        LevelDrawer Drawer(int id) => Engine.Objects.Select(go => go.GetComponent<LevelDrawer>()).First(d => d != null && d.LevelId == id);
        Drawer(2).Load();
        game.Do("wait 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Drawer(1).Load();
        game.Do("wait 1");
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void TheMultiplayerLevelIsPlayedLocally()
    {
        Game game = new Game().PastLanguage();
        game.Do("click SelectTankToMultiplayer", "wait 3");
        Assert.Equal("Level: Multiplayer", game.Shown("LevelText"));
        game.Do("tap SkillDrawler 1", "click PlayButton", "wait 4");
        Assert.Equal("MultiplayerLevel", Application.loadedLevelName);
        Assert.Equal(LevelType.DestroyAll, GamemodeManager.CurrentGamemode.GetGamemodeType());
        Assert.True(Fight(game));
        game.Do("click OnWinPanelOkClick", "wait 4");
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
