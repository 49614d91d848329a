using System;
using System.Collections;

/// <summary>
/// Plays a full-screen video, then runs the callback. The stand-in engine has no video, so the
/// video ends at once and the callback runs on the next frame.
/// </summary>
public class VideoTool : MonoSingleton<VideoTool>
{
    public void PlayVideo(string fileName, Action callback)
    {
        StartCoroutine(WaitVideoEnd(callback));
    }

    private IEnumerator WaitVideoEnd(Action callback)
    {
        yield return null;
        callback();
    }
}
