/*
 * Each time this prop is collected, the perfect panel is shown and animated after the base pickup
 * handling; it is skipped if the page cannot be created.
 */
using UnityEngine;

/// <summary>
/// 五行道具
/// </summary>
public class WuxingProp : PropsBase
{
	public WuxingProp() 
	{ }
	
	/// <summary>
	/// 成功获得后处理
	/// </summary>
	/// <param name="sqrDis"></param>
	protected override void OnGetItem(float sqrDis)
	{
		base.OnGetItem(sqrDis);
		DLPerfectUIPanel perfect = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPerfectUIPanel>(null);
		if(null != perfect)
		{
			perfect.Show();
			perfect.PlayAnimation();
		}
	}
}
