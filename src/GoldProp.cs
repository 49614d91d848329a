/*
 * Gold pickup: runs the shared prop pickup and then adds gold for this id. GetPropSuccess is
 * called from inside the base pickup, so it sees the previous pickup time.
 */
using UnityEngine;

public class GoldProp : PropsBase
{
    public GoldProp()
    {

    }

    protected override void OnGetItem(float sqrDis)
    {
        base.OnGetItem(sqrDis);
        GameData.Instance.AddGoldNum(mId);
    }

    protected override void GetPropSuccess()
    {
        DLGamePanel pGamePanel = UIManager.Instance.GetUIPage<DLGamePanel>();
        if (null != pGamePanel)
        {
            pGamePanel.PlayGoldAnimStart();
        }
        // GetItemTime is still the earlier pickup's time here, because PropsBase sets it only
        // after calling GetPropSuccess; the check means "picked up within 2 s of the last item".
        if (GameData.Instance.GainPropCtn.ContainsKey(mId) &&
            Time.time - GameData.Instance.GetItemTime <= 2f)
        {
            int gainNum = GameData.Instance.GainPropCtn[mId];
            // Every tenth count shows the perfect panel. For example, 10 or 20 shows it and 13
            // does not; a stored count of 0 also passes.
            if ((gainNum % 10) == 0)
            {
                DLPerfectUIPanel pPerfectPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPerfectUIPanel>();
                if (null != pPerfectPanel)
                {
                    pPerfectPanel.Show();
                    pPerfectPanel.PlayAnimation();
                }
            }
            else
            {
                GameData.Instance.GetItemTime = Time.time;
            }
        }
    }
}
