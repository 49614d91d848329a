/*
 * Config row for a recorded mission, holding its icon, text, reward map, target count, popup mode
 * and the interface id to jump to. The static constructor sets fileName from CONFIG_PATH.
 */
using UnityEngine;
using System.Collections.Generic;

//历史任务配置
public class RecordMissionData : ConfigDataT<RecordMissionData>
{
	private const string CONFIG_PATH = "Data/XML/MissionRecordData";
	public static readonly string fileName;

	static RecordMissionData()
	{
		fileName = CONFIG_PATH;
	}

	public int id{get;set;}
	//图片素材
	public string missionIcon{get;set;}//任务图标
	public string missionContent{get;set;}//内容
	public Dictionary <int,int> reward{get;set;}//奖励id，多个奖励
	public int parameter{get;set;}//参数，任务的数量
	public int forntId{get;set;}//参数，弹窗表现，任务完成状态，0不弹出，1为未完成时弹出，2为只在任务完成时弹出，3为任务完成都弹出
	public int backId{get;set;}

	public int jumpUI{get;set;}//跳转到界面
}
