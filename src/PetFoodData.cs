/*
 * Config row for one pet food entry, holding its name, tips, experience gain, count per stage and
 * cost. The static constructor sets fileName once from CONFIG_PATH.
 */
using UnityEngine;

/******************** 配置*********************/
//宠物的食物
public class PetFoodData : ConfigDataT<PetFoodData>
{
	private const string CONFIG_PATH = "Data/XML/PetFoodData";
	public static readonly string fileName;

	static PetFoodData()
	{
		fileName = CONFIG_PATH;
	}
	public int id{get;set;}
	public string name{get;set;}
	public string tips{get;set;}
	//进化到下一阶段花费的个数
	public int upOneGrade{get;set;}
	public int expAdd{get;set;}
	/******************** 花费类型参数*********************/	
	public int costID{get;set;}
	public int costValue{get;set;}	
	public PetFoodData ()
	{
	}
}
