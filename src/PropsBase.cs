/*
 * Shared pickup and magnet-pull behaviour for collectible props. On pickup it plays an effect,
 * lets subclasses react through GetPropSuccess, chooses and plays a voice, adds the configured
 * score, and recycles the object. Voice rotation and the last-pickup time live in GameData, so
 * quick consecutive pickups step through AudioNameDef.GetItemVoice in order. UseAbsorbAnim starts
 * a coroutine that moves the prop onto a target and then reports the prop id to
 * GameCommand.AddValueByPropID.
 */
using System.Collections.Generic;
using UnityEngine;
using EnumDataDef;
using System.Collections;

public abstract class PropsBase : ItemBase
{
    [SerializeField]
    public bool isCanBeAbsorb = true;
    protected bool mBeginAbsorb = false;
    protected int mGetScore;

    public PropsBase()
    {
        mItemType = EItemType.Prop;
    }

    protected override void OnInit()
    {
        base.OnInit();
        isUseAbsorbing = false;
        mBeginAbsorb = false;
        // Score per pickup comes from the DLPropData config entry keyed by this prop's id.
        mGetScore = ConfigDataT<DLPropData>.dataMap[mId].getScore;
    }

    protected override void OnGetItem(float sqrDis)
    {
        // mTrigger is set after the first pickup so repeated calls on the same object do nothing.
        if (mInit && !mTrigger)
        {
            Role role = RoleService.Instance.GetRunningRole();
            if (null != role)
                PlayEffect("10012");

            GetPropSuccess();

            string strItemVoice = string.Empty;
            if (mId == 20101 || mId == 20102 || mId == 20103 || mId == 20104)
            {
                strItemVoice = "item_bouns";
            }
            else
            {
                // Rotation restarts when more than 0.3 s has passed since the last pickup or the
                // index ran off the end. For example, with three voices an index of 3 is reset to
                // 0.
                if ((Time.time - GameData.Instance.GetItemTime > 0.3f) || GameData.Instance.ItemVoiceIndex >= AudioNameDef.GetItemVoice.Length)
                {
                    GameData.Instance.ItemVoiceIndex = 0;
                }

                strItemVoice = AudioNameDef.GetItemVoice[GameData.Instance.ItemVoiceIndex];
            }

            // This must come after the 0.3 s check and after GetPropSuccess, which both read the
            // previous pickup time.
            GameData.Instance.GetItemTime = Time.time;
            AudioManager.Instance.PlayAudio(strItemVoice, CameraManager.Instance.pMainCamera.pCamera.transform);
            // This advances even after a bonus voice, so the next ordinary pickup uses the
            // following entry.
            GameData.Instance.ItemVoiceIndex += 1;

            // 增加分数
            GameData.Instance.AddScore(mGetScore, mId);


            Recycle(true);
            mTrigger = true;
        }
    }

    protected virtual void GetPropSuccess()
    {

    }

    protected virtual void PlayEffect(string effect)
    {
        Role role = RoleService.Instance.GetRunningRole();
        if (null != role)
        {
            // While the magnet is active, the "10011_01" effect replaces the requested one.
            if (GameData.Instance.magnetTime > 0)
            {
                MonoSingleton<EffectManager>.Instance.PlayEffect(role.transform, "10011_01");
            }
            else
            {
                MonoSingleton<EffectManager>.Instance.PlayEffect(role.transform, effect);
            }
        }
    }

    public override void UseAbsorbAnim(Transform target, float delay = 0, float SpeedTime = 0.6f)
    {
        if (!isCanBeAbsorb) return;
        // mBeginAbsorb keeps a second call from starting a second coroutine.
        if (gameObject.activeInHierarchy && !mBeginAbsorb)
        {
            mBeginAbsorb = true;
            StartCoroutine(UseAbsorb(target, delay, SpeedTime));
        }
    }

    IEnumerator UseAbsorb(Transform target, float delay = 0, float SpeedTime = 0.6f)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        bool isLoop = true;
        isUseAbsorbing = true;
        float timePass = 0;
        while (isLoop)
        {
            timePass += TimeManager.deltaTime;
            // Each frame lerps from the current position, so the prop closes in faster than
            // linearly, and once timePass / SpeedTime reaches 1 it lands exactly on the target.
            transform.position = Vector3.Lerp(transform.position, target.position, timePass / SpeedTime);
            // With SpeedTime 0.6 the pull ends on the first frame where the accumulated time
            // reaches 0.6 s.
            if (timePass >= SpeedTime)
            {
                isLoop = false;
                GameCommand.AddValueByPropID(mId, 0);
                isUseAbsorbing = false;
            }
            yield return new WaitForEndOfFrame();
        }
        isUseAbsorbing = false;
        yield return 0;
    }

    IEnumerator DespawnSelf(float delay)
    {
        yield return new WaitForSeconds(delay);
        Recycle(true);
    }
}
