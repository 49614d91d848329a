/*
 * Spawner prop. On init it computes item offsets from its align mode, count, length and angle and
 * the running role's speed and gravity. It then spawns one item per offset over successive frames
 * into its parent section. Touching it recycles the spawner, which also stops any spawning still
 * in progress.
 */
using UnityEngine;
using EnumDataDef;
using System.Collections;
using System.Collections.Generic;

public class SpawnerBase : PropsBase
{
    [SerializeField]
    public int mSpawnId;

    [SerializeField]
    public int mStartIndex;

    [SerializeField]
    public int mSpawnCount;

    [SerializeField]
    public float mRotateAngle;

    [SerializeField]
    public ItemSpawnerHelper.AlignMode mAlignMode = ItemSpawnerHelper.AlignMode.Linear;

    [SerializeField]
    public float mLinearAlignLength = 20f;

    private List<Vector3> mSpawnItemPosList = new List<Vector3>();

    protected override void OnInit()
    {
        // 默认不选中
        isUseAbsorbing = false;
        mBeginAbsorb = false;
        // 根据{速度,重力}计算动态参数
        float velocity = 12f;
        // Defaults of 12 and 36 apply when no role is running.
        float gravity = 36f;
        if (null != RoleService.Instance.GetRunningRole())
        {
            Role role = RoleService.Instance.GetRunningRole();
            if (null != role)
            {
                velocity = role.pCurSpeed;
                gravity = ConfigDataT<RoleData>.dataMap[role.Id].gravity;
            }
        }
        mSpawnItemPosList = ItemSpawnerHelper.GenerateGoldPositions(mAlignMode, transform.position, mSpawnCount, mLinearAlignLength, mRotateAngle, velocity, gravity, mStartIndex);
        StartCoroutine(SpawnAction());
    }

    protected override void OnGetItem(float sqrDis)
    {
        // mInit and mTrigger make the recycle happen only once.
        if (mInit && !mTrigger)
        {
            Recycle(true);
            mTrigger = true;
        }
    }

    protected virtual IEnumerator SpawnAction()
    {
        // Items appear one per frame, starting after the current frame ends.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < mSpawnItemPosList.Count; i++)
        {
            Transform newTrans = SpawnManager.Instance.SpawnItem(mSectionID, mSpawnId, 5);
            if (null == newTrans)
            {
                Logger.Error("Missing spawn id-" + mSpawnId);
                yield return new WaitForEndOfFrame();
                continue;
            }
            // Items are parented to the spawner's parent, not to the spawner itself.
            newTrans.parent = transform.parent;
            ItemBase ib = newTrans.GetComponent<ItemBase>();
            if (null == ib)
            {
                // A missing ItemBase is skipped without waiting, so the next item spawns in the
                // same frame.
                continue;
            }
            ib.SetParentSection(mParentSection);
            mParentSection.AddItem(ib);
            ib.Init();
            // Offsets are added to the spawner's position at spawn time, so moving the spawner
            // between frames shifts the later items.
            newTrans.position = mSpawnItemPosList[i] + transform.position;
            yield return new WaitForEndOfFrame();
        }
    }
}
