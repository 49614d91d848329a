/*
 * Inspector-filled lists of item and road prefabs with name lookups. Each lookup instantiates the
 * first prefab whose name matches exactly and returns the copy, or null when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PrefabsCollection : MonoBehaviour
{
    [SerializeField]
    public List<Transform> itemPrefabs = new List<Transform>();
    [SerializeField]
    public List<Transform> roadprefabs = new List<Transform>();

    public bool refreshRoadPrefabs = false;
    public bool refreshItemPrefabs = false;


    /// <summary>
    /// Each entry is checked inside a try, so an entry that throws on access is logged by index and
    /// skipped. The road lookup has no such guard.
    /// </summary>
    public Transform getItemTransformByName(string name)
    {
        for (int i = 0; i < itemPrefabs.Count; i++)
        {
            try
            {
                if (itemPrefabs[i].name == name)
                {
                    return Instantiate(itemPrefabs[i]);
                }
            }
            catch
            {
                Logger.Error("error in item " + i);
            }
        }
        return null;
    }

    public Transform getRoadTransformByName(string name)
    {
        for (int i = 0; i < roadprefabs.Count; i++)
        {
            if (roadprefabs[i].name == name)
            {
                return Instantiate(roadprefabs[i]);
            }
        }
        return null;
    }

}
