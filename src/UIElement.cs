using System;
using UnityEngine;

/// <summary>
/// Base of every UI widget and page: OnCreate once, Show/Hide with OnShow/OnHide, and lookup of
/// child widgets by path.
/// </summary>
public class UIElement : MonoBehaviour
{
    [NonSerialized]
    private bool mIsCreated;

    public RectTransform rectTransform
    {
        get { return GetComponent<RectTransform>(); }
    }

    /// <summary>
    /// Runs OnCreate the first time only; called on Awake and by whoever hands the element out.
    /// </summary>
    public void Create()
    {
        if (mIsCreated)
        {
            return;
        }
        mIsCreated = true;
        OnCreate();
    }

    protected virtual void OnCreate()
    {
    }

    protected void Awake()
    {
        Create();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        OnShow();
    }

    /// <summary>
    /// Hides a shown element; OnHide runs once per show.
    /// </summary>
    public void Hide()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.SetActive(false);
        OnHide();
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    /// <summary>
    /// The widget T on the child at path (as Transform.Find reads it), created before it is handed out.
    /// </summary>
    public T GetElement<T>(string path) where T : UIElement
    {
        T element = transform.Find(path).GetComponent<T>();
        element.Create();
        return element;
    }
}
