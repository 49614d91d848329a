using System;
using System.Collections.Generic;

/// <summary>
/// The player's items, guides, daily sign-in and endless tasks, taken from SystemConfig when
/// made; SaveConfigData writes them back and saves.
/// </summary>
public class PlayerData
{
    public const int GOLD_ID = 10041;
    public const int DIAMOND_ID = 10042;

    public PlayerData()
    {
        LoadConfigData();
    }

    /// <summary>
    /// Item counts by item id; gold and diamond are always there.
    /// </summary>
    public Dictionary<int, int> PropDataInfo { get; set; }
    /// <summary>
    /// Counts of the kept props (type "1" of DLPropData), energy 20006 among them.
    /// </summary>
    public Dictionary<int, int> DLPropDataInfo { get; set; }
    public Dictionary<int, int> GuideGroup { get; set; }
    public List<int> FinishedGuides { get; set; }
    public int GameDay { get; set; }
    public int GameYear { get; set; }
    /// <summary>
    /// Sign-in bits: 0 to 7 the seven-day record, 8 and up the flags of the day.
    /// </summary>
    public int DailyRegistration { get; set; }
    /// <summary>
    /// Activity switches, one bit an activity index.
    /// </summary>
    public int GameCtl { get; set; }
    public Dictionary<int, int> EndlessState { get; set; }
    public int curEndlessTaskID { get; set; }
    public int CurEndlessTaskCnt { get; set; }
    public DateTime EndlessRefreshTime { get; set; }
    public int WeeklyHighScore { get; set; }
    public int HistoryHighScore { get; set; }

    private Dictionary<int, int> CountsOf(int id)
    {
        return DLPropDataInfo.ContainsKey(id) ? DLPropDataInfo : PropDataInfo;
    }

    /// <summary>
    /// Adds num of the item, a kept prop or any other item.
    /// </summary>
    public void AllAdd(int id, int num)
    {
        Dictionary<int, int> counts = CountsOf(id);
        int count;
        counts.TryGetValue(id, out count);
        counts[id] = count + num;
    }

    /// <summary>
    /// Takes num of the item; false, and nothing taken, when the player has fewer.
    /// </summary>
    public bool MinusProp(int id, int num)
    {
        Dictionary<int, int> counts = CountsOf(id);
        int count;
        counts.TryGetValue(id, out count);
        if (count < num)
        {
            return false;
        }
        counts[id] = count - num;
        return true;
    }

    public bool DailyStateCheck(int state)
    {
        return (DailyRegistration & (1 << state)) != 0;
    }

    public void DailySevenClean()
    {
        DailyRegistration &= ~0xFF;
    }

    public void DailyFlagClean()
    {
        DailyRegistration &= 0xFF;
    }

    public bool ActivityIndexControl(int index)
    {
        return (GameCtl & (1 << index)) != 0;
    }

    public void LoadConfigData()
    {
        LocalSetting setting = SystemConfig.Instance;
        PropDataInfo = setting.PropDataInfo;
        if (!PropDataInfo.ContainsKey(GOLD_ID))
        {
            PropDataInfo.Add(GOLD_ID, 0);
        }
        if (!PropDataInfo.ContainsKey(DIAMOND_ID))
        {
            PropDataInfo.Add(DIAMOND_ID, 0);
        }
        DLPropDataInfo = setting.DLPropDataInfo;
        GuideGroup = setting.GuideGroup;
        FinishedGuides = setting.FinishedGuides;
        GameDay = setting.GameDay;
        GameYear = setting.GameYear;
        DailyRegistration = setting.DailyRegistration;
        GameCtl = setting.GameCtl;
        EndlessState = setting.EndlessState;
        curEndlessTaskID = setting.curEndlessTaskID;
        CurEndlessTaskCnt = setting.CurEndlessTaskCnt;
        // Stored as DateTime.ToString() in the current culture, as LocalSetting does.
        EndlessRefreshTime = DateTime.Parse(setting.EndlessRefreshTime);
        WeeklyHighScore = setting.WeeklyHighScore;
        HistoryHighScore = setting.HistoryHighScore;
    }

    public void SaveConfigData()
    {
        LocalSetting setting = SystemConfig.Instance;
        setting.PropDataInfo = PropDataInfo;
        setting.DLPropDataInfo = DLPropDataInfo;
        setting.GuideGroup = GuideGroup;
        setting.FinishedGuides = FinishedGuides;
        setting.GameDay = GameDay;
        setting.GameYear = GameYear;
        setting.DailyRegistration = DailyRegistration;
        setting.GameCtl = GameCtl;
        setting.EndlessState = EndlessState;
        setting.curEndlessTaskID = curEndlessTaskID;
        setting.CurEndlessTaskCnt = CurEndlessTaskCnt;
        setting.EndlessRefreshTime = EndlessRefreshTime.ToString();
        setting.WeeklyHighScore = WeeklyHighScore;
        setting.HistoryHighScore = HistoryHighScore;
        SystemConfig.SaveConfig();
    }
}
