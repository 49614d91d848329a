using UnityEngine;

/// <summary>
/// The background of one environment: a GameBackgroundControl row built from the config's
/// scenery group, kept before the main camera each update.
/// </summary>
public class EnvironmentBackground : ObjectBase
{
    private EnvironmentBackgroundCfgUnit mData;
    private GameBackgroundControl mBackgroundControl;

    public void SetData(EnvironmentBackgroundCfgUnit data)
    {
        mData = data;
    }

    protected override void OnInit()
    {
        base.OnInit();
        mBackgroundControl = new GameBackgroundControl();
        mBackgroundControl.Init();
        mBackgroundControl.CreateBackground(mData.pBackgroundId);
        Logger.Log("Environment " + mData.pName + " built: background group " + mData.pBackgroundId);
    }

    /// <summary>
    /// The row follows the main camera only while one is on; after Destroy nothing runs.
    /// </summary>
    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mBackgroundControl != null && Camera.main != null)
        {
            mBackgroundControl.LateUpdate(deltaTime);
        }
    }

    protected override void OnDestroy()
    {
        if (mBackgroundControl != null)
        {
            mBackgroundControl.Destroy();
            mBackgroundControl = null;
        }
        base.OnDestroy();
    }
}
