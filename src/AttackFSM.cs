/*
 * Attack state. Enter sets one of two attack triggers, picked at random, and Exit resets that same
 * trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class AttackFSM : AnimationBase
{
    /// <summary>
    /// Holds the trigger chosen in Enter so that Exit resets the one that was actually set.
    /// </summary>
    private string condition;
    public override void Enter()
    {
        base.Enter();        
        // The integer Range excludes its maximum, so attackIndex is 1 or 2.
        int attackIndex = UnityEngine.Random.Range(1, 3);
        condition = string.Format("Attack{0}Trigger", attackIndex);
        BaseAnimator.SetTrigger(condition);        
    }

    public override void Exit()
    {  
        base.Exit();
        BaseAnimator.ResetTrigger(condition);  
    }
}
