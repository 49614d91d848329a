using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the normal road from pStartPoint: one Section per road group, end to end, up to pEndPoint.
/// Each frame Update brings the running role to the items near it and LateUpdate recycles those
/// left behind. The endless road and the battle space are built the same way.
/// </summary>
public class CreateSectionManager
{
    /// <summary>Items this near along the road are updated and met.</summary>
    public const float NEAR_DIS = 60f;
    /// <summary>A prop within 1.5 of the role is picked up.</summary>
    public const float PICK_SQR_DIS = 2.25f;
    /// <summary>While the magnet runs, props within 15 are pulled in.</summary>
    public const float MAGNET_SQR_DIS = 225f;
    /// <summary>Items this far behind the role go back to the pool.</summary>
    public const float BEHIND_DIS = 20f;

    protected static readonly int[] ROAD_GROUPS = { 6, 1, 2, 7, 3, 4, 8, 5 };

    protected List<Section> mSections = new List<Section>();
    protected Vector3 mStartPoint = Vector3.zero;
    protected Vector3 mEndPoint = Vector3.zero;
    private int mSectionCount = 0;

    private static System.Object mLock = new System.Object();
    private static CreateSectionManager mInstance = null;
    public static CreateSectionManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CreateSectionManager();
                }
                return mInstance;
            }
        }
    }

    public Vector3 pStartPoint
    {
        get { return mStartPoint; }
    }

    public Vector3 pEndPoint
    {
        get { return mEndPoint; }
    }

    public List<Section> pSections
    {
        get { return mSections; }
    }

    /// <summary>
    /// A scene already built is removed first.
    /// </summary>
    public void CreateGameScene()
    {
        ExitGameScene();
        OnCreateGameScene();
    }

    protected virtual void OnCreateGameScene()
    {
        AddSections(ROAD_GROUPS);
    }

    protected void AddSections(params int[] groupIds)
    {
        foreach (int groupId in groupIds)
        {
            Section section = new Section((mSectionCount++).ToString(), groupId, mEndPoint);
            mSections.Add(section);
            mEndPoint = section.pEndPos;
        }
    }

    /// <summary>
    /// Removes the sections and the items monsters dropped; every item goes back to the pool.
    /// </summary>
    public void ExitGameScene()
    {
        foreach (Section section in mSections)
        {
            section.Destroy();
        }
        mSections.Clear();
        foreach (ItemBase item in MonsterManager.Instance.pItems.ToArray())
        {
            item.Recycle(true);
        }
        MonsterManager.Instance.pItems.Clear();
        mEndPoint = mStartPoint;
    }

    public void HideSectionRoad()
    {
        foreach (Section section in mSections)
        {
            section.Hide();
        }
    }

    public void ShowSectionRoad()
    {
        foreach (Section section in mSections)
        {
            section.Show();
        }
    }

    /// <summary>
    /// The nearest point where the role can stand: its lane (-1..1, 5 apart) on the ground, at its z
    /// kept within the road.
    /// </summary>
    public Vector3 GetNearestSafeRebornPointPos(Transform role)
    {
        float x = Mathf.Clamp(Mathf.RoundToInt(role.position.x / 5f), -1, 1) * 5f;
        return new Vector3(x, mStartPoint.y, Mathf.Clamp(role.position.z, mStartPoint.z, mEndPoint.z));
    }

    public void Update(float deltaTime)
    {
        Role role = RoleService.Instance.GetRunningRole();
        foreach (Section section in mSections)
        {
            MeetItems(role, section.pItems, deltaTime);
        }
        MonsterManager.Instance.pItems.RemoveAll(item => !item.gameObject.activeSelf);
        MeetItems(role, MonsterManager.Instance.pItems, deltaTime);
    }

    /// <summary>
    /// Each shown item within NEAR_DIS along the road runs ItemUpdate. Obstacles and monsters then
    /// get the role's offset from them; a prop reached is counted (GameData.AddProp) and picked up
    /// with the squared distance, and while the magnet runs a prop in range is pulled in.
    /// </summary>
    private void MeetItems(Role role, List<ItemBase> items, float deltaTime)
    {
        foreach (ItemBase item in items.ToArray())
        {
            if (!item.gameObject.activeSelf || Mathf.Abs(role.GetPos().z - item.transform.position.z) >= NEAR_DIS)
            {
                continue;
            }
            item.ItemUpdate(deltaTime);
            Vector3 delta = role.GetPos() - item.transform.position;
            if (item.pItemType != EItemType.Prop)
            {
                item.GetItem(delta);
            }
            else if (delta.sqrMagnitude < PICK_SQR_DIS)
            {
                GameData.Instance.AddProp(item.mId);
                item.GetItem(delta.sqrMagnitude);
            }
            else if (GameData.Instance.magnetTime > 0 && delta.sqrMagnitude < MAGNET_SQR_DIS)
            {
                item.UseAbsorbAnim(role.transform);
            }
        }
    }

    /// <summary>
    /// Shown items more than BEHIND_DIS behind the role go back to the pool.
    /// </summary>
    public void LateUpdate(float deltaTime)
    {
        float roleZ = RoleService.Instance.GetRunningRole().GetPos().z;
        foreach (Section section in mSections)
        {
            RecycleBehind(section.pItems, roleZ);
        }
        RecycleBehind(MonsterManager.Instance.pItems, roleZ);
        OnLateUpdate(roleZ);
    }

    protected virtual void OnLateUpdate(float roleZ)
    {
    }

    private void RecycleBehind(List<ItemBase> items, float roleZ)
    {
        foreach (ItemBase item in items.ToArray())
        {
            if (item.gameObject.activeSelf && roleZ - item.transform.position.z > BEHIND_DIS)
            {
                item.Recycle(true);
            }
        }
    }
}
