using UnityEngine;

/// <summary>
/// Класс-менеджер спавна эффектов взрывов
/// </summary>

public class ExplosionSpawner : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run, or created on demand by the Singleton getter.
    /// </summary>
    public static ExplosionSpawner I; ///< Синглтон экземпляр класса

    /// <summary>
    /// Синглтон - Аналог статики для использования в рамках сцено-ЗАВИСИМОГО режима.
    /// </summary>
    public static ExplosionSpawner Singleton
    {
        get
        {
            // When no spawner has registered yet, one is added to the scene object named
            // "InGameManagers".
            if (I == null)
                I = GameObject.Find("InGameManagers").AddComponent<ExplosionSpawner>();

            if (I == null)
                throw new System.Exception("InGameManagers - don't found [ExplosionSpawner]");

            return I;
        }
    }

    public GameObject StandartExplosion; ///< Префаб стандартного взрыва
    public GameObject StardartSpelledExplosion; ///< Префаб взрыва с закляцинем
    public GameObject StandartNotPenetratedExplosion; ///< Префаб взрыва "HE"

    private void Awake()
    {
        // A second spawner destroys its whole GameObject, not just this component, so only the
        // first instance survives.
        if (I != null)
        {
            Destroy(gameObject);
        }
        else I = this;
    }

    private FastPool _standartExpPool; ///< Пул стандартного взрыва
    private FastPool _standartSpelledExpPool; ///< Пул взрыва с закляцинем
    private FastPool _standartNotPenetratedExpPool; ///< Пул взрыва "HE"

    /// <summary>
    /// При инициализации класса - заполняются пулы взрывов
    /// </summary>
    private void Start()
    {
        // Pools are fetched in Start, after every Awake has run. PlaceExplosion called before
        // Start finds the pools unset.
        _standartExpPool = FastPoolManager.GetPool(StandartExplosion, true);
        _standartSpelledExpPool = FastPoolManager.GetPool(StardartSpelledExplosion, true);
        _standartNotPenetratedExpPool = FastPoolManager.GetPool(StandartNotPenetratedExplosion, true);
    }

    /// <summary>
    /// Метод для спавна взрыва
    /// </summary>
    /// <param name="type">тип взрыва</param>
    /// <param name="position">позиция спавна</param>
    /// <param name="rotation">поворот</param>
    /// <param name="lifeTime">время жизни взрыва </param>
    public void PlaceExplosion(ExplosionType type, Vector3 position, Quaternion rotation, float lifeTime)
    {
        // The spawner's own GameObject marks "nothing spawned". An unknown type leaves it in
        // place, so the activation block below is skipped.
        GameObject whoSpawn = gameObject;
        FastPool pool = _standartExpPool;
        switch (type)
        {
            case ExplosionType.Standart:
                whoSpawn = _standartExpPool.FastInstantiate(position, rotation);
                pool = _standartExpPool;
                break;
            case ExplosionType.StandartSpelled:
                whoSpawn = _standartSpelledExpPool.FastInstantiate(position, rotation);
                pool = _standartSpelledExpPool;
                break;
            case ExplosionType.StandartNotPenetrated:
                whoSpawn = _standartNotPenetratedExpPool.FastInstantiate(position, rotation);
                pool = _standartNotPenetratedExpPool;
                break;
            default:
                Debug.LogError("Wrong Explosion TYPE: " + type);
                break;
        }

        if (whoSpawn != gameObject)
        {
            whoSpawn.SetActive(true);

            // Without a TimedPooledDestroy instance, the explosion stays active and nothing here
            // schedules its release back to the pool.
            if (TimedPooledDestroy.i != null)
            {
                TimedPooledDestroy.i.PooledDestroy(pool, whoSpawn, lifeTime);
            }
        }
    }
}
