/*
 * Destructible enemy base that registers itself as a static singleton in Start and explodes when
 * its hit points reach zero. It also hands out spawn positions from its SpawnPoint array in turn.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour, IKillable
{
    private static EnemyBase singleton = null;
    public static EnemyBase Singleton
    {
        get
        {
            // Reading Singleton before any base has run Start throws rather than returning null.
            if (singleton == null)
            {
                throw new UnityException("EnemyBase == null");
            }
            return singleton;
        }
    }

    public float hp = 0;
    public GameObject Explosion;

    public void Start()
    {
        singleton = this;
    }

    #region IKillable implementation

    public void Damage(float damage)
    {
        Damage(damage, Vector3.zero, 0.0f);
    }

    public void Damage(float damage, Vector3 position, float knockback)
    {
        hp -= damage;

        // With the default hp of 0, any hit, even one of zero damage, kills the base.
        if (hp <= 0)
            Kill();

    }

    public void Kill()
    {
        Instantiate(Explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
    #endregion

    int index = 0;
    public SpawnPoint[] point;
    public Transform getNextPoint
    {
        get
        {
            // Round-robin: with three points the getter returns points 0, 1, 2, 0 and so on; an
            // empty array makes the indexer throw.
            if (index >= point.Length)
                index = 0;
            Transform next = point[index].getPosition;
            index++;
            return next;
        }
    }

    public void CompliteSpawn()
    { 
    }
}
