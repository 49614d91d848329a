using UnityEngine.UI;

/// <summary>
/// One goal line of the pass info: its text in the child Text.
/// </summary>
public class GoalItem : UIImage
{
    public void SetInfo(string info)
    {
        transform.Find("Text").GetComponent<Text>().text = info;
    }
}
