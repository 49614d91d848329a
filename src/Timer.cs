/// <summary>
/// A countdown driven only by the time its owner passes to Update. CreateTimer returns it already
/// running. Each Update adds the step to the elapsed time; when an interval callback with a
/// positive interval is set, it fires once for each whole interval passed. Once the elapsed time
/// reaches the total, the timer stops and fires the finish callback once. Both delegates receive
/// the ParamTable given to CreateTimer, and Destroy drops the callbacks and that table.
/// </summary>
public delegate void OnTimeFinishCallBack(ParamTable pt);
public delegate void OnTimeIntervalCallBack(ParamTable pt);

/// <summary>
/// Counts down the time its owner feeds to Update. When the total time is reached it stops and
/// calls the finish callback; the interval callback runs every interval while it counts.
/// </summary>
public class Timer
{
    private float mTotalTime;
    private float mTimePass;
    private float mInterval;
    private float mIntervalPass;
    private bool mIsRunning;
    private OnTimeFinishCallBack mFinishCallBack;
    private OnTimeIntervalCallBack mIntervalCallBack;
    private ParamTable mParam;

    /// <summary>
    /// The new timer is running.
    /// </summary>
    public static Timer CreateTimer(float totalTime, OnTimeFinishCallBack callback, ParamTable param = null)
    {
        Timer timer = new Timer();
        timer.mTotalTime = totalTime;
        timer.mFinishCallBack = callback;
        timer.mParam = param;
        timer.mIsRunning = true;
        return timer;
    }

    public void SetIntervalCallback(float interval, OnTimeIntervalCallBack callback)
    {
        mInterval = interval;
        mIntervalCallBack = callback;
    }

    public void SetTotalTime(float totalTime)
    {
        mTotalTime = totalTime;
    }

    public void Start()
    {
        mIsRunning = true;
    }

    public void Stop()
    {
        mIsRunning = false;
    }

    public void Reset()
    {
        mTimePass = 0;
        mIntervalPass = 0;
    }

    public void Destroy()
    {
        mIsRunning = false;
        mFinishCallBack = null;
        mIntervalCallBack = null;
        mParam = null;
    }

    public void Update(float deltaTime)
    {
        if (!mIsRunning)
        {
            return;
        }

        mTimePass += deltaTime;
        if (mIntervalCallBack != null && mInterval > 0)
        {
            mIntervalPass += deltaTime;
            // Leftover interval time carries over, so an interval of 0.5 fed a step of 1.2 fires
            // twice and keeps 0.2. The null check lets a callback that calls Destroy end the loop.
            while (mIntervalPass >= mInterval && mIntervalCallBack != null)
            {
                mIntervalPass -= mInterval;
                mIntervalCallBack(mParam);
            }
        }

        // Reset alone does not restart a finished timer, because mIsRunning stays false until
        // Start is called.
        if (mTimePass >= mTotalTime)
        {
            mIsRunning = false;
            if (mFinishCallBack != null)
            {
                mFinishCallBack(mParam);
            }
        }
    }
}
