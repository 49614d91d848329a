using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A page made by UIManager: state data from its caller, the page to return to, widgets cloned at
/// run time, and the shared click sound, number format and resume countdown.
/// </summary>
public class UIBoxBase : UIElement
{
    /// <summary>
    /// The page that opened this one, when the caller handed it over.
    /// </summary>
    public UIBoxBase prePanel;

    private List<UIElement> mDynamicElements = new List<UIElement>();

    public bool pIsShow
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// Runs on every CreateAndGetUIPage; by default only keeps the calling page.
    /// </summary>
    public virtual void SetStateData(object data, UIBoxBase box = null)
    {
        prePanel = box;
    }

    /// <summary>
    /// Clones template beside it under the given name and hands out its widget T (added when the
    /// template does not carry one), created; RemoveDynamicElements removes these clones.
    /// </summary>
    public T AddElement<T>(GameObject template, string name) where T : UIElement
    {
        GameObject go = Object.Instantiate(template, template.transform.parent);
        go.name = name;
        T element = go.GetComponent<T>();
        if (element == null)
        {
            element = go.AddComponent<T>();
        }
        element.Create();
        mDynamicElements.Add(element);
        return element;
    }

    /// <summary>
    /// Takes away every clone made by AddElement: hidden, and when destroy is set taken off the page
    /// and destroyed delay seconds later.
    /// </summary>
    public void RemoveDynamicElements(bool destroy, float delay = 0f)
    {
        for (int i = 0; i < mDynamicElements.Count; i++)
        {
            GameObject go = mDynamicElements[i].gameObject;
            go.SetActive(false);
            if (destroy)
            {
                go.transform.SetParent(null, false);
                Object.Destroy(go, delay);
            }
        }
        mDynamicElements.Clear();
    }

    /// <summary>
    /// Shared button handling: the click sound.
    /// </summary>
    protected virtual void OnButtonClick(GameObject go)
    {
        AudioManager.Instance.PlayAudio("button2", UIManager.Instance.GetCanvasTrans(), false, true, EnumDataDef.AudioType.Sound, 0f);
    }

    /// <summary>
    /// A number as shown on the pages: digits decimals, with group separators when grouped.
    /// </summary>
    public string LocalNum(double num, int digits, bool grouped)
    {
        return num.ToString((grouped ? "N" : "F") + digits, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Counts 3, 2, 1 on the page's NumFlash text, a second of unscaled time each (game time
    /// stands while paused), then resumes game time.
    /// </summary>
    public void StartNumFlash()
    {
        StartCoroutine(NumFlash());
    }

    private IEnumerator NumFlash()
    {
        UIText num = GetElement<UIText>("NumFlash");
        num.Show();
        for (int i = 3; i > 0; i--)
        {
            num.SetText(i.ToString());
            for (float time = 0f; time < 1f; time += Time.unscaledDeltaTime)
            {
                yield return null;
            }
        }
        num.Hide();
        TimeManager.Instance.GameResume();
    }
}
