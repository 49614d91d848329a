/// <summary>
/// A button with a marker (child Dot) shown or hidden on its own.
/// </summary>
public class UIButtonDot2 : UIButton
{
    public void ShowAndHide(bool isShow)
    {
        transform.Find("Dot").gameObject.SetActive(isShow);
    }
}
