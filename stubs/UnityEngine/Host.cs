// Stand-in for the Unity engine: Host (what Unity's player loop does and a script cannot), Time, Input,
// Screen, Debug, SystemInfo. Host is not a Unity class.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;

namespace UnityEngine;

/// <summary>Drives the world: frames, input, UI clicks, and the folder Resources.Load reads.</summary>
public static class Host
{
    internal static readonly List<GameObject> sObjects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
    static readonly List<(Object obj, double time)> sPendingDestroy = new List<(Object, double)>();

    /// <summary>Folder of the prefab views and text assets (default: Resources beside the program).</summary>
    public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
    /// <summary>Every Debug.Log/LogWarning/LogError line since the last Reset.</summary>
    public static List<string> LogLines { get; } = new List<string>();

    /// <summary>One frame: Start, FixedUpdate, Update, coroutines, animations, trigger contacts, LateUpdate,
    /// end-of-frame coroutines, deferred destroys.</summary>
    public static void Step(float dt)
    {
        Time.Advance(dt);
        Input.BeginFrame();
        foreach (MonoBehaviour b in sBehaviours.ToArray())
            if (b.CanRun && !b.mStarted) { b.mStarted = true; b.Call("Start"); }
        Time.sInFixedUpdate = true;
        // FixedUpdate runs exactly once per Step, whatever dt is. Unity instead calls it as many
        // times (zero or more) as whole fixedDeltaTime steps fit into the elapsed game time.
        CallAll("FixedUpdate");
        Time.sInFixedUpdate = false;
        CallAll("Update");
        RunCoroutines(false);
        foreach (GameObject go in sObjects.ToArray())
            if (!go.mDestroyed && go.activeInHierarchy)
                foreach (Component c in go.mComponents) if (c is Animation a && a.enabled) a.Advance(Time.deltaTime);
        Physics.UpdateTriggers();
        CallAll("LateUpdate");
        RunCoroutines(true);
        for (int guard = 0; guard < 10 && ProcessDestroys(); guard++) { }
        sObjects.RemoveAll(g => g.mDestroyed);
        sBehaviours.RemoveAll(b => b.mDestroyed);
        sCoroutines.RemoveAll(c => c.mDone);
        Input.EndFrame();
    }

    static void CallAll(string method)
    {
        foreach (MonoBehaviour b in sBehaviours.ToArray()) if (b.mStarted && b.CanRun) b.Call(method);
    }

    /// <summary>Empties the world (no callbacks): scene objects, pending destroys, coroutines, time, input, log lines.</summary>
    public static void Reset()
    {
        foreach (GameObject go in sObjects)
        {
            go.mDestroyed = true;
            foreach (Component c in go.mComponents) c.mDestroyed = true;
        }
        sObjects.Clear(); sBehaviours.Clear(); sCoroutines.Clear(); sPendingDestroy.Clear();
        Physics.sContacts.Clear();
        Resources.sCache.Clear();
        Time.Reset(); Input.Reset(); LogLines.Clear();
    }

    /// <summary>Left button pressed at a screen point: Input.GetMouseButtonDown(0) is true during the next Step.</summary>
    public static void MouseDown(Vector3 screenPoint) { Input.sMousePosition = screenPoint; Input.sPendingDown = true; }
    public static void MouseMove(Vector3 screenPoint) { Input.sMousePosition = screenPoint; }
    /// <summary>Left button released: Input.GetMouseButtonUp(0) is true during the next Step.</summary>
    public static void MouseUp(Vector3 screenPoint) { Input.sMousePosition = screenPoint; Input.sPendingUp = true; }

