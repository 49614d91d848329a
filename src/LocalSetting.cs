/*
 * Holds one player's locally saved game state as public properties and builds the first-run
 * defaults for all of it: pass progress, roles, pets, guides, tasks, activities, props and timers.
 * The constructor runs Init, which fills each collection from the ConfigDataT dataMap tables.
 * Those tables, the SystemCaller and DLGameGlobalData singletons and EnergyManager must therefore
 * be ready before an instance is created. Most collections are built only when they are null,
 * while many scalar fields plus TaskState, TaskCount and DailyNum are reset on every Init call.
 * SystemCaller.BTOffice() switches the starting values for roles, passes and props.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class LocalSetting
{   
    /// <summary>
    /// Cap on how many role entries Init seeds into RoleStateDic and RoleLevelDic, counted in
    /// dataMap enumeration order.
    /// </summary>
    private int MaxRoleNum=5;
    /// <summary>
    /// Cap on how many pets get entries in PetStateDic and PetExpDic, counted in dataMap
    /// enumeration order.
    /// </summary>
    private int MaxPetNum=3;
    /// <summary>
    /// On a new instance every collection is still null, so Init builds all of them from config.
    /// </summary>
    public LocalSetting()
    {
        Init();
    }

    public int id { get; set; }

    public string lastOfflineTime { get; set; }

    public Dictionary<int, int> PropDataInfo { get; set; }

    public Dictionary<int, int> PassInfo { get; set; }

    public Dictionary<int, int> PassStar { get; set; }

    public Dictionary<int, int> VictoryGiftPack { get; set; }

    public int LastLevelGamePass { get; set; }

    public int curUnlockPass { get; set; }

    public int curGamePass { get; set; }

    public int MaxPassCount { get; set; }

    public List<int> HighScores { get; set; }

    public List<int> Rank { get; set; }
    //新手引导步骤
    public Dictionary<int, int> GuideGroup { get; set; }
    public List<int> FinishedGuides { get; set; }

    //超级抢是否被买过
    public int SuperQiangBought { get; set; }
    public int curRoleID { get; set; }

    public Dictionary<int, int> RoleStateDic { get; set; }

    public Dictionary<int, int> RoleLevelDic { get; set; }

    public int curPetId { get; set; }

    public Dictionary<int, int> PetStateDic { get; set; }

    public Dictionary<int, int> PetExpDic { get; set; }

    public Dictionary<int, int> PetFoodDic { get; set; }

    public int curSelectPass { get; set; }

    public int AwardStars { get; set; }

    public int FinishDLGuide { get; set; }

    public int FinishJumpMenu { get; set; }

    public int PlaySelectPanelStar { get; set; }
    public int GameMode { get; set; }
    
    public int GameCtl { get; set; }

    public int DailyRegistration { get; set; }
    public int GameDay { get; set; }
    public int GameYear { get; set; }
    public int LandGameDay { get; set; }
    public int LandGameYear { get; set; }
    /// <summary>
    /// 体力计算时间
    /// </summary>
    public string EngeryTime { get; set; }
    /// <summary>
    /// 当天进行胜利的次数
    /// </summary>
    public List<int> DailyNum { get; set; }
    /// <summary>
    /// 任务状态
    /// </summary>
    public Dictionary<int, int> TaskState { get; set; }
    /// <summary>
    /// 任务金币暂存栏0当天赚金币，1成长，2记录
    /// </summary>
    public Dictionary<int, int> TaskCount { get; set; }
    /// <summary>
    /// 无尽任务状态
    /// </summary>
    public Dictionary<int, int> EndlessState { get; set; }
    /// <summary>
    /// 当前无尽任务ID
    /// </summary>
    public int curEndlessTaskID { get; set; }
    /// <summary>
    /// 当前无尽任务cnt
    /// </summary>
    public int CurEndlessTaskCnt { get; set; }
    /// <summary>
    /// 历史最高分
    /// </summary>
    public int HistoryHighScore { get; set; }
    /// <summary>
    /// 周最高分
    /// </summary>
    public int WeeklyHighScore { get; set; }
    /// <summary>
    /// 每周刷新时间
    /// </summary>
    public string EndlessRefreshTime { get; set; }
    /// <summary>
    /// 种猪场产出时间
    /// </summary>
    public List<string> PigAwardsTime { get; set; }
    /// <summary>
    /// 游戏画质
    /// </summary>
	public int QualityLevel{get;set;}
    /// <summary>
    /// 首日活动
    /// </summary>
    public Dictionary<int, int> FirstActivityStateDic { get; set; }
    /// <summary>
    /// 首日幸运珍珠活动游戏时间
    /// </summary>
    public string LandFirstActivtyGameTimeStart { get; set; }
    /// <summary>
    /// 次日活动
    /// </summary>
    public int LandSecondActivtyStata { get; set; }
    /// <summary>
    /// 三日活动
    /// </summary>
    public int LandThirdActivtyStata { get; set; }
    /// <summary>
    /// 五日活动
    /// </summary>
    public Dictionary<int, int> FifthActivityStateDic { get; set; }
    /// <summary>
    /// 五日幸运珍珠活动游戏时间
    /// </summary>
    public float LandFifthActivtyGameTime { get; set; }

    public Dictionary<int, int> DLPropDataInfo { get; set; }
    public string DLDailyTime { get; set; }
    /// <summary>
    /// 购物内购ID
    /// </summary>
    public Dictionary<int, int> DLShopIDDict { get; set; }
    public int AutomaticChooseRole { get; set; }
    public Dictionary<int, int> DL0ActivityInfoData { get; set; }
    public string DL0ActivityTime { get; set; }
    public string EggTime { get; set; }
    public int Egg_updateNextTime { get; set; }
    public string DL1ActivityTime { get; set; }
    public int DL1ActivityFreeState { get; set; }

    public Dictionary<int, int> DL2ActivityInfoData { get; set; }
    public int Random_Act { get; set; }

    public int isFirstEnter { get; set; }

    public int WeChatGift { get; set; }

    public int OfficialPanelOut { get; set; }
    
    /// <summary>
    /// Collections behind a null check survive a repeat call, so calling Init again on loaded data
    /// keeps them. The unguarded values are still overwritten, such as curRoleID, curUnlockPass,
    /// GameMode, EngeryTime, TaskState and TaskCount.
    /// </summary>
    public void Init()
    {
        //首日活动状态默认版
        LandFirstActivtyGameTimeStart = "1/18/2016 3:57:44 PM";
        if (this.FirstActivityStateDic == null)
        {
            this.FirstActivityStateDic = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<FirstActivityData>.dataMap)
            {
                // Every first-day activity time ID starts at state 0; Add throws if two config
                // rows share an ActivityTimeID.
                this.FirstActivityStateDic.Add(item.Value.ActivityTimeID, 0);
            }
        }
        //次日活动状态默认版
        this.LandSecondActivtyStata = 0;
        //三日活动状态默认版
        this.LandThirdActivtyStata = 0;
        //五日活动
        this.LandFifthActivtyGameTime = 0;
        if (this.FifthActivityStateDic == null)
        {
            this.FifthActivityStateDic = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<FifthActivityData>.dataMap)
            {
                // Same rule as the first-day table: one 0 entry per ActivityTimeID, and a
                // duplicate ID throws.
                this.FifthActivityStateDic.Add(item.Value.ActivityTimeID, 0);
            }
        }
        //道具
        if (this.PropDataInfo == null)
        {
            this.PropDataInfo = new Dictionary<int, int>();
        }
        // Reset on each Init even when RoleStateDic is kept; 3101 matches the key % 1000 == 101
        // filter used below.
        this.curRoleID = 3101; //default value
        //角色   
        if (this.RoleStateDic == null)
        {
            int iCount = 0;
            this.RoleStateDic = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<RoleData>.dataMap)
            {
                // BTOffice() is queried for every row. When it returns 0 the state follows the
                // row's unLock flag (2 if true, 3 if false); otherwise every seeded role gets 3.
                if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 0)
                {
                    // Only keys ending in 101 qualify, e.g. 3101 % 1000 = 101 but 3102 % 1000 =
                    // 102. Once five roles are added no more are taken, though the loop still
                    // walks the whole table.
                    if (item.Key % 1000 == 101 && iCount < MaxRoleNum)
                    {
                        this.RoleStateDic.Add(item.Key, item.Value.unLock ? 2 : 3);
                        //设置前五个角色开放
                        iCount++;
                    }
                }
                else
                {
                    if (item.Key % 1000 == 101 && iCount < MaxRoleNum)
                    {
                        this.RoleStateDic.Add(item.Key, 3);
                        iCount++;
                    }
                }
            }
        }
        if (this.RoleLevelDic == null)
        {
            int iCount = 0;
            this.RoleLevelDic = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<RoleData>.dataMap)
            {
                // Same key filter, cap and table order as RoleStateDic, so both dictionaries get
                // the same role keys, each starting at level 1 here.
                if (item.Key % 1000 == 101 && iCount < MaxRoleNum)
                {
                    this.RoleLevelDic.Add(item.Key, 1);
                    iCount++;
                }
            }
            
        }
        this.curPetId = 0;
        //猴子
        if (this.PetStateDic == null)
        {
            this.PetStateDic = new Dictionary<int, int>();
            int iCount = 1;
            foreach (var item in ConfigDataT<PetData>.dataMap)
            {
                // iCount starts at 1, so the check breaks on the fourth row and only the first
                // MaxPetNum (3) pets are stored.
                if(iCount>MaxPetNum){break;}
                // Bit 0 is set only when the pet's unlock flag is false.
                var state = item.Value.unlock ? 0 : 1;//猴子的状态
                // Bits 1 through grade are then set. For example, an unlocked pet of grade 2 gives
                // 0 | 1<<1 | 1<<2 = 6 and a locked one gives 7; a grade of 0 or less leaves only
                // bit 0.
                for (int i = 1; i <= item.Value.grade; i++)
                {
                    state |= 1 << i;
                }
                this.PetStateDic.Add(item.Key, state);
                iCount++;
            }
        }
        //猴子经验
        if (this.PetExpDic == null)
        {
            this.PetExpDic = new Dictionary<int, int>();
            int iCount = 1;
            foreach (var item in ConfigDataT<PetData>.dataMap)
            {
                
                // Starting exp is read from the exp array at index grade - 2, e.g. grade 3 uses
                // exp[1]; grades of 1 or less start at 0.
                var exp = item.Value.grade <= 1 ? 0 : item.Value.exp[item.Value.grade - 2];
                if(iCount>MaxPetNum){break;}
                this.PetExpDic.Add(item.Key, exp);
                iCount++;
            }
        }
        //猴子食物
        if (this.PetFoodDic == null)
        {
            this.PetFoodDic = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<PetFoodData>.dataMap)
            {
                this.PetFoodDic.Add(item.Key, 0);
                // Key 54004 starts at 1; every other food starts at 0.
                if (item.Key == 54004) //松树除外
                {
                    this.PetFoodDic[item.Key] = 1;
                }
            }
        }

        //关卡分数
        if (this.PassInfo == null)
        {
            // Counts passes so MaxPassCount can be derived after the loop; HighScores, Rank,
            // PassStar and VictoryGiftPack are built only together with PassInfo.
            int mapCount = 0;
            this.HighScores = new List<int>();
            this.Rank = new List<int>();
            this.PassInfo = new Dictionary<int, int>();
            this.PassStar = new Dictionary<int, int>();
            this.VictoryGiftPack = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<PassData>.dataMap)
            {
                // When BTOffice() is 1 every pass starts at 0; otherwise only the first pass in
                // enumeration order gets 0 and the rest get -1.
                if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1)
                {
                    this.PassInfo.Add(item.Key, 0);
                }
                else {
                    this.PassInfo.Add(item.Key, mapCount == 0 ? 0 : -1);
                }
                this.PassStar.Add(item.Key, 0);
                this.VictoryGiftPack.Add(item.Key, 0);
                // HighScores and Rank are indexed by the pass's position in enumeration, not by
                // its key; each pass starts with score 0 and rank 1000.
                this.HighScores.Add(0);
                this.Rank.Add(1000);
                mapCount++;
            }
            // Last valid position, e.g. 10 passes give 9; an empty table gives -1.
            this.MaxPassCount = mapCount - 1;
        }

        this.curUnlockPass = 0;
        this.curGamePass = 0;
        this.LastLevelGamePass = 0;
        this.SuperQiangBought = 0;
        //新手引导
        int guideCount = 6;
        if (this.GuideGroup == null)
        {
            this.GuideGroup = new Dictionary<int, int>();
            // The loop runs i = 0 through 6, giving seven groups, and since i > -1 holds for all
            // of them each group starts at 1.
            for (int i = 0; i <= guideCount; i++)
            {
                if (i > -1)
                {
                    this.GuideGroup.Add(i, 1);
                }
                else { this.GuideGroup.Add(i, 0); }
            }
        }
        if (this.FinishedGuides == null)
        {
            this.FinishedGuides = new List<int>();
        }
        this.GameMode = 1;
        this.GameCtl = 7;
        this.DailyRegistration = 0;
        // Day-of-year and year are taken from the local clock at the moment Init runs.
        this.GameDay = System.DateTime.Now.DayOfYear;
        this.GameYear = System.DateTime.Now.Year;
        this.LandGameDay = 0;
        this.LandGameYear = 0;
        // Stored through DateTime.ToString, whose text depends on the current culture, so reading
        // it back needs a parse with a matching format.
        this.EngeryTime = System.DateTime.Now.ToString();                      //计算体力时间
        // Replaced by an empty list on every Init call, unlike the guarded collections.
        this.DailyNum = new List<int>();
        if (this.DLShopIDDict == null)
        {
            this.DLShopIDDict = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<DLShopData>.dataMap)
            {
                this.DLShopIDDict.Add(item.Key, 0);
            }
        }

        if (this.PigAwardsTime == null)
        {
            this.PigAwardsTime = new List<string>();
            // All three slots start at the same fixed early time, turned to text with the current
            // culture's format.
            DateTime dataTime = new DateTime(1970, 1, 1, 6, 0, 0);
            for (int i = 0; i < 3; i++)
            {
                this.PigAwardsTime.Add(dataTime.ToString());
            }
        }
        if (this.EndlessState == null)
        {
            int count=0;
            //无尽任务
            this.HistoryHighScore =0;
            //周最高分
            this.WeeklyHighScore =0;
            // Endless scores and refresh time are reset only when EndlessState is being built, so
            // they are left alone on a repeat Init.
            this.EndlessRefreshTime =System.DateTime.Now.ToString();
            this.EndlessState=new Dictionary<int, int>();
            //0完成1领取2未解锁
            foreach (var item in ConfigDataT<MissionNoEndData>.dataMap)
            {
                // The first mission in enumeration becomes the current endless task with state 1
                // and count 0, and later missions start at 0. With an empty table,
                // curEndlessTaskID and CurEndlessTaskCnt keep their previous values.
                if (count == 0)
                {
                    curEndlessTaskID=item.Key;
                    CurEndlessTaskCnt = 0;
                    EndlessState.Add(item.Key,1);
                }
                else {
                    EndlessState.Add(item.Key,0);
                }
                count++;
            }
        }
        //任务状态
        this.TaskState = new Dictionary<int, int>();
        // Daily, growth and record mission IDs share one dictionary, so their keys must not
        // overlap or Add throws ArgumentException.
        foreach (var item in ConfigDataT<DayMissionData>.dataMap)
        {
            this.TaskState.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<GrowMissionData>.dataMap)
        {
            this.TaskState.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<RecordMissionData>.dataMap)
        {
            this.TaskState.Add(item.Key, 0);
        }
        //任务暂存
        this.TaskCount = new Dictionary<int, int>();
        // Same three tables and key rule as TaskState, with every stored count starting at 0.
        foreach (var item in ConfigDataT<DayMissionData>.dataMap)
        {
            this.TaskCount.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<GrowMissionData>.dataMap)
        {
            this.TaskCount.Add(item.Key, 0);
        }
        foreach (var item in ConfigDataT<RecordMissionData>.dataMap)
        {
            this.TaskCount.Add(item.Key, 0);
        }

        // Set to -1 on each Init.
        this.QualityLevel = -1;
        //道具字典
        if (this.DLPropDataInfo == null)
        {
            this.DLPropDataInfo = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<DLPropData>.dataMap)
            {
                // Only props whose type string equals "1" get an entry; other props are absent
                // from the dictionary rather than stored as 0.
                if (ConfigDataT<DLPropData>.dataMap[item.Key].type.Equals("1"))
                {
                    this.DLPropDataInfo.Add(item.Key, 0);
                    // When BTOffice() is 1 or 2, starting amounts come from DLGameGlobalData for
                    // seven specific keys; any other key keeps 0.
                    if (SingletonNoMono<SystemCaller>.Instance.BTOffice() == 1 || SingletonNoMono<SystemCaller>.Instance.BTOffice() == 2)
                    {
                        if (item.Key == 20004)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTowngold;
                        }
                        else if (item.Key == 20005)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTowndiamond;
                        }
                        else if (item.Key == 20006)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTownenergy;
                        }
                        else if (item.Key == 20002)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTownmagnet;
                        }
                        else if (item.Key == 20001)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTownshield;
                        }
                        else if (item.Key == 20003)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTownsprint;
                        }
                        else if (item.Key == 20011)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.BTownfreereborn;
                        }
                    }
                    else {
                        // Otherwise only 20006 and 20011 get non-zero starts, from
                        // EnergyManager.EneryInit() and freeRebornTime.
                        if (item.Key == 20006)
                        {
                            this.DLPropDataInfo[item.Key] = EnergyManager.Instance.EneryInit(); //体力
                        }
                        else if (item.Key == 20011)
                        {
                            this.DLPropDataInfo[item.Key] = SingletonNoMono<DLGameGlobalData>.Instance.freeRebornTime; //免费复活次数
                        }
                    }
                }
            }
        }
        // 暂时也是为了体力刷新计时
        this.DLDailyTime = new DateTime(1970, 1, 1, 6, 0, 0).ToString();

        this.AutomaticChooseRole = 1;

        //彩蛋活动
        if (this.DL0ActivityInfoData == null)
        {
            this.DL0ActivityInfoData = new Dictionary<int, int>();
            // The count is parsed from the eggDroptimes string. int.Parse throws FormatException
            // if it is not an integer, and a count of 0 or less leaves the dictionary empty.
            int count = int.Parse(SingletonNoMono<DLGameGlobalData>.Instance.eggDroptimes);
            for (int i = 1; i <= count; i++)
            {
                // Keys run 1 through count, e.g. a count of 3 gives keys 1, 2 and 3, each at 0.
                this.DL0ActivityInfoData.Add(i, 0); //给彩蛋初始化赋值
            }
        }
        // Both times are fixed literal strings rather than the clock, and are rewritten on every
        // Init.
        this.DL0ActivityTime = "1/1/2016 1:11:11 PM";
        this.EggTime = "1/1/2016 1:11:11 PM";

        //每日惊喜
        this.DL1ActivityTime = "1/1/2016 1:11:11 PM";
        this.DL1ActivityFreeState = 1;

        if(this.DL2ActivityInfoData == null){
            this.DL2ActivityInfoData = new Dictionary<int, int>();
            foreach (var item in ConfigDataT<DL2ActivityData>.dataMap)
            {
                // One entry per DL2ActivityData key, each starting at 0.
                this.DL2ActivityInfoData.Add(item.Key, 0);
            }
        }
        this.Egg_updateNextTime = 1;
        //游戏是否倒计时
        this.Random_Act = 0;
        //是否是第一次进入游戏
        this.isFirstEnter = 1;

        //微信领取获取状态
        this.WeChatGift = 0;
        this.OfficialPanelOut = 0;
    }
}
