using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Run state. Enter sets RunTrigger and Exit resets it, so it cannot fire again later.
/// </summary>
public class RunFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();
        BaseAnimator.SetTrigger("RunTrigger");
    }

    public override void Exit()
    {
        base.Exit();
        BaseAnimator.ResetTrigger("RunTrigger");
    }
}
