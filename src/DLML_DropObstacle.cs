/*
 * Monster behaviour that waits out a timer set to the attached obstacle's drop interval, then
 * stands, plays the attack-run animation and drops one spawned item at the obstacle's position.
 * The next expiry destroys the timer, so at most one item is dropped per logic init.
 */
using UnityEngine;

public class DLML_DropObstacle : DLML_Move
{
    Timer mTimer;
    bool mDropPending = true;
    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        mDropPending = true;
        mTimer = Timer.CreateTimer(mAttachObstacle.mDropItemInterval, ResetTimer, null);
    }

    void ResetTimer(ParamTable pt)
    {
        // mDropPending is cleared before the spawn, so a failed spawn is not retried.
        if (mDropPending)
        {
            mCurrentState = EMonsterState.Stand;
            PlayAttackRun();
            mTimer.Reset();
            mTimer.Start();
            mDropPending = false;
            Transform newTransform = SpawnManager.Instance.SpawnItem(string.Empty, 41, 5);
            if (null == newTransform)
            {
                return;
            }
            ItemBase item = newTransform.GetComponent<ItemBase>();
            if (null == item)
            {
                return;
            }
            item.Init();
            newTransform.position = mAttachObstacle.transform.position;
            newTransform.rotation = Quaternion.identity;
            newTransform.localScale = Vector3.one;
            MonsterManager.Instance.RegisterItem(item);
        }else
        {
            mTimer.Destroy();
            mTimer = null;
        }
    }

    protected override void UpdateAction(float deltaTime, float dis, Vector3 disVec)
    {
        base.UpdateAction(deltaTime, dis, disVec);
        // The timer advances only while the state is Run. The first callback sets Stand, so the
        // second expiry waits until Run is set again.
        if (null != mTimer && mCurrentState == EMonsterState.Run)
        {
            mTimer.Update(deltaTime);
        }
    }
}
