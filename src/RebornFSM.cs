using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Reborn state. It holds the IsReborn bool true from Enter until Exit, where the other states use
/// a one-shot trigger.
/// </summary>
public class RebornFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();        
        BaseAnimator.SetBool("IsReborn", true);        
    }

    public override void Exit()
    {  
        base.Exit();
        BaseAnimator.SetBool("IsReborn", false);  
    }
}
