using UnityEngine;

/// <summary>
/// Режим "Арена" - Уничтожение всех вражеских танков
/// </summary>

public class GamemodeArena : GamemodeDestroyAll
{
    public override LevelType GetGamemodeType()
    {
        return LevelType.Arena;
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ СТАРТЕ УРОВНЯ]
    /// Метод для настройки игрового режима
    /// </summary>
    public override void OnSetup()
    {
        // Must be found before base.OnSetup, which starts Spawner.Spawn.
        Spawner = GameObject.FindObjectOfType<EnemySpawnerDestroyAll>();

        base.OnSetup();
        // The boss created by the base class starts hidden. base.OnSetup does not set BossSpawn
        // for Arena, so the round cannot finish until something sets it.
        if (BossObject != null)
            BossObject.SetActive(false);
        
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ ОКОНЧАНИИ УРОВНЯ]
    /// Метод для очистки игрового режима
    /// </summary>
    public override void OnTearDown()
    {
        base.OnTearDown();
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ КАЖДЫЙ КАДР]
    /// Метод проверяет окончание уровня
    /// </summary>
    public override bool IsRoundFinished()
    {
        // No round finishes in the first 5 seconds after level load.
        if(Time.timeSinceLevelLoad < 5)
        {
            return false;
        }

        // Every spawned enemy is dead but spawning continues, so Spawner.WaveSpawned is cleared.
        if(_enemiesSpawned == _enemiesKilled && !Spawner.SpawnEnded)
        {
            Spawner.WaveSpawned = false;
            return false;
        }

        // Finishing also needs the boss object destroyed, which Unity reports as null.
        if(_enemiesSpawned == _enemiesKilled && BossObject == null && GM_PVE.BossSpawn)
        {
            return true;
        }
        return false;
    }
 }
