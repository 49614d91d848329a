using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A clickable image: a click reaching it calls onClick with the button's GameObject.
/// </summary>
public class UIButton : UIImage, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// Adds a click handler (the pages bind one each; a guide step adds and removes its own).
    /// </summary>
    public void OnBindEventClick(VoidDelegate callback)
    {
        onClick += callback;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
