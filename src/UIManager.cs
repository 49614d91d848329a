using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the one canvas and every page made on it, one page a type.
/// </summary>
public class UIManager
{
    private const string UI_PATH = "Prefabs/UI/";

    private Transform mCanvas;
    private Dictionary<Type, UIBoxBase> mPages = new Dictionary<Type, UIBoxBase>();

    private static System.Object mLock = new System.Object();
    private static UIManager mInstance = null;
    public static UIManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new UIManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// The canvas every page hangs under, made on first use and kept across scenes.
    /// </summary>
    public Transform GetCanvasTrans()
    {
        if (!mCanvas)
        {
            GameObject go = new GameObject("Canvas");
            UnityEngine.Object.DontDestroyOnLoad(go);
            mCanvas = go.transform;
        }
        return mCanvas;
    }

    /// <summary>
    /// Page T, made hidden from Prefabs/UI/T under the canvas the first time (null when there is no
    /// such view), then handed data and box through SetStateData on every call.
    /// </summary>
    public T CreateAndGetUIPage<T>(object data, UIBoxBase box) where T : UIBoxBase
    {
        T page = GetUIPage<T>();
        if (page == null)
        {
            GameObject prefab = Resources.Load<GameObject>(UI_PATH + typeof(T).Name);
            if (prefab == null)
            {
                return null;
            }
            GameObject go = UnityEngine.Object.Instantiate(prefab, GetCanvasTrans());
            go.name = typeof(T).Name;
            go.SetActive(false);
            page = go.GetComponent<T>();
            page.Create();
            mPages[typeof(T)] = page;
        }
        page.SetStateData(data, box);
        return page;
    }

    /// <summary>
    /// Page T if it has been made and not destroyed since, else null.
    /// </summary>
    public T GetUIPage<T>() where T : UIBoxBase
    {
        UIBoxBase page;
        if (mPages.TryGetValue(typeof(T), out page) && page)
        {
            return (T)page;
        }
        return null;
    }
}
