/*
 * Keeps the single CameraManager and the list of camera objects it drives. On system init it
 * creates the main camera, registers it, and calls Init on every registered camera. The fixed,
 * normal and late update calls are forwarded to each camera in list order. On destroy each camera
 * is destroyed and the list is emptied, so cameras added through AddCamera share that lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : SystemBase
{
    private List<CameraObject> mObjectList;
    public CameraManager()
    {
        mObjectList = new List<CameraObject>();
    }

    private static System.Object mLock = new System.Object();
    private static CameraManager mInstance = null;
    public static CameraManager Instance
    {
        get
        {
            // The instance is created lazily under a lock, so concurrent first accesses still
            // produce a single manager.
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new CameraManager();
                }

                return mInstance;
            }
        }
    }

    public MainCameraObject pMainCamera
    {
        get
        {
            // Null until OnSystemInit has run CreateInstance.
            return mMainCamera;
        }
    }

    protected override void OnSystemInit()
    {
        base.OnSystemInit();
        CreateInstance();
        // Init runs after the main camera is added, so the main camera is initialized together
        // with any camera registered earlier.
        InitCamera();
    }

    private void CreateInstance()
    {
        mMainCamera = new MainCameraObject();

        AddCamera(mMainCamera);
    }

    private void InitCamera()
    {
        for (int i = 0; i < mObjectList.Count; i++)
        {
            mObjectList[i].Init();
        }
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();

        for (int i = 0; i < mObjectList.Count; i++)
        {
            mObjectList[i].Destroy();
        }

        // Emptying the list after destroying keeps later update calls from reaching destroyed
        // cameras.
        mObjectList.Clear();
    }

    protected override void OnSystemFixedUpdate(float deltaTime)
    {
        base.OnSystemFixedUpdate(deltaTime);
        for (int i = 0; i < mObjectList.Count; i++)
        {
            mObjectList[i].FixedUpdate(deltaTime);
        }
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        for (int i = 0; i < mObjectList.Count; i++)
        {
            mObjectList[i].Update(deltaTime);
        }
    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        for (int i = 0; i < mObjectList.Count; i++)
        {
            mObjectList[i].LateUpdate(deltaTime);
        }
    }

    public void AddCamera(CameraObject cam)
    {
        // Adding a camera twice has no effect, so a camera is never updated twice in one frame.
        if (!mObjectList.Contains(cam))
        {
            mObjectList.Add(cam);
        }
    }

    public void RemoveCamera(CameraObject cam)
    {
        if (mObjectList.Contains(cam))
        {
            mObjectList.Remove(cam);
        }
    }

    private MainCameraObject mMainCamera;
}
