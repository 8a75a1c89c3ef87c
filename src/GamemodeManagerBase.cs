/*
 * Holds the scene manager singleton, which each Awake overwrites so the last one to awaken wins,
 * and a static Ground transform that GamemodeManager assigns. RoundResult holds one round's
 * counters plus a Rewarded flag that GameManager.PayReward checks and sets.
 */
using UnityEngine;

public class GamemodeManagerBase: MonoBehaviour 
{
    public static Transform Ground;

    public GamemodeManager.TeamConfig[] TeamConfigs;

    private static GamemodeManagerBase _singleton;
    public static GamemodeManagerBase Singleton {
        get {
            return _singleton;
        }
    }

    protected virtual void Awake()
    {
        _singleton = this;
    }
}

public class RoundResult
{
    public int EnemiesKilled;
    public float TimePassed;
    public int Shoots;
    public int Hits;
    public float HpLost;
    public bool Rewarded;

    public RoundResult(int enemiesKilled, float timePassed, int shoots, int hits, float hpLost)
    {
        EnemiesKilled = enemiesKilled;
        TimePassed = timePassed;
        Shoots = shoots;
        Hits = hits;
        HpLost = hpLost;
    }

    public RoundResult()
    {}
}
