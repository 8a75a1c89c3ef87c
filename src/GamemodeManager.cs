/*
 * Runs one round of play in a scene. On Awake it resets the destruction counters and finds the
 * ground object. It then builds a table of mode components indexed by LevelType value and takes
 * the mode from the selected level. The chosen mode is set up and all others are torn down,
 * OptionalObjects are toggled to match, the pathfinding graph is rescanned, and the player's tank
 * is spawned at the red point. Other code reads the active mode through the static CurrentGamemode
 * and asks GetSpawnPoint for per-team spawn transforms.
 */
using UnityEngine;
using Pathfinding;

/// <summary>
/// Класс-менеджер (синглтон) отвечающий за раунды (levels)
/// </summary>

public class GamemodeManager : GamemodeManagerBase 
{
    [System.Serializable]
    public class TeamConfig
    {
        public int LayerNumber;
        public string Tag = string.Empty;
        public Color TeamColor = Color.white;
    }

    public GameObject SpawnBossPoint;
    public GameObject SpawnBasePoint;
    /// <summary>
    /// GamemodeBase.OnSetup sets this to true for every mode except Arena. Boss and DestroyBase
    /// rounds can only end while it is true and the boss object is gone.
    /// </summary>
    public bool BossSpawn;

    public static PlayerController Player; ///> Ссылка на объект танка игрока *

    public AstarPath astar;

    public Transform RedSpawnPoint;
    public Transform[] BlueSpawnPoints;

    //кол-во объедков для определения прогресса уничтожения стартового окружения в гаммоде DestroyAll
    public static int DestroingObjectsCount;
    /// <summary>
    /// PayReward divides this by DestroingObjectsCount to get the destroyed share, and Awake resets
    /// both to 0.
    /// </summary>
    public static int DestroingObject;
    /// <summary>
    /// PayReward divides the player's lives by this value to get the life share.
    /// </summary>
    public static float PlayersLifeMax;

    /// <summary>
    /// Starts at -1 so that the first blue request returns index 0.
    /// </summary>
    private int _nextBlueSpawnPoint = -1;
    public Transform GetSpawnPoint(Team team)
    {
		if(team == Team.Blue)
        {
            switch (SelectedGamemode)
            {
                case LevelType.DestroyBase:
                    return EnemyBase.Singleton.getNextPoint;
                default:
                    // Blue points are handed out in rotation: with 3 points the order is 0, 1, 2,
                    // 0, 1 and so on. At least one point must be assigned, or indexing throws.
                    _nextBlueSpawnPoint++;
                    if (_nextBlueSpawnPoint >= BlueSpawnPoints.Length)
                    {
                        _nextBlueSpawnPoint = 0;
                    }
                    return BlueSpawnPoints[_nextBlueSpawnPoint];
            }

        }
        else
        {
            // Any team other than Blue gets the single red point.
            return RedSpawnPoint;
        }
    }

    /// <summary>
    /// Выбранный свойством режим игры
    /// </summary>
    public static GamemodeBase CurrentGamemode
    {
        // Returns null when no manager has registered as the singleton.
        get { return GamemodeManagerBase.Singleton ? (GamemodeManagerBase.Singleton as GamemodeManager).GetCurrentGamemode() : null; }
    }

    /// <summary>
    /// Выбранный режим игры
    /// </summary>
    public LevelType SelectedGamemode;

    private GamemodeBase[] m_Gamemodes;

    protected override void Awake()
    {
        // Registers the singleton before any mode is set up, because GamemodeBase.OnSetup reads
        // GamemodeManagerBase.Singleton.
        base.Awake();

        DestroingObjectsCount = 0;
        DestroingObject = 0;

        // The scene needs an object tagged "GroundObject"; without one, reading .transform of the
        // null result throws.
        GamemodeManagerBase.Ground = GameObject.FindGameObjectWithTag("GroundObject").transform;

        // The order matters: the mode table must exist before the mode is chosen, and the mode
        // must be chosen before setup.
        FindGamemodes();
        FindCurrentMapMode();
        InitiateSelectedGamemode();
        // UpgradeStage is used as an index into the tank's Prefabs.
        Instantiate(GameManager.SelectedTank.Prefabs[GameManager.SelectedTank.UpgradeStage], RedSpawnPoint.position, RedSpawnPoint.rotation);
    }

    /// <summary>
    /// Метод для инициализации режимов игры
    /// </summary>
    private void FindGamemodes()
    {
        // Slots are indexed by the LevelType numeric value, as InitiateSelectedGamemode and
        // GetGamemode both use (int)mode. Slot 3 stays null, and an Arena component is added if
        // none exists.
        m_Gamemodes = new GamemodeBase[5];
        m_Gamemodes[0] = GetComponent<GamemodeDestroyAll>();
        m_Gamemodes[1] = GetComponent<GamemodeBoss>();
        m_Gamemodes[2] = GetComponent<GamemodeDestroyBase>();
        m_Gamemodes[3] = null;
        if (GetComponent<GamemodeArena>() != null)
            m_Gamemodes[4] = GetComponent<GamemodeArena>();
        else
            m_Gamemodes[4] = gameObject.AddComponent<GamemodeArena>();
    }

    /// <summary>
    /// Метод установки текущего режима игры
    /// </summary>
    private void FindCurrentMapMode()
    {
        if(GameManager.SelectedLevel != null)
        {
            // If no level is selected, the SelectedGamemode value set in the Inspector is kept.
            SelectedGamemode = GameManager.SelectedLevel.Type;
        }
    }

    /// <summary>
    /// Метод активации текущего режима игры
    /// </summary>
    private void InitiateSelectedGamemode()
    {
        for(int i = 0; i < m_Gamemodes.Length; i++)
        {
            if (m_Gamemodes[i] == null)
                continue;
            
            // Only the slot that matches the mode receives OnSetup. Every other non-null slot
            // receives OnTearDown, and null slots are skipped.
            if(i == (int)SelectedGamemode)
            {
                m_Gamemodes[i].OnSetup();
            }
            else
            {
                m_Gamemodes[i].OnTearDown();
            }
        }

        foreach (OptionalObject optObj in FindObjectsOfType<OptionalObject>())
        {
            // An OptionalObject stays active only when its Type equals the selected mode.
            optObj.gameObject.SetActive(optObj.Type == SelectedGamemode); 
        }

        // Runs after the OptionalObjects are toggled, so the scan covers the final active set.
        astar.Scan();
    }

    /// <summary>
    /// Метод возвращает режим игры
    /// </summary>
    public GamemodeBase GetGamemode(LevelType mode)
    {
        // There is no bounds check, and slot 3 returns null.
        return m_Gamemodes[(int)mode];
    }

    /// <summary>
    /// Метод возвращает текущий режим игры
    /// </summary>
    public GamemodeBase GetCurrentGamemode()
    {
        return GetGamemode(SelectedGamemode);
    }
}
