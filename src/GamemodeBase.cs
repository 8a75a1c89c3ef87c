using UnityEngine;

/// <summary>
/// Base for game modes. Update polls IsRoundFinished only on the current mode.
/// </summary>
public abstract class GamemodeBase : MonoBehaviour 
{
    public GameObject BossObject;
    //GamemodeManager
    protected GamemodeManager GM_PVE;

    //Время в секундах с первой попытки завершения уровня
    private float m_EndRoundTime;
    private float m_LastRealTime;

 

    private bool _isEnded = false;

    //Значения необходимые для подсчета награды
    protected int Hits;
    protected float HpLost;
    protected int Shoots;

    public abstract LevelType GetGamemodeType();
    public abstract bool IsUsingTeams();

    public abstract void OnTearDown();
    public abstract RoundResult GetResult();
    /// <summary>
    /// /// [ВЫЗЫВАЕТСЯ КАЖДЫЙ КАДР]
    /// /// Покдается есть ли условия для окончания раунда
    /// </summary>
    /// <returns></returns>
    public abstract bool IsRoundFinished();

    /// <summary>
    /// [ВЫЗЫВАЕТСЯ ПРИ СТАРТЕ УРОВНЯ]
    /// Метод для настройки игрового режима
    /// </summary>
    public virtual void OnSetup()
    {
        // Null when the registered manager is not a GamemodeManager.
        GM_PVE = GamemodeManagerBase.Singleton as GamemodeManager;

        //Создание босса - должно быть разделено
        if (this is GamemodeBoss || this is GamemodeArena)
        {
            BossObject = Instantiate(GameManager.SelectedLevel.Boss, GM_PVE.SpawnBossPoint.transform.position, GM_PVE.SpawnBossPoint.transform.rotation);
        }
        else if (this is GamemodeDestroyBase)
        {
            BossObject = Instantiate(GameManager.SelectedLevel.Boss, GM_PVE.SpawnBasePoint.transform.position, GM_PVE.SpawnBasePoint.transform.rotation);
        }
        // Set for every mode except Arena, including DestroyAll.
        if (!(this is GamemodeArena))
        {
            GM_PVE.BossSpawn = true;
        }   
    }

    //Используются если необходимо вычислять награду уровня
    public void AddHit()
    {
        Hits++;
    }
    public void AddLostHp(float hp)
    {
        HpLost += hp;
    }
    public void AddShoot()
    {
        Shoots++;
    }

    public virtual void EnemySpawned() { }
    public virtual void EnemyKilled(bool Turret) { }

    /// <summary>
    /// Вызывается выполнение условия для завершения уровня.
    /// </summary>
    private void Update()
    {
        // Every mode component has this Update. Only the current mode acts.
        if (GamemodeManager.CurrentGamemode != this)
        {
            return;
        }

        if (IsRoundFinished())
        {
            // Uses real time, so timeScale has no effect. The finish condition must hold
            // continuously for over 0.2 s before the round ends.
            m_EndRoundTime += Time.realtimeSinceStartup - m_LastRealTime;

            if (m_EndRoundTime > 0.2f)
            {
                OnRoundEnd();
            }
        }
        else
        {
            // Any frame that is not finished resets the timer and blocks level switching.
            GameManager.CanSwitchToNextLevel = false;
            m_EndRoundTime = 0f;
        }

        m_LastRealTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// [Вызывается при окончании уровня]
    /// </summary>
    private void OnRoundEnd()
    {
      
        // Как только выполняется условие победы - отключаем управление, деактивируем всех юнитов, показыаем выйгрыш. 
        if (!_isEnded)
        {
            //Формируем класс с результатами игровой сессии до очистки поля, чтобы убитые при этом танки не попали в счёт
            GameManager.LastLevelResult = GetResult();

            // Every non-player vehicle takes int.MaxValue damage, after the result above has been
            // captured.
            Vehicle[] vehicles = FindObjectsOfType<Vehicle>();
            
            foreach (Vehicle vehicle in vehicles)
            {
                if (vehicle is PlayerController) continue;
                
                vehicle.Damage(int.MaxValue);
                
            }

            ProjectileBase[] projectiles = FindObjectsOfType<ProjectileBase>();
            foreach (ProjectileBase p in projectiles)
            {
                // Projectiles are deinitialised so none resolve after the round ends.
                p.DeInit();
            }

            if (GameManager.SelectedLevel == null)
                LevelsContainer.I.SelectLevel(1, 0);

            GameManager.CanSwitchToNextLevel = true;
            //Отключаем управление и включаем окно выйгрыша
            InputManager.i.DisableInput();
            InputManager.i.winView.Show();
            // Set before PayReward so this block runs only once, even if the payment throws.
            _isEnded = true;
            GameManager.PayReward();
            }

       
      
    }

    /// <summary>
    /// Метод возвращает время окончания уровня
    /// </summary>
    public float GetEndRoundTime()
    {
        return m_EndRoundTime;
    }
    
}
