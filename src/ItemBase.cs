/*
 * Abstract base for spawned track items. The public entry points Init, GetItem, ItemUpdate and
 * Recycle forward to protected virtual hooks that subclasses override. Init must run after
 * spawning to reset the trigger and active flags. mIsActive decides whether Hide returns the item
 * to the pool or only deactivates it. Recycle detaches the item from its section before
 * despawning.
 */
using System.Collections;
using EnumDataDef;
using UnityEngine;

public abstract class ItemBase : MonoBehaviour
{
    [Tooltip("ID，必填")]
    [SerializeField]
    public int mId;

    [HideInInspector]
    public bool isUseAbsorbing;

    [Tooltip("能否被击飞")]
    [SerializeField]
    public bool mCanBeHitAway;

    [SerializeField]
    [Tooltip("击中玩家扣血量")]
    public int mHitCostHP;

    [SerializeField]
    [Tooltip("警告特效")]
    public Transform mWarningEffect;

    /// <summary>
    /// Set by subclass constructors; MonsterBase sets Monster.
    /// </summary>
    protected EItemType mItemType;

    protected int mItemIndex;
    
    protected Section mParentSection;

    bool mPlayWarningEffect = false;
    // 是否已经触发
    protected bool mTrigger;
    // 是否已经执行过初始化
    protected bool mInit;

    // 是否仍处于可获取状态
    [HideInInspector]
    protected bool mIsActive = true;

    /// <summary>
    /// Set together with mItemIndex by SetDetailInfo; SpawnerBase passes it to SpawnItem for the
    /// items it creates.
    /// </summary>
    protected string mSectionID = string.Empty;

    public EItemType pItemType
    {
        get
        {
            return mItemType;
        }
    }

    public Section pParentSection
    {
        get
        {
            return mParentSection;
        }
    }

    public bool pPlayWarningEffect
    {
        get
        {
            return mPlayWarningEffect;
        }
    }

    public void SetParentSection(Section section)
    {
        mParentSection = section;
    }
    
    public void SetDetailInfo(string sectionID, int itemIndex)
    {
        mSectionID = sectionID;
        mItemIndex = itemIndex;
    }

    public void Show()
    {
        if (mIsActive)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An item that is already used up (mIsActive false) is recycled and removed from its section.
    /// An active one is only deactivated, so Show can bring it back.
    /// </summary>
    public void Hide()
    {
        if (!mIsActive)
        {
            Recycle(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Recycle(bool clearParent)
    {
        // Coroutines are stopped first so warning and spawn coroutines do not keep running on a
        // despawned object.
        StopAllCoroutines();
        OnRecycle();
        if (clearParent)
        {
            if (null != mParentSection)
            {
                mParentSection.RemoveItem(this);
            }
        }
        // Scale is reset to one before despawning, so the next spawn of this instance starts
        // unscaled.
        transform.localScale = Vector3.one;
        SpawnManager.Instance.DespawnItem(transform);
    }

    /// <summary>
    /// Two overloads: props override the float version with a squared distance, and obstacles
    /// override the Vector3 version with a per-axis offset.
    /// </summary>
    public void GetItem(float sqrDis) 
    {
        OnGetItem(sqrDis);
    }

    public void GetItem(Vector3 deltaDis)
    {
        OnGetItem(deltaDis);
    }

    public void Init()
    {
        // Flags are reset before OnInit, so subclass init sees a fresh, active, untriggered item.
        mPlayWarningEffect = false;
        mTrigger = false;
        mInit = true;
        mIsActive = true;
        OnInit();
    }

    public void ItemUpdate(float deltaTime)
    {
        OnItemUpdate(deltaTime);
    }
    public virtual void UseAbsorbAnim(Transform target, float delay=0, float SpeedTime=0.6f )
	{
	}
	
    /// <summary>
    /// 回收逻辑
    /// </summary>
    protected virtual void OnRecycle()
    {

    }

    /// <summary>
    /// 子类处理获取Item前置逻辑
    /// </summary>
    /// <param name="sqrDis">无需开根号距离</param>
    protected virtual void OnGetItem(float sqrDis)
    {

    }

    protected virtual void OnGetItem(Vector3 deltaDis)
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void OnInit()
    {

    }

    /// <summary>
    /// 子类item逻辑，每帧更新
    /// </summary>
    protected virtual void OnItemUpdate(float deltaTime)
    {

    }

    public void ObUpdateScore(Transform tf, int score = 0)
    {
        //动画播放分数增长效果
        MiscUIAnimation.UpdateScoreShow(tf, score, "Prefabs/Base/UpScore");
    }

    public void ShowWarning()
    {
        // The flag is set even when no effect is assigned, so pPlayWarningEffect reports that a
        // warning was requested.
        mPlayWarningEffect = true;

        if (null != mWarningEffect)
        {
            mWarningEffect.gameObject.SetActive(true);
            StartCoroutine(PlayWarningEffect());
        }
}

    IEnumerator PlayWarningEffect()
    {
        // The effect stays visible for 2 seconds; calling Recycle before then stops this
        // coroutine.
        yield return new WaitForSeconds(2);

        mWarningEffect.gameObject.SetActive(false);
    }
}
