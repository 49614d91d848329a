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

    /// <summary>
    /// The road this run is on.
    /// </summary>
    protected virtual CreateSectionManager pRoad
    {
        get { return CreateEndlessSectionManager.Instance; }
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        GameData.Instance.Init();
        pRoad.CreateGameScene();
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(1));
        Role role = RoleService.Instance.GetRunningRole();
        role.SetPos(pRoad.pStartPoint);
        // The run's speed comes from the current pass, as the battle reads it in either mode.
        role.pCurSpeed = ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].RunRate;
        CameraManager.Instance.pMainCamera.ResetLogic(ECamLogicType.Normal);
        CreateAndGetUIPage<DLGamePanel>().Show();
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
    }
}
