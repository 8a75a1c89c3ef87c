/*
 * Tests the skills and the battle windows of level 1 through Game. A skill is chosen by its index
 * in the tank window's list before the level loads. UseSkill, shots fired by tapping ClickCatcher,
 * and waits then show how each skill changes PlayerController and its WeaponManager, and when the
 * effect ends. Win ends a battle by damaging the enemies directly, so the window tests do not
 * depend on aiming.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The skills and the level's windows: skill choice and UseSkill, win window, heal spell.</summary>
public class SkillTests
{
    /// <summary>A game in the first level's battle with the k-th skill of the list chosen.</summary>
    static Game Battle(int skill)
    {
        var game = new Game().PastLanguage();
        // The list order is Acceleration, Mega ammo, Unlimited ammo, so 1 picks Mega ammo and 2
        // Unlimited ammo; without a tap, Acceleration stays chosen.
        game.Do("tap LevelDrawler 0", "wait 3", $"tap SkillDrawler {skill}", "click PlayButton", "wait 4");
        Assert.Equal("Level1", Application.loadedLevelName);
        return game;
    }

    /// <summary>Destroys the enemies each second until the win window shows.</summary>
    static void Win(Game game)
    {
        // At most 20 one-second rounds, so a battle that never ends fails at the assert below
        // instead of looping on.
        for (int i = 0; i < 20 && Game.Find<WinMenu>() == null; i++)
        {
            // Every Vehicle except the player takes 1000 damage each round, which leaves the
            // player's tank untouched.
            foreach (Vehicle enemy in Object.FindObjectsOfType<Vehicle>().Where(v => !(v is PlayerController)))
                enemy.Damage(1000);
            game.Do("wait 1");
        }
        Assert.NotNull(Game.Find<WinMenu>());
    }

    [Fact]
    public void SkillListShowsEverySkillAndUseSkillRunsTheOneShown()
    {
        var game = new Game().PastLanguage();
        game.Do("tap LevelDrawler 0", "wait 3");
        string shown = game.Do("show");
        foreach (string name in new[] { "Acceleration", "Mega ammo", "Unlimited ammo" })
            Assert.Contains("SkillName: " + name, shown);
        game.Do("tap SkillDrawler 1");
        Assert.Equal("Mega ammo", game.Shown("currSkillText"));
        // Only the chosen entry shows its Selection marker.
        Assert.Single(Engine.Objects, go => go.name == "Selection" && go.activeInHierarchy);

        game.Do("click PlayButton", "wait 4");
        PlayerController player = Game.Find<PlayerController>();
        float speed = player.speed;
        game.Do("click UseSkill");
        // Mega ammo triples the weapon's damage factor and leaves the speed alone.
        Assert.Equal(3, player.Weapon.factorDamage);
        Assert.Equal(speed, player.speed);
        // A single shot uses up the boost: the factor returns to 1 and the skill is no longer
        // active.
        game.Do("tap ClickCatcher");
        Assert.Equal(1, player.Weapon.factorDamage);
        Assert.False(SkillsManager.Singleton.Active);

        // Reopened, the window shows the first skill again, and that is the one the battle runs.
        game.Do("click OpenPauseMenu", "click LoadMenu", "wait 4", "tap LevelDrawler 0", "wait 3");
        // The choice is not kept between visits; the window is back on Acceleration, and UseSkill
        // then raises the speed.
        Assert.Equal("Acceleration", game.Shown("currSkillText"));
        game.Do("click PlayButton", "wait 4", "click UseSkill");
        Assert.True(Game.Find<PlayerController>().speed > speed);
    }

    [Fact]
    public void MegaAmmoBoostOutlastsAReload()
    {
        Game game = Battle(1);
        WeaponManager weapon = Game.Find<PlayerController>().Weapon;
        // The shot comes before UseSkill, so it spends ammo but not the boost; 1.5 s later the
        // ammo is back at AmmoMax and the factor is still 3.
        game.Do("tap ClickCatcher", "click UseSkill", "wait 1.5");
        Assert.Equal(weapon.AmmoMax, weapon.Ammo);
        Assert.Equal(3, weapon.factorDamage);
    }

    [Fact]
    public void UnlimitedAmmoKeepsTheAmmoFullUntilItEnds()
    {
        Game game = Battle(2);
        WeaponManager weapon = Game.Find<PlayerController>().Weapon;
        game.Do("click UseSkill", "tap ClickCatcher", "tap ClickCatcher", "tap ClickCatcher");
        // While the skill runs, three shots leave the ammo full; once it has ended after 5 s, one
        // shot takes it to AmmoMax - 1, and the ammoView label shows the same.
        Assert.Equal(weapon.AmmoMax, weapon.Ammo);
        game.Do("wait 5", "tap ClickCatcher");
        Assert.Equal(weapon.AmmoMax - 1, weapon.Ammo);
        Assert.Equal((weapon.AmmoMax - 1).ToString(), game.Shown("ammoView"));
    }

    [Fact]
    public void DefaultSkillRunsOnceAtATimeAndEndsAfterItsDuration()
    {
        Game game = new Game().PastLanguage().Play(0);
        PlayerController player = Game.Find<PlayerController>();
        float speed = player.speed;
        game.Do("click UseSkill", "click UseSkill");
        // The second click while the skill runs changes nothing: the speed is doubled, not
        // quadrupled. After 5 s it is back to normal, and the skill can be used again.
        Assert.Equal(speed * 2, player.speed);
        game.Do("wait 5");
        Assert.Equal(speed, player.speed);
        game.Do("click UseSkill");
        Assert.Equal(speed * 2, player.speed);
    }

    [Fact]
    public void WinWindowShowsTheResult()
    {
        Game game = new Game().PastLanguage().Play(0);
        game.Do("tap ClickCatcher");
        Win(game);
        // One shot fired before the enemies are destroyed gives 1 shot against 2 kills, and
        // NextLevel is shown because level 1 is not the last.
        Assert.Equal("2", game.Shown("EnemiesKilledText"));
        Assert.Equal("1", game.Shown("ShootsText"));
        Assert.Equal("0:05", game.Shown("TimeText"));
        Assert.Contains(Engine.Objects, go => go.name == "NextLevel" && go.activeInHierarchy);
    }

    [Fact]
    public void LastLevelWinHasNoNextLevel()
    {
        var game = new Game().PastLanguage();
        game.Do("tap LevelDrawler 0", "wait 3");
        // Selecting index 9 of zone 0 directly makes PlayButton load Level10.
        LevelsContainer.I.SelectLevel(0, 9);
        game.Do("click PlayButton", "wait 4");
        Assert.Equal("Level10", Application.loadedLevelName);
        Win(game);
        // After the tenth level, no NextLevel button is offered.
        Assert.StartsWith("no button", game.Do("click NextLevel"));
    }

    [Fact]
    public void HealSpellFillsOverItsCooldownThenSetsLivesToThree()
    {
        Game game = new Game().PastLanguage().Play(0);
        PlayerController player = Game.Find<PlayerController>();
        HealSpell spell = Game.Find<HealSpell>();
        Assert.Equal("3", game.Shown("hpView"));
        // The spell starts ready with its fill at 1, and a click at 2 lives restores 3.
        Assert.Equal(1, spell.Img.fillAmount);
        player.Damage(1);
        Assert.Equal("2", game.Shown("hpView"));
        game.Do("click HealSpell");
        Assert.Equal(3, player.Lives);
        Assert.Equal("3", game.Shown("hpView"));

        player.Damage(1);
        game.Do("wait 5");
        // Five seconds after use the fill is 0.5, to one decimal; a click then heals nothing, and
        // hp stays 2.
        Assert.Equal(0.5f, spell.Img.fillAmount, 1);
        game.Do("click HealSpell");
        Assert.Equal("2", game.Shown("hpView"));
        game.Do("wait 5.1");
        // After 10.1 s in all the fill is full again, and the next click heals to 3.
        Assert.Equal(1, spell.Img.fillAmount);
        game.Do("click HealSpell");
        Assert.Equal("3", game.Shown("hpView"));
    }
}
