/*
 * Checks the game's data layer: config tables read from files, the boss config readers, the CSV
 * group tables and their refresh, player and pass saves, daily and activity bits, the seeded local
 * setting, role levels, the energy check and HttpDataBase serialisation. Reads go through
 * Host.ResourcesPath and saves through SystemConfig.SavePath; tests that change either set it back
 * in finally, so later tests read the shipped files and the game's own save. WithSave gives a test
 * a fresh temporary save file, and tests that need pages or DataCenter boot the game first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Runs the body on a save file of its own (none at first) and puts the game's save back.
    /// </summary>
    private static void WithSave(Action<string> body)
    {
        string old = SystemConfig.SavePath;
        // A new Guid per call keeps each test's file apart, and no file exists until something
        // saves.
        string path = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid() + ".json");
        SystemConfig.SavePath = path;
        try
        {
            body(path);
        }
        finally
        {
            SystemConfig.SavePath = old;
            // Runs even if the body throws; File.Delete does not fail when the body never saved.
            File.Delete(path);
        }
    }

    [Fact]
    public void ConfigTablesReadRowsFromTheirFiles()
    {
        // Row 3101 of the role table; the same id keys the role, attribute and skill-lock tables
        // below.
        DLRoleData role = ConfigDataT<DLRoleData>.dataMap[3101];
        Assert.Equal(3, role.maxHp);
        Assert.Equal(36f, role.gravity);
        Assert.Equal(12f, role.jumpCountY[2]);
        Assert.Equal("attack3", role.audio["attack"]);
        Assert.Equal(new List<int> { 2, 4 }, ConfigDataT<RoleData>.dataMap[3101].skillLockGrade);
        Assert.Equal(12.7f, ConfigDataT<RoleAttrData>.dataMap[3101].scoreAdd);
        Assert.Equal(EnumDataDef.EndlessTaskType.Score, ConfigDataT<MissionNoEndData>.dataMap[6001].type);
        Shopdata shop = ConfigDataT<Shopdata>.dataMap[103];
        // Shop row 103 points through searchID at row 104, whose items hold 500 gold; GiftTests
        // relies on this chain.
        Assert.Equal(104, shop.searchID);
        Assert.Equal(500, ConfigDataT<Shopdata>.dataMap[shop.searchID].getItem[PlayerData.GOLD_ID]);
        Assert.True(ConfigDataT<Shopdata>.dataMap[104].spill);
        Assert.Equal(6f, shop.costValue);
        Assert.Equal(3f, SingletonNoMono<DLGameGlobalData>.Instance.getPropPanel_hideTime);
        // This global value is read as the string "3", not as a number.
        Assert.Equal("3", SingletonNoMono<DLGameGlobalData>.Instance.eggDroptimes);
    }

    [Fact]
    public void BossReaderFindsByIdAndKeepsItsListWhenALoadFails()
    {
        BossLogicAttackCfgReader reader = CfgCollectorManager.Instance.pBossLogicAttackCfgReader;
        Assert.Equal(2, reader.GetData(2).id);
        // An id with no row gives null rather than throwing.
        Assert.Null(reader.GetData(99));
        Assert.Equal(1, CfgCollectorManager.Instance.pBossLogicStandCfgReader.GetData(1).id);

        string old = Host.ResourcesPath;
        // Pointing resources at a folder that does not exist makes the reload fail.
        Host.ResourcesPath = Path.Combine(Path.GetTempPath(), "NoResources");
        try
        {
            reader.LoadCfg();
        }
        finally
        {
            Host.ResourcesPath = old;
        }
        // The failure is only logged, and the list loaded before stays in use.
        Assert.Contains(Host.LogLines, l => l.Contains("BL_Attack Load Failed"));
        Assert.Equal(2, reader.GetData(2).id);

        // ClearCfg is what empties the list; a load from the real path fills it again.
        reader.ClearCfg();
        Assert.Null(reader.GetData(2));
        reader.LoadCfg();
        Assert.Equal(2, reader.GetData(2).id);
    }

    [Fact]
    public void CsvTablesGiveRoadAndSceneryContentAndLevelEnvironment()
    {
        List<ItemContentStru> road = RoadGroupData.Instance.GetContentList(1);
        // Group 1 has five entries, and entry 1 is id 20100 at (0, 0, 3); group 5's first entry
        // has rotation (0, 1, 0, 0), a half turn about y.
        Assert.Equal(5, road.Count);
        Assert.Equal(20100, road[1].id);
        Assert.Equal(new Vector3(0, 0, 3), road[1].pos);
        Assert.Equal(new Quaternion(0, 1, 0, 0), RoadGroupData.Instance.GetContentList(5)[0].rotate);
        Assert.Null(RoadGroupData.Instance.GetContentList(99));

        // A refresh reads the table again: a changed group is replaced and a dropped one is gone.
        string old = Host.ResourcesPath;
        string dir = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(dir, "Data/Config/Level/RoadGroupConfig"));
        // A table with one row only: group 1, holding one entry with id 20201.
        File.WriteAllText(Path.Combine(dir, "Data/Config/Level/RoadGroupConfig/RoadGroupConfig.csv"), "ID,Content\n1,20201^0*0*7^0*0*0*1\n");
        Host.ResourcesPath = dir;
        try
        {
            // After the refresh, group 1 has that one entry, and group 5, which is not in the
            // file, gives null.
            RoadGroupData.Instance.RefreshData();
            Assert.Equal(20201, RoadGroupData.Instance.GetContentList(1)[0].id);
            Assert.Single(RoadGroupData.Instance.GetContentList(1));
            Assert.Null(RoadGroupData.Instance.GetContentList(5));
        }
        finally
        {
            Host.ResourcesPath = old;
            Directory.Delete(dir, true);
            // The folder is deleted and the shipped table read again, so later tests see the
            // original groups.
            RoadGroupData.Instance.RefreshData();
        }

        List<ItemContentStru> scenery = SceneryGroupData.Instance.GetContentList(1);
        Assert.Equal(2, scenery.Count);
        Assert.Equal(new Vector3(20, 0, 0), scenery[1].pos);
        // Scenery entries carry a scale as well; entry 1 of group 1 is at x 20 with scale one.
        Assert.Equal(Vector3.one, scenery[1].scale);

        Assert.Equal("Env1", LevelConfig.Instance.GetTypeData(1));
        // Only type 1 has an environment name; type 2 gives null.
        Assert.Null(LevelConfig.Instance.GetTypeData(2));
    }

    [Fact]
    public void SavedStateComesBackOnAFreshStart()
    {
        WithSave(path =>
        {
            PlayerData player = new PlayerData();
            // No save file exists yet, so the player starts with 0 gold.
            Assert.Equal(0, player.PropDataInfo[PlayerData.GOLD_ID]);
            player.AllAdd(PlayerData.GOLD_ID, 250);
            player.AllAdd(20002, 2);
            // Taking 251 from 250 is refused and changes nothing; taking 50 succeeds and leaves
            // 200.
            Assert.False(player.MinusProp(PlayerData.GOLD_ID, 251));
            Assert.True(player.MinusProp(PlayerData.GOLD_ID, 50));
            player.EndlessRefreshTime = new DateTime(2020, 3, 2, 6, 0, 0);
            player.SaveConfigData();
            PassDataHandle pass = new PassDataHandle();
            pass.curGamePass = 2;
            pass.SaveConfigData();

            // The PlayerData and PassDataHandle made below come up with the gold, item count,
            // refresh time and pass written just above.
            SystemConfig.SavePath = path;
            PlayerData again = new PlayerData();
            Assert.Equal(200, again.PropDataInfo[PlayerData.GOLD_ID]);
            Assert.Equal(2, again.DLPropDataInfo[20002]);
            Assert.Equal(new DateTime(2020, 3, 2, 6, 0, 0), again.EndlessRefreshTime);
            Assert.Equal(2, new PassDataHandle().curGamePass);
            // Saving curGamePass does not touch the pass table: entry 2 keeps the -1 it is seeded
            // with.
            Assert.Equal(-1, SystemConfig.Instance.PassInfo[2]);
        });
    }

    [Fact]
    public void PlayerDailyAndActivityBits()
    {
        WithSave(path =>
        {
            PlayerData player = new PlayerData();
            // Bits 6, 7 and 8 set: 64 + 128 + 256 = 448.
            player.DailyRegistration = (1 << 6) | (1 << 7) | (1 << 8);
            // DailyFlagClean keeps bits 6 and 7 but clears bit 8.
            player.DailyFlagClean();
            Assert.True(player.DailyStateCheck(6) && player.DailyStateCheck(7));
            Assert.False(player.DailyStateCheck(8));
            // DailySevenClean clears every bit.
            player.DailySevenClean();
            Assert.Equal(0, player.DailyRegistration);
            // The 通关奖励 packet is on as the player starts and off once GameCtl is zero.
            Assert.True(player.ActivityIndexControl((int)EnumDataDef.PacketClassification.通关奖励));
            player.GameCtl = 0;
            Assert.False(player.ActivityIndexControl((int)EnumDataDef.PacketClassification.通关奖励));
        });
    }

    [Fact]
    public void LocalSettingSeedsFromTheShippedTables()
    {
        // No save is read here: each value comes from the shipped tables.
        LocalSetting setting = new LocalSetting();
        // Role states keyed by five role ids; 3101 starts at 3, and 2101 starts at 2, the state
        // RoleUnlockLevelCapAndSkills finds locked.
        Assert.Equal(new[] { 1101, 2101, 3101, 4101, 5101 }, setting.RoleStateDic.Keys);
        Assert.Equal(3, setting.RoleStateDic[3101]);
        Assert.Equal(2, setting.RoleStateDic[2101]);
        Assert.Equal(new[] { 2, 7, 15 }, setting.PetStateDic.Values);
        Assert.Equal(new[] { 0, 100, 200 }, setting.PetExpDic.Values);
        Assert.Equal(1, setting.PetFoodDic[54004]);
        // Only pass 1 starts open (0); passes 2 and 3 start at -1, with MaxPassCount 2.
        Assert.Equal(new[] { 0, -1, -1 }, setting.PassInfo.Values);
        Assert.Equal(2, setting.MaxPassCount);
        Assert.Equal(6001, setting.curEndlessTaskID);
        Assert.Equal(new[] { 1, 0, 0, 0 }, setting.EndlessState.Values);
        // Energy, item 20006, starts at EneryInit(); item 20100 is not seeded at all.
        Assert.Equal(EnergyManager.Instance.EneryInit(), setting.DLPropDataInfo[20006]);
        Assert.Equal(1, setting.DLPropDataInfo[20011]);
        Assert.False(setting.DLPropDataInfo.ContainsKey(20100));
        Assert.Equal(new[] { 1, 2, 3 }, setting.DL0ActivityInfoData.Keys);
        Assert.Equal(6, setting.TaskState.Count);

        setting.RoleStateDic[2101] = 3;
        setting.curRoleID = 1101;
        // Init keeps an edited role state (2101 stays 3) but sets curRoleID back to 3101.
        setting.Init();
        Assert.Equal(3, setting.RoleStateDic[2101]);
        Assert.Equal(3101, setting.curRoleID);
    }

    [Fact]
    public void RoleUnlockLevelCapAndSkills()
    {
        // Booted because reaching the level cap shows a tip page on the current game state.
        TestGame.Boot();
        WithSave(path =>
        {
            RoleDataHandle roles = new RoleDataHandle();
            Assert.False(roles.CheckRoleUnlock(2101));
            // A locked role cannot level; after UnlockRole the unlock check passes.
            Assert.False(roles.AddRoleLevel(2101));
            roles.UnlockRole(2101);
            Assert.True(roles.CheckRoleUnlock(2101));

            // 3101 goes from level 1 to 2, which opens skill 1 but not skill 2, in line with
            // skillLockGrade { 2, 4 }; at level 2 the bound id is 3102.
            Assert.True(roles.AddRoleLevel(3101));
            Assert.True(roles.CheckRoleSkillUnlock(3101, 1));
            Assert.False(roles.CheckRoleSkillUnlock(3101, 2));
            Assert.Equal(3102, roles.BindIdWithLevel(3101));

            // Two more levels reach 4 and open skill 2, with no tip yet.
            Assert.True(roles.AddRoleLevel(3101, 2));
            Assert.Equal(4, roles.RoleLevelDic[3101]);
            Assert.True(roles.CheckRoleSkillUnlock(3101, 2));
            DLTipPanel tip = GameStateManager.Instance.pCurrentGS.GetUIPage<DLTipPanel>();
            Assert.True(tip == null || !tip.pIsShow);

            // Three more from level 4 stop at 5, the cap, and show the tip; at 5 any further level
            // is refused.
            Assert.True(roles.AddRoleLevel(3101, 3));
            Assert.Equal(5, roles.RoleLevelDic[3101]);
            tip = GameStateManager.Instance.pCurrentGS.GetUIPage<DLTipPanel>();
            Assert.True(tip.pIsShow);
            tip.Hide();
            Assert.False(roles.AddRoleLevel(3101));

            // ReInitRole locks the role and drops it to level 1; saved and read back, its state is
            // 2.
            roles.ReInitRole(3101);
            Assert.False(roles.CheckRoleUnlock(3101));
            Assert.Equal(1, roles.RoleLevelDic[3101]);
            roles.SaveConfigData();
            SystemConfig.SavePath = path;
            Assert.Equal(2, new RoleDataHandle().RoleStateDic[3101]);
        });
    }

    [Fact]
    public void EnergyGoesToThePassInfoOrToTheEnergyShop()
    {
        TestGame.Boot();
        // Energy and the current pass belong to the shared DataCenter, so both are kept here and
        // set back in finally.
        GameState gs = GameStateManager.Instance.pCurrentGS;
        PlayerData player = DataCenter.Instance.PlayerData;
        int energy = player.DLPropDataInfo[20006];
        int pass = DataCenter.Instance.PassData.curGamePass;
        try
        {
            player.DLPropDataInfo[20006] = 0;
            // With no energy, the shop page opens instead of the pass page.
            EnergyManager.Instance.EneryPassInfoAction();
            Assert.True(gs.GetUIPage<ShopPanel>().pIsShow);
            gs.GetUIPage<ShopPanel>().Hide();

            player.DLPropDataInfo[20006] = 1;
            DataCenter.Instance.PassData.curGamePass = 1;
            // With one energy and pass 1, the pass page opens and the shop stays hidden.
            EnergyManager.Instance.EneryPassInfoAction();
            Assert.True(gs.GetUIPage<PassInfoPanel>().pIsShow);
            Assert.False(gs.GetUIPage<ShopPanel>().pIsShow);
        }
        finally
        {
            gs.GetUIPage<PassInfoPanel>()?.Hide();
            // Every page these calls may have opened is hidden, each one only if it exists.
            gs.GetUIPage<CommonPanel>()?.Hide();
            player.DLPropDataInfo[20006] = energy;
            DataCenter.Instance.PassData.curGamePass = pass;
        }
    }

    /// <summary>
    /// Public fields, so they take part in the conversions tested below.
    /// </summary>
    public class LoginData : HttpDataBase
    {
        public int uid;
        public string name;
    }

    [Fact]
    public void HttpDataRoundTripsAndBadBytesGiveNull()
    {
        LoginData data = new LoginData { uid = 7, name = "runner" };
        Assert.Equal(7, HttpDataBase.RawJsonToObject<LoginData>(data.ToRawJson()).uid);
        // ToJson gives text other than the raw JSON; ToByteData and ToObject round-trip both
        // fields.
        Assert.NotEqual(data.ToRawJson(), data.ToJson());
        LoginData back = HttpDataBase.ToObject<LoginData>(data.ToByteData());
        Assert.Equal(7, back.uid);
        Assert.Equal("runner", back.name);

        // Three bytes that are not valid data give null instead of an exception.
        Assert.Null(HttpDataBase.ToObject<LoginData>(new byte[] { 1, 2, 3 }));
    }
}
