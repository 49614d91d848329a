/*
 * Loads the boss entrance table from a JSON text asset and returns its entries by id. LitJson
 * fills BL_Enter_List from the JSON key enterDataList. BossLogicEnterCfgReader loads it in
 * InternalLoadCfg, clears it in InternalClearCfg, and GetData searches it in order.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class BL_Enter_List
{
    public List<BL_EnterData> enterDataList;

    public void Clear()
    {
        if(enterDataList != null)
        {
            enterDataList.Clear();
        }
    }
}


public class BossLogicEnterCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Enter/Enter.json";

    private BL_Enter_List mList = new BL_Enter_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);

        if (res != null)
        {
            // Deserialization swaps in a fresh list object. After a clear, the same object remains
            // but its list is empty until the next load.
            mList = JsonMapper.ToObject<BL_Enter_List>(res.pText.text);
            res.Destroy();
        }
        else
        {
            Logger.Error("BL_Taunt Load Failed!!!! path=" + CONFIG_PATH);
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


    public BL_EnterData GetData(int id)
    {
        if (mList == null)
        {
            return null;
        }


        // Returns the earliest entry whose id matches, or null after the loop when none does.
        for (int i = 0; i < mList.enterDataList.Count; i++)
        {
            if (mList.enterDataList[i].id == id)
            {
                return mList.enterDataList[i];
            }
        }

        return null;
    }
}
