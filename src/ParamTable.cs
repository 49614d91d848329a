/*
 * Values are kept boxed in one dictionary keyed by name, so floats, strings and vectors share one
 * key space, and setting a name again replaces both its value and its type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named values handed between callers; a name never set reads as the type's default.
/// </summary>
public class ParamTable
{
    private Dictionary<string, object> mParams = new Dictionary<string, object>();

    public void SetFloat(string key, float value)
    {
        mParams[key] = value;
    }

    public float GetFloat(string key)
    {
        return Get<float>(key);
    }

    public void SetString(string key, string value)
    {
        mParams[key] = value;
    }

    public string GetString(string key)
    {
        return Get<string>(key);
    }

    public Vector3 GetVector3(string key)
    {
        return Get<Vector3>(key);
    }

    private T Get<T>(string key)
    {
        object value;
        if (mParams.TryGetValue(key, out value))
        {
            // The cast must match the stored type exactly: a name set by SetFloat and read by
            // GetString throws InvalidCastException.
            return (T)value;
        }
        return default(T);
    }
}
