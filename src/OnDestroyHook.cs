using UnityEngine;

/// <summary>
/// Tells the spawner that made its object when the object is destroyed, freeing a spawn slot.
/// </summary>
public class OnDestroyHook : MonoBehaviour
{
    private EnemySpawnerContinuous _spawner;

    public void Init(EnemySpawnerContinuous spawner)
    {
        _spawner = spawner;
    }

    void OnDestroy()
    {
        if (_spawner != null)
            _spawner.Destruct(gameObject);
    }
}
