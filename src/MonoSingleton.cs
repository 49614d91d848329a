using UnityEngine;

/// <summary>
/// A MonoBehaviour reached through Instance: the one in the scene, or a new GameObject named
/// after T carrying T, kept across scenes.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static object mLock = new object();
    private static T mInstance = null;
    public static T Instance
    {
        get
        {
            lock (mLock)
            {
                if (!mInstance)
                {
                    mInstance = FindObjectOfType(typeof(T)) as T;
                    if (!mInstance)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        mInstance = go.AddComponent<T>();
                        DontDestroyOnLoad(go);
                    }
                }
                return mInstance;
            }
        }
    }
}
