/*
 * Base logic for a monster attached to a MonsterBase. Each logic update takes the vector from the
 * monster to the running role and passes its squared length to UpdateAction. Within the monster's
 * action distance, UpdateAction starts the run or taunt animation according to the monster's
 * behaviour. The Play methods switch the tracked state and store the returned AnimationState,
 * which subclasses read to drive movement. AttachMonster must be called before init, and OnDead
 * and OnDestroy shut the animation down.
 */
using UnityEngine;

public abstract class DLMonsterLogic : LogicBase
{
    protected enum EMonsterState
    {
        Stand,
        Run,
        Taunt,
    }

    private class AnimationCfg
    {
        public const string Stand = "Stand";
        public const string Taunt = "Taunt";
        public const string Taunt1 = "Taunt1";
        public const string Fear = "Fear";
        public const string Run = "Run";
        public const string Attack = "Attack";
    }

    /// <summary>
    /// Each Play method returns early when this already holds its state, so an animation is not
    /// restarted every frame.
    /// </summary>
    protected EMonsterState mCurrentState;
    protected Animation mAnimation;
    protected AnimationState mAnimationState;
    protected MonsterBase mAttachObstacle;
    protected float mTimeScale = 1.0f;
    /// <summary>
    /// Raises the downward raycast origin so that ground just under the monster is still hit.
    /// </summary>
    protected Vector3 mRayCastOffset = new Vector3(0, 5f, 0);

    /// <summary>
    /// Reads mAttachObstacle, so AttachMonster has to run first or this throws.
    /// </summary>
    protected override void OnLogicInit()
    {
        mAnimation = mAttachObstacle.gameObject.GetComponentInChildren<Animation>();
        mAnimation.enabled = true;
        mAnimationState = null;
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);

        Role role = RoleService.Instance.GetRunningRole();
        if (null == role || null == mAttachObstacle)
        {
            return;
        }

        Vector3 disVec = role.GetPos() - mAttachObstacle.transform.position;

        // dis is a squared length, so mPlayActionDistance is compared as a squared distance: a
        // value of 25 triggers within 5 units.
        UpdateAction(deltaTime, disVec.sqrMagnitude, disVec);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mAnimation = null;
        mAnimationState = null;
    }

    #region play anim
    protected void PlayRun()
    {
        if (mCurrentState == EMonsterState.Run)
        {
            return;
        }

        mCurrentState = EMonsterState.Run;
        mAnimationState = null;

        mAttachObstacle.ShowWarnningEffect();
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.PlayNow);
    }

    protected void PlayAttackRun()
    {
        if (mCurrentState == EMonsterState.Run)
        {
            return;
        }

        mCurrentState = EMonsterState.Run;
        mAnimationState = null;

        // The attack plays at once, and the run waits until the other animations finish, so the
        // stored state is the queued run.
        mAnimation.PlayQueued(DLMonsterLogic.AnimationCfg.Attack, QueueMode.PlayNow);
        MonoSingleton<EffectManager>.Instance.PlayEffect(mAttachObstacle.transform, "10023", false, true, false);
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.CompleteOthers);
    }

    protected void PlayStand()
    {
        if (mCurrentState == EMonsterState.Stand)
        {
            return;
        }

        mCurrentState = EMonsterState.Stand;
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Stand, QueueMode.PlayNow);
    }

    protected void PlayTaunt()
    {
        if (mCurrentState == EMonsterState.Taunt)
        {
            return;
        }

        mCurrentState = EMonsterState.Taunt;
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Taunt, QueueMode.PlayNow);
        mAttachObstacle.ShowWarnningEffect();
    }
    #endregion

    public void AttachMonster(MonsterBase mb)
    {
        mAttachObstacle = mb;
    }

    /// <summary>
    /// Strict comparison: a distance equal to calDis is out of range.
    /// </summary>
    public bool UpdateDistance(float dis, float calDis)
    {
        return dis < calDis;
    }

    /// <summary>
    /// Does nothing outside the range, or for any behaviour other than the three listed, and never
    /// switches back to Stand.
    /// </summary>
    protected virtual void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        if (UpdateDistance(dis, mAttachObstacle.mPlayActionDistance))
        {
            switch (mAttachObstacle.mBehaviour)
            {
                case EMonsterBehaviour.RunAway:
                case EMonsterBehaviour.DropObstacle:
                    if (mCurrentState != EMonsterState.Run)
                    {
                        PlayRun();
                    }
                    break;
                case EMonsterBehaviour.Stand:
                    if (mCurrentState != EMonsterState.Taunt)
                    {
                        PlayTaunt();
                    }
                    break;
            }
        }
    }

    public void OnDead()
    {
        // Null-checked because OnDestroy clears mAnimation.
        if (null != mAnimation)
        {
            mAnimation.enabled = false;
        }
    }
}
