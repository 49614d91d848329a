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
        Vector3 screen = Camera.main.WorldToScreenPoint(TestGame.MyScreenCube.transform.position);

        string[] lines = Click(screen);

        Assert.Contains(lines, l => l.Contains("V3=" + screen));
    }

    [Fact]
    public void Click_OnOtherLayerOrNothing_LogsNothing()
    {
        TestGame.Boot();
        GameObject other = new GameObject("Other Layer");
        other.AddComponent<BoxCollider>();
        other.transform.position = new Vector3(3, 0, 0);
        Vector3 onOther = Camera.main.WorldToScreenPoint(other.transform.position);
        Vector3 onNothing = Camera.main.WorldToScreenPoint(new Vector3(-3, 0, 0));

        string[] lines = Click(onOther).Concat(Click(onNothing)).ToArray();

        Object.Destroy(other);
        TestGame.Frames(1);
        Assert.DoesNotContain(lines, l => l.Contains("V3="));
    }

    private static string[] Click(Vector3 screen)
    {
        int from = Host.LogLines.Count;
        Host.MouseDown(screen);
        TestGame.Frames(1);
        Host.MouseUp(screen);
        TestGame.Frames(1);
        return Host.LogLines.Skip(from).ToArray();
    }
}
