using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start class: the one object of the host's first scene. It keeps itself across scenes,
/// initialises the systems, loads the configs, enters the first state GSMy, and every frame
/// drives the game time, the systems and the current state.
/// </summary>
public class GameInterface : MonoBehaviour
{
    private static GameInterface mInstance = null;
    public static GameInterface Instance
    {
        get
        {
            return mInstance;
        }
    }

    private List<SystemBase> mSystemList = new List<SystemBase>();

    void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The camera comes first: the other systems and the states use the main camera.
        mSystemList.Add(CameraManager.Instance);
        mSystemList.Add(EnvironmentManager.Instance);
        mSystemList.Add(RoleService.Instance);
        mSystemList.Add(PlayerControlManager.Instance);
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Init();
        }

        // The config readers load when their manager is first used.
        _ = CfgCollectorManager.Instance;

        GameStateManager.Instance.ChangeGS<GSMy>();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].FixedUpdate(TimeManager.deltaTime);
        }
    }

    void Update()
    {
        TimeManager.Instance.Update(Time.deltaTime);
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Update(TimeManager.deltaTime);
        }
        GameStateManager.Instance.Update(TimeManager.deltaTime);
    }

    void LateUpdate()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].LateUpdate(TimeManager.deltaTime);
        }
        GameStateManager.Instance.LateUpdate(TimeManager.deltaTime);
    }

    void OnDestroy()
    {
        for (int i = 0; i < mSystemList.Count; i++)
        {
            mSystemList[i].Destroy();
        }
    }

    public void DoCoroutine(MonoCoroutine mc)
    {
        StartCoroutine(mc.Run());
    }
}
