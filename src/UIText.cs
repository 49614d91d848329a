using UnityEngine.UI;

/// <summary>
/// A widget over the Text beside it.
/// </summary>
public class UIText : UIElement
{
    public void SetText(string text)
    {
        GetComponent<Text>().text = text;
    }
}
