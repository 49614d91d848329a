using UnityEngine;

/// <summary>
/// Moves a role and switches its animation states; one IFSM is current at a time.
/// </summary>
public abstract class AnimBaseController
{
    public CharacterController CharacterCon;

    /// <summary>
    /// Time since the last lane change began; the x easing runs on it.
    /// </summary>
    public float MoveTime;

    /// <summary>
    /// True while the role stands on ground on layer 13.
    /// </summary>
    public bool IsGrounded;

    protected RaycastHit mGroundHit;
    protected IFSM mCurFSM;

    /// <summary>
    /// The last ray hit of the ground below the role; its distance is measured from just above
    /// the feet.
    /// </summary>
    public RaycastHit pGroundHit
    {
        get { return mGroundHit; }
    }

    /// <summary>
    /// Leaves the current state, then enters the new one (null leaves only).
    /// </summary>
    public void ChangeFSM(IFSM fsm)
    {
        if (mCurFSM != null)
        {
            mCurFSM.Exit();
        }
        mCurFSM = fsm;
        if (mCurFSM != null)
        {
            mCurFSM.Enter();
        }
    }

    public abstract void Enter();
    public abstract void Execute(float deltaTime);
    public abstract void Exit();

    public abstract void Jump();
    public abstract void Down();
    public abstract void TurnLeft();
    public abstract void TurnRight();
    public abstract void FlyLeft();
    public abstract void FlyRight();
    public abstract void Fly();
    public abstract void Attack();
    public abstract void Skill();
    public abstract void BackHead();
    public abstract void Bed1();
    public abstract void Dash();
    public abstract void Dedash();
    public abstract void Win();
    public abstract void Lose();
    public abstract void PlayRebornAnim();
    public abstract void DeadOnRoadReborn();
    public abstract void TouchObstacle(bool isHit, int hurt);
}
