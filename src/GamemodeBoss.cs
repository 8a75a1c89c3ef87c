using UnityEngine;

public class GamemodeBoss : GamemodeBase 
{
    /// <summary>
    /// -1 means none killed. The first non-turret kill sets it to 1 via Max(-1, 0) + 1. GetResult
    /// reports -1 if nothing was killed.
    /// </summary>
    private int _enemiesKilled = -1;

    public EnemySpawnerContinuous Spawner;
    
    public override LevelType GetGamemodeType()
    {
        return LevelType.Boss;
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

        // The boss is shown here, unlike in Arena where it starts hidden.
        if (BossObject != null)
            BossObject.SetActive(true);

        // Spawner must be assigned. The coroutine runs on this component, so it stops if this
        // object is deactivated or destroyed.
        StartCoroutine(Spawner.Spawn());
    }

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ ОКОНЧАНИИ УРОВНЯ]
    /// Метод для очистки игрового режима
    /// </summary>
    public override void OnTearDown()
    {
        _enemiesKilled = -1;

        if (BossObject != null)
            BossObject.SetActive(false);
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

        // Ends only when the boss object is destroyed. Remaining enemies are ignored.
        if (BossObject == null && GM_PVE.BossSpawn)
        {
            return true;
        }
        return false;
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
    /// [ВЫЗЫВАЕТСЯ ПРИ УНИЧТОЖЕНИИ ВРАЖЕСКОГО ТАНКА]
    /// </summary>
    public override void EnemyKilled(bool Turret)
    {
        base.EnemyKilled(Turret);
        // Turrets are never counted.
        if (!Turret)
            _enemiesKilled = Mathf.Max(_enemiesKilled, 0) + 1;
    }
}
