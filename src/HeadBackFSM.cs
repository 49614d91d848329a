using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Head-back variant. Enter fires HeadBackTrigger1 and Exit resets it. It matches HeadBack2FSM
/// except for the trigger name.
/// </summary>
public class HeadBackFSM : AnimationBase
{
    private string condition = "HeadBackTrigger1";
    public override void Enter()
    {
        base.Enter();
        BaseAnimator.SetTrigger(condition);
    }

    public override void Exit()
    {  
        base.Exit();
        BaseAnimator.ResetTrigger(condition);
    }
}
