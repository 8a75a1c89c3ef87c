// Stand-in for the pooling plug-in's FastPoolManager: one FastPool per prefab.
using System.Collections.Generic;
using UnityEngine;

public static class FastPoolManager
{
    private static readonly Dictionary<GameObject, FastPool> _pools = new Dictionary<GameObject, FastPool>();

    /// <summary>The prefab's pool; made when createIfNotExists is set, else null if there is none.</summary>
    public static FastPool GetPool(GameObject prefab, bool createIfNotExists)
    {
        if (prefab == null)
            return null;
        FastPool pool;
        if (!_pools.TryGetValue(prefab, out pool) && createIfNotExists)
        {
            pool = new FastPool(prefab);
            _pools.Add(prefab, pool);
        }
        return pool;
    }
}
