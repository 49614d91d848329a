/*
 * Road block variant that plays a child animation, and a sound for certain ids, the first time the
 * role comes within mDetectDis along z. Its collision outcome repeats the road block rules. With
 * dash time or a shield, the base class handles the collision. Otherwise the vertical offset and
 * pass side choose between a perfect, a clean pass or a hit.
 */
using UnityEngine;
using EnumDataDef;

[AddComponentMenu("[灵兽]/障碍/动态障碍")]
public class DynRoadBlock : RoadBlock
{
    /// <summary>
    /// Cached on first init and kept across reuse, so the child search runs only while it is still
    /// null.
    /// </summary>
    Animation mAnimation;
    
    [SerializeField]
    [Tooltip("开始播放动画的距离")]
    public float mDetectDis = 50f;
    
    /// <summary>
    /// Latches once the animation starts, so it plays only once per init.
    /// </summary>
    bool mPlayAnim;
    protected override void OnInit()
    {
        base.OnInit();
        if (null == mAnimation)
        {
            mAnimation = transform.GetComponentInChildren<Animation>();
            if (null == mAnimation)
            {
                Logger.Error("Missing Animation at" + transform.name);
            }
        }
        if (null != mAnimation)
        {
            // Rewind and Stop put a reused instance back at its first frame before the role
            // approaches.
            mAnimation.Rewind();
            mAnimation.Stop();
        }
        mPlayAnim = false;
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
            // Only the z offset counts here. With the default 50, a z offset of 49 or -49 starts
            // the animation whatever the x and y offsets are.
            if (Misc.Abs(deltaDis.z) < mDetectDis && null != mAnimation && !mPlayAnim)
            {
                mAnimation.Play();
            
                //播放道具碰撞声效
                switch (mId)
                {
                    //盒子
                    case 20205:
                        AudioManager.Instance.PlayAudio("luoshi",
                                                               CameraManager.Instance.pMainCamera.pCamera.transform, false, true,
                                                               EnumDataDef.AudioType.Sound);
                        break;
                    //花盆
                    case 20206:
                    case 20207:
                        AudioManager.Instance.PlayAudio("hua",
                                                               CameraManager.Instance.pMainCamera.pCamera.transform, false, true,
                                                               EnumDataDef.AudioType.Sound);

                        break;
                    default:
                        break;
                }   
                mPlayAnim = true;
            }
            // The base here is RoadBlock, whose OnGetItem re-checks the role and the dash or
            // shield state before handing off to its own base.
            if (GameData.Instance.DashTime > 0 || GameData.Instance.IsShield)
            {
                base.OnGetItem(deltaDis);
            }
            else
            {
                if (CalculateCollisionDistance(deltaDis))
                {
                    // Set whenever the collision distance test passes, before the outcome is
                    // known, so a hit also leaves it true.
                    mIsPerfect = true;

                    bool hit = true;
                    float dis = Misc.Abs(deltaDis.y);
                    // dis is the |y| offset. UpSide gives a perfect between 1 and
                    // ZDepthCollisionDis.y and a plain pass at or above it, as UpAndDownSide does.
                    // Any other result is a hit.
                    switch (mRoadPassSide)
                    {
                        case ERoadPass.UpSide:
                            // With ZDepthCollisionDis.y of 3, dis 2 scores a perfect, dis 0.5 is a
                            // hit and dis 3 passes without score.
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
                        // NoPass leaves hit true, so every accepted collision on such a block
                        // costs mHitCostHP.
                        case ERoadPass.NoPass:
                            break;

                        // The role avoids the hit only when it is in the Down animation state and
                        // dis is below ZDepthCollisionDis.y.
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

                    // Cleared after any accepted collision, so the outcome is applied once and
                    // later frames skip the whole check.
                    mIsActive = false;
                }
            }
        }
    }
}
