/*
 * Base for a Unity camera wrapper that runs one active CameraLogic at a time. Logics are created
 * on first request through GetCameraLogic and cached in mLogicList, so switching back reuses the
 * same instance and its state. AttachCameraLogic switches only when the requested logic's weight
 * is not below the current one; ResetLogic switches regardless of weight. The active logic
 * receives this object's update and late update calls.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CameraObject : ObjectBase
{
    protected Camera mCamera;
    public Camera pCamera
    {
        get
        {
            return mCamera;
        }
    }

    protected CameraLogic mCameraLogic;
    public CameraLogic pCameraLogic
    {
        get
        {
            return mCameraLogic;
        }
    }

    protected List<CameraLogic> mLogicList = new List<CameraLogic>();



    public void AttachCameraLogic(ECamLogicType logicType)
    {
        // Requesting a type builds and caches its logic even when the switch is then refused.
        CameraLogic logic = GetCameraLogic(logicType);
        if (logic == null)
        {
            return;
        }

        if (mCameraLogic != null)
        {
            // Asking for the type that is already active changes nothing; in particular the logic
            // is not reactivated.
            if (logicType == mCameraLogic.pCamLogicType) // logic类型要切换. 一致的不需要再做操作
            {
                return;
            }

            // A lower weight cannot take over, while an equal weight can. For example, weight 1
            // cannot replace weight 2, but weight 2 can replace another weight 2.
            if (logic.pWeight < mCameraLogic.pWeight)
            {
                return;
            }

            // The outgoing logic is deactivated before the new one is activated.
            mCameraLogic.Deactive();
        }

        logic.Active();

        mCameraLogic = logic;
    }



    //如果boss入场动画中切镜失败，调用该函数处理
    public void ReActiveCurrentLogic()
    {
        if (mCameraLogic != null)
        {
            mCameraLogic.Deactive();
            mCameraLogic.Active();
            // CL_ScaneBase.FollowTarget multiplies its Lerp factors by deltaTime, so a
            // float.MaxValue step there clamps them to 1 and snaps the camera onto its targets.
            mCameraLogic.Update(float.MaxValue);
        }
    }

    /// <summary>
    /// Same as AttachCameraLogic but without the weight check, so it can replace a heavier logic.
    /// </summary>
    public void ResetLogic(ECamLogicType logicType)
    {
        CameraLogic logic = GetCameraLogic(logicType);
        if (logic == null)
        {
            return;
        }

        if (mCameraLogic != null)
        {
            if (logicType == mCameraLogic.pCamLogicType) // logic类型要切换. 一致的不需要再做操作
            {
                return;
            }

            mCameraLogic.Deactive();
        }

        logic.Active();

        mCameraLogic = logic;
    }

    public void DetachCameraLogic()
    {
        if (mCameraLogic != null)
        {
            mCameraLogic.Deactive();
        }

        // Cleared even when no logic was active, leaving the camera without a logic and so without
        // logic updates.
        mCameraLogic = null;
    }

    /// <summary>
    /// Returns the listed logic for the type if there is one; otherwise builds one and lists it.
    /// Types outside the switch give null.
    /// </summary>
    protected CameraLogic GetCameraLogic(ECamLogicType logicType)
    {
        for (int i = 0; i < mLogicList.Count; i++)
        {
            if (mLogicList[i].pCamLogicType == logicType)
            {
                return mLogicList[i];
            }
        }

        CameraLogic newLogic = null;

        switch (logicType)
        {
            case ECamLogicType.Static:
            {
                newLogic = new CL_Static();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;
            case ECamLogicType.Normal:
            {
                newLogic = new CL_Normal();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;
            case ECamLogicType.DivingBoard:
            {
                newLogic = new CL_DivingBoard();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;

            case ECamLogicType.SuperRun:
            {
                newLogic = new CL_SuperRun();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;

            case ECamLogicType.Fly:
            {
                newLogic = new CL_Fly();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;
            case ECamLogicType.Openning:
            {
                newLogic = new CL_Openning();
                newLogic.AttachCamera(this);
                newLogic.Init();
            }
            break;
        }

        // Only logics that were actually built are cached; an unhandled type is looked up again on
        // every request.
        if (newLogic != null)
        {
            mLogicList.Add(newLogic);
        }

        return newLogic;
    }

    override protected void OnDestroy()
    {
        // The logic is deactivated first, while the Unity camera it drives still exists.
        DetachCameraLogic();

        if (null != mCamera)
        {
            GameObject.Destroy(mCamera.gameObject);
        }
        base.OnDestroy();
    }

    override protected void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        if (mCameraLogic != null)
        {
            mCameraLogic.Update(deltaTime);
        }
    }

    override protected void OnLateUpdate(float deltaTime)
    {
        base.OnLateUpdate(deltaTime);

        if (mCameraLogic != null)
        {
            mCameraLogic.LateUpdate(deltaTime);
        }
    }
}
