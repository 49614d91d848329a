using System.IO;
using UnityEngine;

/// <summary>
/// Loads the game's resources from the Resources folder. A path's extension (".json",
/// ".prefab") is dropped for the lookup; a missing resource gives null.
/// </summary>
public static class ObjectLoader
{
    /// <summary>
    /// isLocal: the prefab is one of the local resources (all are, here).
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool isLocal = false)
    {
        GameObject prefab = Resources.Load<GameObject>(ResPath(path));
        return prefab == null ? null : new ResGameObject(prefab);
    }

    public static ResTextAsset LoadTextAsset(string path)
    {
        TextAsset text = Resources.Load<TextAsset>(ResPath(path));
        return text == null ? null : new ResTextAsset(text);
    }

    public static ResMaterial LoadMaterial(string path)
    {
        Material material = Resources.Load<Material>(ResPath(path));
        return material == null ? null : new ResMaterial(material);
    }

    /// <summary>
    /// The sprite at the path of the sprite holder's name.
    /// </summary>
    public static Sprite GetSpriteBySpriteHolder(string name)
    {
        return Resources.Load<Sprite>(ResPath(name));
    }

    private static string ResPath(string path)
    {
        string ext = Path.GetExtension(path);
        return string.IsNullOrEmpty(ext) ? path : path.Substring(0, path.Length - ext.Length);
    }
}
