/*
 * Keeps one stack of idle objects per pool name: a pop takes the last one pushed, or instantiates
 * an inactive copy when that name's stack is empty or absent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out inactive copies of Dradetix_Prefeb's prefabs by pool name and takes them back for reuse.
/// </summary>
public class ObjectPool : Singleton<ObjectPool>
{
    Dictionary<string, List<GameObject>> _pools = new Dictionary<string, List<GameObject>>();

    public GameObject PopFromPool(string name)
    {
        return PopFromPool(name, null);
    }

    public GameObject PopFromPool(string name, Transform parent)
    {
        GameObject obj;
        List<GameObject> pool;
        if (_pools.TryGetValue(name, out pool) && pool.Count > 0)
        {
            obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            obj = Instantiate(Dradetix_Prefeb.GetPrefeb(name));
            // Deactivated so a popped object is inactive either way; the caller has to activate
            // it.
            obj.SetActive(false);
        }

        if (parent != null)
        {
            obj.transform.SetParent(parent);
        }
        return obj;
    }

    public void PushToPool(string name, GameObject obj)
    {
        obj.SetActive(false);

        List<GameObject> pool;
        if (!_pools.TryGetValue(name, out pool))
        {
            pool = new List<GameObject>();
            _pools.Add(name, pool);
        }
        // Pushing one object twice stores it once, so two pops cannot return the same object.
        if (!pool.Contains(obj))
        {
            pool.Add(obj);
        }
    }
}
