using UnityEngine;

/// <summary>
/// The running role's movement and animation states: forward at pCurSpeed, x eased to
/// GameData.ChangeSideX, jumps and falls onto the ground found below on layer 13. Timed actions
/// (slide, attack, turn, head turn, revival on the spot) go back to running when their time ends.
/// </summary>
public class MainRoleAnimController : AnimBaseController
{
    private const int GROUND_LAYER = 13;
    // The ground ray starts this far above the feet, so a standing role reads this distance.
    private const float GROUND_RAY_UP = 0.1f;
    private const float GROUND_RAY_LENGTH = 100f;
    private const float CHANGE_SIDE_TIME = 0.2f;
    private const float DOWN_TIME = 0.8f;
    private const float ATTACK_TIME = 0.5f;
    private const float HEAD_BACK_TIME = 1f;
    private const float REBORN_TIME = 1f;
    private const float REBORN_WALK_SPEED = 10f;

    private Role mRole;
    private Transform mHitBox;
    private float mVelocityY;
    private float mActionTime;
    private bool mStartTick;

    public override void Enter()
    {
        mRole = CharacterCon.GetComponent<Role>();
        mHitBox = mRole.transform.Find("HitBox");
        // A role taken again from the pool starts in the middle lane, also when no GameData.Init
        // came before (the battle keeps the run's data).
        mRole.pRoadChecker.pCurrentIndex = 0;
        GameData.Instance.ChangeSideX = 0f;
        mVelocityY = 0f;
        mActionTime = 0f;
        IsGrounded = false;
        ChangeFSM(new RunFSM());
        mRole.pCurAnimState = EnumDataDef.AnimState.Run;
        // The head-turn timer is made after Enter, so it is started on the first Execute.
        mStartTick = true;
    }

    public override void Execute(float deltaTime)
    {
        if (mCurFSM != null)
        {
            mCurFSM.Execute();
        }
        if (mStartTick)
        {
            mStartTick = false;
            mRole.StartTickBackHead();
        }
        if (mActionTime > 0f)
        {
            mActionTime -= deltaTime;
            if (mActionTime <= 0f)
            {
                mHitBox.gameObject.SetActive(false);
                BackToRun();
            }
        }

        Vector3 pos = mRole.GetPos();
        if (mRole.isRebroningGoToRoad)
        {
            WalkBack(pos, deltaTime);
            return;
        }

        bool hasGround = Physics.Raycast(pos + Vector3.up * GROUND_RAY_UP, Vector3.down, out mGroundHit, GROUND_RAY_LENGTH, 1 << GROUND_LAYER);
        // A spring launch rises with its jump gravity and falls with its fall gravity.
        float gravity = GameData.Instance.IsSpringUp && mVelocityY <= 0f ? GameData.Instance.specialFallGravity : mRole.Gravity;
        mVelocityY -= gravity * deltaTime;
        float dy = mVelocityY * deltaTime;
        bool wasGrounded = IsGrounded;
        IsGrounded = hasGround && mVelocityY <= 0f && pos.y + dy <= mGroundHit.point.y;
        if (IsGrounded)
        {
            dy = mGroundHit.point.y - pos.y;
            mVelocityY = 0f;
            if (!wasGrounded)
            {
                Land();
            }
        }
        else if (GameData.Instance.IsSpringUp && mVelocityY <= 0f && mCurFSM is Bed1FSM)
        {
            ChangeFSM(new Bed2FSM());
        }

        MoveTime += deltaTime;
        float x;
        if (mRole.pCurSpeedX > 0f)
        {
            x = Mathf.MoveTowards(pos.x, GameData.Instance.ChangeSideX, mRole.pCurSpeedX * deltaTime);
        }
        else
        {
            x = Mathf.Lerp(pos.x, GameData.Instance.ChangeSideX, MoveTime / CHANGE_SIDE_TIME);
        }
        CharacterCon.Move(new Vector3(x - pos.x, dy, mRole.pCurSpeed * deltaTime));

        // The normal road's end point decides the win; the battle space and the endless road
        // have their own.
        GameState gs = GameStateManager.Instance.pCurrentGS;
        if (GameData.Instance.IsPlaying && gs.pGameState != EGameState.GSBattleSpace && gs.pGameMode != EGameMode.EndlessGame)
        {
            GameData.Instance.CalDistance(mRole.GetPos().z);
        }
    }

    public override void Exit()
    {
        ChangeFSM(null);
        mHitBox.gameObject.SetActive(false);
    }

    private void Land()
    {
        mRole.JumpCount = 0;
        if (GameData.Instance.IsSpringUp)
        {
            GameData.Instance.IsSpringUp = false;
        }
        if (mRole.pCurAnimState == EnumDataDef.AnimState.Jump || mRole.pCurAnimState == EnumDataDef.AnimState.SpringUp)
        {
            BackToRun();
        }
    }

    private void BackToRun()
    {
        mActionTime = 0f;
        ChangeFSM(new RunFSM());
        mRole.pCurAnimState = EnumDataDef.AnimState.Run;
        mRole.StartTickBackHead();
    }

