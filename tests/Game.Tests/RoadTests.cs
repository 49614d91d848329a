/*
 * Tests the normal road built by CreateSectionManager by placing the running role beside one of
 * its items and stepping the road's Update and LateUpdate by hand with a 0.02 s step, without
 * moving the engine's frame. StartRun boots the game and saves the player's endless-task count and
 * states. It then builds the scene and stops the role, so only explicit SetPos calls move it.
 * EndRun exits the scene, writes the saved task data back and clears the role, and each test calls
 * it last. Find picks a shipped item by id across all sections, Meet puts the role at an offset
 * from it for one road step, and Run pins the role for several engine frames with a road step
 * each. The tests then read GameData counters, the perfect panel and whether items were switched
 * off and removed from their section.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The normal road built from the shipped road groups; the role is put beside an item and the
/// road's Update/LateUpdate meet it as a run's state does each frame.
/// </summary>
public class RoadTests
{
    /// <summary>
    /// Reads Instance on every access, so it always gives whatever instance Boot left current.
    /// </summary>
    static CreateSectionManager Road
    {
        get { return CreateSectionManager.Instance; }
    }

    /// <summary>
    /// Saved by StartRun and written back by EndRun. These are static, so a second StartRun before
    /// EndRun overwrites the saved values.
    /// </summary>
    static int sTaskCnt;
    static Dictionary<int, int> sTaskStates;

    /// <summary>
    /// The run's messages move the player's endless task: its count and states are put back after.
    /// </summary>
    static Role StartRun()
    {
        TestGame.Boot();
        sTaskCnt = DataCenter.Instance.PlayerData.CurEndlessTaskCnt;
        // The new Dictionary copies the entries, so pickups and task messages during the run
        // change EndlessState but not this copy.
        sTaskStates = new Dictionary<int, int>(DataCenter.Instance.PlayerData.EndlessState);
        GameData.Instance.Init();
        Road.CreateGameScene();
        Role role = RoleService.Instance.GetRunningRole();
        // With zero speed the role does not advance on its own, so each Meet or Run decides
        // exactly where it stands.
        role.pCurSpeed = 0;
        CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
        // The panel can stay shown from an earlier test; hiding it lets PerfectShown start false.
        HidePerfect();
        return role;
    }

    static void EndRun()
    {
        Road.ExitGameScene();
        DataCenter.Instance.PlayerData.CurEndlessTaskCnt = sTaskCnt;
        // Puts the copied dictionary back as the state object, replacing whatever EndlessState the
        // run left.
        DataCenter.Instance.PlayerData.EndlessState = sTaskStates;
        RoleService.Instance.ClearRole();
        CameraManager.Instance.pMainCamera.DetachCameraLogic();
        HidePerfect();
        TestGame.Frames(1);
    }

    static void HidePerfect()
    {
        // GetUIPage can give null when the panel was never created; hiding is then skipped.
        DLPerfectUIPanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLPerfectUIPanel>();
        if (panel != null)
        {
            panel.Hide();
        }
    }

    static bool PerfectShown()
    {
        DLPerfectUIPanel panel = GameStateManager.Instance.pCurrentGS.GetUIPage<DLPerfectUIPanel>();
        // False when the panel does not exist yet, as well as when it is hidden.
        return panel != null && panel.pIsShow;
    }

    static T Find<T>(int id) where T : ItemBase
    {
        // Flattens every section's item list and takes the first item whose mId matches. First
        // throws if none does, and the cast throws if it is not a T. Only items still listed in a
        // section can be found, so a picked and recycled item cannot be found again.
        return (T)Road.pSections.SelectMany(s => s.pItems).First(i => i.mId == id);
    }

    static void Meet(Role role, ItemBase item, Vector3 offset)
    {
        // Example: offset (0, 0, -2) puts the role 2 units before the item in z. One Update then
        // one LateUpdate make one road frame of 0.02 s.
        role.SetPos(item.transform.position + offset);
        Road.Update(0.02f);
        Road.LateUpdate(0.02f);
    }

    static void Run(Role role, int frames)
    {
        // The position is read once and set again before every step, so the role stays pinned
        // while both the engine frames and the road steps run. For example, 40 frames give 0.8 s
        // of road time.
        Vector3 pos = role.GetPos();
        for (int i = 0; i < frames; i++)
        {
            TestGame.Frames(1);
            role.SetPos(pos);
            Road.Update(0.02f);
            Road.LateUpdate(0.02f);
        }
    }

    [Fact]
    public void Pickups_APropIsPickedOnceForItsScoreAndRecycled()
    {
        Role role = StartRun();
        GoldProp gold = Find<GoldProp>(20100);
        Section section = gold.pParentSection;

        // Two units short of the gold, no pickup happens yet and the score stays 0.
        Meet(role, gold, new Vector3(0, 0, -2));
        Assert.Equal(0, GameData.Instance.CurScore);
        Meet(role, gold, Vector3.zero);
        // The second meeting at the same spot must not count again: score and gold count stay 1.
        Meet(role, gold, Vector3.zero);
        Assert.Equal(1, GameData.Instance.CurScore);
        Assert.Equal(1, GameData.Instance.GoldNum);
        // GainPropCtn is keyed by the item id that was picked.
        Assert.Equal(1, GameData.Instance.GainPropCtn[20100]);
        Assert.False(gold.gameObject.activeSelf);
        Assert.DoesNotContain(gold, section.pItems);

        // Heart: +1 HP, capped at the maximum.
        HeartProp heart = Find<HeartProp>(20111);
        // One below the maximum, so +1 reaches MaxHp exactly and the assert also shows HP is not
        // pushed past it.
        GameData.Instance.CurHp = GameData.Instance.MaxHp - 1;
        Meet(role, heart, Vector3.zero);
        Assert.Equal(GameData.Instance.MaxHp, GameData.Instance.CurHp);
        EndRun();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Pickups_SpawnerLaysItsGoldAndTheTenthGoldWithinTwoSecondsShowsThePerfectPanel(bool gap)
    {
        Role role = StartRun();
        SpawnerBase spawner = Find<SpawnerBase>(20150);
        Vector3 origin = spawner.transform.position;
        // Twelve engine frames let the spawner lay its golds. Golds behind the spawner in the same
        // section are then filtered out by z.
        TestGame.Frames(12);
        GoldProp[] golds = spawner.pParentSection.pItems.OfType<GoldProp>().Where(g => g.transform.position.z >= origin.z).ToArray();
        Assert.Equal(10, golds.Length);
        // The tenth gold lies 18 units ahead of the spawner.
        Assert.Equal(origin + new Vector3(0, 0, 18), golds[9].transform.position);

        Meet(role, spawner, Vector3.zero);
        // Meeting the spawner itself switches it off.
        Assert.False(spawner.gameObject.activeSelf);
        for (int i = 0; i < 9; i++)
        {
            Meet(role, golds[i], Vector3.zero);
        }
        Assert.False(PerfectShown());
        if (gap)
        {
            // Moving the last pickup time back 2.5 s puts the tenth gold outside the two-second
            // window, so no perfect panel is shown.
            GameData.Instance.GetItemTime -= 2.5f;
        }
        Meet(role, golds[9], Vector3.zero);
        Assert.Equal(!gap, PerfectShown());
        // The gold count is 10 in both cases; only the panel depends on the gap.
        Assert.Equal(10, GameData.Instance.GoldNum);
        EndRun();
    }

    [Fact]
    public void Pickups_MagnetPullsPropsInRangeUntilTheyArePicked()
    {
        Role role = StartRun();
        VenusProp venus = Find<VenusProp>(10002);
        // A non-zero magnetTime turns the magnet on for this run.
        GameData.Instance.magnetTime = 5;
        // Ten units back and one down, the star is not picked on this step, as the next assert
        // shows.
        Meet(role, venus, new Vector3(0, -1, -10));
        Assert.Equal(0, GameData.Instance.SilverStarNum);
        // Forty pinned frames give the magnet time to pull the star in and pick it.
        Run(role, 40);
        Assert.False(venus.gameObject.activeSelf);
        Assert.Equal(1, GameData.Instance.SilverStarNum);
        // Cleared before EndRun so the shared GameData does not carry the magnet on.
        GameData.Instance.magnetTime = 0;
        EndRun();
    }

    [Fact]
    public void Pickups_VenusAdvancesTheCurrentEndlessTaskOfItsKindUntilClaimable()
    {
        Role role = StartRun();
        PlayerData player = DataCenter.Instance.PlayerData;
        int current = player.curEndlessTaskID;
        // Task 6003 is made current at state 1 with a count of 1. The previous id is put back at
        // the end, because the StartRun snapshot does not cover it.
        player.curEndlessTaskID = 6003;
        player.EndlessState[6003] = 1;
        player.CurEndlessTaskCnt = 1;

        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SilverStar, 1);
        Meet(role, Find<VenusProp>(10001), Vector3.zero);
        // After the SilverStar message and the pickup of star 10001, the count is 2 and the task
        // is not yet claimable.
        Assert.Equal(2, player.CurEndlessTaskCnt);
        Assert.Equal(1, player.EndlessState[6003]);
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.GoldenStar, 1);
        // One GoldenStar message moves task 6003 to state 2.
        Assert.Equal(2, player.EndlessState[6003]);
        player.curEndlessTaskID = current;
        EndRun();
    }

    [Fact]
    public void Obstacles_EachPassSideGivesPerfectPassOrHitOnce()
    {
        Role role = StartRun();
        RoadBlock down = Find<RoadBlock>(20202);
        RoadBlock both = Find<RoadBlock>(20203);
        RoadBlock noPass = Find<RoadBlock>(20204);
        RoadBlock up = Find<RoadBlock>(20201);
        int hp = GameData.Instance.CurHp;

        // Either side: 3 and more above is a plain pass, as for UpSide below.
        Meet(role, both, new Vector3(0, 3.5f, 0));
        Assert.Equal(hp, GameData.Instance.CurHp);
        both.Init();

        // Sliding under a DownSide block is a perfect, once; running into it is a hit.
        role.pCurAnimState = EnumDataDef.AnimState.Down;
        Meet(role, down, Vector3.zero);
        // The score was 0, so it now equals one perfect score.
        Assert.Equal(down.mPerfectScore, GameData.Instance.CurScore);
        Assert.True(PerfectShown());
        role.pCurAnimState = EnumDataDef.AnimState.Run;
        // Running into the same block without Init costs nothing: it has already reacted.
        Meet(role, down, Vector3.zero);
        Assert.Equal(hp, GameData.Instance.CurHp);
        down.Init();
        Meet(role, down, Vector3.zero);
        // After Init, running into it costs exactly mHitCostHP.
        Assert.Equal(hp - down.mHitCostHP, GameData.Instance.CurHp);

        // The attack's hit box knocks a block ahead away; so does running into one while dashing,
        // with no hit, and each is recycled after its flight.
        role.SetPos(both.transform.position + new Vector3(0, 0, -3));
        role.Attack();
        TestGame.Frames(2);
        Assert.Equal(1, GameData.Instance.KillObstacle);
        // A non-zero DashTime counts as dashing for this one meeting.
        GameData.Instance.DashTime = 1;
        Meet(role, noPass, Vector3.zero);
        GameData.Instance.DashTime = 0;
        Assert.Equal(2, GameData.Instance.KillObstacle);
        // Thirty frames of flight, after which both knocked blocks are switched off.
        TestGame.Frames(30);
        Assert.False(noPass.gameObject.activeSelf || both.gameObject.activeSelf);

        // UpSide: between 1 and 3 above is a perfect, 3 and more a plain pass.
        Meet(role, up, new Vector3(0, 2, 0));
        // A second perfect doubles the score: 2 × mPerfectScore.
        Assert.Equal(2 * up.mPerfectScore, GameData.Instance.CurScore);
        up.Init();
        Meet(role, up, new Vector3(0, 3.5f, 0));
        Assert.Equal(2 * up.mPerfectScore, GameData.Instance.CurScore);
        // HP still shows only the single hit from the DownSide block.
        Assert.Equal(hp - down.mHitCostHP, GameData.Instance.CurHp);

        // So does a moving block that is passed either side, once the hit's invincibility is over.
        TestGame.Frames(50);
        DynRoadBlock moving = Find<DynRoadBlock>(20205);
        // The pass side is changed for this one meeting and set back before the HP check.
        moving.mRoadPassSide = ERoadPass.UpAndDownSide;
        Meet(role, moving, new Vector3(0, 3.5f, 0));
        moving.mRoadPassSide = ERoadPass.UpSide;
        Assert.Equal(hp - down.mHitCostHP, GameData.Instance.CurHp);
        EndRun();
    }

    [Fact]
    public void Obstacles_ATrapStartsAtItsTriggerDistanceAndFollowsTheGround()
    {
        Role role = StartRun();
        RollingTrap trap = Find<RollingTrap>(20301);
        // Raised by 3 so the check at the end can show the trap dropping to the ground.
        trap.transform.position += new Vector3(0, 3, 0);
        Vector3 start = trap.transform.position;

        // At 50.5 units the trap has not started and stays where it was.
        Meet(role, trap, new Vector3(0, -3, -50.5f));
        Assert.Equal(start, trap.transform.position);
        Meet(role, trap, new Vector3(0, -3, -50f));
        Meet(role, trap, new Vector3(0, -3, -50f));
        // Two road steps at 50 units move it 0.2 nearer the role in z.
        Assert.Equal(start.z - 0.2f, trap.transform.position.z, 3);
        // Its y has gone from the raised start down to 0.45.
        Assert.Equal(0.45f, trap.transform.position.y, 3);
        EndRun();
    }

    [Fact]
    public void Monsters_AttackedInsideTheAttackDistanceAndADropOnce()
    {
        Role role = StartRun();
        StandMonster stand = Find<StandMonster>(30001);
        // Beside a dropping monster, in range: it runs, drops item 41 on its timer, only once.
        StandMonster dropper = Find<StandMonster>(30003);
        // The role stands 5 to the left and 10 behind the dropper.
        Meet(role, dropper, new Vector3(-5, 0, -10));
        // 150 pinned frames give 3 s of road time for the drop timer.
        Run(role, 150);
        // MonsterManager holds exactly one dropped item, id 41.
        Assert.Equal(new[] { 41 }, MonsterManager.Instance.pItems.Select(i => i.mId));
        // The dropper started 10 ahead of the role and is now nearer than that.
        Assert.True(dropper.transform.position.z < role.GetPos().z + 10);

        // Lined up inside the attack distance: attacked, scored once, flies away after the delay.
        Meet(role, stand, new Vector3(0, 0, -5));
        // Five units behind and lined up, the monster is attacked and its kill score is added.
        Assert.Equal(stand.mKillGetScore, GameData.Instance.CurScore);
        Meet(role, stand, new Vector3(0, 0, -5));
        // A second meeting adds no score.
        Assert.Equal(stand.mKillGetScore, GameData.Instance.CurScore);
        // Forty frames cover the delay and the flight before the checks.
        TestGame.Frames(40);
        Assert.True(PerfectShown());
        Assert.Equal(1, GameData.Instance.KillMasterNum);
        Assert.False(stand.gameObject.activeSelf);

        EndRun();
    }
}
