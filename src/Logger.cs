using UnityEngine;

/// <summary>
/// The game's log, written through the engine's Debug log.
/// </summary>
public static class Logger
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void Warning(string msg)
    {
        Debug.LogWarning(msg);
    }

    public static void Error(string msg)
    {
        Debug.LogError(msg);
    }
}
