using System.Collections;

/// <summary>
/// The normal run of the chosen pass: it loads the scene GameScreen, which holds nothing of its own, then runs
/// as the endless run does, on the normal road.
/// </summary>
public class GSGame : GSEndless
{
    const string SCENE_NAME = "GameScreen";

    public GSGame()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSGame;
    }

    protected override CreateSectionManager pRoad
    {
        get { return CreateSectionManager.Instance; }
    }

    /// <summary>
    /// The run starts once the scene has loaded (OnFinishLoadingScene).
    /// </summary>
    public override void JumpGS()
    {
        ParamTable tbParams = new ParamTable();
        tbParams.SetString(SCENE_TAG, SCENE_NAME);
        GameSceneManager.Instance.LoadAsyncScene(tbParams);
    }

    protected override IEnumerator OnPreloadingRes()
    {
        GameSceneManager.Instance.SetTargetProcess(100);
        yield break;
    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();
        OnActivity();
    }
}
