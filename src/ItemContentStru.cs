using UnityEngine;

/// <summary>
/// One piece of a road or scenery group: the prefab id, and its place, turn and scale in the group.
/// </summary>
public class ItemContentStru
{
    public string prefabName;
    public int id;
    public Vector3 pos;
    public Quaternion rotate = Quaternion.identity;
    public Vector3 scale = Vector3.one;
}
