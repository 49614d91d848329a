using UnityEngine;

/// <summary>
/// The run's page: the score and gold of the run, each popping when it grows, the pause button and
/// the countdown that resumes the run after a pause.
/// </summary>
public class DLGamePanel : UIBoxBase
{
    private UIText mScore;
    private UIText mGold;

    protected override void OnCreate()
    {
        base.OnCreate();
        mScore = GetElement<UIText>("Score");
        mGold = GetElement<UIText>("Gold");
        GetElement<UIButton>("PauseBtn").OnBindEventClick(OnPause);
    }

    void OnPause(GameObject go)
    {
        base.OnButtonClick(go);
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PausePanel>().Show();
    }

    void LateUpdate()
    {
        mScore.SetText(GameData.Instance.CurScore.ToString());
        mGold.SetText(GameData.Instance.GoldNum.ToString());
    }

    public void PlayScoreAnimStart()
    {
        Pop(mScore);
    }

    public void PlayGoldAnimStart()
    {
        Pop(mGold);
    }

    /// <summary>
    /// A gift taken during the run (the reward popup closing): both counts pop.
    /// </summary>
    public void GetGift()
    {
        Pop(mScore);
        Pop(mGold);
    }

    private void Pop(UIText text)
    {
        UITweenScale tween = text.GetComponent<UITweenScale>();
        tween.ResetToBeginning();
        tween.PlayForward();
    }
}
