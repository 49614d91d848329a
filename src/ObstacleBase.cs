using System.Collections;
using UnityEngine;

/// <summary>
/// Base of what the runner runs into. The collision box ZDepthCollisionDis holds the width across
/// the road (x), the height that clears the obstacle (y) and the depth along the road (z).
/// </summary>
public abstract class ObstacleBase : ItemBase
{
    [SerializeField]
    [Tooltip("Collision box: x across, y clearing height, z along the road")]
    public Vector3 ZDepthCollisionDis = new Vector3(2f, 3f, 1f);

    [SerializeField]
    [Tooltip("Score of a perfect pass")]
    public int mPerfectScore = 50;

    protected bool mIsPerfect;

    private static readonly Vector3 FLY_SPEED = new Vector3(0f, 10f, 20f);
    private const float FLY_TIME = 0.5f;

    protected ObstacleBase()
    {
        mItemType = EItemType.Obstacle;
    }

    public bool pIsActive
    {
        get { return mIsActive; }
    }

    protected override void OnInit()
    {
        base.OnInit();
        mIsPerfect = false;
    }

    /// <summary>
    /// True while the role is inside the box across and along the road; the height decides the pass.
    /// </summary>
    protected bool CalculateCollisionDistance(Vector3 deltaDis)
    {
        return Misc.Abs(deltaDis.x) < ZDepthCollisionDis.x && Misc.Abs(deltaDis.z) < ZDepthCollisionDis.z;
    }

    public void GetPerfectScore()
    {
        OnGetPerfectScore();
    }

    protected virtual void OnGetPerfectScore()
    {
        GameData.Instance.AddScore(mPerfectScore);
    }

    /// <summary>
    /// A blow of the role's hit box knocks a knockable obstacle away, whatever its strength.
    /// </summary>
    public void BeAttack(int damage)
    {
        if (mIsActive && mCanBeHitAway)
        {
            FlyAway("10023");
        }
    }

    /// <summary>
    /// Reached while dashing or shielded: a knockable obstacle is knocked away.
    /// </summary>
    protected override void OnGetItem(Vector3 deltaDis)
    {
        if (mIsActive && mCanBeHitAway && CalculateCollisionDistance(deltaDis))
        {
            FlyAway("10023");
        }
    }

    /// <summary>
    /// The item stops counting and is counted as a kill, plays the effect, flies up and ahead for
    /// half a second and goes back to the pool.
    /// </summary>
    protected void FlyAway(string effect)
    {
        mIsActive = false;
        if (mItemType == EItemType.Monster)
        {
            GameData.Instance.KillMasterNum++;
            if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
            {
                GameData.Instance.BattleSpaceKillMasterNum++;
            }
        }
        else
        {
            GameData.Instance.KillObstacle++;
        }
        MonoSingleton<EffectManager>.Instance.PlayEffect(transform, effect, false, false, false);
        StartCoroutine(FlyAwayAction());
    }

    IEnumerator FlyAwayAction()
    {
        for (float time = 0; time < FLY_TIME; time += TimeManager.deltaTime)
        {
            transform.position += FLY_SPEED * TimeManager.deltaTime;
            yield return null;
        }
        Recycle(true);
    }
}
