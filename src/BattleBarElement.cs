/*
 * Shows a kill count from GameData as orange rich text in the child ScoreTxt label, and hides the
 * Flag element when ShowInfo is called.
 */
using UnityEngine;

/// <summary>
/// 通关积分
/// </summary>
public class BattleBarElement : UIImage
{
    private UnityEngine.UI.Text GameText;
    private UIImageDot GameFlag;
    private Transform GameTextInfo;
    private int xcurScore;
    private int xScore;

    protected override void OnCreate()
    {
        base.OnCreate();
        GameTextInfo = this.transform.Find("ScoreTxt");
        GameText = GameTextInfo.GetComponent<UnityEngine.UI.Text>();
        GameFlag = GetElement<UIImageDot>("Flag");
    }

    public void ShowInfo(int LevelMode,int MaxScore =0 )
    {
        GameFlag.gameObject.SetActive(false);
        TextInfoRefresh();
    }

    public void UpdateShowInfo()
    {
        xScore = GameData.Instance.BattleSpaceKillMasterNum;
        // Returns early only while both the new and the cached counts are zero, so a nonzero count
        // is written to the label again on every call even when it has not changed.
        if (xScore == xcurScore && xScore == 0)
            return;
     
        xcurScore = xScore;
       
        TextInfoRefresh();
    }

    private void TextInfoRefresh()
    {
        GameText.text = "<color=orange>" + xcurScore + "</color>";
    }
}
