// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (lifecycle by reflection) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    [NonSerialized] internal GameObject mGameObject;
    public GameObject gameObject => mGameObject;
    public Transform transform => mGameObject.transform;
    public override string name { get => mGameObject.name; set => mGameObject.name = value; }
    public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
    public bool CompareTag(string tag) => mGameObject.CompareTag(tag);
    public T GetComponent<T>() => mGameObject.GetComponent<T>();
    public Component GetComponent(Type type) => mGameObject.GetComponent(type);
    public T GetComponentInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    bool mEnabled = true;
    public bool enabled
    {
        get => mEnabled;
        set
        {
            if (mEnabled == value) return;
            mEnabled = value;
            if (this is MonoBehaviour mb && !mGameObject.mTemplate) mb.Refresh(mGameObject.activeInHierarchy);
        }
    }
    public bool isActiveAndEnabled => mEnabled && mGameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool mAwoken, mStarted, mEnableCalled;
    static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>Awake when first active, then OnEnable/OnDisable as the active-and-enabled state changes.</summary>
    internal void Refresh(bool goActive)
    {
        if (mDestroyed) return;
        if (goActive && !mAwoken) { mAwoken = true; Call("Awake"); }
        bool want = goActive && enabled && !mDestroyed;
        if (want != mEnableCalled) { mEnableCalled = want; Call(want ? "OnEnable" : "OnDisable"); }
        if (!goActive) StopAllCoroutines();
    }

    internal bool CanRun => !mDestroyed && mAwoken && enabled && mGameObject.activeInHierarchy;

    /// <summary>Calls the message method of this name if the class (or a base) declares it.</summary>
    internal bool Call(string method, object arg = null)
    {
        MethodInfo m = Find(GetType(), method, arg != null);
        if (m == null) return false;
        try
        {
            object r = m.Invoke(this, arg != null ? new[] { arg } : null);
            // Any message method here that returns an IEnumerator is run as a coroutine. Unity
            // does this only for some messages, such as Start; Awake cannot be a coroutine there.
            if (r is IEnumerator e) StartCoroutine(e);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return true;
    }

    internal static MethodInfo Find(Type type, string method, bool withCollider)
    {
        lock (sMethods)
        {
            if (sMethods.TryGetValue((type, method), out MethodInfo found)) return found;
            Type[] args = withCollider ? new[] { typeof(Collider) } : Type.EmptyTypes;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            sMethods[(type, method)] = found;
            return found;
        }
    }

    /// <summary>Runs the routine to its first yield now; the rest follows frame by frame.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!mGameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { mOwner = this, mRoutine = routine };
        c.mStack.Push(routine);
        Host.sCoroutines.Add(c);
        Host.Advance(c);
        return c;
    }
    public void StopCoroutine(IEnumerator routine)
    {
        foreach (Coroutine c in Host.sCoroutines) if (c.mOwner == this && c.mRoutine == routine) c.mDone = true;
    }
    public void StopAllCoroutines()
    {
        foreach (Coroutine c in Host.sCoroutines) if (c.mOwner == this) c.mDone = true;
    }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal float mSeconds;
    public WaitForSeconds(float seconds) { mSeconds = seconds; }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour mOwner;
    internal IEnumerator mRoutine;
    internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
    internal bool mDone, mEndOfFrame;
    internal int mResumeFrame;
    internal double mResumeTime;
    internal Coroutine mWaitFor;
}
