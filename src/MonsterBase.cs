/*
 * Monster obstacle that, on init, creates a behaviour logic object chosen by mBehaviour and
 * forwards per-frame updates to it. As the role approaches, the z offset is tested against the
 * attack and skill thresholds. If the role is also inside the x and y bounds, it attacks or uses a
 * skill, score is added, and after a delay the monster flies away and the perfect panel is shown.
 * Recycling destroys the logic object and unregisters the monster.
 */
using System.Collections;
using UnityEngine;
using EnumDataDef;

public abstract class MonsterBase : ObstacleBase
{

    [SerializeField]
    public float mPlayActionDistance = 100f;

    [SerializeField]
    public EMonsterBehaviour mBehaviour;

    [SerializeField]
    public float mDropItemInterval = 3f;

    [SerializeField]
    public float mReadyAttackDis = 7f;

    [SerializeField]
    public float mReadySkillDis = 42f;

    [SerializeField]
    public float mRunSpeed;

    [SerializeField]
    public float mFlyAwayDelay = 0.2f;

    [SerializeField]
    public int mKillGetScore = 100;

    bool mStartAction ;


    private DLMonsterLogic mMonsterLogic;

    private ParticleSystem mEffectParticle;

    public MonsterBase()
    {
        // The item type is fixed at construction, before Init runs.
        mItemType = EItemType.Monster;
    }
    
    protected override void OnInit()
    {
        mStartAction = false;
        switch (mBehaviour)
        {
            case EMonsterBehaviour.Stand:
                mMonsterLogic = new DLML_Stand();
                break;
            case EMonsterBehaviour.RunAway:
                mMonsterLogic = new DLML_RunAway();
                break;
            case EMonsterBehaviour.DropObstacle:
                mMonsterLogic = new DLML_DropObstacle();
                break;
            default:
                // For an unrecognised behaviour no logic is created, and both the warning setup
                // and base.OnInit are skipped.
                return;
        }
        mMonsterLogic.AttachMonster(this);
        mMonsterLogic.Init();

        if (null != mWarningEffect)
        {
            mEffectParticle = mWarningEffect.gameObject.GetComponentInChildren<ParticleSystem>();
            // The warning effect starts hidden; ShowWarnningEffect reveals it.
            mWarningEffect.gameObject.SetActive(false);
        }
        
        base.OnInit();
    }

    protected override void OnItemUpdate(float deltaTime)
    {
        base.OnItemUpdate(deltaTime);
        if (null != mMonsterLogic)
        {
            mMonsterLogic.Update(deltaTime);
        }
    }

    protected override void OnGetItem(Vector3 deltaDis)
    {
        if (mIsActive)
        {
            if (null != mMonsterLogic)
            {
                bool shoot = false;
                bool skill = false;
                switch (mBehaviour)
                {
                    case EMonsterBehaviour.Stand:
                    case EMonsterBehaviour.RunAway:
                    case EMonsterBehaviour.DropObstacle:
                        // The attack threshold is checked first and the skill threshold only when
                        // it fails, so shoot and skill are never both true.
                        if (mMonsterLogic.UpdateDistance(Misc.Abs(deltaDis.z), mReadyAttackDis))
                        {
                            shoot = true;
                        }
                        else if (mMonsterLogic.UpdateDistance(Misc.Abs(deltaDis.z), mReadySkillDis))
                        {
                            skill = true;
                        }
                        break;
                }

                // An offset of (0.5, 1.5, z) passes these bounds, (1.2, 0, z) does not. A miss
                // leaves mIsActive true, so later frames try again.
                if (Misc.Abs(deltaDis.x) < 1f && Misc.Abs(deltaDis.y) < 2f)
                {
                    if (skill)
                    {
                        RoleService.Instance.GetRunningRole().Skill();
                        GameData.Instance.AddScore(mKillGetScore, 0);
                        StartCoroutine(WaitForAttack(true));
                        // Deactivating prevents repeat kills; later calls take the else branch.
                        mIsActive = false;
                    }
                    else if (shoot)
                    {
                        RoleService.Instance.GetRunningRole().Attack();
                        GameData.Instance.AddScore(mKillGetScore, 0);
                        StartCoroutine(WaitForAttack());
                        mIsActive = false;
                    }
                }
            }
        }
        else
        {
            if (!mStartAction)
            {
                mStartAction = true;
            }
        }
    }

    public void ShowWarnningEffect()
    {
        if (null != mWarningEffect)
        {
            mWarningEffect.gameObject.SetActive(true);

            if (null != mEffectParticle)
            {
                mEffectParticle.Stop();
                // Calling Stop before Play(true) restarts the particle system and its children
                // from the beginning, even if it was already playing.
                mEffectParticle.Play(true);
            }
        }
    }

    IEnumerator WaitForAttack(bool skill = false)
    {
        // If the item is recycled during this delay, StopAllCoroutines in Recycle cancels both the
        // fly-away and the panel.
        yield return new WaitForSeconds(mFlyAwayDelay);

        // Only the attack path calls the logic's OnDead; the skill path flies away with a
        // different id.
        if (skill)
        {
            FlyAway("10032");
        }
        else
        {
            if (null != mMonsterLogic)
            {
                mMonsterLogic.OnDead();
            }
            FlyAway("10023");
        }
        DLPerfectUIPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPerfectUIPanel>();
        if (null != panel)
        {
            panel.Show();
            panel.PlayAnimation();
        }
        
    }

    protected override void OnRecycle()
    {
        base.OnRecycle();
        if (null != mMonsterLogic)
        {
            mMonsterLogic.Destroy();
        }
        // Cleared so the next Init builds a fresh logic object.
        mMonsterLogic = null;
        MonsterManager.Instance.UnregisterMonster(this);
    }
}
