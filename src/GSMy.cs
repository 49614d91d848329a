/*
 * Game state for the main scene. JumpGS asks GameSceneManager to load the scene asynchronously,
 * passing SCENE_NAME in a ParamTable under SCENE_TAG. OnPreloadingRes is a coroutine: it
 * instantiates the MyData and UIM prefabs as persistent objects and nests UIM under MyData. It
 * then builds the environment from level config entry 1 and sets the target progress to 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//游戏主场景
public class GSMy : GameState
{
    const string SCENE_NAME = "MyScreen";

    public GSMy() {
        Debug.LogError("GSMy");

	}

    public override void JumpGS()
    {
        base.JumpGS();

        ParamTable tbParams=new ParamTable();
        tbParams.SetString(SCENE_TAG, SCENE_NAME);
        GameSceneManager.Instance.LoadAsyncScene(tbParams);
    }

    protected override void OnActivity()
    {
        base.OnActivity();
    }

    protected  override IEnumerator OnPreloadingRes()
    {
        // Each WaitForEndOfFrame yields until the current frame ends, which spreads the loading
        // steps over several frames.
        yield return new WaitForEndOfFrame();
        //这里加载资源
        ResGameObject rgo = ObjectLoader.LoadGameObject("MyLocalRes/Prefabs/MyData",true);
        GameObject go = null;
        if (rgo != null)
        {
            go = GameObject.Instantiate(rgo.pPrefab);
            if (null != go)
            {
               go.name = rgo.pPrefab.name;
               GameObject.DontDestroyOnLoad(go);
            }
            rgo.Destroy();
        }

        ResGameObject rgo_uim = ObjectLoader.LoadGameObject("MyLocalRes/Prefabs/UIM", true);
        if (rgo_uim != null)
        {
            GameObject go_uim = GameObject.Instantiate(rgo_uim.pPrefab);
            if (null != go_uim)
            {
                go_uim.name = rgo_uim.pPrefab.name;
                go_uim.transform.parent = go.transform;

                GameObject.DontDestroyOnLoad(go_uim);
            }
            rgo_uim.Destroy();
        }

        yield return new WaitForEndOfFrame();    
        EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(1));

        yield return new WaitForEndOfFrame();
        // Progress is reported only after the prefabs and the environment exist.
        GameSceneManager.Instance.SetTargetProcess(100);
        yield return new WaitForEndOfFrame();
    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();
    }

}
