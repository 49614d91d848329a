using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stretch of road: its ground piece (Prefabs/Road/Road, LENGTH long from the start point; its
/// ground runs 6 on, so the last piece holds a role that wins 4 past the road's end) and the items
/// of one road group, each spawned by id and placed from the start point.
/// </summary>
public class Section
{
    public const float LENGTH = 60f;
    public const string ROAD_PATH = "Prefabs/Road/Road";

    private List<ItemBase> mItems = new List<ItemBase>();
    private GameObject mRoad;
    private Vector3 mStartPos;

    public Section(string id, int groupId, Vector3 startPos)
    {
        mStartPos = startPos;
        mRoad = Object.Instantiate(Resources.Load<GameObject>(ROAD_PATH), startPos, Quaternion.identity);
        List<ItemContentStru> contentList = RoadGroupData.Instance.GetContentList(groupId);
        for (int i = 0; null != contentList && i < contentList.Count; i++)
        {
            Transform trans = SpawnManager.Instance.SpawnItem(id, contentList[i].id, 5);
            if (null == trans)
            {
                Logger.Error("Missing item id-" + contentList[i].id);
                continue;
            }
            ItemBase item = trans.GetComponent<ItemBase>();
            item.SetParentSection(this);
            item.SetDetailInfo(id, i);
            AddItem(item);
            item.Init();
            trans.position = startPos + contentList[i].pos;
            trans.rotation = contentList[i].rotate;
        }
    }

    public List<ItemBase> pItems
    {
        get { return mItems; }
    }

    public Vector3 pEndPos
    {
        get { return mStartPos + new Vector3(0f, 0f, LENGTH); }
    }

    public void AddItem(ItemBase item)
    {
        mItems.Add(item);
    }

    public void RemoveItem(ItemBase item)
    {
        mItems.Remove(item);
    }

    /// <summary>
    /// Hides the ground and the items; spent items go back to the pool.
    /// </summary>
    public void Hide()
    {
        mRoad.SetActive(false);
        foreach (ItemBase item in mItems.ToArray())
        {
            item.Hide();
        }
    }

    /// <summary>
    /// Shows the ground and the items Hide left again.
    /// </summary>
    public void Show()
    {
        mRoad.SetActive(true);
        foreach (ItemBase item in mItems)
        {
            item.Show();
        }
    }

    /// <summary>
    /// Gives every item back to the pool and removes the ground.
    /// </summary>
    public void Destroy()
    {
        foreach (ItemBase item in mItems.ToArray())
        {
            item.Recycle(true);
        }
        Object.Destroy(mRoad);
    }
}
