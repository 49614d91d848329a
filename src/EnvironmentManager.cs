/*
 * Lazily created singleton that owns the current environment background. CreateEnvironment looks
 * up its config by name and builds it with SetData and then Init. The system update forwards each
 * frame's delta time to it until ReleaseEnvironment destroys it.
 */
using UnityEngine;

/// <summary>
/// Holds at most one active EnvironmentBackground; each successful CreateEnvironment call releases
/// the one in mEB and replaces it.
/// </summary>
public class EnvironmentManager : SystemBase
{
    private EnvironmentBackground mEB;

    public EnvironmentManager()
    { }

    /// <summary>
    /// The lock means first access from several threads creates only one instance.
    /// </summary>
    private static object mLock = new object();
    private static EnvironmentManager mInstance = null;
    public static EnvironmentManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new EnvironmentManager();
                }
                return mInstance;
            }
        }
    }

    public void CreateEnvironment(string environmentName)
    {
        // A missing name, or one with no config entry, returns early, so the existing background
        // is kept.
        if (string.IsNullOrEmpty(environmentName))
        {
            return;
        }

        EnvironmentBackgroundCfgUnit data = CfgCollectorManager.Instance.pEnvironmentBackgroundCfgReader.GetData(environmentName);
        if (data == null)
        {
            return;
        }

        ReleaseEnvironment();
        mEB = new EnvironmentBackground();
        mEB.SetData(data);
        mEB.Init();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);

        if (mEB != null)
        {
            mEB.Update(deltaTime);
        }
    }

    /// <summary>
    /// Does nothing when no background is active. Clearing mEB stops OnSystemUpdate from updating a
    /// destroyed background.
    /// </summary>
    public void ReleaseEnvironment()
    {
        if (mEB != null)
        {
            mEB.Destroy();
            mEB = null;
        }
    }
}
