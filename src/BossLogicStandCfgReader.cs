/*
 * Loads the boss standing-state table from a JSON text asset and returns its entries by id.
 * LitJson fills BL_Stand_List from the JSON key standDataList. BossLogicStandCfgReader loads it in
 * InternalLoadCfg, empties it in InternalClearCfg, and GetData returns the first matching entry.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//stand数据解析类
public class BL_Stand_List
{
    public List<BL_StandData> standDataList;

    public void Clear()
    {
        if(standDataList != null)
        {
            standDataList.Clear();
        }
    }
}

public class BossLogicStandCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Stand/Stand.json";

    private BL_Stand_List mList = new BL_Stand_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);

        if(res != null)
        {
            // The freshly deserialized object replaces mList. The text asset is destroyed
            // afterwards, since its text has already been consumed.
            mList = JsonMapper.ToObject<BL_Stand_List>(res.pText.text);
            res.Destroy();
        }
        else
        {
            Logger.Error("BL_Stand Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();

        if(mList != null)
        {
            mList.Clear();
        }
    }

    public BL_StandData GetData(int id)
    {
        // Also covers a JSON file that has no standDataList key, which leaves the field null after
        // deserialization.
        if(mList == null || mList.standDataList == null)
        {
            return null;
        }


        // Order matters: with duplicate ids, the entry that comes first is returned.
        for(int i=0; i <mList.standDataList.Count; i++)
        {
            if(mList.standDataList[i].id == id)
            {
                return mList.standDataList[i];
            }
        }

        return null;
    }
}
