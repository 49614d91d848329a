/*
 * Drives the running role through the program's own frames and simulated mouse swipes. StartRun
 * boots the game and resets GameData. It places the role at a start z, by default 200 units before
 * the road's end point, on a 40 × 400 box collider on layer 13. It then sets speed 10 and runs two
 * frames. EndRun clears the role and the camera logic, destroys the ground and clears the playing
 * and losing flags, and each test calls it in finally. Swipe sends a mouse down, move and up over
 * three frames, and Wall adds a small trigger on layer 17. Time here is counted in frames, and the
 * worked numbers below take 0.02 s per frame with speed in units per second.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The runner through the role as RoleService makes it, on a flat ground on layer 13, driven by
/// the program's frames and swipes.
/// </summary>
public class RunnerTests
{
    private const int MAGNET_ID = 20001;   // basisTime 5
    private const int DASH_ID = 20003;     // basisTime 3

    /// <summary>
    /// Only one ground exists at a time; EndRun destroys it.
    /// </summary>
    private static GameObject sGround;

    /// <summary>
    /// A run far enough before the road's end point not to win, unless z is given.
    /// </summary>
    internal static Role StartRun(float? startZ = null, bool playing = true)
    {
        TestGame.Boot();
        GameData.Instance.Init();
        GameData.Instance.IsPlaying = playing;
        // If the end point were at z 1000, the role would start at 800, and the ground below would
        // span z 700 to 1100.
        float z = startZ ?? CreateSectionManager.Instance.pEndPoint.z - 200f;
        CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
        Role role = RoleService.Instance.GetRunningRole();
        sGround = new GameObject("Ground");
        sGround.layer = 13;
        BoxCollider box = sGround.AddComponent<BoxCollider>();
        // A centre y of -0.5 and a height of 1 put the top face at y 0, where the jump test
        // expects the role to land.
        box.center = new Vector3(0, -0.5f, z + 100f);
        box.size = new Vector3(40, 1, 400);
        role.SetPos(new Vector3(0, 0, z));
        role.pCurSpeed = 10f;
        // Two frames let the role settle on the ground before a test acts.
        TestGame.Frames(2);
        return role;
    }

    internal static void EndRun()
    {
        RoleService.Instance.ClearRole();
        CameraManager.Instance.pMainCamera.DetachCameraLogic();
        // Unity destroys the object at the end of the frame, which the frame below completes.
        Object.Destroy(sGround);
        GameData.Instance.IsPlaying = false;
        GameData.Instance.IsLose = false;
        TestGame.Frames(1);
    }

    private static void Swipe(float dx, float dy)
    {
        // The drag starts at screen (640, 360) and ends at (dx, dy) from there, with a halfway
        // move, one frame per step so each is read in its own frame.
        Vector3 from = new Vector3(640, 360, 0);
        Host.MouseDown(from);
        TestGame.Frames(1);
        Host.MouseMove(from + new Vector3(dx / 2, dy / 2, 0));
        TestGame.Frames(1);
        Host.MouseUp(from + new Vector3(dx, dy, 0));
        TestGame.Frames(1);
    }

    private static GameObject Wall(string name, Vector3 pos)
    {
        GameObject wall = new GameObject(name);
        wall.layer = 17;
        wall.transform.position = pos;
        BoxCollider box = wall.AddComponent<BoxCollider>();
        // One wide and four tall. Raised by 1 above the role's position, it spans y -1 to 3. As a
        // trigger it does not stop the role physically.
        box.size = new Vector3(1, 4, 1);
        box.isTrigger = true;
        return wall;
    }

    [Fact]
    public void SwipesChangeLaneWithinThreeLanes()
    {
        Role role = StartRun();
        try
        {
            float z = role.GetPos().z;
            Swipe(200, 40);
            // One right swipe reaches lane index 1, and the sideways target is 5 in x.
            Assert.Equal(1, role.pRoadChecker.pCurrentIndex);
            Assert.Equal(5f, GameData.Instance.ChangeSideX);
            Assert.True(role.RoleAnimator.GetBool("TurnRightTrigger"));
            TestGame.Frames(15);
            Assert.Equal(5f, role.GetPos().x, 3);
            // The role keeps running forward while it changes lane.
            Assert.True(role.GetPos().z > z + 3f);

            Swipe(200, 0);
            // Lane 1 is the right edge, so a further right swipe is refused.
            Assert.Equal(1, role.pRoadChecker.pCurrentIndex);
            Swipe(-200, 0);
            Swipe(-200, 0);
            Swipe(-200, 0);
            TestGame.Frames(15);
            // Three left swipes from 1 stop at -1; the third is refused.
            Assert.Equal(-1, role.pRoadChecker.pCurrentIndex);
            Assert.Equal(-5f, role.GetPos().x, 3);

            // A short drag is a click, not a swipe.
            Swipe(10, 0);
            Assert.Equal(-1, role.pRoadChecker.pCurrentIndex);
        }
        finally
        {
            EndRun();
        }
    }

    [Fact]
    public void CameraKeepsTheLaneOffsetAfterASwitchAwayAndBack()
    {
        // CameraParam arrays are static and shared, so they are saved here and put back in
        // finally. Each has one entry per lane, from left to right.
        float[] rotation = CameraParam.rotation, xLocation = CameraParam.xLocation;
        CameraParam.rotation = new float[] { -10f, 0f, 10f };
        CameraParam.xLocation = new float[] { -2f, 0f, 2f };
        Role role = StartRun();
        MainCameraObject cam = CameraManager.Instance.pMainCamera;
        try
        {
            // The left lane picks the first entries: -2 in x and -10 in rotation.
            Swipe(-200, 0);
            cam.ResetLogic(ECamLogicType.Fly);
            // Switching to Fly and back must keep the lane offset.
            cam.ResetLogic(ECamLogicType.Normal);
            TestGame.Frames(30);
            // The camera sits 2 to the left of the role.
            Assert.Equal(role.GetPos().x - 2f, cam.pCamera.transform.position.x, 3);
            Assert.True(cam.pCamera.transform.forward.x < -0.1f, "yawed left: " + cam.pCamera.transform.forward);
        }
        finally
        {
            CameraParam.rotation = rotation;
            CameraParam.xLocation = xLocation;
            // The normal logic is kept: put it back on lane 0's offset.
            cam.ResetLogic(ECamLogicType.Normal);
            // UpdateRotationAndLocation(0) is called after the arrays are back, so the offset
            // comes from the restored values.
            cam.GetCameraLogic<CL_Normal>().UpdateRotationAndLocation(0);
            EndRun();
        }
    }

    [Fact]
    public void SteeringRefusalsAndSideWalls()
    {
        Role role = StartRun();
        try
        {
            // While losing, swipes are refused.
            GameData.Instance.IsLose = true;
            Swipe(200, 0);
            Assert.Equal(0, role.pRoadChecker.pCurrentIndex);
            GameData.Instance.IsLose = false;

            // A gesture guide that waits for Up refuses the right swipe but lets the up swipe
            // through, and the role jumps.
            DLGuideManager.Instance.IsInGestureGuide = true;
            DLGuideManager.Instance.GuideGesture = EGestureType.Up;
            Swipe(200, 0);
            Assert.Equal(0, role.pRoadChecker.pCurrentIndex);
            Swipe(0, 200);
            TestGame.Frames(3);
            Assert.True(role.GetPos().y > 0.1f);
            DLGuideManager.Instance.IsInGestureGuide = false;
            // Sixty frames let the jump land before the wall part.
            TestGame.Frames(60);

            // Running into a left wall pushes one lane right.
            GameObject wall = Wall("Wall_L", role.GetPos() + new Vector3(0, 1, 3));
            TestGame.Frames(30);
            Object.Destroy(wall);
            Assert.Equal(1, role.pRoadChecker.pCurrentIndex);
        }
        finally
        {
            DLGuideManager.Instance.IsInGestureGuide = false;
            EndRun();
        }
    }

    [Fact]
    public void JumpLandsBackOnTheGround()
    {
        Role role = StartRun();
        try
        {
            Assert.True(role.AnimController.IsGrounded);
            Swipe(0, 200);
            Assert.Equal(EnumDataDef.AnimState.Jump, role.pCurAnimState);
            Assert.False(role.AnimController.IsGrounded);
            // Either jump flag counts as jumping.
            Assert.True(role.RoleAnimator.GetBool("IsJump1") || role.RoleAnimator.GetBool("IsJump2"));
            TestGame.Frames(10);
            Assert.True(role.GetPos().y > 1f);
            TestGame.Frames(60);
            // After 70 frames the role is back at y 0, the ground's top face.
            Assert.Equal(0f, role.GetPos().y, 4);
            Assert.True(role.AnimController.IsGrounded);
            Assert.Equal(EnumDataDef.AnimState.Run, role.pCurAnimState);
            Assert.False(role.RoleAnimator.GetBool("IsJump1") || role.RoleAnimator.GetBool("IsJump2"));
        }
        finally
        {
            EndRun();
        }
    }

    [Fact]
    public void MagnetEndsAfterItsTimeAndARepeatRestartsIt()
    {
        Role role = StartRun();
        try
        {
            // Starting the magnet sets magnetTime to 5, anim state 6 and a child named 10011.
            role.Magnet(MAGNET_ID);
            Assert.Equal(5f, GameData.Instance.magnetTime);
            Assert.True(role.AnimStateCheck(6));
            Assert.NotNull(role.transform.Find("10011"));
            TestGame.Frames(200);
            // At 200 frames, or 4 s, the magnet is still on. Repeating it restarts the 5 s, so it
            // is still on 200 frames later.
            role.Magnet(MAGNET_ID);
            TestGame.Frames(200);
            Assert.True(role.AnimStateCheck(6));
            // 260 frames after the restart is 5.2 s, past the 5 s, so the state, the time and the
            // child are gone.
            TestGame.Frames(60);
            Assert.False(role.AnimStateCheck(6));
            Assert.Equal(0f, GameData.Instance.magnetTime);
            Assert.Null(role.transform.Find("10011"));
        }
        finally
        {
            EndRun();
        }
    }

    [Fact]
    public void DashSetsAndClearsDashTime()
    {
        Role role = StartRun();
        try
        {
            // Dash sets DashTime 3, speed 45, anim state 5 and screen effect 10008.
            role.Dash(DASH_ID);
            Assert.Equal(3f, GameData.Instance.DashTime);
            Assert.Equal(45f, role.pCurSpeed);
            Assert.True(role.AnimStateCheck(5));
            Assert.Equal(10008, ScreenEffectManager.Instance.pEffectId);

            // No attack or shield while dashing.
            role.Attack();
            Assert.NotEqual(EnumDataDef.AnimState.Attacking, role.pCurAnimState);
            role.Shield();
            Assert.False(GameData.Instance.IsShield);

            // The view widens toward 75 while dashing and narrows back to 60 after.
            Camera cam = CameraManager.Instance.pMainCamera.pCamera;
            // After 50 frames the view has widened past 74.
            TestGame.Frames(50);
            Assert.True(cam.fieldOfView > 74f, "field of view " + cam.fieldOfView);
            // 155 frames, or 3.1 s, pass the 3 s dash. Speed falls back to the 10 that StartRun
            // set.
            TestGame.Frames(105);
            Assert.Equal(0f, GameData.Instance.DashTime);
            Assert.False(role.AnimStateCheck(5));
            Assert.Equal(10f, role.pCurSpeed);
            TestGame.Frames(150);
            // 150 more frames let the view narrow back to 60.
            Assert.Equal(60f, cam.fieldOfView, 3);
        }
        finally
        {
            // Releases the screen effect the dash started, so it does not stay on after the test.
            ScreenEffectManager.Instance.ReleaseScreenEffect();
            EndRun();
        }
    }

    [Fact]
    public void HitCostsHpThenIsIgnoredWhileInvincible()
    {
        Role role = StartRun();
        try
        {
            int hp = GameData.Instance.CurHp;
            // The first hit costs 1 HP and makes the role invincible; the second is ignored.
            role.AnimController.TouchObstacle(true, 1);
            Assert.Equal(hp - 1, GameData.Instance.CurHp);
            Assert.True(role.pIsInvincible);
            role.AnimController.TouchObstacle(true, 1);
            Assert.Equal(hp - 1, GameData.Instance.CurHp);
            Assert.False(GameData.Instance.IsLose);

            // Fifty-five frames, or 1.1 s, end the invincibility. The mesh renderer is enabled
            // again, and a third hit costs HP.
            TestGame.Frames(55);
            Assert.False(role.pIsInvincible);
            Assert.True(role.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
            role.AnimController.TouchObstacle(true, 1);
            Assert.Equal(hp - 2, GameData.Instance.CurHp);
            TestGame.Frames(55);
        }
        finally
        {
            ScreenEffectManager.Instance.ReleaseScreenEffect();
            EndRun();
        }
    }

    [Fact]
    public void DeathAtZeroHpOpensTheRevivalPanelWhichRevivesOnceWithTheFreeRevival()
    {
        Role role = StartRun();
        DLReBornPanel panel = null;
        var counts = DataCenter.Instance.PlayerData.DLPropDataInfo;
        // The count under key 20011 is saved, set to 1 for this test and restored in finally.
        int free = counts[20011];
        counts[20011] = 1;
        try
        {
            // The magnet is on before dying; death must clear it, as the state-6 check below
            // shows.
            role.Magnet(MAGNET_ID);
            GameData.Instance.CurHp = 1;
            role.AnimController.TouchObstacle(true, 1);
            Assert.True(GameData.Instance.IsLose);
            Assert.False(role.AnimStateCheck(6));
            Assert.Equal(0f, role.pCurSpeed);
            Swipe(200, 0);
            Assert.Equal(0, role.pRoadChecker.pCurrentIndex);

            float wait = SingletonNoMono<DLGameGlobalData>.Instance.openRebornUITm;
            // Waits openRebornUITm seconds plus 3 frames. For example, a wait of 2 s gives 103
            // frames.
            TestGame.Frames((int)(wait / 0.02f) + 3);
            panel = UIManager.Instance.GetUIPage<DLReBornPanel>();
            Assert.True(panel.pIsShow);

            // An HP death revives on the spot, with full HP, for the one free revival.
            Host.Click(panel.transform.Find("ReBornBtn").gameObject);
            Assert.False(panel.pIsShow || GameData.Instance.IsLose);
            Assert.Equal(GameData.Instance.MaxHp, GameData.Instance.CurHp);
            Assert.True(role.RoleAnimator.GetBool("IsReborn"));
            // The revival uses up the one count under 20011.
            Assert.Equal(0, counts[20011]);
            TestGame.Frames(60);
            Assert.Equal(10f, role.pCurSpeed);

            // Taking MaxHp kills again, and MinusHp returns true.
            Assert.True(GameData.Instance.MinusHp(GameData.Instance.MaxHp));
            TestGame.Frames((int)(wait / 0.02f) + 3);
            Host.Click(panel.transform.Find("ReBornBtn").gameObject);
            // With the count at 0, the revive button does nothing: the panel stays and the role
            // stays lost.
            Assert.True(panel.pIsShow && GameData.Instance.IsLose);
            Host.Click(panel.transform.Find("GiveUpBtn").gameObject);
            Assert.False(panel.pIsShow);
            // Giving up hides the revival panel and shows the failure panel.
            Assert.True(UIManager.Instance.GetUIPage<DLFailurePanel>().pIsShow);
        }
        finally
        {
            counts[20011] = free;
            // The panels are only hidden when the test got as far as reading the revival panel.
            if (panel != null)
            {
                panel.Hide();
                UIManager.Instance.GetUIPage<DLFailurePanel>()?.Hide();
            }
            ScreenEffectManager.Instance.ReleaseScreenEffect();
            EndRun();
        }
    }

    [Fact]
    public void FrontWallCostsHpOrWhileDashingLosesAndWalksBack()
    {
        // Not playing: no end-point win near the safe point (zero outside GSGame).
        Role role = StartRun(4f, false);
        try
        {
            // With 300 HP, the loss of 100 below can be read without dying.
            GameData.Instance.CurHp = GameData.Instance.MaxHp = 300;
            GameObject wall = Wall("Wall_F", role.GetPos() + new Vector3(0, 1, 2));
            TestGame.Frames(12);
            Object.Destroy(wall);
            Assert.Equal(200, GameData.Instance.CurHp);
            // After the hit the role walks back to the road, which ends within 100 frames.
            Assert.True(role.isRebroningGoToRoad);
            TestGame.Frames(100);
            Assert.False(role.isRebroningGoToRoad);
            Assert.Equal(Vector3.zero, role.rebornSafePos);

            // While dashing, the front wall costs no HP. It clears DashTime and sets IsLose, which
            // is cleared again within 100 frames.
            role.Dash(DASH_ID);
            wall = Wall("Wall_F", role.GetPos() + new Vector3(0, 1, 4));
            TestGame.Frames(10);
            Object.Destroy(wall);
            Assert.Equal(200, GameData.Instance.CurHp);
            Assert.Equal(0f, GameData.Instance.DashTime);
            Assert.True(GameData.Instance.IsLose);
            TestGame.Frames(100);
            Assert.False(GameData.Instance.IsLose);
            Assert.False(role.isRebroningGoToRoad);
        }
        finally
        {
            ScreenEffectManager.Instance.ReleaseScreenEffect();
            EndRun();
        }
    }

    [Fact]
    public void WinFiresOnceFourUnitsPastTheEnd()
    {
        // Booted first so that pEndPoint is read from a booted road before StartRun is called.
        TestGame.Boot();
        // Starting 2 before the end at speed 10, 22 frames move the role 4.4 units, to 2.4 past
        // the end. After 37 frames it has moved 7.4 units, to 5.4 past the end, beyond the 4.
        Role role = StartRun(CreateSectionManager.Instance.pEndPoint.z - 2f);
        try
        {
            TestGame.Frames(20);
            Assert.False(GameData.Instance.IsWin);
            TestGame.Frames(15);
            Assert.True(GameData.Instance.IsWin);
            Assert.True(role.RoleAnimator.GetBool("WinTrigger"));
            // The trigger is reset by hand, and 20 more frames must not set it again.
            role.RoleAnimator.ResetTrigger("WinTrigger");
            TestGame.Frames(20);
            Assert.False(role.RoleAnimator.GetBool("WinTrigger"));
        }
        finally
        {
            EndRun();
        }
    }
}
