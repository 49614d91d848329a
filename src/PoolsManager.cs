using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named pools of instantiated prefabs: a returned object is switched off and kept under the
/// manager in its pool until it is taken again for the same prefab.
/// </summary>
public class PoolsManager : MonoSingleton<PoolsManager>
{
    private Dictionary<string, List<Transform>> mPools = new Dictionary<string, List<Transform>>();
    private Dictionary<Transform, string> mPrefabPaths = new Dictionary<Transform, string>();

    /// <summary>
    /// A pooled object of the prefab, switched on again, or a new instance of it.
    /// </summary>
    public Transform GetPrefabFromPool(string poolName, string prefabPath)
    {
        List<Transform> pool = GetPool(poolName);
        for (int i = 0; i < pool.Count; i++)
        {
            if (mPrefabPaths[pool[i]] == prefabPath)
            {
                Transform trans = pool[i];
                pool.RemoveAt(i);
                trans.SetParent(null, false);
                trans.gameObject.SetActive(true);
                return trans;
            }
        }

        ResGameObject rgo = ObjectLoader.LoadGameObject(prefabPath);
        GameObject go = Instantiate(rgo.pPrefab);
        go.name = rgo.pPrefab.name;
        rgo.Destroy();
        mPrefabPaths[go.transform] = prefabPath;
        return go.transform;
    }

    public void ReturnPrfabToPool(string poolName, Transform trans)
    {
        trans.gameObject.SetActive(false);
        trans.SetParent(transform, false);
        if (!mPrefabPaths.ContainsKey(trans))
        {
            mPrefabPaths[trans] = string.Empty;
        }
        GetPool(poolName).Add(trans);
    }

    private List<Transform> GetPool(string poolName)
    {
        List<Transform> pool;
        if (!mPools.TryGetValue(poolName, out pool))
        {
            pool = new List<Transform>();
            mPools[poolName] = pool;
        }
        return pool;
    }
}
