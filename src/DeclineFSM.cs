using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sets DeclineTrigger on the role's Animator on Enter and resets it on Exit, so the trigger is not
/// left pending to fire later.
/// </summary>
public class DeclineFSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();
        BaseAnimator.SetTrigger("DeclineTrigger");
    }

    public override void Execute() 
    {
        base.Execute();
    }

    public override void Exit()
    { 
        base.Exit();
        BaseAnimator.ResetTrigger("DeclineTrigger");
    }
}
