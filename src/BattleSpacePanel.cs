/// <summary>
/// The battle space's page: the kill count bar, and the countdown that resumes the battle after a
/// pause.
/// </summary>
public class BattleSpacePanel : UIBoxBase
{
    private BattleBarElement mBattleBar;

    protected override void OnCreate()
    {
        base.OnCreate();
        mBattleBar = GetElement<BattleBarElement>("BattleBar");
    }

    protected override void OnShow()
    {
        base.OnShow();
        mBattleBar.ShowInfo(0);
    }

    void LateUpdate()
    {
        mBattleBar.UpdateShowInfo();
    }
}
