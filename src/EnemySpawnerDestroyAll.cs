/*
 * Spawns fixed waves for wave-based gamemodes. The Spawn coroutine places each listed enemy count
 * at blue spawn points and tells a GamemodeDestroyAll about every spawn, then holds until
 * WaveSpawned turns false before the next wave. After the last wave it activates the Arena boss if
 * there is one and sets SpawnEnded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum SpawnType
{
    Single,
    Multiple
}

[System.Serializable]
public class WaveEntity
{
    public List<Enemy> Enemys = new List<Enemy>();
}

public class EnemySpawnerDestroyAll : MonoBehaviour
{

    public List<WaveEntity> Waves = new List<WaveEntity>();
    public bool WaveSpawned;
    public bool SpawnEnded;
    public float TimeToSpawn = 1.0f;
    private GamemodeManager GM_PVE;

    public void Start()
    {
		// A zero delay is replaced by one second; this value is the polling interval while a wave
		// is active.
		if(TimeToSpawn == 0.0f){
			TimeToSpawn = 1.0f;
		}
    }

    public IEnumerator Spawn()
    {
        if (GM_PVE == null)
        {
            GM_PVE = GamemodeManagerBase.Singleton as GamemodeManager;
        }
        yield return null;
        foreach (WaveEntity entity in Waves)
        {
            if (entity.Enemys.Count == 0)
            {
                continue;
            }
            else
            {

                for (int i = 0; i < entity.Enemys.Count; i++)
                {
                    if (entity.Enemys[i].count == 0)
                    {
                        continue;
                    }

                    int create = 0;
                    while (create < entity.Enemys[i].count)
                    {
                        Transform point = (GamemodeManagerBase.Singleton as GamemodeManager).GetSpawnPoint(Team.Blue);
                        Vector3 position = point.position;
                        // Spawn height is forced to 0.7 whatever the spawn point's height.
                        position.y = 0.7f;

                        Instantiate(entity.Enemys[i].EnemyObject, position, point.rotation);

                        if (GM_PVE.SelectedGamemode == LevelType.DestroyAll || GM_PVE.SelectedGamemode == LevelType.Arena)
                        {
                            GamemodeDestroyAll obj = GM_PVE.GetCurrentGamemode() as GamemodeDestroyAll;
                            if (obj != null)
                            {
                                obj.EnemySpawned();
                            }
                        }

                        create++;
                    }
                    // The 0.1 second pause follows each enemy type, not each single enemy.
                    yield return new WaitForSeconds(0.1f);
                }

                WaveSpawned = true;

                // Nothing in this method resets WaveSpawned; the loop ends only after it becomes
                // false, checked every TimeToSpawn seconds.
                while (WaveSpawned)
                {
                    yield return new WaitForSeconds(TimeToSpawn);
                }
            }
        }
        // The boss counts as one more spawned enemy when the current gamemode is a
        // GamemodeDestroyAll.
        if (GamemodeManager.CurrentGamemode is GamemodeArena && GamemodeManager.CurrentGamemode.BossObject != null)
        {
            GamemodeManager.CurrentGamemode.BossObject.SetActive(true);
            GM_PVE.BossSpawn = true;

            GamemodeDestroyAll obj = GM_PVE.GetCurrentGamemode() as GamemodeDestroyAll;
            if (obj != null)
            {
                obj.EnemySpawned();
            }

        }
        SpawnEnded = true;

    }


}
