/*
 * Shared base for the animation states. Enter takes the running role's Animator into BaseAnimator,
 * and each subclass then sets its triggers or bools on it. Here Execute and Exit do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationBase : IFSM
{
    protected Animator BaseAnimator;
    protected string AnimationName = string.Empty;

    public virtual void Enter()
    {
        // This is read again on every Enter, so each state drives whichever role is running at
        // that moment.
        BaseAnimator = RoleService.Instance.GetRunningRole().RoleAnimator;
    }

    public virtual void Execute()
    {
        if(BaseAnimator != null)
        {
        }
    }

    public string GetAnimationName()
    {
        return AnimationName;
    }

    public virtual void Exit()
    {
    }

    // 新角色加载
    private void SetAnimator(Animator animator)
    {
        BaseAnimator = animator;
    }
}
