using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Left-turn state. Enter fires TurnLeftTrigger and Exit resets it, so a leftover trigger does not
/// replay the turn.
/// </summary>
public class TurnLeftFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();        
        BaseAnimator.SetTrigger("TurnLeftTrigger");        
    }

    public override void Exit()
    {
        base.Exit();
        BaseAnimator.ResetTrigger("TurnLeftTrigger");  
    }
}
