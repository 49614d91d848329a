using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A widget over the Image beside it.
/// </summary>
public class UIImage : UIElement
{
    public Image image
    {
        get { return GetComponent<Image>(); }
    }

    public void SetSprit(Sprite sprite)
    {
        image.sprite = sprite;
    }

    /// <summary>
    /// Sizes the image to its sprite.
    /// </summary>
    public void ResetSize()
    {
        image.SetNativeSize();
    }
}
