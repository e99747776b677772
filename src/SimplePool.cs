/*
 * Reuses GameObjects per prefab: Spawn reactivates a pooled instance or instantiates one,
 * recording its prefab so Despawn can push it back onto that prefab's stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 简单对象池: 按预制体缓存回收的对象
/// </summary>
public static class SimplePool
{
    private static Dictionary<GameObject, Stack<GameObject>> mPools = new Dictionary<GameObject, Stack<GameObject>>();
    private static Dictionary<GameObject, GameObject> mPrefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!mPools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            mPools.Add(prefab, pool);
        }

        GameObject go = null;
        // Pooled objects destroyed elsewhere compare equal to null and are skipped.
        while (go == null && pool.Count > 0)
        {
            go = pool.Pop();
        }

        if (go == null)
        {
            go = Object.Instantiate(prefab);
            mPrefabOf[go] = prefab;
        }
        else
        {
            go.SetActive(true);
        }
        return go;
    }

    public static void Despawn(GameObject go)
    {
        go.SetActive(false);
        // go must come from Spawn, else the lookup throws KeyNotFoundException.
        mPools[mPrefabOf[go]].Push(go);
    }
}
