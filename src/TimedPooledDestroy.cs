/*
 * Returns pooled objects to their FastPool after a set lifetime. PooledDestroy records the pool,
 * the object and the time of the call. Update sends each expired entry back through FastDestroy
 * and drops it from the list. The first instance becomes the static i, and later instances destroy
 * their own GameObject.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TimedPooledDestroy : MonoBehaviour
{

    List<PooledEntity> _items = new List<PooledEntity>();

    public static TimedPooledDestroy i;

    float _lastUpdate;
    public float UpdateDelay = 0.2f;

    public void PooledDestroy(FastPool pool, GameObject item, float lifeTime)
    {
        _items.Add(new PooledEntity(pool, item, lifeTime));
    }

    public class PooledEntity
    {
        public FastPool Pool;
        public GameObject Item;
        public float CreationTime;
        public float LifeTime = 1f;

        public PooledEntity(FastPool pool, GameObject item, float lifeTime)
        {
            Pool = pool;
            Item = item;
            LifeTime = lifeTime;
            CreationTime = Time.time;
        }
    }

    void Awake()
    {
        if (i == null)
            i = this;
        else
            Destroy(gameObject);
    }

    void Update()
    {
        if (Time.time > _lastUpdate + UpdateDelay)
        {
            // Loops over a copy because Remove on the list during a foreach over that same list
            // would throw.
            foreach (var item in _items.ToArray())
            {
                // An entry added at 2.0 s with lifeTime 1.5 goes back to its pool on the first
                // check after 3.5 s.
                if (item.CreationTime + item.LifeTime < Time.time)
                {
                    item.Pool.FastDestroy(item.Item);
                    _items.Remove(item);
                }
            }            
        }
    }
}
