using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Down state. Enter sets DownTrigger and Exit resets it, so no unused trigger is left behind.
/// </summary>
public class DownFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();
        
        BaseAnimator.SetTrigger("DownTrigger");
    }

    public override void Exit()
    { 
        base.Exit();
        BaseAnimator.ResetTrigger("DownTrigger");
    }
}
