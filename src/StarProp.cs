/*
 * On pickup, counts special yellow, orange or blue stars by prop id and shows the combined star
 * prop effect. It may also show the perfect panel.
 */
using UnityEngine;


/// <summary>
/// 星星道具
/// </summary>
public class StarProp : PropsBase
{
	public StarProp() 
	{ }
	
	/// <summary>
	/// 成功获得后处理
	/// </summary>
	/// <param name="sqrDis"></param>
	protected override void OnGetItem(float sqrDis)
	{
		base.OnGetItem(sqrDis);
		//保存黄橙蓝星星,直接保存
		if(20105 == mId)
		{
			GameData.Instance.SpecStar_YellowStar++;
		}
		else if(20106 == mId)
		{
			GameData.Instance.SpecStar_OrangeStar++;
		}
		else if(20107 == mId)
		{
			GameData.Instance.SpecStar_BlueStar++;
		}

		{
			//使用组合特效对象
			DLPropTotalInfo totalInfo = new DLPropTotalInfo(UseInScope.UIScope,DLGameInfo.PropStar, 0f, 0f,0f);
			MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);
		}
		//判定是否获得奖状
		if(UnityEngine.Time.time - GameData.Instance.GetItemTime <= 2.0f)
		{
			if(GameData.Instance.CurScore % 1000 == 0)
			{
				DLPerfectUIPanel perfect = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPerfectUIPanel>(null);
				if(null != perfect)
				{
					perfect.Show();
					perfect.PlayAnimation();
				}
			}
			else 
			{
				GameData.Instance.GetItemTime = UnityEngine.Time.time;
			}
		}
	}
}
