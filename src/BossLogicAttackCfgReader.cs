/*
 * Loads the boss attack table from a JSON text asset and returns its entries by id. BL_Attack_List
 * is the shape LitJson fills, so its public attackDataList field has to match the key in the JSON.
 * BossLogicAttackCfgReader fills it in InternalLoadCfg and empties it in InternalClearCfg. GetData
 * scans for the first entry whose id matches.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//attack数据解析类
public class BL_Attack_List
{
    public List<BL_AttackData> attackDataList;

    public void Clear()
    {
        if(attackDataList != null)
        {
            attackDataList.Clear();
        }
    }
}

public class BossLogicAttackCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Attack/Attack.json";

    private BL_Attack_List mList = new BL_Attack_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset res = ObjectLoader.LoadTextAsset(CONFIG_PATH);

        if(res != null)
        {
            // Replaces the whole list object, so the empty instance made by the field initializer
            // is dropped after a successful load.
            mList = JsonMapper.ToObject<BL_Attack_List>(res.pText.text);
            res.Destroy();
        }
        else
        {
            // On a failed load mList keeps whatever it held before, so GetData still answers from
            // earlier data, or from the initial empty object.
            Logger.Error("BL_Attack Load Failed!!!! path=" + CONFIG_PATH);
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

    public BL_AttackData GetData(int id)
    {
        if(mList == null)
        {
            return null;
        }

        // Linear scan, so with duplicate ids the earliest entry wins, and an id that is not listed
        // gives null.
        for(int i=0; i< mList.attackDataList.Count; i++)
        {
            if(mList.attackDataList[i].id == id)
            {
                return mList.attackDataList[i];
            }
        }

        return null;
     }
}
