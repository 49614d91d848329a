/*
 * Per-run game state held in one scene component: HP, score, distance to the end point, goal bits,
 * prop and star counters, and timing values read and written by other systems. Init resets
 * everything at run start from player data, the section end point and the current role's config.
 * During play, CalDistance turns the role's z into Distance and fires Win once the role passes the
 * end. MinusHp chooses between Reborn and Lose. AddScore and CalDistance report progress to the
 * endless task manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameData : MonoBehaviour
{
    //是否从解锁面板进入关卡
    public bool IsShowFromCardUI = false;

    public bool IsPlaying;

    //距离关卡点的距离
    public float Distance;
    public float LastDistance;
    public float EndDistance;

    public List<int> goalsInneed { get; set; }
    /// <summary>
    /// Bit set of reached goals, one bit per goal id: ReachGoal(0) then ReachGoal(3) gives 9.
    /// GoalReachCheck's greater-than-zero test holds for ids 0 to 30.
    /// </summary>
    public int GoalsCtn { get; set; }

    //胜利后是否相机停止向前移动
    public bool WinStop { get; set; }

    /// <summary>
    /// Item id to pickup count, filled by AddProp. Init creates it, so AddProp called before Init
    /// meets a null dictionary.
    /// </summary>
    public Dictionary<int, int> GainPropCtn { get; set; }

    //统计数据
    public Dictionary<int, int> GameOtherInfo { get; set; }

    public int CurHp;
    public int MaxHp;

    public int TempCurHp;
    public int TempMaxHp;

    public int BossCurHp;
    public int BossMaxHp;

    public int BattleSpaceKillMasterNum = 0;
    public int KillMasterNum = 0;
    public int SingleJumprNum = 0;
    public int MultJumprNum = 0;
    public int MagnetUseNum = 0;
    public int HugeUseNum = 0;
    public int FlyUseNum = 0;
    public int KillObstacle = 0;
    public int BoundCount = 0;
    public int GoldStarNum = 0;
    public int SilverStarNum = 0;
    public int CopperStarNum = 0;
    public int BalloonNum = 0;
    public int GoldNum = 0;
    public int CurEndlessTaskCnt { get; set; }

    public float BattleDistance = 0;
    public float BattleLastDistance = 0;
    public float BattleEndDistance = 0;

    public int FirstBarGameID = 0;
    public int FirstBarGameScore = 0;
    public float ChangeSideX = 0f;

    private static GameData m_Instance = null;
    /// <summary>
    /// Returns a GameData already in the scene, or creates a new GameObject carrying one when none
    /// exists. The result is cached in m_Instance.
    /// </summary>
    public static GameData Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(GameData)) as GameData;
                if (m_Instance == null)
                {
                    m_Instance = new GameObject(typeof(GameData).ToString(), typeof(GameData)).GetComponent<GameData>();
                }
            }
            return m_Instance;
        }
    }

    public EnumDataDef.DeadType DeadType;

    public float DashTime { get; set; }

    // 天空狙击者角色特殊跳跃下降的重力。
    public float specialJumpGravity;

    public float DeltaTime;

    //是否上弹板起飞状态
    public bool IsSpringUp = false;
    public float springUpTotalTime = 0.0f;
    public float springUpTime = 0.0f;

    public float SpringForwardSpeed;

    // 天空狙击者角色特殊跳跃下降速度的重力。
    public float specialFallGravity;
    // 天空狙击者角色特殊跳跃向上的速度。
    public float specialJumpSpeed;

    [HideInInspector]
    public bool IsShield = false;

    //游戏是否胜利
    public bool IsWin;

    //游戏是否失败
    public bool IsLose;

    public float GetItemTime;
    public float ShowTipTime;
    public int ItemVoiceIndex;

    public float GetCoinTime;
    public int CoinVoiceIndex;

    public bool IsFirsWin;

    public int UsingSkillId;

    // 最近4个区块内收集的特殊加星道具数量统计。
    public int SpecStar_YellowStar;
    public int SpecStar_OrangeStar;
    public int SpecStar_BlueStar;

    // 五行法器机关、道具数量记录。
    public int fiveElementsPropCount;

    public bool IsFirstLotteryGift;

    public float magnetTime { get; set; }

    /// <summary>
    /// Registers this component as the instance unless another one was set first.
    /// </summary>
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    /// <summary>
    /// Reads the player data, the section manager's end point and the current role's config entry,
    /// so the role id must be in DLRoleData's map. CurHp starts equal to MaxHp, and the Temp values
    /// copy both.
    /// </summary>
    public void Init()
    {
        DeadType = EnumDataDef.DeadType.OutOfRoadDead;

        CurEndlessTaskCnt = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;

        CurScore = 0;
        Distance = CreateSectionManager.Instance.pEndPoint.z;

        //重置副本数据
        GoalsCtn = 0;

        SpecStar_YellowStar = 0;
        SpecStar_OrangeStar = 0;
        SpecStar_BlueStar = 0;

        BossCurHp = 0;
        BossMaxHp = 0;

        BattleSpaceKillMasterNum = 0;
        KillMasterNum = 0;
        SingleJumprNum = 0;
        MultJumprNum = 0;
        MagnetUseNum = 0;
        HugeUseNum = 0;
        FlyUseNum = 0;
        KillObstacle = 0;
        BoundCount = 0;

        GoldStarNum = 0;
        SilverStarNum = 0;
        CopperStarNum = 0;

        BalloonNum = 0;

        FirstBarGameID = 0;
        FirstBarGameScore = 0;

        ChangeSideX = 0f;

        IsPlaying = true;
        IsWin = false;
        WinStop = false;
        IsLose = false;

        GainPropCtn = new Dictionary<int, int>();
        GameOtherInfo = new Dictionary<int, int>();
        goalsInneed = new List<int>();

        int id = DataCenter.Instance.RoleDataHandle.curRoleID;
        CurHp = ConfigDataT<DLRoleData>.dataMap[id].maxHp;
        MaxHp = ConfigDataT<DLRoleData>.dataMap[id].maxHp;
        AddPerScore = ConfigDataT<DLRoleData>.dataMap[id].AddPerScore;

        TempCurHp = CurHp;
        TempMaxHp = MaxHp;

        GetItemTime = Time.time;
        ShowTipTime = Time.time;
        ItemVoiceIndex = 0;

        GetCoinTime = Time.time;
        CoinVoiceIndex = 0;

        GoldNum = 0;

        fiveElementsPropCount = 0;
    }

    public int CurScore { get; set; }
    public int AddingScore { get; set; }
    public int AddPerScore { get; set; }
    /// <summary>
    /// Non-positive scores are ignored. AddingScore keeps only the latest increment while CurScore
    /// accumulates. The four listed item ids also start the game panel's score animation when that
    /// page exists.
    /// </summary>
    public void AddScore(int score, int itemId = 0)
    {
        if (score <= 0)
        {
            return;
        }

        AddingScore = score;
        CurScore += score;

        if (itemId == 20113 || itemId == 20114 || itemId == 20115 || itemId == 20116)
        {
            DLGamePanel panel = UIManager.Instance.GetUIPage<DLGamePanel>();
            if (null != panel)
            {
                panel.PlayScoreAnimStart();
            }
        }

        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Score, score);
    }

    /// <summary>
    /// HP is clamped to MaxHp: CurHp 3, MaxHp 5 and hp 4 give 5. The HP-added prop info is sent on
    /// every call, even when the clamp leaves HP unchanged.
    /// </summary>
    public void AddHp(int hp, float vposx = 0, float vposy = 0, float vposz = 0)
    {
        CurHp += hp;
        if (CurHp > MaxHp)
        {
            CurHp = MaxHp;
        }

        DLPropTotalInfo totalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.HP_Add, vposx, vposy, vposz);
        MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);
    }

    /// <summary>
    /// Returns true only on the hit that takes CurHp to 0 or below; if CurHp is already 0 or less,
    /// the call returns false and does nothing. Example: CurHp 2 and hp 1 leave 1 and call Reborn
    /// unless DeadType is HpLessDead. Hp 2 leaves 0, clears IsSpringUp, calls Lose and returns
    /// true.
    /// </summary>
    public bool MinusHp(int hp)
    {
        bool isDead = false;
        if (CurHp <= 0)
        {
            return isDead;
        }

        CurHp -= hp;

        DLPropTotalInfo totalInfo = new DLPropTotalInfo(UseInScope.UIScope, DLGameInfo.HP_S, 0, 0, 0);
        MonoSingleton<PropManager>.Instance.PropDetailItem(totalInfo);

        if (CurHp > 0)
        {
            if (Instance.DeadType != EnumDataDef.DeadType.HpLessDead)
            {
                RoleService.Instance.GetRunningRole().Reborn();
            }
        }
        else
        {
            if (Instance.IsSpringUp)
            {
                Instance.IsSpringUp = false;
            }
            RoleService.Instance.GetRunningRole().Lose();

            isDead = true;
        }

        // The screen effect and camera shake run for every hit that gets this far, fatal or not.
        ScreenEffectManager.Instance.CreateScreenEffect(10003);
        CameraManager.Instance.pMainCamera.pCameraLogic.Shake();

        return isDead;
    }

    public void ReachGoal(int id)
    {
        GoalsCtn |= (1 << id);
    }

    public bool GoalReachCheck(int id)
    {
        if ((GoalsCtn & (1 << id)) > 0)
            return true;

        return false;
    }

    public void AddProp(int itemId)
    {
        if (GainPropCtn.ContainsKey(itemId))
        {
            GainPropCtn[itemId]++;
        }
        else
        {
            GainPropCtn.Add(itemId, 1);
        }
    }

    public void AddGoldNum(int itemId)
    {
        // The gold gained comes from the prop config's getScore for itemId, not a fixed 1.
        Instance.GoldNum += ConfigDataT<DLPropData>.dataMap[itemId].getScore;
    }

    public void CalDistance(float rolePosZ)
    {
        Distance = CreateSectionManager.Instance.pEndPoint.z - rolePosZ;
        // The distance task message is sent only after Distance moves more than 0.9 from the last
        // reported value: going from 100 to 99.0 sends it, 99.5 does not. The message carries the
        // role's z, not Distance.
        if (Misc.Abs(Distance - LastDistance) > 0.9)
        {
            LastDistance = Distance;
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Distance, (int)rolePosZ);
        }

        // The win happens once the role is 4 units past the end point: an end at 500 and a role at
        // 504 give Distance -4 and EndDistance 0. The IsWin check makes Win fire once per run;
        // Init clears the flag. The win stops the run: the role stops at the end (WinStop).
        EndDistance = Distance + 4.0f;
        if (EndDistance <= 0.0f)
        {
            if (!IsWin)
            {
                Instance.IsWin = true;
                WinStop = true;
                RoleService.Instance.GetRunningRole().Win();
                IsWin = true;
            }
        }
    }
}
