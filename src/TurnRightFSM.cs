using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Right-turn state. Enter fires TurnRightTrigger and Exit resets it, so a leftover trigger does
/// not replay the turn.
/// </summary>
public class TurnRightFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();        
        BaseAnimator.SetTrigger("TurnRightTrigger");        
    }

    public override void Exit()
    {  
        base.Exit();
        BaseAnimator.ResetTrigger("TurnRightTrigger"); 
    }
}
