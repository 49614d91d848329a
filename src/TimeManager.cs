using UnityEngine;

/// <summary>
/// Game time: deltaTime is the frame time, 0 while the game is paused. GameInterface updates it
/// first in every frame. A pause stops the engine's scaled time too (Time.timeScale 0), so only
/// unscaled time runs on.
/// </summary>
public class TimeManager
{
    public static float deltaTime = 0f;

    private bool mIsPause = false;
    public bool pIsPause
    {
        get
        {
            return mIsPause;
        }
    }

    private static object mLock = new object();
    private static TimeManager mInstance = null;
    public static TimeManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new TimeManager();
                }
                return mInstance;
            }
        }
    }

    public void Update(float realDeltaTime)
    {
        deltaTime = mIsPause ? 0f : realDeltaTime;
    }

    public void GamePause()
    {
        mIsPause = true;
        deltaTime = 0f;
        Time.timeScale = 0f;
    }

    public void GameResume()
    {
        mIsPause = false;
        Time.timeScale = 1f;
    }
}
