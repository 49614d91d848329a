/*
 * Walks the game's state machine through normal and endless runs into the battle and back. It also
 * covers starting from the endless panel and the pass map, the pause menu, a normal win and the
 * intro unit. Each test boots, sets the current pass with SetPass and keeps the old one. It ends
 * with BackToStart and SetPass(old), so the next test finds GSMy as boot left it. ReachBattle
 * waits out the transit and checks the battle's mode and panel, and WinBattle moves the role past
 * the battle's end point. AssertTheRunGoesOn checks that the run popped back into resumes at its
 * old z. Frames are 0.02 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StateTests
{
    const int TRANSIT_FRAMES = 72; // 1.44 s of 0.02 s frames, past the 1.4 s waits

    [Fact]
    public void NormalRoundTrip_BattlesInNormalModeWinsOncePastTheEndAndTheRunGoesOn()
    {
        TestGame.Boot();
        int pass = SetPass(1);
        GameStateManager.Instance.ChangeGS<GSGame>();
        GameState start = GameStateManager.Instance.pCurrentGS;
        TestGame.Frames(10);
        float leftZ = RoleService.Instance.GetRunningRole().GetPos().z;

        // SwitchGS keeps the run state. The Assert.Same further on shows the same instance comes
        // back, not a new one.
        GameStateManager.Instance.SwitchGS(new GSG2B());
        Assert.Equal(10004, ScreenEffectManager.Instance.pEffectId);
        // The transit waits game time: a pause holds it.
        TimeManager.Instance.GamePause();
        TestGame.Frames(TRANSIT_FRAMES);
        TimeManager.Instance.GameResume();
        Assert.IsType<GSG2B>(GameStateManager.Instance.pCurrentGS);
        // After the paused frames, ReachBattle waits a further 72 frames of running time.
        GSBattle battle = ReachBattle(EGameMode.NormalGame);
        WinBattle<GSB2G>(battle);
        Assert.True(GameData.Instance.GoalReachCheck((int)TaskDataConst.TargetType.TARGET_AKEYTASK_COUNT_2));

        // The return transit waits the same 1.4 s.
        TestGame.Frames(TRANSIT_FRAMES);
        Assert.Same(start, GameStateManager.Instance.pCurrentGS);
        AssertTheRunGoesOn(leftZ);
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void EndlessRoundTrip_BattlesInEndlessModeAndTheRunGoesOn()
    {
        TestGame.Boot();
        int pass = SetPass(1);
        GameStateManager.Instance.ChangeGS<GSEndless>();
        GameState endless = GameStateManager.Instance.pCurrentGS;
        TestGame.Frames(10);
        float leftZ = RoleService.Instance.GetRunningRole().GetPos().z;

        GameData.Instance.ChangeSideX = 5f; // the run was in the right lane
        GameStateManager.Instance.SwitchGS(new GSE2B());
        GSBattle battle = ReachBattle(EGameMode.EndlessGame);
        TestGame.Frames(10);
        Assert.Equal(0f, RoleService.Instance.GetRunningRole().GetPos().x); // the battle starts mid-lane
        WinBattle<GSB2E>(battle);

        TestGame.Frames(TRANSIT_FRAMES);
        Assert.Same(endless, GameStateManager.Instance.pCurrentGS);
        AssertTheRunGoesOn(leftZ);
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void EndlessAndMain_ANewSaveStartsTheRunAtTheFirstPassAndMainShowsItsPanel()
    {
        TestGame.Boot();
        int pass = SetPass(0);
        // The page is created on the current state and shown by hand, since boot left it closed.
        EndlessPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<EndlessPanel>();
        panel.Show();
        Host.Click(panel.transform.Find("StartBtn").gameObject);
        GameState gs = GameStateManager.Instance.pCurrentGS;
        Assert.False(panel.pIsShow || gs.GetUIPage<CommonPanel>().pIsShow);
        Assert.Equal(EGameState.GSEndless, gs.pGameState);
        Assert.Equal(EGameMode.EndlessGame, gs.pGameMode);
        Assert.True(gs.GetUIPage<DLGamePanel>().pIsShow);
        // A new save starts exactly at the endless road's start point, at speed 20 for pass 1.
        Assert.Equal(CreateEndlessSectionManager.Instance.pStartPoint, RoleService.Instance.GetRunningRole().GetPos());
        Assert.Equal(1, DataCenter.Instance.PassData.curGamePass);
        Assert.Equal(20f, RoleService.Instance.GetRunningRole().pCurSpeed);
        TestGame.Frames(5);
        Assert.True(RoleService.Instance.GetRunningRole().GetPos().z > CreateEndlessSectionManager.Instance.pStartPoint.z);

        GameStateManager.Instance.ChangeGS<GSMain>();
        gs = GameStateManager.Instance.pCurrentGS;
        Assert.Equal(EGameState.GSMain, gs.pGameState);
        Assert.True(gs.GetUIPage<MainPanel>().pIsShow);
        Assert.False(gs.GetUIPage<DLGamePanel>().pIsShow);
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void Pause_RestartGivesANewRunAndHomeFromTheBattleReachesMain()
    {
        TestGame.Boot();
        int pass = SetPass(1);
        GameStateManager.Instance.ChangeGS<GSGame>();
        GameState run = GameStateManager.Instance.pCurrentGS;
        TestGame.Frames(10);
        // The button is taken from the first run's panel and clicked again in the battle below,
        // which works only while that object stays the live pause button.
        GameObject pauseBtn = run.GetUIPage<DLGamePanel>().transform.Find("PauseBtn").gameObject;
        Host.Click(pauseBtn);
        PausePanel pause = run.GetUIPage<PausePanel>();
        Assert.True(pause.pIsShow && TimeManager.Instance.pIsPause);
        Host.Click(pause.transform.Find("InfoList/RestartBtn").gameObject);
        Assert.False(pause.pIsShow || TimeManager.Instance.pIsPause);
        // Restart makes a new GSGame instance with the role back at z 0.
        Assert.NotSame(run, Assert.IsType<GSGame>(GameStateManager.Instance.pCurrentGS));
        Assert.Equal(0f, RoleService.Instance.GetRunningRole().GetPos().z);

        GameStateManager.Instance.SwitchGS(new GSG2B());
        ReachBattle(EGameMode.NormalGame);
        Host.Click(pauseBtn);
        Host.Click(pause.transform.Find("InfoList/BackMapBtn").gameObject);
        Assert.False(TimeManager.Instance.pIsPause);
        Assert.True(Assert.IsType<GSMain>(GameStateManager.Instance.pCurrentGS).GetUIPage<MainPanel>().pIsShow);
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void PassMap_AnUnlockedPassStartsTheNormalRunAtItsSpeedALockedOneOpensNothing()
    {
        TestGame.Boot();
        // Guide group 2 and PassInfo[2] are set for this test. They are put back at the end,
        // together with guide 8, which the start adds.
        int pass = SetPass(1), guide = DataCenter.Instance.PlayerData.GuideGroup[2];
        DataCenter.Instance.PlayerData.GuideGroup[2] = 0;
        DataCenter.Instance.PassData.PassInfo[2] = 0;
        DLPassSelectPanel map = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLPassSelectPanel>();
        map.Show();
        // PassItem3 opens nothing: the pass stays 1 and the map stays shown.
        Host.Click(map.transform.Find("PassItem3").gameObject);
        Assert.Equal(1, DataCenter.Instance.PassData.curGamePass);
        Assert.True(map.pIsShow);

        Host.Click(map.transform.Find("PassItem2").gameObject);
        Assert.Equal(2, DataCenter.Instance.PassData.curGamePass);
        Assert.False(map.pIsShow);
        PassInfoPanel info = GameStateManager.Instance.pCurrentGS.GetUIPage<PassInfoPanel>();
        Assert.True(info.pIsShow);
        Host.Click(info.transform.Find("DetailBoard/StartBtn").gameObject);
        Assert.Contains(8, DataCenter.Instance.PlayerData.FinishedGuides);
        GameState gs = GameStateManager.Instance.pCurrentGS;
        Assert.Equal(EGameState.GSGame, gs.pGameState);
        Assert.Equal(EGameMode.NormalGame, gs.pGameMode);
        Assert.Equal("GameScreen", GameSceneManager.Instance.GetCurrentSceneName());
        Assert.False(info.pIsShow || gs.GetUIPage<CommonPanel>().pIsShow);
        Assert.True(gs.GetUIPage<DLGamePanel>().pIsShow);
        TestGame.Frames(10);
        Role role = RoleService.Instance.GetRunningRole();
        Assert.Equal(22f, role.pCurSpeed);
        // After 10 frames, or 0.2 s, at speed 22, the role is about 4.4 along in z.
        Assert.Equal(22f * 0.2f, role.GetPos().z, 1);

        DataCenter.Instance.PlayerData.FinishedGuides.Remove(8);
        DataCenter.Instance.PlayerData.GuideGroup[2] = guide;
        DataCenter.Instance.PassData.PassInfo[2] = -1;
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void NormalRun_WinsAtTheRoadsEndAndTheRoleStopsOnTheRoad()
    {
        TestGame.Boot();
        int pass = SetPass(1);
        GameStateManager.Instance.ChangeGS<GSGame>();
        Role role = RoleService.Instance.GetRunningRole();
        // Two before the end point, 30 frames are enough to win.
        role.SetPos(new Vector3(0, 0, CreateSectionManager.Instance.pEndPoint.z - 2));
        TestGame.Frames(30);
        Assert.True(GameData.Instance.IsWin);
        Vector3 pos = role.GetPos();
        TestGame.Frames(30);
        // Once won, the role no longer moves, and it stays at y 0.
        Assert.Equal(pos, role.GetPos());
        Assert.Equal(0f, pos.y, 3);
        // Both flags are cleared by hand before leaving.
        GameData.Instance.IsWin = GameData.Instance.WinStop = false;
        BackToStart();
        SetPass(pass);
    }

    [Fact]
    public void Intro_FiresEffectAt4sAndCallbackOnceAt4_5s()
    {
        TestGame.Boot();
        // Released first so pEffectId starts at 0.
        ScreenEffectManager.Instance.ReleaseScreenEffect();
        int pass = SetPass(1);
        int calls = 0;
        GameShowUnit unit = new GameShowUnit();
        unit.SetCallBack(() => calls++);
        unit.Init();

        // At 3.9 s there is no effect. At 4.1 s effect 10007 is on with no callback. At 4.5 s and
        // at 5.5 s the callback count is exactly 1.
        unit.Update(3.9f);
        Assert.Equal(0, ScreenEffectManager.Instance.pEffectId);
        unit.Update(0.2f);
        Assert.Equal(10007, ScreenEffectManager.Instance.pEffectId);
        Assert.Equal(0, calls);
        unit.Update(0.4f);
        unit.Update(1f);
        Assert.Equal(1, calls);

        GameObject cam = new GameObject("Intro Camera");
        GameShowUnit.UpdateCamera(cam.transform);
        // Takes the first Animation that has a Camera001 child. First(t => t) uses Unity's bool
        // conversion, which skips nulls.
        Transform node = Object.FindObjectsOfType<Animation>().Select(a => a.transform.Find("Camera001")).First(t => t);
        Assert.Equal(node.position, cam.transform.position);
        // The intro camera takes the node's position and looks opposite to the node's forward.
        Assert.True(Vector3.Distance(-node.forward, cam.transform.forward) < 0.001f);

        Object.Destroy(cam);
        unit.Destroy();
        ScreenEffectManager.Instance.ReleaseScreenEffect();
        SetPass(pass);
        TestGame.Frames(1);
    }

    /// <summary>
    /// After the 1.4 s transit the battle is current in the mode; its video ends on the next frame
    /// and shows the battle panel.
    /// </summary>
    private static GSBattle ReachBattle(EGameMode mode)
    {
        TestGame.Frames(TRANSIT_FRAMES);
        GSBattle battle = Assert.IsType<GSBattle>(GameStateManager.Instance.pCurrentGS);
        Assert.Equal(mode, battle.pGameMode);
        // Two frames let the battle's video end and its panel show.
        TestGame.Frames(2);
        Assert.True(battle.GetUIPage<BattleSpacePanel>().pIsShow);
        return battle;
    }

    /// <summary>
    /// Less than 4 units past the end point the battle goes on; past 4 it is won, once.
    /// </summary>
    private static void WinBattle<TNext>(GSBattle battle) where TNext : GameState
    {
        float endZ = CreateBattleSpaceManager.Instance.pEndPoint.z;
        // At 2 past the end the battle goes on. At 5 it is won and the state has switched to
        // TNext.
        RoleService.Instance.GetRunningRole().SetPos(new Vector3(0, 0, endZ + 2));
        TestGame.Frames(1);
        Assert.Same(battle, GameStateManager.Instance.pCurrentGS);

        RoleService.Instance.GetRunningRole().SetPos(new Vector3(0, 0, endZ + 5));
        TestGame.Frames(1);
        GameState next = Assert.IsType<TNext>(GameStateManager.Instance.pCurrentGS);
        Assert.True(battle.IsWin);
        // Calling CalDistance again past the end must not switch the state a second time.
        battle.CalDistance(endZ + 6);
        Assert.Same(next, GameStateManager.Instance.pCurrentGS);
    }

    /// <summary>
    /// Popped back, the run goes on where it was left: the role runs mid-lane on the shown road at
    /// pass 1's speed (0.4 a frame) with the camera behind it.
    /// </summary>
    private static void AssertTheRunGoesOn(float leftZ)
    {
        // Twenty frames at 0.4 a frame make 8 units, so the role must be 8 to 9 past the z it
        // left.
        TestGame.Frames(20);
        Vector3 pos = RoleService.Instance.GetRunningRole().GetPos();
        Assert.Equal(0f, pos.x, 3);
        Assert.Equal(0f, pos.y, 3);
        Assert.InRange(pos.z, leftZ + 8f, leftZ + 9f);
        float camZ = CameraManager.Instance.pMainCamera.pCamera.transform.position.z;
        // The camera must be behind the role, within 15 units.
        Assert.InRange(camZ, pos.z - 15f, pos.z);
    }

    /// <summary>
    /// Plays the given pass (a row of the pass table); gives the pass it replaces.
    /// </summary>
    private static int SetPass(int pass)
    {
        // Only curGamePass changes; the caller keeps the returned value to put it back.
        int old = DataCenter.Instance.PassData.curGamePass;
        DataCenter.Instance.PassData.curGamePass = pass;
        return old;
    }

    /// <summary>
    /// Back to GSMy as the start left it: its scene loads again, the main camera is off, no run plays.
    /// </summary>
    private static void BackToStart()
    {
        GameStateManager.Instance.ChangeGS<GSMy>();
        // ChangeGS starts the scene load, and this waits until pTargetProcess reaches 100. Two
        // more frames follow before the camera is switched off.
        while (GameSceneManager.Instance.pTargetProcess < 100)
        {
            TestGame.Frames(1);
        }
        TestGame.Frames(2);
        CameraManager.Instance.pMainCamera.pCamera.enabled = false;
        ScreenEffectManager.Instance.ReleaseScreenEffect();
        GameData.Instance.IsPlaying = false;
    }
}
