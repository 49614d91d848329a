using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Head-back variant. Enter fires HeadBackTrigger2 and Exit resets it. It matches HeadBackFSM
/// except for the trigger name.
/// </summary>
public class HeadBack2FSM : AnimationBase
{
    private string condition = "HeadBackTrigger2";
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
