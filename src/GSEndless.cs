using System.Linq;
using UnityEngine;

/// <summary>
/// The endless run: the endless road with the running role at its start at the pass's speed, the main camera on the
/// normal follow logic, the environment background and the game panel. Leaving it releases role, road and
/// environment, and takes the camera off the role first (its logic would make a new running role). GSGame runs
/// the normal road the same way.
/// </summary>
public class GSEndless : GameState
{
    public GSEndless()
    {
        mGameMode = EGameMode.EndlessGame;
        mGameState = EGameState.GSEndless;
    }

    // Where the role was last seen, so the run goes on there after the battle.
    private float mRoleZ;

    /// <summary>
    /// The road this run is on.
    /// </summary>
    protected virtual CreateSectionManager pRoad
    {
        get { return CreateEndlessSectionManager.Instance; }
    }

    /// <summary>
    /// With no pass chosen yet (a new save), the first pass is the run's.
    /// </summary>
    protected override void OnActivity()
    {
        base.OnActivity();
        if (DataCenter.Instance.PassData.curGamePass == 0)
        {
            DataCenter.Instance.PassData.curGamePass = ConfigDataT<PassData>.dataMap.Keys.Min();
        }
        GameData.Instance.Init();
        pRoad.CreateGameScene();
        GoOn(pRoad.pStartPoint);
        CreateAndGetUIPage<DLGamePanel>().Show();
    }

    /// <summary>
    /// Back from the battle, which hid the road and released role and environment: the run goes on
    /// where it was left, in the middle lane.
    /// </summary>
    protected override void OnResume()
    {
        base.OnResume();
        pRoad.ShowSectionRoad();
        GoOn(new Vector3(pRoad.pStartPoint.x, pRoad.pStartPoint.y, mRoleZ));
        // The battle moved the camera: it is put back behind the role at once.
        CameraManager.Instance.pMainCamera.ReActiveCurrentLogic();
    }

    /// <summary>
    /// The environment background built, the running role at pos and the main camera following it.
    /// </summary>
    private void GoOn(Vector3 pos)
    {
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(1));
        Role role = RoleService.Instance.GetRunningRole();
        role.SetPos(pos);
        // The run's speed comes from the current pass, as the battle reads it in either mode.
        role.pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
        CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
    }

    protected override void OnDeactivity()
    {
        base.OnDeactivity();
        GetUIPage<DLGamePanel>().Hide();
        CameraManager.Instance.pMainCamera.DetachCameraLogic();
        RoleService.Instance.ClearRole();
        pRoad.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
    }

    protected override void OnGameStateUpdate(float deltaTime)
    {
        base.OnGameStateUpdate(deltaTime);
        pRoad.Update(deltaTime);
    }

    protected override void OnGameStateLateUpdate(float deltaTime)
    {
        base.OnGameStateLateUpdate(deltaTime);
        pRoad.LateUpdate(deltaTime);
        mRoleZ = RoleService.Instance.GetRunningRole().GetPos().z;
    }
}
