/*
 * Base for camera behaviours: it holds the camera being driven, the behaviour's type, and the
 * weight CameraObject compares when switching behaviours. Shake starts a coroutine on
 * GameInterface that fills mShakeOffset with random jitter for half a second of game time.
 * Subclasses such as CL_ScaneBase add that offset to their position every frame.
 */
using UnityEngine;

public abstract class CameraLogic : LogicBase
{
    protected CameraObject					mAttachCamera;
    protected ECamLogicType                 mCamLogicType;
    protected float                         mWeight;

    protected bool mIsShake = false;
    protected Timer mTimer = null;

    protected Vector3 mShakeOffset = Vector3.zero;
    protected int mShakeCnt = 0;
    private const int MAX_SHAKE_COUNT = 5;

    public CameraObject pAttachCamera
    {
        get
        {
            return mAttachCamera;
        }
    }

    public ECamLogicType pCamLogicType
    {
        get
        {
            return mCamLogicType;
        }
    }

    public float pWeight
    {
        get
        {
            return mWeight;
        }
    }

    public bool pIsShake
    {
        get
        {
            return mIsShake;
        }
    }

    public void AttachCamera(CameraObject cam)
    {
        mAttachCamera = cam;
    }

    public void Shake()
    {
        GameInterface.Instance.StartCoroutine(ShakeCamera());
    }

    public virtual void PostCameraData(ParamTable pt)
    {

    }

    private System.Collections.IEnumerator ShakeCamera()
    {
        float elapsed = 0;
        // Elapsed time comes from TimeManager.deltaTime. While that is zero the loop keeps running
        // without advancing, so a paused game pauses the shake and shows no offset.
        while (elapsed <= 0.5f)
        {
            if (TimeManager.deltaTime != 0)
            {
                elapsed += TimeManager.deltaTime;

                // X jitters twice as far as Y and Z: ±1 against ±0.5.
                mShakeOffset.x = Random.Range(-1f, 1f);
                mShakeOffset.y = Random.Range(-0.5f, 0.5f);
                mShakeOffset.z = Random.Range(-0.5f, 0.5f);
            }
            else
            {
                mShakeOffset = Vector3.zero;
            }

            yield return 0;
        }

        // Zeroed on exit so the camera settles back with no leftover offset.
        mShakeOffset = Vector3.zero;
    }
}
