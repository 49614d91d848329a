using UnityEngine;

/// <summary>
/// The page the role opens to offer a rebirth after it falls: revive spends one free revival and
/// the run goes on with full HP; give up shows the failure page.
/// </summary>
public class DLReBornPanel : UIBoxBase
{
    private const int FREE_REBORN_ID = 20011;

    protected override void OnCreate()
    {
        base.OnCreate();
        GetElement<UIButton>("ReBornBtn").OnBindEventClick(OnReBorn);
        GetElement<UIButton>("GiveUpBtn").OnBindEventClick(OnGiveUp);
    }

    /// <summary>
    /// With no free revival left it is refused and the page stays.
    /// </summary>
    void OnReBorn(GameObject go)
    {
        base.OnButtonClick(go);
        if (!DataCenter.Instance.PlayerData.MinusProp(FREE_REBORN_ID, 1))
        {
            return;
        }
        Hide();
        GameData.Instance.CurHp = GameData.Instance.MaxHp;
        RoleService.Instance.GetRunningRole().Reborn();
    }

    void OnGiveUp(GameObject go)
    {
        base.OnButtonClick(go);
        Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLFailurePanel>().Show();
    }
}
