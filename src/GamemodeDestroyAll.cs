using UnityEngine;

public class GamemodeDestroyAll : GamemodeBase
{
    public const float TotalRoundTime = 300;
    public EnemySpawnerDestroyAll Spawner;
    
    /// <summary>
    /// -1 means "none yet", and the first event moves a counter to 1. Both start equal, so the "all
    /// killed" branch also matches before anything has spawned.
    /// </summary>
    protected int _enemiesSpawned = -1, _enemiesKilled = -1;

    protected int _nextBlueSpawnPoint = -1;

    public override LevelType GetGamemodeType()
    {
        return LevelType.DestroyAll;
    }

    public override bool IsUsingTeams()
    {
        return true;
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ СТАРТЕ УРОВНЯ]
    /// Метод для настройки игрового режима
    /// </summary>
    public override void OnSetup()
    {
        base.OnSetup();

        _enemiesKilled = -1;
        _enemiesSpawned = -1;
       
        StartCoroutine(Spawner.Spawn());
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ ОКОНЧАНИИ УРОВНЯ]
    /// Метод для очистки игрового режима
    /// </summary>
    public override void OnTearDown()
    {
        _enemiesKilled = -1;
        _enemiesSpawned = -1;
    }

    /// <summary>
    /// Возвращает результат игровой сессии
    /// </summary>
    public override RoundResult GetResult()
    {
        return new RoundResult
        {
            TimePassed = Time.timeSinceLevelLoad,
            EnemiesKilled = _enemiesKilled,
            Shoots = Shoots,
            Hits = Hits,
            HpLost = HpLost
        };
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ КАЖДЫЙ КАДР]
    /// Метод проверяет окончание уровня
    /// </summary>
    public override bool IsRoundFinished() 
    {
        if (Time.timeSinceLevelLoad < 5)
        {
            return false;
        }

        // For example, 3 spawned and 3 killed while spawning continues keeps the round running and
        // clears WaveSpawned.
        if(_enemiesSpawned == _enemiesKilled && !Spawner.SpawnEnded)
        {
            Spawner.WaveSpawned = false;
            return false;
        }

        // If spawning ends with no enemy spawned, both counters are still -1 and the round
        // finishes.
        if (_enemiesSpawned == _enemiesKilled && Spawner.SpawnEnded)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ ПОЯВЛЕНИИ ВРАЖЕСКОГО ТАНКА]
    /// </summary>
    public override void EnemySpawned()
    {
        if(_enemiesSpawned == -1)
        {
            _enemiesSpawned = 0;
        }

        _enemiesSpawned++;
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ УНИЧТОЖЕНИИ ВРАЖЕСКОГО ТАНКА]
    /// </summary>
    public override void EnemyKilled(bool Turret)
    {

        // Turret kills are not counted toward the kill total.
        if (Turret)
            return;
        
        if (_enemiesKilled == -1)
        {
            _enemiesKilled = 0;
        }

        _enemiesKilled++;
    }
}
