using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests never run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program once per test process as the example does: the first scene (GameInterface),
/// frames until GSMy has loaded MyScreen, and the host's MyScreen camera and layer-18 cube.
/// </summary>
public static class TestGame
{
    public static GameObject MyScreenCube;
    private static bool mBooted = false;

    public static void Boot()
    {
        if (mBooted)
        {
            return;
        }
        mBooted = true;
        // A save of its own, so no run starts from what an earlier run saved.
        SystemConfig.SavePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        Host.Reset();
        new GameObject("GameInterface").AddComponent<GameInterface>();
        for (int i = 0; i < 100 && GameSceneManager.Instance.pTargetProcess < 100; i++)
        {
            Frames(1);
        }
        Frames(2);

        GameObject cam = new GameObject("MyScreen Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        MyScreenCube = new GameObject("MyScreen Cube");
        MyScreenCube.layer = 18;
        MyScreenCube.AddComponent<BoxCollider>();
    }

    public static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++)
        {
            Host.Step(dt);
        }
    }
}
