/*
 * Jump state. Enter sets IsJump1 or IsJump2 to true at random, and Exit sets the same bool back to
 * false.
 */
using UnityEngine;
using UnityEngine.Events;

public class Jump1FSM : AnimationBase
{   private string condition;
    public override void Enter()
    {
        base.Enter();      
        // Range(1, 3) gives 1 or 2. The chosen name is kept in condition for Exit.
        int jumpIndex = UnityEngine.Random.Range(1, 3);
        condition = string.Format("IsJump{0}", jumpIndex);                   
        BaseAnimator.SetBool(condition, true);        
    }

    public override void Exit()
    {  
        base.Exit();
        if(BaseAnimator!=null){
            BaseAnimator.SetBool(condition, false); 
        }
          
    }
}
