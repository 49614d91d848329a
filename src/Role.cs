/*
 * Controls the runner character, which reacts to input and reads its movement values from the
 * shared GameData singleton. Gestures arrive through onDoGesture after Init registers with
 * PlayerControlManager, and are routed to lane changes, jumps and slides. Every input method first
 * checks global flags such as lose, win, spring-up and rebirth. Execute must run each frame,
 * because it advances the animation controller, the magnet and invincibility timers and the
 * spring-up countdowns. Magnet and shield are tracked as bits in AnimStatePile.
 * CheckStateAndRemove clears both before a loss or rebirth. Init must run before any other method,
 * because it creates AnimController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Role : Entity, IGesture
{
    public AnimBaseController AnimController;
    private RoadChecker mRoadChecker = new RoadChecker();
    public Vector3 rebornSafePos;

    public RoadChecker pRoadChecker
    {
        get { return mRoadChecker; }
    }

    public Animator RoleAnimator
    {
        get;
        set;
    }


    /// <summary>
    /// Overrides are checked in a fixed order. Spring-up speed wins even over a lost run. Lose or
    /// win-stop then gives 0, and a dash gives a fixed 45. Only when none of these apply is the
    /// stored base speed returned. Example: IsSpringUp and IsLose both true returns
    /// SpringForwardSpeed, not 0.
    /// </summary>
    public float pCurSpeed
    {
        get
        {
            if (GameData.Instance.IsSpringUp)
            {
                return (GameData.Instance.SpringForwardSpeed);
            }
            if (GameData.Instance.IsLose || GameData.Instance.WinStop)
            {
                return 0;
            }
            if (GameData.Instance.DashTime > 0.0f)
            {
                return 45f;
            }                   
            else
            {
                return (mCurSpeed);
            }
        }
        // Sets only the base speed. While an override applies, reads do not show this value.
        set
        {
            mCurSpeed = value;
        }
    }
    /// <summary>
    /// Gives a fixed sideways speed of 10 only during spring-up, and 0 otherwise.
    /// </summary>
    public float pCurSpeedX
    {
        get
        {
            if (GameData.Instance.IsSpringUp)
            {
                return (10);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Gravity is zero while the role moves back onto the road after a rebirth, so it does not fall
    /// during that move. Otherwise it comes from the spring-up values or from the role's config
    /// entry.
    /// </summary>
    public float Gravity
    {
        get
        {
            if (GameData.Instance.IsSpringUp)
            {
                return (GameData.Instance.specialJumpGravity);
            }
            if (isRebroningGoToRoad)
            {
                return 0;
            }
            return (ConfigDataT<DLRoleData>.dataMap[Id].gravity);
        }
    }

    public float JumpSpeed
    {
        get
        {
            if (GameData.Instance.IsSpringUp)
            {
                return GameData.Instance.specialJumpSpeed;
            }
            // Indexes by JumpCount, so JumpCount must be a key of the table Init loads. A missing
            // key throws KeyNotFoundException.
            return JumpValueYDic[JumpCount];
        }
    }

    /// <summary>
    /// Maps a jump count to a vertical jump speed. It is loaded from the role config in Init.
    /// </summary>
    public Dictionary<int, float> JumpValueYDic;

    private Timer MagnentTimer;

    protected RenderShadow mRenderShadow;

    public int JumpCount;

    /// <summary>
    /// Only -1 and 1 start an animation; 0 is just stored, which Init relies on. In the lottery
    /// state the fly animations replace the turn animations.
    /// </summary>
    public int ChangerSide
    {
        get
        {
            return mChangeSide;
        }
        set
        {
            mChangeSide = value;

            if (mChangeSide == -1)
            {
                if (null != AnimController)
                {
                    if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
                    {
                        AnimController.FlyLeft();
                    }
                    else
                    {
                        AnimController.TurnLeft();
                    }
                }
            }
            else if (mChangeSide == 1)
            {
                if (null != AnimController)
                {
                    if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
                    {
                        AnimController.FlyRight();
                    }
                    else
                    {
                        AnimController.TurnRight();
                    }
                }
            }
        }
    }

    public EnumDataDef.AnimState pCurAnimState
    {
        get 
        {
            return mCurAnimState;
        }
        set
        {
            mCurAnimState = value;
        }
    }


    /// <summary>
    /// Changes lane by direction (-1 left, +1 right). The road checker updates the lane index, and
    /// the target X is then written to GameData for the movement code. Example: lane index -1 in
    /// normal play gives ChangeSideX = -5. In the lottery state the lottery start X is added.
    /// </summary>
    public void MoveLeftOrRight(int direction)
    {
        if (GameData.Instance.IsLose)
        {
            return;
        }
        if (isRebroningGoToRoad)
        {
            return;
        }
        // While not playing, input is still accepted during the guide. It is dropped only when the
        // guide is fully finished.
        if (!GameData.Instance.IsPlaying && DLGuideManager.Instance.IsAllFinished())
        {
            return;
        }

        AudioManager.Instance.PlayAudio("qiedao", transform, false, true, EnumDataDef.AudioType.Sound);
        // Resetting MoveTime restarts the sideways move toward the new ChangeSideX.
        AnimController.MoveTime = 0.0f;
        pRoadChecker.ChangeSide(direction);

        Vector3 LotteryOffSet = Vector3.zero;

        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            LotteryOffSet = CreateLotterySpaceManager.LOTTERY_START_POS;
        }


        GameData.Instance.ChangeSideX = pRoadChecker.pCurrentIndex * 5f + LotteryOffSet.x;

        // Assigning ChangerSide triggers the turn animation through its setter.
        ChangerSide = direction;

        StopDownEffect();

        UpdateCamera();
    }

    /// <summary>
    /// Moves the road checker to rebornSafePos and snaps the X position straight to that lane (lane
    /// index × 5). Unlike MoveLeftOrRight, it adds no lottery offset.
    /// </summary>
    public void ResetChecker()
    {
        AnimController.MoveTime = 0.0f;
        pRoadChecker.ResetRoadPos(rebornSafePos);
        GameData.Instance.ChangeSideX = pRoadChecker.pCurrentIndex * 5f;
        Vector3 v = GetPos();
        v.x = GameData.Instance.ChangeSideX;
        SetPos(v);
        AnimController.MoveTime = 0.0f;
    }
    
    private void UpdateCamera()
    {
        CameraLogic pCameraLogic = CameraManager.Instance.pMainCamera.pCameraLogic;
        
        // Uses an exact type comparison, so camera logic derived from CL_Normal is skipped as
        // well.
        if (pCameraLogic.GetType() != typeof(CL_Normal))
        {
            return;
        }
        
        // A CameraParam on the camera object takes priority; only without one is the CL_Normal
        // logic updated directly.
        CameraParam cameraParam = pCameraLogic.pAttachCamera.pCamera.GetComponent<CameraParam>();
        if (cameraParam != null)
        {
            cameraParam.UpdateRotationAndLocation(mRoadChecker.pCurrentIndex);
        }
        else
        {
            (pCameraLogic as CL_Normal).UpdateRotationAndLocation(mRoadChecker.pCurrentIndex);
        }            
    }

    //////////////////////////////////////////////////////////////////////////

    public override void Init(int roleId)
    {

        // The steps below depend on this order: Id must be set before the config lookups, and
        // AnimController must exist before Enter is called.
        base.Init(roleId);

        PlayerControlManager.Instance.RegisterNotify(this);

        Id = roleId;

        pCurAnimState = EnumDataDef.AnimState.Normal;

        // Set to 0 before AnimController exists; the setter plays nothing for 0, so the null
        // controller is not touched.
        ChangerSide = 0;

        JumpValueYDic = ConfigDataT<DLRoleData>.dataMap[Id].jumpCountY;

        AnimController = new MainRoleAnimController();

        AnimController.CharacterCon = gameObject.GetComponent<CharacterController>();

        RoleAnimator = ((Animator)transform.GetComponent(typeof(Animator)));

        AnimController.Enter();

        mRenderShadow = new RenderShadow();

        mRenderShadow.SetTargetObject(gameObject);

        mRenderShadow.CreateShadow(50, 0.6f, CameraManager.Instance.pMainCamera.pCamera.transform);

        mDownEffect = null;
        mSkinnedMeshRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        if (null == mSkinnedMeshRenderer)
        {
            Debug.LogError("Missing SkinnedMeshRenderer");
        }

    }

   



    /// <summary>
    /// Drives the per-frame work. The magnet and invincibility timers advance only here, so their
    /// durations count game frames passed to Execute. The spring-up countdowns stop once they reach
    /// zero or below and may end slightly negative.
    /// </summary>
    public override void Execute(float deltaTime)
    {
        base.Execute(deltaTime);
        
        // Publishes the frame's delta time in GameData for other code to read.
        GameData.Instance.DeltaTime = deltaTime;

        if (mRenderShadow != null)
        {
            mRenderShadow.LateUpdate();
        }

        if (MagnentTimer != null)
        {
            MagnentTimer.Update(deltaTime);
        }

        AnimController.Execute(deltaTime);

        if (GameData.Instance.springUpTotalTime > 0.0f)
        {
            GameData.Instance.springUpTotalTime -= deltaTime;
        }

        if (GameData.Instance.springUpTime > 0.0f)
        {
            GameData.Instance.springUpTime -= deltaTime;
        }

        if (mInvincibleTimer != null)
        {
            mInvincibleTimer.Update(deltaTime);
        }
    }

    





    /// <summary>
    /// Ignored after a win or loss, in the lottery, during spring-up, during the rebirth move, and
    /// while the Dash bit is set. Audio is looked up by the current role ID from DataCenter, not by
    /// this entity's Id.
    /// </summary>
    public virtual void Attack()
    {
        if (GameData.Instance.IsWin)
        {
            return;
        }

        if (GameData.Instance.IsLose || GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            return;
        }
        if (GameData.Instance.IsSpringUp)
        {
            return;
        }
        if (isRebroningGoToRoad)
        {
            return;
        }
        if (AnimStateCheck((int)EnumDataDef.AnimState.Dash))
        {
            Logger.Log("冲刺时候不可攻击应该使用这个方法");
            return;
        }
        pCurAnimState = EnumDataDef.AnimState.Attacking;
        DLRoleData tbl = ConfigDataT<DLRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID];
        AudioManager.Instance.PlayAudio(tbl.audio["attack"], transform, false, true, EnumDataDef.AudioType.Sound);

        StopDownEffect();

        AnimController.Attack();
    }

    /// <summary>
    /// Uses the same guards, state and attack audio as Attack; only the controller call differs.
    /// </summary>
    public virtual void Skill()
    {
        if (GameData.Instance.IsWin)
        {
            return;
        }

        if (GameData.Instance.IsLose || GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            return;
        }
        if (GameData.Instance.IsSpringUp)
        {
            return;
        }
        if (isRebroningGoToRoad)
        {
            return;
        }
        if (AnimStateCheck((int)EnumDataDef.AnimState.Dash))
        {
            Logger.Log("冲刺时候不可攻击应该使用这个方法");
            return;
        }
        pCurAnimState = EnumDataDef.AnimState.Attacking;

        DLRoleData tbl = ConfigDataT<DLRoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID];
        AudioManager.Instance.PlayAudio(tbl.audio["attack"], transform, false, true, EnumDataDef.AudioType.Sound);

        StopDownEffect();

        AnimController.Skill();
    }


    /// <summary>
    /// Jump and Down share MoveLeftOrRight's guard: input is accepted during the guide even when
    /// not playing.
    /// </summary>
    public virtual void Jump()
    {
        if (GameData.Instance.IsLose || GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            return;
        }
        if (GameData.Instance.IsSpringUp)
        {
            return;
        }
        if (isRebroningGoToRoad)
        {
            return;
        }

        if (!GameData.Instance.IsPlaying && DLGuideManager.Instance.IsAllFinished())
        {
            return;
        }

        AudioManager.Instance.PlayAudio("jump", transform, false, true, EnumDataDef.AudioType.Sound);

        pCurAnimState = EnumDataDef.AnimState.Jump;

        StopDownEffect();


        AnimController.Jump();
    }
    public virtual void Down()
    {
        if (GameData.Instance.IsLose || GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            return;
        }
        if (GameData.Instance.IsSpringUp)
        {
            return;
        }
        if (isRebroningGoToRoad)
        {
            return;
        }

        if (!GameData.Instance.IsPlaying && DLGuideManager.Instance.IsAllFinished())
        {
            return;
        }

        pCurAnimState = EnumDataDef.AnimState.Down;
        AudioManager.Instance.PlayAudio("xiahua", transform, false, true, EnumDataDef.AudioType.Sound);

        // The slide effect plays only when the role is grounded and the ground is closer than 0.5
        // units. Any earlier slide effect is stopped first, so at most one is tracked in
        // mDownEffect.
        if (AnimController.IsGrounded)
        {
            if (AnimController.pGroundHit.distance < 0.5f)
            {
                StopDownEffect();
                mDownEffect = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "10028", false, true, false);
            }
        }
        AnimController.Down();
    }
    public virtual void StartTickBackHead()
    {
    }
    protected void StopDownEffect()
    {
        if (null != mDownEffect)
        {
            MonoSingleton<EffectManager>.Instance.StopEffect(mDownEffect);
            mDownEffect = null;
        }
    }
    /// <summary>
    /// Each call counts a use and restarts the magnet duration by replacing MagnentTimer. The old
    /// timer is no longer updated, so its callback never fires. Audio and particle start only if
    /// bit 6 is not already set, which avoids a second particle on a refresh.
    /// </summary>
    public virtual void Magnet(int itemId)
    {
        if (GameData.Instance.IsLose || GameData.Instance.IsWin)
        {
            return;
        }

        GameData.Instance.MagnetUseNum++;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MagnetCnt, 1);
        if (!AnimStateCheck(6))
        {
            AudioManager.Instance.PlayAudio("Continued2", transform, true, true, EnumDataDef.AudioType.Sound);
            AudioManager.Instance.RemoveAudio("Continued");
            AudioManager.Instance.RemoveAudio("Continued3");
            MangnetParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "10011", true, true, false);
        }
        // An itemId of 0 keeps the current magnetTime, so the timer reuses the last duration.
        if (itemId != 0)
        {
            GameData.Instance.magnetTime = ConfigDataT<DLPropData>.dataMap[itemId].basisTime;
        }

        MagnentTimer = Timer.CreateTimer(GameData.Instance.magnetTime, new OnTimeFinishCallBack(MagnetOver), null);

        AnimStateAdd(6);
    }
    /// <summary>
    /// Zeroing magnetTime matters because CheckStateAndRemove treats magnetTime &gt; 0 as an active
    /// magnet.
    /// </summary>
    private void MagnetOver(ParamTable pt)
    {

        MonoSingleton<EffectManager>.Instance.StopEffect(MangnetParticle);
        GameData.Instance.magnetTime = 0;
        AudioManager.Instance.RemoveAudio("Continued2");
        AnimStateMin(6);
    }


    public virtual void Dash(int itemId)
    {

    }
    public virtual void DeDash()
    {
    }

    /// <summary>
    /// Invincibility lasts 1 second after a hit; the renderer flickers every 0.1 s during it.
    /// </summary>
    protected float InvincibleTime = 1.0f;
    protected Timer mInvincibleTimer;
    protected SkinnedMeshRenderer mSkinnedMeshRenderer;
    protected bool mIsInvincible;
    public bool pIsInvincible
    {
        get
        {
            return mIsInvincible;
        }
    }

    /// <summary>
    /// Ignored while already invincible. The first hit creates the timer, and later hits reset and
    /// restart the same timer. It advances only in Execute.
    /// </summary>
    public virtual void Behit()
    {
        if (!mIsInvincible)
        {
            mIsInvincible = true;

            if (null == mInvincibleTimer)
            {
                mInvincibleTimer = Timer.CreateTimer(InvincibleTime, new OnTimeFinishCallBack(OnFinishInvincible), null);
                mInvincibleTimer.SetIntervalCallback(0.1f,new OnTimeIntervalCallBack(OnIntrervalInvincible));
            }
            else
            {
                mInvincibleTimer.Reset();
                mInvincibleTimer.Start();
            }
        }
    }

    /// <summary>
    /// Toggles visibility on each 0.1 s tick, which gives about ten toggles over the 1 s window.
    /// </summary>
    void OnIntrervalInvincible(ParamTable pt)
    {
        if (null != mSkinnedMeshRenderer)
        {
            mSkinnedMeshRenderer.enabled = !mSkinnedMeshRenderer.enabled;
        }
    }

    /// <summary>
    /// Forces the renderer back on, because the last toggle may have left it hidden.
    /// </summary>
    void OnFinishInvincible(ParamTable pt)
    {
        mIsInvincible = false;
        if (null != mSkinnedMeshRenderer)
        {
            mSkinnedMeshRenderer.enabled = true;
        }

    }

    /// <summary>
    /// Set by Reborn while the role returns to the road. While set, it blocks input and makes
    /// Gravity zero. This file never clears it.
    /// </summary>
    public bool isRebroningGoToRoad = false;


    public virtual void Reborn()
    {

        // Deaths that are not HP loss relocate the role. The nearest safe point is found only in
        // GSGame; in other states the position stays Vector3.zero. ResetChecker later reads
        // rebornSafePos.
        if (GameData.Instance.DeadType != EnumDataDef.DeadType.HpLessDead)
        {
            Vector3 rebornSafePointPos = Vector3.zero;
            switch (GameStateManager.Instance.pCurrentGS.pGameState)
            {

                case EGameState.GSGame:
                {
                    rebornSafePointPos = CreateSectionManager.Instance.GetNearestSafeRebornPointPos(transform);
                    break;
                }
                default:
                    break;
            }


            rebornSafePos = rebornSafePointPos;
            isRebroningGoToRoad = true;
            AnimController.PlayRebornAnim();
        }
        else
        {
            AnimController.DeadOnRoadReborn();
        }
    }


    public virtual void Win()
    {
        // Ends an active dash before the win animation and zeroes DashTime so speed overrides
        // stop.
        if (GameData.Instance.DashTime > 0.0f)
        {
            DeDash();
            GameData.Instance.DashTime = 0;
        }
        AudioManager.Instance.PlayAudio("UI_win", transform, false, true, EnumDataDef.AudioType.Sound);
        AnimController.Win();
        
    }
    public virtual void Shield()
    {
        if (GameData.Instance.IsWin || GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSLottery)
        {
            return;
        }
        // Skipped during a dash or when bit 7 (shield) is already set, so a second pickup does not
        // stack particles or audio.
        if (AnimStateCheck((int)EnumDataDef.AnimState.Dash) || AnimStateCheck(7))
        {
            return;
        }

        // IsShield is the flag CheckStateAndRemove uses to decide whether to call CancelShield.
        GameData.Instance.IsShield = true;
        AudioManager.Instance.PlayAudio("Continued", transform, false, true, EnumDataDef.AudioType.Sound);
        AudioManager.Instance.RemoveAudio("Continued2");
        AudioManager.Instance.RemoveAudio("Continued3");

        ShieldParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "10010", true, true, false);
        
        AnimStateAdd(7);
    }
    public virtual void CancelShield()
    {
        GameData.Instance.IsShield = false;
        AudioManager.Instance.RemoveAudio("Continued");
        MonoSingleton<EffectManager>.Instance.StopEffect(ShieldParticle);
        AnimStateMin(7);
    }
    public virtual void TouchObstacle(bool isHit, int hurt)
    {
        AnimController.TouchObstacle(isHit, hurt);
    }

    /// <summary>
    /// Active buffs are cleared before the lose animation. The rebirth panel opens after a delay:
    /// 0.5 s for non-HP deaths, or the configured global time for HP deaths.
    /// </summary>
    public virtual void Lose()
    {
        CheckStateAndRemove();
        AnimController.Lose();
        StartCoroutine(OpenRebornUI());
        GameData.Instance.IsLose = true;


        AudioManager.Instance.PlayAudio("siwan", transform, false, true, EnumDataDef.AudioType.Sound);
    }

    /// <summary>
    /// Either buff is removed only if its flag shows it is active, so calling this with nothing
    /// active does nothing.
    /// </summary>
    public virtual void CheckStateAndRemove()
    {
        if (GameData.Instance.magnetTime > 0)
        {
            MagnetOver(null);
        }
        if (GameData.Instance.IsShield)
        {
            CancelShield();
        }
    }
    IEnumerator OpenRebornUI()
    {
        if (GameData.Instance.DeadType != EnumDataDef.DeadType.HpLessDead)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(SingletonNoMono<DLGameGlobalData>.Instance.openRebornUITm);
        }


        UIBoxBase xPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLReBornPanel>();
        xPanel.Show();
        StopCoroutine(OpenRebornUI());
    }

    /// <summary>
    /// Waits until the end of the frame, then snaps Y and Z to the spring start and keeps the
    /// current X. The spring values are written before IsSpringUp is set, so the speed, gravity and
    /// jump getters never read stale values. Without special gravity, both gravities use config
    /// entry 1101.
    /// </summary>
    public IEnumerator TriggerSpringUp(Vector3 springStartPos, float SpringUpSpeed, float _SpringForwardSpeed, bool UseSpecialGravity = false, float _jumpGravity = 0f, float _fallGravity = 0f)
    {
        yield return new WaitForEndOfFrame();

        AudioManager.Instance.PlayAudio("tanchuang", transform, false, true, EnumDataDef.AudioType.Sound);
        transform.position = new Vector3(transform.position.x, springStartPos.y, springStartPos.z);

        GameData.Instance.specialJumpGravity = UseSpecialGravity ? _jumpGravity : ConfigDataT<DLRoleData>.dataMap[1101].gravity;
        GameData.Instance.specialFallGravity = UseSpecialGravity ? _fallGravity : ConfigDataT<DLRoleData>.dataMap[1101].gravity;
        GameData.Instance.SpringForwardSpeed = _SpringForwardSpeed;
        GameData.Instance.specialJumpSpeed = SpringUpSpeed;

        pCurAnimState = EnumDataDef.AnimState.SpringUp;
        GameData.Instance.IsSpringUp = true;


        AnimController.Bed1();
    }

    public virtual void Fly()
    {

        AnimController.Fly();
    }

    public Vector3 GetPos()
    {
        return (transform.position);
    }
    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

   

    private EnumDataDef.AnimState mCurAnimState;

    #region 额外的动画状态栈共同处理,与buffer状态无关

    /// <summary>
    /// Bit field of extra animation states. Magnet uses bit 6 and shield uses bit 7. Example:
    /// AnimStateAdd(6) and AnimStateAdd(7) give 192; AnimStateMin(6) then leaves 128.
    /// </summary>
    [HideInInspector]
    public int AnimStatePile = 0;



    /// <summary>
    /// 注意ID 就是位数，不允许有相同位数的ID
    /// </summary>
    public void AnimStateAdd(int id)
    {
        AnimStatePile = AnimStatePile | (1 << id);
    }

    public bool AnimStateCheck(int id)
    {
        // The > 0 test means only ids 0 to 30 register as set; bit 31 would make the value
        // negative.
        return (AnimStatePile & (1<<id)) > 0;
    }

    public void AnimStateMin(int id)
    {
        AnimStatePile = AnimStatePile & ~(1 << id);
    }
    #endregion
    /// <summary>
    /// Undoes Init: unregisters from gesture input, removes the shadow, ends any dash, returns the
    /// transform to the character pool and exits the controller.
    /// </summary>
    public override void Exit()
    {
        base.Exit();

        PlayerControlManager.Instance.UnRegisterNotify(this);

        if (mRenderShadow != null)
        {
            mRenderShadow.Destroy();
        }
        if (GameData.Instance.DashTime > 0.0f)
        {
            DeDash();
        }
        MonoSingleton<PoolsManager>.Instance.ReturnPrfabToPool("CharaterPool", transform);

        AnimController.Exit();
    }

    /// <summary>
    /// While a gesture guide is active, only the gesture the guide expects passes. Outside the
    /// guide, every gesture passes. Left maps to -1 and Right to +1.
    /// </summary>
    public void onDoGesture(EGestureType gesture)
    {
        switch (gesture)
        {
            case EGestureType.Left:
                {
                    if (DLGuideManager.Instance.GuideGesture != EGestureType.Left && DLGuideManager.Instance.IsInGestureGuide)
                    {
                        return;
                    }
                    MoveLeftOrRight(-1);
                    break;
                }
            case EGestureType.Right:
                {
                    if (DLGuideManager.Instance.GuideGesture != EGestureType.Right && DLGuideManager.Instance.IsInGestureGuide)
                    {
                        return;
                    }
                    MoveLeftOrRight(1);
                    break;
                }
            case EGestureType.Up:
                {
                    if (DLGuideManager.Instance.GuideGesture != EGestureType.Up && DLGuideManager.Instance.IsInGestureGuide)
                    {
                        return;
                    }
                    Jump();
                    break;
                }
            case EGestureType.Down:
                {
                    if (DLGuideManager.Instance.GuideGesture != EGestureType.Down && DLGuideManager.Instance.IsInGestureGuide)
                    {
                        return;
                    }
                    Down();
                    break;
                }
            default:
                break;
        }
    }

    private float mCurSpeed;
    private float mCurSpeedX;
    private int mChangeSide;

    /// <summary>
    /// Handle of the slide effect, kept so StopDownEffect can end it when another action starts.
    /// </summary>
    protected EffectItem mDownEffect;


    protected EffectItem MangnetParticle;
    protected EffectItem ShieldParticle;

    public Timer BackHeadTimer;
    public Role()
        : base()
    {

    }
}
