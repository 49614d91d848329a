/*
 * Wraps the pass-progress part of SystemConfig.Instance. The constructor copies pass count,
 * current passes, per-pass info, stars, gift packs, high scores and ranks into this object.
 * SaveConfigData writes them all back and persists through SystemConfig.SaveConfig(). The int
 * fields are copies, so changes to them reach SystemConfig only through SaveConfigData.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 关卡数据处理
/// </summary>
public class PassDataHandle
{
    /// <summary>
    /// Reads SystemConfig.Instance at construction, so that config must be loaded before a handle
    /// is created.
    /// </summary>
    public PassDataHandle()
    {
        LoadConfigData();
    }

    public int MaxPassCount { get; set; }

    public int curUnlockPass { get; set; }
    public int curGamePass;

    public Dictionary<int, int> PassInfo { get; set; }

    public Dictionary<int, int> PassStar { get; set; }

    public Dictionary<int, int> VictoryGiftPack { get; set; }

    public int LastLevelGamePass;

    public List<int> HighScores { get; set; }

    public List<int> Rank { get; set; }


    /// <summary>
    /// 加载静态表数据
    /// </summary>
    public void LoadConfigData()
    {
        this.MaxPassCount = SystemConfig.Instance.MaxPassCount;

        this.curUnlockPass = SystemConfig.Instance.curUnlockPass;

        this.curGamePass = SystemConfig.Instance.curGamePass;

        this.PassInfo = SystemConfig.Instance.PassInfo;

        this.PassStar = SystemConfig.Instance.PassStar;

        this.VictoryGiftPack = SystemConfig.Instance.VictoryGiftPack;

        this.LastLevelGamePass = SystemConfig.Instance.LastLevelGamePass;

        this.HighScores = SystemConfig.Instance.HighScores;

        this.Rank = SystemConfig.Instance.Rank;


    }

    /// <summary>
    /// 保存关卡数据
    /// </summary>
    public void SaveConfigData()
    {
        SystemConfig.Instance.MaxPassCount = this.MaxPassCount;

        SystemConfig.Instance.curUnlockPass = this.curUnlockPass;
        SystemConfig.Instance.curGamePass = this.curGamePass;

        SystemConfig.Instance.PassInfo = this.PassInfo;

        SystemConfig.Instance.PassStar = this.PassStar;

        SystemConfig.Instance.VictoryGiftPack = this.VictoryGiftPack;

        SystemConfig.Instance.LastLevelGamePass = this.LastLevelGamePass;

        SystemConfig.Instance.HighScores = this.HighScores;

        SystemConfig.Instance.Rank = this.Rank;

        // Runs after every assignment above so the persisted config includes all pass fields from
        // this handle.
        SystemConfig.SaveConfig();
    }
	
}
