/*
 * Road block that resolves a single collision once the role reaches it. With dash time or a
 * shield, the base class handles it. Otherwise the vertical offset and mRoadPassSide choose
 * between three outcomes: a perfect with score and panel, a clean pass, or a hit costing
 * mHitCostHP.
 */
using UnityEngine;
using EnumDataDef;
    
[AddComponentMenu("[灵兽]/障碍/静态障碍")]
public class RoadBlock : StaticTrapObstacle
{
    [SerializeField]
    [Tooltip("越过障碍的类型")]
    public ERoadPass mRoadPassSide;
    
    protected override void OnGetPerfectScore()
    {
        base.OnGetPerfectScore();
        // The panel is shown after the base perfect handling, and only when the current game state
        // returns one.
        DLPerfectUIPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPerfectUIPanel>();
        if (null != panel)
        {
            panel.Show();
            panel.PlayAnimation();
        }
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        // 判断角色是否已经死了，无需再进行碰撞检测
        Role role = RoleService.Instance.GetRunningRole();
        if (null == role)
        {
            return;
        }
        if (mIsActive)
        {            
            if (GameData.Instance.DashTime > 0 || GameData.Instance.IsShield)
            {
                base.OnGetItem(deltaDis);
            }
            else
            {
                // The outcome rules apply only once CalculateCollisionDistance accepts the offset;
                // until then nothing changes and later frames check again.
                if (CalculateCollisionDistance(deltaDis))
                {
                    mIsPerfect = true;

                    bool hit = true;
                    float dis = Misc.Abs(deltaDis.y);
                    switch (mRoadPassSide)
                    {
                        case ERoadPass.UpSide:
                            // The lower bound of 1 means a role barely above the block still hits
                            // it. With ZDepthCollisionDis.y of 2, dis 0.8 hits, 1.5 passes with a
                            // perfect, and 2 or more passes plainly.
                            if (dis > 1 && dis < ZDepthCollisionDis.y)
                            {
                                GetPerfectScore();
                                hit = false;
                            }
                            else if (dis >= ZDepthCollisionDis.y)
                            {
                                hit = false;
                            }
                            break;
                        case ERoadPass.UpAndDownSide:
                            if ((dis > 1 && dis < ZDepthCollisionDis.y)
                                || (role.pCurAnimState == AnimState.Down 
                                && dis < ZDepthCollisionDis.y))
                            {
                                GetPerfectScore();
                                hit = false;
                            }
                            else if (dis >= ZDepthCollisionDis.y)
                            {
                                hit = false;
                            }
                            break;
                        case ERoadPass.NoPass:
                            break;

                        case ERoadPass.DownSide:
                            if (role.pCurAnimState == AnimState.Down 
                                && dis < ZDepthCollisionDis.y)
                            {
                                GetPerfectScore();
                                hit = false;
                            }
                            break;
                    }

                    if (hit)
                    {
                        RoleService.Instance.GetRunningRole().AnimController.TouchObstacle(true, mHitCostHP);
                    }

                    // Deactivated after every accepted collision, so the hit or perfect is applied
                    // once.
                    mIsActive = false;
                }
            }
        }
    }
}