    /// <summary>A UI click on the object: pointer down, up and click go to the handlers of the object,
    /// or of its nearest parent that has some, as Unity's event system bubbles them.</summary>
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        var data = new PointerEventData(null) { position = go.transform.position, pointerPress = go };
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
        Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
    }

    static void Send<T>(GameObject go, Action<T> call)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            bool found = false;
            foreach (Component c in t.gameObject.mComponents.ToArray())
            {
                if (!(c is T h) || c is Behaviour b && !b.isActiveAndEnabled) continue;
                found = true;
                try { call(h); } catch (Exception e) { Debug.LogException(e); }
            }
            if (found) return;
        }
    }

    internal static void Write(string line)
    {
        Console.WriteLine(line);
        LogLines.Add(line);
    }

    internal static void Register(GameObject go)
    {
        go.mTemplate = false;
        sObjects.Add(go);
        foreach (Component c in go.mComponents) if (c is MonoBehaviour mb) sBehaviours.Add(mb);
        foreach (Transform child in go.transform.mChildren) Register(child.gameObject);
    }

    /// <summary>Awake/OnEnable/OnDisable for the object and its children after an active-state change.</summary>
    internal static void Refresh(GameObject go)
    {
        if (go.mTemplate || go.mDestroyed) return;
        bool active = go.activeInHierarchy;
        foreach (Component c in go.mComponents.ToArray()) if (c is MonoBehaviour mb) mb.Refresh(active);
        foreach (Transform child in go.transform.mChildren.ToArray()) Refresh(child.gameObject);
    }

    internal static void DeferDestroy(Object obj, float t) => sPendingDestroy.Add((obj, Time.sTime + t));

    static bool ProcessDestroys()
    {
        bool any = false;
        foreach (var p in sPendingDestroy.ToArray())
        {
            if (p.time > Time.sTime + 1e-4) continue;
            sPendingDestroy.Remove(p);
            DestroyNow(p.obj);
            any = true;
        }
        return any;
    }

    internal static void DestroyNow(Object obj)
    {
        if (obj.mDestroyed) return;
        if (obj is GameObject go)
        {
            go.transform.mParent?.mChildren.Remove(go.transform);
            DestroyTree(go);
        }
        else if (obj is Component c)
        {
            if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
            DestroyComponent(c);
            c.mGameObject.mComponents.Remove(c);
        }
        else obj.mDestroyed = true;
    }

    static void DestroyTree(GameObject go)
    {
        foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
        foreach (Transform child in go.transform.mChildren.ToArray()) DestroyTree(child.gameObject);
        go.mDestroyed = true;
    }

    static void DestroyComponent(Component c)
    {
        if (c is MonoBehaviour mb)
        {
            if (mb.mEnableCalled) { mb.mEnableCalled = false; mb.Call("OnDisable"); }
            if (mb.mAwoken) mb.Call("OnDestroy");
            mb.StopAllCoroutines();
        }
        c.mDestroyed = true;
    }

    static void RunCoroutines(bool endOfFrame)
    {
        foreach (Coroutine c in sCoroutines.ToArray())
        {
            if (c.mDone) continue;
            if (c.mOwner.mDestroyed || !c.mOwner.gameObject.activeInHierarchy) { c.mDone = true; continue; }
            if (c.mEndOfFrame != endOfFrame) continue;
            if (c.mWaitFor != null) { if (!c.mWaitFor.mDone) continue; }
            else if (!endOfFrame && (Time.frameCount < c.mResumeFrame || Time.sTime + 1e-4 < c.mResumeTime)) continue;
            Advance(c);
        }
    }

    /// <summary>Runs the coroutine to its next yield and notes what it waits for.</summary>
    internal static void Advance(Coroutine c)
    {
        while (!c.mDone)
        {
            if (c.mStack.Count == 0)
            {
                c.mDone = true;
                foreach (Coroutine p in sCoroutines.ToArray()) if (p.mWaitFor == c && !p.mDone) Advance(p);
                return;
            }
            var top = c.mStack.Peek();
            bool moved;
            try { moved = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); c.mDone = true; return; }
            if (!moved) { c.mStack.Pop(); continue; }
            object y = top.Current;
            c.mWaitFor = null; c.mEndOfFrame = false; c.mResumeTime = 0; c.mResumeFrame = Time.frameCount + 1;
            if (y is System.Collections.IEnumerator inner) { c.mStack.Push(inner); continue; }
            if (y is Coroutine other) { if (other.mDone) continue; c.mWaitFor = other; return; }
            if (y is WaitForSeconds w) c.mResumeTime = Time.sTime + w.mSeconds;
            else if (y is WaitForEndOfFrame) c.mEndOfFrame = true;
            return;
        }
    }
}

public static class Time
{
    internal static double sTime;
    internal static bool sInFixedUpdate;
    static float sDeltaTime, sUnscaledDeltaTime;
    static int sFrameCount;

    /// <summary>Game time at the start of this frame (scaled).</summary>
    public static float time => (float)sTime;
    public static float deltaTime => sInFixedUpdate ? fixedDeltaTime * timeScale : sDeltaTime;
    public static float unscaledDeltaTime => sUnscaledDeltaTime;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1;
    public static int frameCount => sFrameCount;

    internal static void Advance(float dt)
    {
        sFrameCount++;
        sUnscaledDeltaTime = dt;
        sDeltaTime = dt * timeScale;
        sTime += sDeltaTime;
    }
    internal static void Reset()
    {
        sTime = 0; sDeltaTime = sUnscaledDeltaTime = 0; sFrameCount = 0;
        timeScale = 1; fixedDeltaTime = 0.02f;
    }
}

public static class Input
{
    internal static Vector3 sMousePosition;
    internal static bool sPendingDown, sPendingUp;
    static bool sDown, sUp;

    public static Vector3 mousePosition => sMousePosition;
    /// <summary>
    /// Only button 0 is tracked in this stub, so any other button number always gives false. Unity
    /// also reports the right and middle buttons.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && sDown;
    public static bool GetMouseButtonUp(int button) => button == 0 && sUp;

    internal static void BeginFrame() { sDown = sPendingDown; sUp = sPendingUp; sPendingDown = sPendingUp = false; }
    internal static void EndFrame() { sDown = sUp = false; }
    internal static void Reset() { sMousePosition = Vector3.zero; sPendingDown = sPendingUp = sDown = sUp = false; }
}

public static class Screen
{
    /// <summary>
    /// Fixed at 1280 in this stub, whereas Unity reports the current width of the screen or window
    /// in pixels.
    /// </summary>
    public static int width => 1280;
    /// <summary>
    /// Fixed at 720 in this stub, whereas Unity reports the current height of the screen or window
    /// in pixels.
    /// </summary>
    public static int height => 720;
}

public static class SystemInfo
{
    /// <summary>
    /// Always 4096 here, unlike Unity, which reports the device's actual system memory in
    /// megabytes.
    /// </summary>
    public static int systemMemorySize => 4096;
}

/// <summary>Writes to the console and to Host.LogLines; warnings and errors carry a "Warning: "/"Error: " prefix.</summary>
public static class Debug
{
    static string Text(object message) => message == null ? "Null" : message.ToString();
    public static void Log(object message) => Host.Write(Text(message));
    public static void LogWarning(object message) => Host.Write("Warning: " + Text(message));
    public static void LogError(object message) => Host.Write("Error: " + Text(message));
    public static void LogException(Exception exception) => Host.Write("Exception: " + exception);
}
