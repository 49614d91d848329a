/// <summary>
/// Holds the current game state. SwitchGS enters a state in the same scene: the state the game
/// was in when the switching began is kept (not left) and PopSwitchGS returns to it, where it
/// goes on (Resume); a state switched from in between is left. ChangeGS leaves every state and jumps to a
/// new one.
/// </summary>
public class GameStateManager
{
    private GameState mCurrentGS;
    private GameState mKeptGS;

    public GameState pCurrentGS
    {
        get
        {
            return mCurrentGS;
        }
    }

    private static object mLock = new object();
    private static GameStateManager mInstance = null;
    public static GameStateManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new GameStateManager();
                }
                return mInstance;
            }
        }
    }

    public void SwitchGS(GameState gs)
    {
        if (mKeptGS == null)
        {
            mKeptGS = mCurrentGS;
        }
        else
        {
            mCurrentGS.Deactivity();
        }
        mCurrentGS = gs;
        gs.SwitchGS();
    }

    public void PopSwitchGS()
    {
        mCurrentGS.Deactivity();
        mCurrentGS = mKeptGS;
        mKeptGS = null;
        mCurrentGS.Resume();
    }

    public void ChangeGS<T>() where T : GameState, new()
    {
        if (mCurrentGS != null)
        {
            mCurrentGS.Deactivity();
            mCurrentGS.GameStateGoingUnload();
        }
        if (mKeptGS != null)
        {
            mKeptGS.Deactivity();
            mKeptGS.GameStateGoingUnload();
            mKeptGS = null;
        }
        mCurrentGS = new T();
        mCurrentGS.JumpGS();
    }

    public void Update(float deltaTime)
    {
        if (mCurrentGS != null)
        {
            mCurrentGS.GameStateUpdate(deltaTime);
        }
    }

    public void LateUpdate(float deltaTime)
    {
        if (mCurrentGS != null)
        {
            mCurrentGS.GameStateLateUpdate(deltaTime);
        }
    }
}
