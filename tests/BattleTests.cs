/*
 * Plays level 1 through the game's command script with a chosen player tank and checks driving,
 * firing, ammo, hits, rewards, ballistic landing, overheat, piercing and friction-zone speeds.
 * PlayWith is the shared setup: it opens the level picker, puts a TankEntity for the prefab in
 * GameManager.SelectedTank, presses Play and, unless asked to keep them, destroys every ChaseTank
 * so only the player acts. Tests place empty marks with Mark to tap at, then advance time with
 * command waits, Engine.Step or StepUntil and read the scene again through FindObjectsOfType.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>The player's tank in battle: driving, firing the four guns, hits, deaths, friction.</summary>
public class BattleTests
{
    static ChaseTank[] Enemies() => Object.FindObjectsOfType<ChaseTank>();
    static ProjectileBase[] Shots() => Object.FindObjectsOfType<ProjectileBase>();
    static Transform Player => GamemodeManager.Player.transform;

    /// <summary>
    /// Checks before each step, so a condition already true costs no frame; after seconds*60 steps
    /// (8 seconds gives 480) it checks once more so a condition met on the last step still counts.
    /// </summary>
    static bool StepUntil(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++, Engine.Step())
            if (done())
                return true;
        return done();
    }

    /// <summary>Level 1 with the tank of that prefab picked in the tank window; the enemies are taken off unless kept.</summary>
    static Game PlayWith(string prefab, bool keepEnemies = false)
    {
        var game = new Game().PastLanguage();
        game.Do("tap LevelDrawler 0", "wait 3");
        // The entity replaces a pick in the tank window; the name check below confirms the spawned
        // player came from this prefab.
        GameManager.SelectedTank = new TankEntity { Name = prefab, NeedLevel = new[] { -1 }, Prefabs = new[] { Resources.Load<GameObject>("Prefabs/" + prefab) } };
        game.Do("click PlayButton", "wait 4");
        Assert.Equal(prefab + "(Clone)", Player.name);
        if (!keepEnemies)
            foreach (ChaseTank t in Enemies())
                Object.Destroy(t.gameObject);
        // One frame lets the destroyed enemies leave before the test reads the scene.
        Engine.Step();
        return game;
    }

    /// <summary>An empty object on the ground to tap at, offset from the player.</summary>
    static void Mark(string name, float x, float z)
    {
        new GameObject(name).transform.position = Player.position + new Vector3(x, 0, z);
    }

    /// <summary>Taps the mark and follows the first shot that leaves until it ends; returns where it ended.</summary>
    static Vector3 Landing(Game game, string mark)
    {
        game.Do("tap " + mark);
        // Single demands exactly one projectile right after the tap, so the tap must fire one
        // shell.
        ProjectileBase shell = Shots().Single();
        Vector3 at = shell.transform.position;
        // The lambda records the shell's position every frame while it exists, so the last
        // position before it ends is returned; it fails after 8 seconds.
        Assert.True(StepUntil(() => { if (shell != null) at = shell.transform.position; return shell == null; }, 8));
        return at;
    }

    [Fact]
    public void TheStickDrivesTheTank()
    {
        var game = PlayWith("PlayerScout0");
        Vector3 start = Player.position;
        game.Do("stick LeftJoystick 40 0", "wait 2");
        Assert.True(Player.position.x - start.x > 5, Player.position.ToString());
        // The short wait lets the tank settle after release; it must then move less than 0.1 in a
        // whole second.
        game.Do("release LeftJoystick", "wait 0.1");
        Vector3 stopped = Player.position;
        game.Do("wait 1");
        Assert.True(Vector3.Distance(stopped, Player.position) < 0.1f);
    }

    [Fact]
    public void TappingFiresAndEnemiesDieWithExplosionsThatGoBackToThePool()
    {
        var game = PlayWith("PlayerScout0", true);
        ChaseTank enemy = Enemies()[0];
        foreach (ChaseTank t in Enemies().Skip(1))
            Object.Destroy(t.gameObject);
        // Zero sight and speed keep the target still and silent, 15 ahead of the player.
        enemy.LookDistance = enemy.speed = 0;
        enemy.transform.position = Player.position + new Vector3(0, 0.7f, 15);
        game.Do("tap EnemyTank");
        // The ammo view must read 9 right after this first shot.
        Assert.Equal("9", game.Shown("ammoView"));
        game.Do("wait 1");
        Assert.True(enemy.Lives < 3);
        Vector3 at = enemy.transform.position;
        // Up to ten more taps, 0.6 seconds apart, stop as soon as the destroyed enemy compares
        // equal to null.
        for (int i = 0; i < 10 && enemy != null; i++)
            game.Do("tap EnemyTank", "wait 0.6");
        Assert.True(enemy == null);
        // Exactly one active explosion must sit within 0.5 of where the enemy died; after 2.5
        // seconds it is still in the scene but inactive, so it went back to the pool instead of
        // being destroyed.
        GameObject blast = Engine.Objects.Single(go => go.name == "Explosion(Clone)" && go.activeSelf && Vector3.Distance(go.transform.position, at) < 0.5f);
        game.Do("wait 2.5");
        Assert.Contains(blast, Engine.Objects);
        Assert.False(blast.activeSelf);
    }

    [Fact]
    public void OnlyCratesThatMustBeDestroyedCountTowardTheRewardAndAKillCountsOnce()
    {
        var game = PlayWith("PlayerScout0", true);
        int money = GameManager.Moneys;
        foreach (ChaseTank t in Enemies())
            t.LookDistance = 0;
        foreach (DestructableBox box in Object.FindObjectsOfType<DestructableBox>())
            box.Damage(1);
        ChaseTank first = Enemies()[0];
        first.Damage(5);
        // The second hit lands on a tank already killed; if it counted the kill again the win
        // could come early, which the next check rules out.
        first.Damage(5);
        game.Do("wait 1");
        Assert.False(InputManager.i.winView.gameObject.activeSelf);
        foreach (ChaseTank t in Enemies())
            t.Damage(5);
        game.Do("wait 1");
        Assert.True(InputManager.i.winView.gameObject.activeSelf);
        // A third of the reward each for the win, every crate that counts and full lives.
        Assert.Equal(money + GameManager.SelectedLevel.RewardMoney / 3 * 3, (int)GameManager.Moneys);
        game.Do("click OnWinPanelOkClick", "wait 4");
        Assert.Contains("StarsBelt: 3 stars", game.Do("show"));
    }

    [Fact]
    public void TheSecondGradeScoutSwitchesBetweenItsSpreadingMultiGunAndItsStraightGun()
    {
        var game = PlayWith("PlayerScout1");
        Mark("Ahead", 0, 20);
        game.Do("tap Ahead", "wait 0.1");
        // DeltaAngle turns each yaw into the range -180 to 180, so 350 becomes -10 and the spread
        // sorts as -10, 0, 10.
        float[] yaws = Shots().Select(s => Mathf.DeltaAngle(0, s.transform.eulerAngles.y)).OrderBy(y => y).ToArray();
        Assert.Equal(3, yaws.Length);
        Assert.Equal(new[] { -10f, 0f, 10f }, yaws.Select(y => (float)System.Math.Round(y)));

        // Waiting 3 seconds lets the earlier shots end so each Shots count covers only the new
        // tap.
        game.Do("wait 3", "click SelectGun 0", "tap Ahead", "wait 0.1");
        Assert.Single(Shots());
        game.Do("wait 3", "click SelectGun 1", "tap Ahead", "wait 0.1");
        Assert.Equal(3, Shots().Length);
    }

    [Fact]
    public void TheBallisticGunLandsOnTheTappedPointOrAtItsReachAndBurstsIntoShards()
    {
        var game = PlayWith("PlayerMortar0");
        Mark("Near", 6, 14);
        Vector3 landed = Landing(game, "Near"), mark = Player.position + new Vector3(6, 0, 14);
        // Height is ignored, so only the ground distance to the mark is compared.
        landed.y = mark.y;
        Assert.True(Vector3.Distance(landed, mark) < 0.6f, landed.ToString());
        // Six projectiles remain after the shell ends: the shards it burst into.
        Assert.Equal(6, Shots().Length);
        game.Do("wait 1.5");
        Mark("Far", 0, 40);
        landed = Landing(game, "Far");
        // The mark is 40 ahead, but the shell comes down only 26 to 27 ahead, the gun's reach.
        Assert.InRange(landed.z - Player.position.z, 26, 27);
    }

    [Fact]
    public void BallisticHeightByDistanceAgreesWithHeightByTime()
    {
        float angle = 60, speed = 16, distance = 10;
        // Horizontal travel takes distance / (speed·cos angle): 10 / (16 × 0.5) = 1.25 seconds,
        // and both height formulas must agree there to three decimals.
        float time = distance / (speed * Mathf.Cos(angle * Mathf.Deg2Rad));
        Assert.Equal(Ballistic.BallisticHeightByTime(angle, speed, time), Ballistic.BallisticHeightByDistance(angle, speed, distance), 3);
    }

    [Fact]
    public void ThePlasmaGunStopsAtOverheatAndFiresAgainOnceCooled()
    {
        var game = PlayWith("PlayerPlasma0");
        Mark("Side", 20, 0);
        for (int i = 0; i < 4; i++)
            game.Do("tap Side", "wait 0.35");
        // Four taps 0.35 apart give only three shots: the fourth is refused at overheat.
        Assert.Equal(3, Shots().Length);
        game.Do("wait 3", "tap Side");
        // Three seconds later the gun is still too hot to fire; four more seconds cool it enough
        // for one shot.
        Assert.Empty(Shots());
        game.Do("wait 4", "tap Side");
        Assert.Single(Shots());
    }

    [Fact]
    public void AShotPassesThroughAsManyTargetsAsItPiercesAndStopsAtTheNext()
    {
        var game = PlayWith("PlayerPlasma0");
        // Crates are grouped by z, the largest group is taken as the row, and it is sorted by x so
        // the player, set 6 to the left facing +x, meets them in order.
        DestructableBox[] row = Object.FindObjectsOfType<DestructableBox>().GroupBy(b => b.transform.position.z)
            .OrderByDescending(g => g.Count()).First().OrderBy(b => b.transform.position.x).ToArray();
        Player.position = row[0].transform.position - new Vector3(6, 0, 0);
        Player.rotation = Quaternion.LookRotation(Vector3.right);
        Mark("Beyond", 30, 0);
        game.Do("wait 0.5", "tap Beyond", "wait 1");
        Assert.True(row[0] == null && row[1] == null);
        Assert.True(row[2] != null);
    }

    [Fact]
    public void NoShotWithoutAmmoOrInTheDeadZoneAndTheAmmoLoadsBack()
    {
        var game = PlayWith("PlayerScout0");
        Mark("Ahead", 0, 15);
        // A press and release at screen point (20, 20), in the dead zone, must fire nothing.
        Pointer.Down(new Vector2(20, 20));
        Engine.Step();
        Pointer.Up(new Vector2(20, 20));
        Engine.Step();
        Assert.Empty(Shots());
        GamemodeManager.Player.Weapon.Ammo = 0;
        game.Do("tap Ahead");
        Assert.Empty(Shots());
        // After 1.1 seconds one round has loaded back, so the next tap fires it and the view drops
        // to 0.
        game.Do("wait 1.1");
        Assert.Equal("1", game.Shown("ammoView"));
        game.Do("tap Ahead");
        Assert.Single(Shots());
        Assert.Equal("0", game.Shown("ammoView"));
    }

    [Fact]
    public void AnEnemyTankMovesSlowerInTheFrictionZoneAndAtFullSpeedAfter()
    {
        PlayWith("PlayerScout0", true);
        Bounds zone = Object.FindObjectOfType<PhisicsZones>().GetComponent<BoxCollider>().bounds;
        ChaseTank tank = Enemies()[0];
        tank.LookDistance = 0;
        tank.timeZeroPos = 100;
        // The y offset cancels the zone centre's height so the tank sits at 0.7, and it starts 2
        // past the zone's far z side.
        tank.transform.position = zone.center + new Vector3(0, 0.7f - zone.center.y, zone.extents.z + 2);
        Engine.Step();
        // The path runs straight along -z through the whole zone and 10 beyond it.
        tank.GetComponent<Seeker>().StartPath(ABPath.Construct(tank.transform.position, tank.transform.position - new Vector3(0, 0, zone.size.z + 10)));
        float Speed()
        {
            Vector3 from = tank.transform.position;
            Engine.Run(0.5f);
            return Vector3.Distance(from, tank.transform.position) / 0.5f;
        }
        // The test point takes the zone centre's height, so only the tank's x and z decide whether
        // it is inside.
        Assert.True(StepUntil(() => zone.Contains(new Vector3(tank.transform.position.x, zone.center.y, tank.transform.position.z)), 5));
        Engine.Run(0.5f);
        // Inside the zone the tank covers 0.5 to 1.5 per second; once 1.5 past the zone and a
        // second later it must reach 2.5 to 3.5.
        Assert.InRange(Speed(), 0.5f, 1.5f);
        Assert.True(StepUntil(() => tank.transform.position.z < zone.min.z - 1.5f, 15));
        Engine.Run(1);
        Assert.InRange(Speed(), 2.5f, 3.5f);
    }

    [Fact]
    public void ThePlayersTankDrivesSlowerInTheFrictionZoneAndAtFullSpeedAfter()
    {
        var game = PlayWith("PlayerScout0");
        Bounds zone = Object.FindObjectOfType<PhisicsZones>().GetComponent<BoxCollider>().bounds;
        // The player starts 5 before the zone, on its centre line, and the stick then drives it
        // along +z straight through.
        Player.position = new Vector3(zone.center.x, Player.position.y, zone.min.z - 5);
        float Speed()
        {
            Vector3 from = Player.position;
            // Time passes through a command wait so the held stick keeps driving during the
            // measurement.
            game.Do("wait 0.5");
            return Vector3.Distance(from, Player.position) / 0.5f;
        }
        game.Do("stick LeftJoystick 0 60");
        Assert.InRange(Speed(), 5.5f, 6.5f);
        Assert.True(StepUntil(() => Player.position.z > zone.min.z + 1, 3));
        Assert.InRange(Speed(), 1.5f, 2.5f);
        Assert.True(StepUntil(() => Player.position.z > zone.max.z + 1, 10));
        game.Do("wait 1");
        Assert.InRange(Speed(), 5.5f, 6.5f);
    }
}