    private void Play(IFSM fsm, float time)
    {
        ChangeFSM(fsm);
        mActionTime = time;
    }

    /// <summary>
    /// For the states that have no IFSM of their own: leaves the current state and sets the
    /// Animator trigger.
    /// </summary>
    private void PlayTrigger(string trigger, float time)
    {
        Play(null, time);
        mRole.RoleAnimator.SetTrigger(trigger);
    }

    /// <summary>
    /// Walks to rebornSafePos without gravity, then snaps onto that lane and runs on.
    /// </summary>
    private void WalkBack(Vector3 pos, float deltaTime)
    {
        Vector3 next = Vector3.MoveTowards(pos, mRole.rebornSafePos, REBORN_WALK_SPEED * deltaTime);
        CharacterCon.Move(next - pos);
        if (next == mRole.rebornSafePos)
        {
            mRole.isRebroningGoToRoad = false;
            mRole.ResetChecker();
            GameData.Instance.IsLose = false;
            BackToRun();
        }
    }

    /// <summary>
    /// Each key of the role's JumpValueYDic allows one more jump before landing.
    /// </summary>
    public override void Jump()
    {
        if (!mRole.JumpValueYDic.ContainsKey(mRole.JumpCount))
        {
            return;
        }
        mVelocityY = mRole.JumpSpeed;
        mRole.JumpCount++;
        IsGrounded = false;
        Play(new Jump1FSM(), 0f);
    }

    public override void Down()
    {
        Play(new DownFSM(), DOWN_TIME);
    }

    public override void TurnLeft()
    {
        if (mRole.pCurAnimState == EnumDataDef.AnimState.Run)
        {
            Play(new TurnLeftFSM(), CHANGE_SIDE_TIME);
        }
    }

    public override void TurnRight()
    {
        if (mRole.pCurAnimState == EnumDataDef.AnimState.Run)
        {
            Play(new TurnRightFSM(), CHANGE_SIDE_TIME);
        }
    }

    public override void FlyLeft()
    {
        PlayTrigger("FlyLeftTrigger", 0f);
    }

    public override void FlyRight()
    {
        PlayTrigger("FlyRightTrigger", 0f);
    }

    public override void Fly()
    {
        PlayTrigger("FlyTrigger", 0f);
    }

    /// <summary>
    /// The hit box (HitBoxChecker) is active only while an attack or skill plays.
    /// </summary>
    public override void Attack()
    {
        Play(new AttackFSM(), ATTACK_TIME);
        mHitBox.gameObject.SetActive(true);
    }

    public override void Skill()
    {
        PlayTrigger("SkillTrigger", ATTACK_TIME);
        mHitBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only turns the head while plainly running.
    /// </summary>
    public override void BackHead()
    {
        if (mRole.pCurAnimState != EnumDataDef.AnimState.Run || mActionTime > 0f)
        {
            return;
        }
        Play(Random.Range(0, 2) == 0 ? (IFSM)new HeadBackFSM() : new HeadBack2FSM(), HEAD_BACK_TIME);
    }

    /// <summary>
    /// Sets the launch times that Bed1FSM and Bed2FSM stretch their clips over: springUpTime
    /// rising to the top, springUpTotalTime the whole flight back to the launch height.
    /// </summary>
    public override void Bed1()
    {
        GameData data = GameData.Instance;
        data.springUpTime = data.specialJumpSpeed / data.specialJumpGravity;
        float height = data.specialJumpSpeed * data.springUpTime * 0.5f;
        data.springUpTotalTime = data.springUpTime + Mathf.Sqrt(2f * height / data.specialFallGravity);
        mVelocityY = mRole.JumpSpeed;
        IsGrounded = false;
        Play(new Bed1FSM(), 0f);
    }

    public override void Dash()
    {
        PlayTrigger("DashTrigger", 0f);
    }

    public override void Dedash()
    {
        if (mRole.pCurAnimState == EnumDataDef.AnimState.Run && mActionTime <= 0f)
        {
            BackToRun();
        }
    }

    public override void Win()
    {
        PlayTrigger("WinTrigger", 0f);
    }

    public override void Lose()
    {
        mHitBox.gameObject.SetActive(false);
        PlayTrigger("LoseTrigger", 0f);
    }

    public override void PlayRebornAnim()
    {
        mVelocityY = 0f;
        Play(new RebornFSM(), 0f);
    }

    public override void DeadOnRoadReborn()
    {
        GameData.Instance.IsLose = false;
        Play(new RebornFSM(), REBORN_TIME);
    }

    /// <summary>
    /// A hit costs HP as an HP death and, when the role lives on, starts the blinking
    /// invincibility; hits while invincible or after a loss are ignored.
    /// </summary>
    public override void TouchObstacle(bool isHit, int hurt)
    {
        if (!isHit || mRole.pIsInvincible || GameData.Instance.IsLose)
        {
            return;
        }
        GameData.Instance.DeadType = EnumDataDef.DeadType.HpLessDead;
        if (!GameData.Instance.MinusHp(hurt))
        {
            mRole.Behit();
        }
    }
}
