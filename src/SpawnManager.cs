using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes items (views Prefabs/Items/id) and scenery pieces (Prefabs/Scenery/id) and keeps those
/// given back in a pool per view, so a piece is reused before a new copy is made.
/// </summary>
public class SpawnManager
{
    public const string ITEM_PATH = "Prefabs/Items/";
    public const string SCENERY_PATH = "Prefabs/Scenery/";

    private Dictionary<string, List<Transform>> mPools = new Dictionary<string, List<Transform>>();
    private Dictionary<Transform, string> mPaths = new Dictionary<Transform, string>();

    private static System.Object mLock = new System.Object();
    private static SpawnManager mInstance = null;
    public static SpawnManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SpawnManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// An active item of the id for the section sectionId (all sections share the id's pool); null
    /// when the id has no view.
    /// </summary>
    public Transform SpawnItem(string sectionId, int id, int n)
    {
        return Spawn(ITEM_PATH + id, n);
    }

    public void DespawnItem(Transform item)
    {
        Despawn(item);
    }

    /// <summary>
    /// An active scenery piece of the id for the group tag; null when the id has no view.
    /// </summary>
    public Transform SpawnScenery(string tag, int id, int n)
    {
        return Spawn(SCENERY_PATH + id, n);
    }

    public void DespawnScenery(Transform scenery)
    {
        Despawn(scenery);
    }

    /// <summary>
    /// An empty pool is filled with n new copies at once. Copies destroyed with the world are
    /// dropped.
    /// </summary>
    private Transform Spawn(string path, int n)
    {
        List<Transform> pool;
        if (!mPools.TryGetValue(path, out pool))
        {
            pool = new List<Transform>();
            mPools[path] = pool;
        }
        pool.RemoveAll(t => !t);
        if (pool.Count == 0)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                return null;
            }
            for (int i = 0; i < Mathf.Max(n, 1); i++)
            {
                Transform copy = Object.Instantiate(prefab).transform;
                copy.gameObject.SetActive(false);
                mPaths[copy] = path;
                pool.Add(copy);
            }
        }
        Transform piece = pool[pool.Count - 1];
        pool.RemoveAt(pool.Count - 1);
        piece.gameObject.SetActive(true);
        return piece;
    }

    /// <summary>
    /// The piece is hidden in its pool; a piece given back twice is kept once.
    /// </summary>
    private void Despawn(Transform piece)
    {
        piece.gameObject.SetActive(false);
        List<Transform> pool = mPools[mPaths[piece]];
        if (!pool.Contains(piece))
        {
            pool.Add(piece);
        }
    }
}
