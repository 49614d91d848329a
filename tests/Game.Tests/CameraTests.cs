/*
 * Boots the shared game with TestGame.Boot and checks, against the running program, how the main
 * camera chooses between competing logics, how the follow logic tracks a running role and shakes,
 * how the environment keeps two background copies ahead of the camera, and how the skin, lightmap
 * and prefab helper components behave. Time passes only through TestGame.Frames, so each check
 * runs the frames it needs before it reads positions. The camera, the run and the environment are
 * shared by every test, so each test puts them back through ResetCamera, StopRole or a finally
 * block, and later tests find the state the start leaves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Camera logics, environment background and scene components, run through the started program.
/// </summary>
public class CameraTests
{
    /// <summary>
    /// Read from the CameraManager singleton on each use, so every test works on the one main
    /// camera owned by the booted game.
    /// </summary>
    static MainCameraObject Cam => CameraManager.Instance.pMainCamera;

    /// <summary>Puts the main camera back as the start leaves it: no logic, turned off.</summary>
    static void ResetCamera()
    {
        Cam.DetachCameraLogic();
        // A separate step because a Normal logic turns the camera on (see the ResetLogic check in
        // the first test), and the next test expects it off.
        Cam.pCamera.enabled = false;
    }

    [Fact]
    public void AttachKeepsHeavierLogicAndResetIgnoresWeight()
    {
        TestGame.Boot();
        // ResetLogic installs Fly whatever was there before; the Normal attached next is refused
        // and no CL_Normal exists, so Fly outranks Normal when attaching.
        Cam.ResetLogic(ECamLogicType.Fly);
        Cam.AttachCameraLogic(ECamLogicType.Normal);
        Assert.Equal(ECamLogicType.Fly, Cam.pCameraLogic.pCamLogicType);
        Assert.Null(Cam.GetCameraLogic<CL_Normal>());

        // Static, by contrast, does replace Fly, and the camera stays off under it.
        Cam.AttachCameraLogic(ECamLogicType.Static);
        Assert.IsType<CL_Static>(Cam.pCameraLogic);
        Assert.False(Cam.pCamera.enabled);

        // ResetLogic skips the ranking: Normal replaces Static even though Static won over Fly,
        // and the camera is turned on.
        Cam.ResetLogic(ECamLogicType.Normal);
        Assert.NotNull(Cam.GetCameraLogic<CL_Normal>());
        Assert.True(Cam.pCamera.enabled);

        // Openning is taken over Normal and places the camera at once: the show position's x, 1.92
        // up and 10 back on z.
        Cam.AttachCameraLogic(ECamLogicType.Openning);
        Assert.Equal(new Vector3(GameShowUnit.Default_Game_ShowPos.x, 1.92f, -10f), Cam.pCamera.transform.position);
        ResetCamera();
        Assert.Null(Cam.pCameraLogic);
    }

    /// <summary>The runner tests' run ended, and the camera put back as the start leaves it.</summary>
    static void StopRole()
    {
        RunnerTests.EndRun();
        ResetCamera();
    }

    [Fact]
    public void FollowLogicTrailsRoleAndSnapsToRunPose()
    {
        TestGame.Boot();
        // StartRun gives a role that is already running; the camera follows it from here on.
        Role role = RunnerTests.StartRun();
        try
        {
            float startZ = role.GetPos().z;
            // After 60 frames only a loose pose is checked; ReActiveCurrentLogic below snaps the
            // camera so that exact values can be compared.
            TestGame.Frames(60);
            Vector3 r = role.GetPos();
            Vector3 c = Cam.pCamera.transform.position;
            Assert.True(r.z > startZ + 5f, "the role runs forward");
            Assert.True(c.z < r.z && c.y > r.y + 1f, "camera behind and above: " + c + " role " + r);
            Assert.Equal(60f, Cam.pCamera.fieldOfView, 3);

            Cam.ReActiveCurrentLogic();
            c = Cam.pCamera.transform.position;
            // After the snap the camera sits 7 back and 7 up from the role with the same x; with
            // the role at y 0 and z 14 it would be at (x, 7, 7).
            Assert.Equal(r.z - 7f, c.z, 3);
            Assert.Equal(r.y + 7f, c.y, 3);
            Assert.Equal(r.x, c.x, 3);
            // The pitch is a fixed 17.11779 degrees plus atan2(y, z) of the camera position in
            // degrees, clamped to 0..6. For a camera at (x, 7, 7), atan2 gives 45, which clamps to
            // 6, so the pitch is 23.11779. Yaw and roll are zero, so the forward vector is
            // compared with that pitch alone, within 0.001.
            float pitch = 17.11779f + Mathf.Clamp(Mathf.Atan2(c.y, c.z) * Mathf.Rad2Deg, 0, 6);
            Assert.True(Vector3.Distance(Quaternion.Euler(pitch, 0, 0) * Vector3.forward, Cam.pCamera.transform.forward) < 0.001f);

            // CameraParam writes its fields into the normal logic's table every frame.
            CameraParam param = Cam.pCamera.gameObject.AddComponent<CameraParam>();
            // Ten instead of the table's 7; one frame lets the component copy it, and the snap
            // then puts the camera 10 behind the role.
            param.maxDistance = 10f;
            TestGame.Frames(1);
            Cam.ReActiveCurrentLogic();
            Assert.Equal(role.GetPos().z - 10f, Cam.pCamera.transform.position.z, 3);
            // The normal logic is kept for the next switch: put its table back.
            param.maxDistance = 7f;
        }
        finally
        {
            // In finally so that a failed check still ends the run and resets the camera for the
            // next test.
            StopRole();
        }
    }

    [Fact]
    public void ShakeJittersThenReturnsToZeroOffset()
    {
        TestGame.Boot();
        Role role = RunnerTests.StartRun();
        try
        {
            // With the role stopped, any gap between the camera's x and the role's x comes from
            // the shake alone.
            role.pCurSpeed = 0f;
            TestGame.Frames(5);
            Cam.pCameraLogic.Shake();
            float jitter = 0f;
            // The gap is sampled over five snapped frames and the largest value kept, since a
            // single frame could land near zero.
            for (int i = 0; i < 5; i++)
            {
                TestGame.Frames(1);
                Cam.ReActiveCurrentLogic();
                jitter = Math.Max(jitter, Math.Abs(Cam.pCamera.transform.position.x - role.GetPos().x));
            }
            Assert.True(jitter > 0.001f);

            // Thirty more frames let the shake die out; the snap then puts the camera back on the
            // role's x, to 4 decimals.
            TestGame.Frames(30);
            Cam.ReActiveCurrentLogic();
            Assert.Equal(role.GetPos().x, Cam.pCamera.transform.position.x, 4);
        }
        finally
        {
            StopRole();
        }
    }

    /// <summary>
    /// The x of every live transform named Background:1, sorted so that copies are compared by
    /// place rather than by creation order.
    /// </summary>
    static float[] BackgroundXs() => UnityEngine.Object.FindObjectsOfType<Transform>()
        .Where(t => t.name == "Background:1").Select(t => t.position.x).OrderBy(x => x).ToArray();

    [Fact]
    public void EnvironmentBuildsTwoCopiesAndMovesFirstToEnd()
    {
        TestGame.Boot();
        Transform camTrans = Camera.main.transform;
        Vector3 camPos = camTrans.position;
        // The environment the start built is released, and one frame is run so that its destroyed
        // copies are gone before counting.
        EnvironmentManager.Instance.ReleaseEnvironment();
        TestGame.Frames(1);
        try
        {
            Assert.Empty(BackgroundXs());
            // An unknown name and an empty name both build nothing.
            EnvironmentManager.Instance.CreateEnvironment("NoSuchEnvironment");
            EnvironmentManager.Instance.CreateEnvironment("");
            Assert.Empty(BackgroundXs());

            // Type 1 names the environment Env1, as DataTests checks.
            EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(1));
            camTrans.position = new Vector3(30, 0, 100);
            TestGame.Frames(1);
            // With the camera at x 30, two copies stand at x 0 and x 40, 40 apart, both at z
            // 115.4.
            Assert.Equal(new[] { 0f, 40f }, BackgroundXs());
            Assert.All(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Background:1"),
                t => Assert.Equal(115.4f, t.position.z, 3));

            // Moving the camera to x 61 sends the copy at 0 to the end: 40 plus the spacing of 40
            // gives 80.
            camTrans.position = new Vector3(61, 0, 100);
            TestGame.Frames(1);
            Assert.Equal(new[] { 40f, 80f }, BackgroundXs());
        }
        finally
        {
            // The camera and the type 1 environment are put back as the start had them, for later
            // tests.
            camTrans.position = camPos;
            EnvironmentManager.Instance.ReleaseEnvironment();
            EnvironmentManager.Instance.CreateEnvironment(LevelConfig.Instance.GetTypeData(1));
            TestGame.Frames(1);
        }
    }

    [Fact]
    public void SkinSwapsResetsAndIgnoresBadIds()
    {
        TestGame.Boot();
        GameObject go = new GameObject("CameraTests Skin");
        GameObject child = new GameObject("Body");
        child.transform.SetParent(go.transform);
        MeshRenderer mr = child.AddComponent<MeshRenderer>();
        Material original = Resources.Load<Material>("Materials/Original");
        mr.sharedMaterial = original;
        ChangeSkinBehavior skin = go.AddComponent<ChangeSkinBehavior>();
        // One frame lets the new component start before it is asked to swap.
        TestGame.Frames(1);

        // Skin id 1 gives a material named Gold; ResetMaterial brings back the very instance the
        // renderer had.
        skin.ChangeMaterial("1");
        Assert.Equal("Gold", mr.sharedMaterial.name);
        skin.ResetMaterial();
        Assert.Same(original, mr.sharedMaterial);

        // A non-numeric id and an id with no skin both leave the material unchanged.
        skin.ChangeMaterial("abc");
        skin.ChangeMaterial("999");
        Assert.Same(original, mr.sharedMaterial);
        // Destroyed, and a frame run, so that the object is gone before other tests search the
        // scene.
        UnityEngine.Object.Destroy(go);
        TestGame.Frames(1);
    }

    [Fact]
    public void LightmapSavedAndLoaded()
    {
        TestGame.Boot();
        GameObject go = new GameObject("CameraTests Lightmap");
        MeshRenderer lit = new GameObject("Lit").AddComponent<MeshRenderer>();
        MeshRenderer unlit = new GameObject("Unlit").AddComponent<MeshRenderer>();
        lit.transform.SetParent(go.transform);
        unlit.transform.SetParent(go.transform);
        lit.lightmapIndex = 2;
        lit.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0);
        PrefabLightmapData data = go.AddComponent<PrefabLightmapData>();

        // Saving records the root's name as bindingPrefab and one entry, for Lit only: Unlit keeps
        // the default index -1 and is not listed.
        data.SaveLightmap();
        Assert.Equal("CameraTests Lightmap", data.bindingPrefab);
        Assert.Single(data.rendererInfoList);

        // Cleared so that LoadLightmap has to bring back the saved index 2 and offset; Unlit stays
        // at -1.
        lit.lightmapIndex = 0;
        lit.lightmapScaleOffset = Vector4.zero;
        data.LoadLightmap();
        Assert.Equal(2, lit.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0), lit.lightmapScaleOffset);
        Assert.Equal(-1, unlit.lightmapIndex);

        // A copy restores the saved values on its own renderer in Awake; the original keeps its own.
        lit.lightmapIndex = 0;
        lit.lightmapScaleOffset = Vector4.zero;
        // The copy restores on its own in Awake; the original was not loaded again and keeps index
        // 0.
        GameObject copy = UnityEngine.Object.Instantiate(go);
        MeshRenderer copyLit = copy.transform.Find("Lit").GetComponent<MeshRenderer>();
        Assert.Equal(2, copyLit.lightmapIndex);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.25f, 0), copyLit.lightmapScaleOffset);
        Assert.Equal(0, lit.lightmapIndex);
        UnityEngine.Object.Destroy(copy);
        UnityEngine.Object.Destroy(go);
        TestGame.Frames(1);
    }

    [Fact]
    public void PrefabLookupGivesCopyOrNull()
    {
        TestGame.Boot();
        GameObject go = new GameObject("CameraTests Prefabs");
        PrefabsCollection pc = go.AddComponent<PrefabsCollection>();
        Transform coin = new GameObject("Coin").transform;
        Transform road = new GameObject("Road").transform;
        // A missing entry is skipped and the lookup goes on.
        pc.itemPrefabs.Add(null);
        // Coin sits after the null entry, so finding it shows that the null was skipped.
        pc.itemPrefabs.Add(coin);
        pc.roadprefabs.Add(road);

        // A lookup returns a new copy, not the stored transform.
        Transform copy = pc.getItemTransformByName("Coin");
        Assert.NotNull(copy);
        Assert.NotSame(coin, copy);
        Transform roadCopy = pc.getRoadTransformByName("Road");
        Assert.NotNull(roadCopy);
        // Each lookup searches only its own list: Road is not among the items.
        Assert.Null(pc.getItemTransformByName("Road"));
        Assert.Null(pc.getRoadTransformByName("Missing"));
        // The stored transforms and the copies are destroyed, and the holder after them.
        foreach (Transform t in new[] { coin, road, copy, roadCopy }) UnityEngine.Object.Destroy(t.gameObject);
        UnityEngine.Object.Destroy(go);
        TestGame.Frames(1);
    }
}
