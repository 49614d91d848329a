/*
 * Second bed state. Enter sets IsBed2 and sets the role's Animator speed to a per-role value over
 * GameData's springUpTotalTime. Exit restores speed 1 and clears the bool only when an Animator is
 * held.
 */
using UnityEngine;
using UnityEngine.Events;

public class Bed2FSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();
        float value;
        int roleID = RoleService.Instance.GetRunningRole().Id;
        // The seven listed IDs take 0.51 and all other roles take 0.6, the opposite order to
        // Bed1FSM. For example, 0.6 over a total time of 1.2 gives a speed of 0.5.
        if(roleID==1101 || roleID==2101 || roleID==3101 || roleID==4101 ||
        roleID ==5101 ||roleID==6101 || roleID==7101){
            value=0.51f;
        }else{
            value=0.6f;
        }
        RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed = value/ GameData.Instance.springUpTotalTime;
        BaseAnimator.SetBool("IsBed2", true);        
    }

    public override void Exit()
    { 
        base.Exit();
        RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed = 1;
        if(BaseAnimator != null)
        {
            BaseAnimator.SetBool("IsBed2", false);    
        }
    }
}
