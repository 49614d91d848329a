/// <summary>
/// The endless run: the endless road with the running role at its start at the pass's speed, the main camera on the
/// normal follow logic and the game panel. Leaving it releases role, road and environment, and
/// takes the camera off the role first (its logic would make a new running role).
/// </summary>
public class GSEndless : GameState
{
    public GSEndless()
    {
        mGameMode = EGameMode.EndlessGame;
        mGameState = EGameState.GSEndless;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        GameData.Instance.Init();
        CreateEndlessSectionManager.Instance.CreateGameScene();
        Role role = RoleService.Instance.GetRunningRole();
        role.SetPos(CreateEndlessSectionManager.Instance.pStartPoint);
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
        CreateEndlessSectionManager.Instance.ExitGameScene();
        EnvironmentManager.Instance.ReleaseEnvironment();
    }

    protected override void OnGameStateUpdate(float deltaTime)
    {
        base.OnGameStateUpdate(deltaTime);
        CreateEndlessSectionManager.Instance.Update(deltaTime);
    }

    protected override void OnGameStateLateUpdate(float deltaTime)
    {
        base.OnGameStateLateUpdate(deltaTime);
        CreateEndlessSectionManager.Instance.LateUpdate(deltaTime);
    }
}
