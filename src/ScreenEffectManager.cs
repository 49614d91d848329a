/// <summary>
/// The one full-screen effect shown at a time, by id (0 when none). The stand-in engine draws no
/// screen, so the effect is its id until released or replaced.
/// </summary>
public class ScreenEffectManager
{
    private int mEffectId = 0;
    public int pEffectId
    {
        get
        {
            return mEffectId;
        }
    }

    private static object mLock = new object();
    private static ScreenEffectManager mInstance = null;
    public static ScreenEffectManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new ScreenEffectManager();
                }
                return mInstance;
            }
        }
    }

    public void CreateScreenEffect(int id)
    {
        mEffectId = id;
    }

    public void ReleaseScreenEffect()
    {
        mEffectId = 0;
    }
}
