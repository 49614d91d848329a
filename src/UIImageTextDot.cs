using UnityEngine.UI;

/// <summary>
/// An icon with its amount in the child Text.
/// </summary>
public class UIImageTextDot : UIImage
{
    /// <summary>
    /// Shows the icon path + id and the text; nativeSize sizes the icon to its sprite. box is the
    /// page the entry is listed on.
    /// </summary>
    public void refresh(string path, int id, string text, bool nativeSize, UIBoxBase box)
    {
        SetSprit(ObjectLoader.GetSpriteBySpriteHolder(path + id));
        if (nativeSize)
        {
            ResetSize();
        }
        transform.Find("Text").GetComponent<Text>().text = text;
    }
}
