using System.Collections;

/// <summary>
/// Loads a game state's scene. The scenes themselves are the host's: loading one runs the
/// current state's OnPreloadingRes steps, and once they have set the progress to 100 the state's
/// OnFinishLoadingScene follows.
/// </summary>
public class GameSceneManager
{
    private string mCurrentSceneName = string.Empty;
    private int mTargetProcess = 0;

    public int pTargetProcess
    {
        get
        {
            return mTargetProcess;
        }
    }

    private static object mLock = new object();
    private static GameSceneManager mInstance = null;
    public static GameSceneManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameSceneManager();
                }
                return mInstance;
            }
        }
    }

    public string GetCurrentSceneName()
    {
        return mCurrentSceneName;
    }

    public void SetTargetProcess(int process)
    {
        mTargetProcess = process;
    }

    /// <summary>
    /// The scene's name is under GameState.SCENE_TAG.
    /// </summary>
    public void LoadAsyncScene(ParamTable pt)
    {
        mCurrentSceneName = pt.GetString(GameState.SCENE_TAG);
        mTargetProcess = 0;
        GameInterface.Instance.StartCoroutine(LoadScene(GameStateManager.Instance.pCurrentGS));
    }

    private IEnumerator LoadScene(GameState gs)
    {
        yield return gs.PreloadingRes();
        if (mTargetProcess >= 100)
        {
            gs.FinishLoadingScene();
        }
    }
}
