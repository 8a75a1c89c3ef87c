/*
 * Starts levels through the game's command script and checks how ChaseTank enemies act: wandering
 * on random paths, spotting and shooting the player, picking the nearest visible target tagged
 * red, chasing the last seen point and giving up, shooting a crate in front of them, leaving the
 * base gate, the base falling at zero hp, and the patrol tank on the map. Each test steers the
 * tanks by setting public fields such as LookDistance, speed and position, runs frames with
 * StepUntil or Engine.Run, and then reads _state, _target and the Seeker's current path.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>Enemy tanks in a level (wander, sight, shoot, chase, trash, base gate) and the map's patrol.</summary>
public class EnemyTests
{
    static ChaseTank[] Enemies() => Object.FindObjectsOfType<ChaseTank>();

    /// <summary>Runs frames until the condition holds, at most the given seconds; true if it held.</summary>
    static bool StepUntil(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60; i++, Engine.Step())
            if (done())
                return true;
        return done();
    }

    /// <summary>A level picked on the map through the tank window's Play, as the menu does.</summary>
    static Game PlayLevel(int id)
    {
        var game = new Game().PastLanguage();
        game.Do("tap LevelDrawler 0", "wait 3");
        // Ids start at 0 while scene names start at 1, so id 2 must load Level3.
        LevelsContainer.I.SelectLevel(0, id);
        game.Do("click PlayButton", "wait 4");
        Assert.Equal("Level" + (id + 1), Application.loadedLevelName);
        return game;
    }

    [Fact]
    public void EnemiesWanderOnRandomPaths()
    {
        new Game().PastLanguage().Play(0);
        ChaseTank[] tanks = Enemies();
        foreach (ChaseTank t in tanks)
            t.LookDistance = 0;
        Vector3[] start = tanks.Select(t => t.transform.position).ToArray();
        Engine.Run(8);
        for (int i = 0; i < tanks.Length; i++)
        {
            Assert.Equal(ChaseTankState.Wandering, tanks[i]._state);
            Assert.IsType<RandomPath>(tanks[i].GetComponent<Seeker>().GetCurrentPath());
            Assert.True(Vector3.Distance(start[i], tanks[i].transform.position) > 3, tanks[i].transform.position.ToString());
        }
    }

    [Fact]
    public void EnemyInSightShootsThePlayerTurningItsTurret()
    {
        var game = new Game().PastLanguage().Play(0);
        Transform player = GamemodeManager.Player.transform;
        ChaseTank shooter = Enemies()[0];
        shooter.transform.position = player.position + new Vector3(0, 0.7f, 15);
        string full = game.Shown("hpView");
        Assert.True(StepUntil(() => game.Shown("hpView") != full, 10));
        // A single hit takes exactly one from the shown hp.
        Assert.Equal((int.Parse(full) - 1).ToString(), game.Shown("hpView"));
        Assert.Equal(ChaseTankState.Shooting, shooter._state);
        Assert.Equal("Hull", shooter._target.name);
        Vector3 aim = shooter.TurretObject.transform.forward, toPlayer = player.position - shooter.transform.position;
        // Heights are zeroed so only the turret's yaw is compared, within 10 degrees.
        aim.y = toPlayer.y = 0;
        Assert.True(Vector3.Angle(aim, toPlayer) < 10, Vector3.Angle(aim, toPlayer).ToString());
    }

    [Fact]
    public void TheNearestOpponentInSightIsPicked()
    {
        new Game().PastLanguage().Play(0);
        ChaseTank tank = Enemies()[0];
        Object.Destroy(Enemies()[1].gameObject);
        // Zero speed keeps the tank still, so the distances below hold while it picks.
        tank.speed = 0;
        tank.transform.position = GamemodeManager.Player.transform.position + new Vector3(0, 0.7f, 20);
        GameObject Red(string name, float x, float z)
        {
            var go = new GameObject(name) { tag = "red" };
            go.AddComponent<BoxCollider>();
            go.transform.position = tank.transform.position + new Vector3(x, 0.3f, z);
            return go;
        }
        // The player's hull, 20 away, comes first in the scene.
        Red("Mid", 10, 0);
        Red("Far", -9, -12);
        // The untagged wall sits at x -4, on the line from the tank to HiddenNear at x -8, so
        // HiddenNear is out of sight.
        Red("Wall", -4, 0).tag = "Untagged";
        Red("HiddenNear", -8, 0);
        // Visible distances are Mid 10, Far √(81 + 144) = 15 and the hull 20, so Mid must win
        // although HiddenNear, at 8, is nearer.
        Assert.True(StepUntil(() => tank._target != null, 3));
        Assert.Equal("Mid", tank._target.name);
    }

    [Fact]
    public void OutOfSightTheTankChasesTheLastSeenPointThenGivesUpWhileATurretNeverChases()
    {
        new Game().PastLanguage().Play(0);
        PlayerController player = GamemodeManager.Player;
        // The high lives keep the player alive through the whole chase.
        player.Lives = 1000;
        Enemies()[0].transform.position = player.transform.position + new Vector3(0, 0.7f, 15);
        ChaseTank turret = Object.Instantiate(Resources.Load<GameObject>("Prefabs/EnemyTurret"), player.transform.position + new Vector3(8, 0, 6), Quaternion.identity).GetComponent<ChaseTank>();
        ChaseTank tank = null;
        // The lambda stores the first non-turret tank found Shooting in tank, so tank is set once
        // this returns true.
        Assert.True(StepUntil(() => turret._target != null && (tank = Enemies().FirstOrDefault(t => !t.I_Turret && t._state == ChaseTankState.Shooting)) != null, 15));
        Vector3 seen = player.transform.position, turretAt = turret.transform.position;
        // Hiding the hull takes the player out of sight; one frame later the tank must be chasing
        // toward where the player was last seen.
        player.transform.Find("Hull").gameObject.SetActive(false);
        Engine.Step();
        Assert.Equal(ChaseTankState.Chasing, tank._state);
        Assert.True(Vector3.Distance(tank.GetComponent<Seeker>().GetCurrentPath().vectorPath.Last(), seen) < 2);
        float nearest = float.MaxValue;
        bool turretChased = false;
        // Until the tank's path turns into a RandomPath, the lambda tracks its nearest approach to
        // the seen point and whether the turret ever chased.
        Assert.True(StepUntil(() =>
        {
            nearest = Mathf.Min(nearest, Vector3.Distance(tank.transform.position, seen));
            turretChased |= turret._state == ChaseTankState.Chasing;
            return tank.GetComponent<Seeker>().GetCurrentPath() is RandomPath;
        }, 25));
        Assert.True(nearest < 3, nearest.ToString());
        Assert.Equal(ChaseTankState.Wandering, tank._state);
        Assert.False(turretChased);
        Assert.Null(turret._target);
        // Exact equality shows the turret never moved.
        Assert.Equal(turretAt, turret.transform.position);
    }

    [Fact]
    public void AStalledTankShootsTheTrashInFrontOfIt()
    {
        new Game().PastLanguage().Play(0);
        DestructableBox crate = Object.FindObjectOfType<DestructableBox>();
        foreach (ChaseTank t in Enemies())
            t.LookDistance = 0;
        ChaseTank tank = Enemies()[0];
        // With no speed or turning the tank cannot go around, and facing +z from 3 behind it the
        // crate is straight in front.
        tank.speed = tank.turningSpeed = 0;
        tank.transform.position = crate.transform.position + new Vector3(0, 0.7f, -3);
        tank.transform.rotation = Quaternion.identity;
        Assert.True(StepUntil(() => crate == null, 5));
    }

    [Fact]
    public void InDestroyBaseANewTankDrivesOutOfTheBaseGate()
    {
        PlayLevel(2);
        foreach (ChaseTank t in Enemies())
            t.Damage(100);
        Engine.Step();
        ChaseTank fresh = null;
        // The lambda stores the first tank found spawning in fresh.
        Assert.True(StepUntil(() => (fresh = Enemies().FirstOrDefault(t => t._state == ChaseTankState.SpawningFromBase)) != null, 5));
        Vector3 start = fresh.transform.position, forward = fresh.transform.forward;
        Assert.Contains(Object.FindObjectsOfType<SpawnPoint>(), p => Vector3.Distance(p.transform.position, start) < 0.1f);
        Assert.True(StepUntil(() => fresh._state == ChaseTankState.Wandering, 5));
        Vector3 moved = fresh.transform.position - start;
        // Movement must run along the starting forward: a move of (0, 0, 2) with forward (0, 0, 1)
        // gives dot 2 and cross 0.
        Assert.True(Vector3.Dot(moved, forward) > 0.5f && Vector3.Cross(moved, forward).magnitude < 0.1f, moved.ToString());
    }

    [Fact]
    public void TheEnemyBaseFallsAtExactlyZeroHp()
    {
        PlayLevel(2);
        EnemyBase enemyBase = Object.FindObjectOfType<EnemyBase>();
        // Damage equal to the full hp must be enough; the step lets the destroyed base leave
        // before the null check.
        enemyBase.Damage(enemyBase.hp);
        Engine.Step();
        Assert.True(enemyBase == null);
    }

    [Fact]
    public void ThePatrollingTankOnTheMapMoves()
    {
        var game = new Game().PastLanguage();
        // Only the "tank " lines of the show output are kept, so after 3 seconds they must differ.
        string Tanks() => string.Join("\n", game.Do("show").Split('\n').Where(l => l.StartsWith("tank ")));
        string before = Tanks();
        game.Do("wait 3");
        Assert.NotEmpty(before);
        Assert.NotEqual(before, Tanks());
    }
}
