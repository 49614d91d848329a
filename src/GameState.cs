using System.Collections;

/// <summary>
/// Base of the game states. GameStateManager enters a state with SwitchGS (in the same scene) or
/// JumpGS (to the state's scene), updates the current state every frame and leaves it with
/// Deactivity (and GameStateGoingUnload when its scene goes). A state that loads a scene does it
/// in JumpGS through GameSceneManager, which runs OnPreloadingRes and then OnFinishLoadingScene.
/// </summary>
public abstract class GameState
{
    /// <summary>
    /// Key of the scene name in the parameters of GameSceneManager.LoadAsyncScene.
    /// </summary>
    public const string SCENE_TAG = "SceneName";

    protected EGameState mGameState;
    protected EGameMode mGameMode;

    public EGameState pGameState
    {
        get
        {
            return mGameState;
        }
    }

    public EGameMode pGameMode
    {
        get
        {
            return mGameMode;
        }
    }

    public virtual void SwitchGS()
    {
        OnActivity();
    }

    public virtual void JumpGS()
    {
        OnActivity();
    }

    public void Deactivity()
    {
        OnDeactivity();
    }

    /// <summary>
    /// A kept state that PopSwitchGS returns to goes on here.
    /// </summary>
    public void Resume()
    {
        OnResume();
    }

    public void GameStateUpdate(float deltaTime)
    {
        OnGameStateUpdate(deltaTime);
    }

    public void GameStateLateUpdate(float deltaTime)
    {
        OnGameStateLateUpdate(deltaTime);
    }

    public void GameStateGoingUnload()
    {
        OnGameStateGoingUnload();
    }

    public IEnumerator PreloadingRes()
    {
        return OnPreloadingRes();
    }

    public void FinishLoadingScene()
    {
        OnFinishLoadingScene();
    }

    protected virtual void OnActivity()
    {
    }

    protected virtual void OnDeactivity()
    {
    }

    protected virtual void OnResume()
    {
    }

    protected virtual void OnGameStateUpdate(float deltaTime)
    {
    }

    protected virtual void OnGameStateLateUpdate(float deltaTime)
    {
    }

    protected virtual void OnGameStateGoingUnload()
    {
    }

    protected virtual IEnumerator OnPreloadingRes()
    {
        yield break;
    }

    protected virtual void OnFinishLoadingScene()
    {
    }

    public T CreateAndGetUIPage<T>(object data = null, UIBoxBase box = null) where T : UIBoxBase
    {
        return UIManager.Instance.CreateAndGetUIPage<T>(data, box);
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        return UIManager.Instance.GetUIPage<T>();
    }
}
