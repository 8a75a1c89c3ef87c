/*
 * Keeps up to MaxAmount enemies alive for as long as the current gamemode's BossObject exists. On
 * each physics step the Spawn coroutine rolls a random number and spawns the first wave entry
 * whose SpawnChance beats it, at a blue spawn point. It then attaches an OnDestroyHook initialised
 * with this spawner, and Destruct lowers the live count and forgets the object. Start takes the
 * respawn delay and the limit from the selected level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ContinuousWaveEntity
{
    public GameObject Object;
    [Range(0.1f, 1.0f)]
    public float SpawnChance = 0.1f;
}

public class EnemySpawnerContinuous : MonoBehaviour
{

    [Header("Spawn details")]
    public int MaxAmount = 10;
    public List<ContinuousWaveEntity> Waves = new List<ContinuousWaveEntity>();
    private List<GameObject> _spawnedObjects = new List<GameObject>();
    private List<ContinuousWaveEntity> _possibleObjectsToSpawn = new List<ContinuousWaveEntity>();
    [Header("Spawn until objct exists")]
    public GameObject Object;
    private int _currentAmount = 0;
    private float timeSpawn;
    private float timerSpawn;
    public bool allSpawn;
    void Start()
    {
        timeSpawn = GameManager.SelectedLevel.TimeToRespawn;
        // Overrides the inspector value of MaxAmount with the level's tank count.
        MaxAmount = GameManager.SelectedLevel.countTank;
    }

    public IEnumerator Spawn()
    {
        yield return null;
        while (GamemodeManager.CurrentGamemode.BossObject)
        {
            if (_currentAmount < MaxAmount)
            {
                if (GamemodeManager.CurrentGamemode is GamemodeDestroyBase)
                {
                    allSpawn = true;
                }

                // Once allSpawn is set, either from the start in the destroy-base gamemode or
                // after MaxAmount is first reached, each spawn first waits out timerSpawn in 0.1
                // second steps; e.g. timeSpawn 2 means 20 waits. Before that, attempts follow one
                // another every physics step.
                if (allSpawn)
                {
                    while (timerSpawn > 0.0f)
                    {
                        timerSpawn -= 0.1f;
                        yield return new WaitForSeconds(0.1f);
                    }
                }

                timerSpawn = timeSpawn;
                _possibleObjectsToSpawn.Clear();
                float random = Random.Range(0.0f, 1.0f);
                foreach (ContinuousWaveEntity entity in Waves)
                {
                    // An entry qualifies when its chance exceeds the roll, and the earliest
                    // qualifying entry in list order is used. E.g. chances 0.3 and 0.8 with a roll
                    // of 0.5 spawn the second, while a roll of 0.2 spawns the first. A roll above
                    // every chance spawns nothing on this pass.
                    if (entity.SpawnChance > random)
                        _possibleObjectsToSpawn.Add(entity);
                }

                if (_possibleObjectsToSpawn.Count != 0)
                {
                    ContinuousWaveEntity entity = _possibleObjectsToSpawn[0];
                    Transform point = (GamemodeManagerBase.Singleton as GamemodeManager).GetSpawnPoint(Team.Blue);
                    Vector3 position = point.position;
                    GameObject go = Instantiate(entity.Object, position, point.rotation);
                    _currentAmount++;
                    _spawnedObjects.Add(go);

                    OnDestroyHook hook = go.AddComponent<OnDestroyHook>();
                    hook.Init(this);
                }

                if (_currentAmount == MaxAmount)
                {
                    allSpawn = true;
                }
            }

            yield return new WaitForFixedUpdate();
        }
    }

    public void Destruct(GameObject obj)
    {
        _currentAmount--;
        _spawnedObjects.Remove(obj);
    }
}
