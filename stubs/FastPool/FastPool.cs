// Stand-in for the pooling plug-in's FastPool: hands out copies of one prefab, keeping returned
// copies inactive for reuse, and tells the items as NotificationType says.
using System.Collections.Generic;
using UnityEngine;

public class FastPool
{
    public PoolItemNotificationType NotificationType = PoolItemNotificationType.Interface;

    private readonly GameObject _prefab;
    private readonly List<GameObject> _kept = new List<GameObject>();

    public FastPool(GameObject prefab)
    {
        _prefab = prefab;
    }

    /// <summary>A kept copy placed and activated again, or a new copy of the prefab.</summary>
    public GameObject FastInstantiate(Vector3 position, Quaternion rotation)
    {
        GameObject item = null;
        while (item == null && _kept.Count > 0)
        {
            // Copies destroyed with their scene are dropped.
            item = _kept[_kept.Count - 1];
            _kept.RemoveAt(_kept.Count - 1);
        }
        if (item == null)
        {
            item = Object.Instantiate(_prefab, position, rotation);
        }
        else
        {
            item.transform.position = position;
            item.transform.rotation = rotation;
            item.SetActive(true);
        }
        Notify(item, "OnFastInstantiate");
        return item;
    }

    /// <summary>Deactivates the item and keeps it for reuse.</summary>
    public void FastDestroy(GameObject item)
    {
        if (item == null || _kept.Contains(item))
            return;
        Notify(item, "OnFastDestroy");
        item.SetActive(false);
        _kept.Add(item);
    }

    private void Notify(GameObject item, string message)
    {
        switch (NotificationType)
        {
            case PoolItemNotificationType.Interface:
                foreach (IFastPoolItem poolItem in item.GetComponents<IFastPoolItem>())
                {
                    if (message == "OnFastInstantiate")
                        poolItem.OnFastInstantiate();
                    else
                        poolItem.OnFastDestroy();
                }
                break;
            case PoolItemNotificationType.SendMessage:
                item.SendMessage(message, SendMessageOptions.DontRequireReceiver);
                break;
            case PoolItemNotificationType.BroadcastMessage:
                item.BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
}
