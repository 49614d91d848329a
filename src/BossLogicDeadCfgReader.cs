/*
 * Loads the boss death table from a JSON text asset and returns its entries by id. LitJson fills
 * BL_Dead_List, whose deadDataList field name has to match the JSON key. BossLogicDeadCfgReader
 * loads it in InternalLoadCfg, empties it in InternalClearCfg, and GetData returns the first entry
 * with a matching id, or null.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//dead数据解析类
public class BL_Dead_List
{
    public List<BL_DeadData> deadDataList;

    public void Clear()
    {
        if(deadDataList != null)
        {
            deadDataList.Clear();
        }
    }
}

public class BossLogicDeadCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Dead/Dead.json";

    private BL_Dead_List mList = new BL_Dead_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);

        if (res != null)
        {
            // A new list object replaces the old one. The text asset is released right after
            // parsing, because the parsed data no longer depends on it.
            mList = JsonMapper.ToObject<BL_Dead_List>(res.pText.text);
            res.Destroy();
        }
        else
        {
            Logger.Error("BL_Dead Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();

        if (mList != null)
        {
            mList.Clear();
        }
    }

    public BL_DeadData GetData(int id)
    {
        if (mList == null)
        {
            return null;
        }

        // The first match wins. For example, two entries with id 3 always return the one nearer
        // the start of the file.
        for (int i = 0; i < mList.deadDataList.Count; i++)
        {
            if (mList.deadDataList[i].id == id)
            {
                return mList.deadDataList[i];
            }
        }

        return null;
     }
}
