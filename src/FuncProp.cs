using UnityEngine;

/// <summary>
/// 功能道具基类
/// </summary>
public abstract class FuncProp : PropsBase
{
	protected FuncProp() { }
	
	/// <summary>
	///  播放特效 
	/// </summary>
	/// <param name="effect"></param>
	protected override void PlayEffect(string effect)
	{
		// The effect goes on the running role's transform; with no role nothing plays.
		Role runRole = RoleService.Instance.GetRunningRole();
		if(null == runRole)
		{
			return ;
		}
		//自定义的角色特效，目前无配表
		MonoSingleton<EffectManager>.Instance.PlayEffect(runRole.transform, "10010_01", false, true, false);
	}
}
