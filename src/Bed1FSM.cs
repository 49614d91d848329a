/*
 * Bed state. Enter sets IsBed1 and sets the role's Animator speed to a per-role value divided by
 * GameData's springUpTime. Exit clears the bool and puts the speed back to 1.
 */
using UnityEngine;
using UnityEngine.Events;

public class Bed1FSM : AnimationBase
{
    public override void Enter()
    {
        base.Enter();
        float value;
        int roleID = RoleService.Instance.GetRunningRole().Id;
        // The seven listed role IDs take 0.66 and every other role takes 0.52. For example, with a
        // springUpTime of 0.5 the speed becomes 1.32 or 1.04.
        if(roleID==1101 || roleID==2101 || roleID==3101 || roleID==4101 ||
        roleID ==5101 ||roleID==6101 || roleID==7101){
            value=0.66f;
        }else{
            value=0.52f;
        }
        RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed =value/ GameData.Instance.springUpTime;
        BaseAnimator.SetBool("IsBed1", true);        
    }

    public override void Exit()
    { 
        base.Exit();
        BaseAnimator.SetBool("IsBed1", false);  
        RoleService.Instance.GetRunningRole().transform.GetComponent<Animator>().speed = 1;
    }
}
