/*
 * Checks where boot leaves the program and how clicks are logged on its start screen. The first
 * test checks that boot ends in GSMy with the MyScreen scene fully loaded, a MyData object with a
 * UIM child, and a main camera. The click tests press and release the mouse at a screen point and
 * collect only the log lines written during those two frames. A click on the layer-18 cube must
 * log its screen point, and a click elsewhere must log nothing. AwayFromTheRoad moves the start
 * camera and cube 1000 units up and switches the game camera off around the clicks, then puts
 * everything back in finally.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_ReachesGSMyWithMyDataAndItsUIM()
    {
        TestGame.Boot();

        Assert.IsType<GSMy>(GameStateManager.Instance.pCurrentGS);
        Assert.Equal("MyScreen", GameSceneManager.Instance.GetCurrentSceneName());
        Assert.Equal(100, GameSceneManager.Instance.pTargetProcess);
        GameObject myData = GameData.Instance.gameObject;
        Assert.Equal("MyData", myData.name);
        Transform uim = myData.transform.Find("UIM");
        Assert.NotNull(uim.GetComponent<UIM>());
        Assert.NotNull(Camera.main);
    }

    [Fact]
    public void Click_OnLayer18Object_LogsItsScreenPoint()
    {
        TestGame.Boot();
        AwayFromTheRoad(() =>
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(TestGame.MyScreenCube.transform.position);

            string[] lines = Click(screen);

            Assert.Contains(lines, l => l.Contains("V3=" + screen));
        });
    }

    [Fact]
    public void Click_OnOtherLayerOrNothing_LogsNothing()
    {
        TestGame.Boot();
        AwayFromTheRoad(() =>
        {
            GameObject other = new GameObject("Other Layer");
            // The new object keeps the default layer, unlike the cube.
            other.AddComponent<BoxCollider>();
            other.transform.position = TestGame.MyScreenCube.transform.position + new Vector3(3, 0, 0);
            Vector3 onOther = Camera.main.WorldToScreenPoint(other.transform.position);
            Vector3 onNothing = Camera.main.WorldToScreenPoint(other.transform.position - new Vector3(6, 0, 0));

            string[] lines = Click(onOther).Concat(Click(onNothing)).ToArray();

            UnityEngine.Object.Destroy(other);
            Assert.DoesNotContain(lines, l => l.Contains("V3="));
        });
    }

    private static string[] Click(Vector3 screen)
    {
        // Counts the existing lines first, so only the lines these two frames add are returned.
        int from = Host.LogLines.Count;
        Host.MouseDown(screen);
        TestGame.Frames(1);
        Host.MouseUp(screen);
        TestGame.Frames(1);
        return Host.LogLines.Skip(from).ToArray();
    }

    /// <summary>
    /// Clicks on the MyScreen camera and cube moved far from anything a run left (the game's
    /// camera off), then put back.
    /// </summary>
    private static void AwayFromTheRoad(Action clicks)
    {
        Vector3 away = new Vector3(0, 1000, 0);
        Camera game = CameraManager.Instance.pMainCamera.pCamera;
        // The game camera's enabled state is saved so finally puts back whatever it was.
        bool gameOn = game.enabled;
        game.enabled = false;
        Transform cam = Camera.main.transform;
        cam.position += away;
        TestGame.MyScreenCube.transform.position += away;
        try
        {
            clicks();
        }
        finally
        {
            cam.position -= away;
            TestGame.MyScreenCube.transform.position -= away;
            game.enabled = gameOn;
            // One frame is run after the restore before the next test.
            TestGame.Frames(1);
        }
    }
}
