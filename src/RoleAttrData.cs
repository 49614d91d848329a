/*
 * Config row for a role's attributes, holding its starting HP, attack, gold and score bonuses, and
 * a cost item with its amount. The static constructor sets fileName from CONFIG_PATH.
 */
using UnityEngine;

/******************** 配置*********************/
public class RoleAttrData : ConfigDataT<RoleAttrData>
{
	private const string CONFIG_PATH = "Data/XML/RoleAttrData";
	public static readonly string fileName;

	static RoleAttrData()
	{
		fileName = CONFIG_PATH;
	}

	public int id{get;set;}
	public string name{get;set;}
	public int initialHp{get;set;}
	public int atk{get;set;}//攻击力
	public float goldAdd{get;set;}//赚金币
	public float scoreAdd{get;set;}//赚的积分
	/******************** 花费类型参数*********************/	
	public int costID{get;set;}
	public int costValue{get;set;}

	public RoleAttrData ()
	{
	}
}
