using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses despawned copies of the Resources prefab of a name, else makes a new one.
/// </summary>
public static class PoolUtils
{
    static readonly Dictionary<string, List<Transform>> pools = new Dictionary<string, List<Transform>>();

    public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
    {
        if (!pools.ContainsKey(name))
            pools[name] = new List<Transform>();
        List<Transform> pool = pools[name];
        pool.RemoveAll(t => t == null);
        Transform item = pool.Find(t => !t.gameObject.activeSelf);
        if (item == null)
        {
            item = Object.Instantiate((GameObject)Resources.Load(name), position, rotation).transform;
            pool.Add(item);
            return item;
        }
        item.position = position;
        item.rotation = rotation;
        item.gameObject.SetActive(true);
        return item;
    }

    public static T Spawn<T>(string name, Vector3 position, Quaternion rotation)
    {
        return Spawn(name, position, rotation).GetComponent<T>();
    }

    /// <summary>
    /// Hides the object for reuse; unparent also takes it out of its parent.
    /// </summary>
    public static void Despawn(Transform item, bool unparent = false)
    {
        item.gameObject.SetActive(false);
        if (unparent)
            item.parent = null;
    }
}
