using System.Collections.Generic;

/// <summary>
/// Holds the items that monsters put on the road, outside any section, so the run meets them.
/// </summary>
public class MonsterManager
{
    private List<ItemBase> mItems = new List<ItemBase>();

    private static System.Object mLock = new System.Object();
    private static MonsterManager mInstance = null;
    public static MonsterManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new MonsterManager();
                }
                return mInstance;
            }
        }
    }

    public List<ItemBase> pItems
    {
        get { return mItems; }
    }

    public void RegisterItem(ItemBase item)
    {
        if (!mItems.Contains(item))
        {
            mItems.Add(item);
        }
    }

    public void UnregisterMonster(MonsterBase monster)
    {
        mItems.Remove(monster);
    }
}
