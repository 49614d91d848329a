/*
 * Holds the taunt entries LitJson fills from JSON; Clear empties that list and leaves a null list
 * as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

//taunt数据解析类
public class BL_Taunt_List
{
    public List<BL_TauntData> tauntDataList;

    public void Clear()
    {
        if (tauntDataList != null)
        {
            tauntDataList.Clear();
        }
    }
}
