/*
 * Wraps Unity's main camera. OnInit loads the camera prefab from RES_PATH, keeps it across scene
 * loads and stores its Camera component disabled. GetCameraLogic returns the current logic cast to
 * T.
 */
using UnityEngine;

/// unity的main camera,相机处理类
public class MainCameraObject : CameraObject
{
    const string RES_PATH = "Prefabs/Camera/Main Camera/Main Camera";
    
    public T GetCameraLogic<T>() where T: CameraLogic
    {
        // The as cast yields null when the current logic is of another type.
        return mCameraLogic as T;
    }


    protected override void OnInit()
    {
        base.OnInit();

        //加载Unity中的MainCamera对象
        ResGameObject rgo = ObjectLoader.LoadGameObject(RES_PATH);
        if (rgo != null)
        {
            GameObject go = GameObject.Instantiate(rgo.pPrefab);
            if (null != go)
            {
                go.name = rgo.pPrefab.name;
                GameObject.DontDestroyOnLoad(go);

                mCamera = go.GetComponent<Camera>();
                mCamera.enabled = false;
            }
            rgo.Destroy();
        }
    }
}
