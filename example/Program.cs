// The host's part of the game: the stand-in engine runs the frames that Unity would, and this
// program plays the host. It builds the first scene (one GameObject carrying GameInterface),
// runs frames, and reads commands from standard input:
//   frames N     run N frames of 0.02 s
//   click X Y    press and release the left mouse button at screen point (X, Y)
//   quit         stop (so does the end of the input)
// It prints each change of game state and scene load; the game's Debug lines print themselves.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    const float FRAME_TIME = 0.02f;
    static string mShownState = "";
    static string mShownScene = "";

    static void Main()
    {
        Host.Reset();
        new GameObject("GameInterface").AddComponent<GameInterface>();
        for (int i = 0; i < 100 && GameSceneManager.Instance.pTargetProcess < 100; i++)
        {
            Frame();
        }
        Frame();
        Frame();
        BuildMyScreen();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            if (words[0] == "frames" && words.Length == 2)
            {
                for (int n = int.Parse(words[1]); n > 0; n--)
                {
                    Frame();
                }
            }
            else if (words[0] == "click" && words.Length == 3)
            {
                Vector3 point = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture),
                    float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                Host.MouseDown(point);
                Frame();
                Host.MouseUp(point);
                Frame();
            }
            else
            {
                Console.WriteLine("? frames N | click X Y | quit");
            }
        }
    }

    /// <summary>
    /// The scene MyScreen is the host's (not in the scripts): a camera and, in the middle of the
    /// screen (640, 360), a cube on layer 18 that a click picks.
    /// </summary>
    static void BuildMyScreen()
    {
        GameObject cam = new GameObject("MyScreen Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        GameObject cube = new GameObject("MyScreen Cube");
        cube.layer = 18;
        cube.AddComponent<BoxCollider>();
        Console.WriteLine("[host] scene MyScreen: a camera and a cube on layer 18 at screen point (640, 360)");
    }

    static void Frame()
    {
        Host.Step(FRAME_TIME);
        GameState gs = GameStateManager.Instance.pCurrentGS;
        string state = gs == null ? "" : gs.GetType().Name + " (" + gs.pGameState + ", " + gs.pGameMode + ")";
        if (state != mShownState)
        {
            mShownState = state;
            Console.WriteLine("[state] " + state);
        }
        string scene = GameSceneManager.Instance.GetCurrentSceneName() + " " + GameSceneManager.Instance.pTargetProcess + "%";
        if (scene != mShownScene)
        {
            mShownScene = scene;
            Console.WriteLine("[scene] " + scene);
        }
    }
}
