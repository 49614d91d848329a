// Stand-in for the Unity engine: Camera, Animator, Animation, ParticleSystem, renderers and the art assets
// (blank: no meshes, pixels or sound).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float fieldOfView { get; set; } = 60;
    public float nearClipPlane { get; set; } = 0.3f;
    public float aspect => (float)Screen.width / Screen.height;

    /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
    public static Camera main
    {
        get
        {
            foreach (GameObject go in Host.sObjects)
            {
                if (go.mDestroyed || go.mTag != "MainCamera" || !go.activeInHierarchy) continue;
                Camera c = go.GetComponent<Camera>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }
    }

    float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

    /// <summary>Perspective ray from the near plane through the screen point (pixels, origin bottom left).</summary>
    public Ray ScreenPointToRay(Vector3 position)
    {
        float x = (position.x / Screen.width * 2 - 1) * TanHalf * aspect, y = (position.y / Screen.height * 2 - 1) * TanHalf;
        Vector3 dir = transform.rotation * new Vector3(x, y, 1);
        return new Ray(transform.position + dir * nearClipPlane, dir);
    }

    /// <summary>Screen pixels of a world point; z is the distance along the camera's forward.</summary>
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        float x = p.x / (p.z * TanHalf * aspect), y = p.y / (p.z * TanHalf);
        return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, p.z);
    }
}

/// <summary>Records the parameters and the state asked for; no state machine runs.</summary>
public class Animator : Behaviour
{
    [NonSerialized] readonly Dictionary<string, object> mParams = new Dictionary<string, object>();
    public float speed { get; set; } = 1;

    public void SetTrigger(string name) => mParams[name] = true;
    public void ResetTrigger(string name) => mParams[name] = false;
    public void SetBool(string name, bool value) => mParams[name] = value;
    public bool GetBool(string name) => mParams.TryGetValue(name, out object v) && v is bool b && b;
}

public enum QueueMode { CompleteOthers = 0, PlayNow = 5 }
public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

public class AnimationState
{
    public string name { get; internal set; }
    public float time { get; set; }
    public float length { get; internal set; }
    public float speed { get; set; } = 1;
    public bool enabled { get; set; }
    public WrapMode wrapMode { get; set; }
}

/// <summary>Plays named clips on the game clock. Clip lengths come from `clips` (a stand-in member that
/// the prefab view sets: name -> seconds); a clip not listed has length 0 and ends at once unless the wrap
/// mode loops. Play() plays the first listed clip.</summary>
public class Animation : Behaviour
{
    public Dictionary<string, float> clips { get; set; } = new Dictionary<string, float>();
    public WrapMode wrapMode { get; set; }
    [NonSerialized] readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
    [NonSerialized] readonly List<AnimationState> mClones = new List<AnimationState>();
    [NonSerialized] readonly List<AnimationState> mQueue = new List<AnimationState>();

    public AnimationState this[string name]
    {
        get
        {
            if (!mStates.TryGetValue(name, out AnimationState s)) mStates[name] = s = NewState(name);
            return s;
        }
    }
    AnimationState NewState(string name) =>
        new AnimationState { name = name, length = clips.TryGetValue(name, out float l) ? l : 0, wrapMode = wrapMode };

    IEnumerable<AnimationState> Active()
    {
        foreach (AnimationState s in mStates.Values) if (s.enabled) yield return s;
        foreach (AnimationState s in mClones) if (s.enabled) yield return s;
    }
    public bool isPlaying { get { foreach (AnimationState s in Active()) return true; return false; } }

    public bool Play()
    {
        foreach (string name in clips.Keys) return Play(name);
        return false;
    }
    public bool Play(string animation)
    {
        AnimationState s = this[animation];
        foreach (AnimationState o in new List<AnimationState>(Active())) if (o != s) { o.enabled = false; o.time = 0; }
        mClones.Clear(); mQueue.Clear();
        s.enabled = true;
        return true;
    }
    /// <summary>A new state of the clip: PlayNow starts it at once (stopping the others), CompleteOthers
    /// starts it when nothing else plays.</summary>
    public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
    {
        AnimationState s = NewState(animation);
        if (queue == QueueMode.PlayNow || !isPlaying)
        {
            Stop();
            s.enabled = true;
            mClones.Add(s);
        }
        else mQueue.Add(s);
        return s;
    }
    public void Rewind() { foreach (AnimationState s in mStates.Values) s.time = 0; foreach (AnimationState s in mClones) s.time = 0; }
    public void Stop()
    {
        foreach (AnimationState s in mStates.Values) { s.enabled = false; s.time = 0; }
        foreach (AnimationState s in mClones) { s.enabled = false; s.time = 0; }
        mClones.Clear(); mQueue.Clear();
    }

    internal void Advance(float dt)
    {
        foreach (AnimationState s in new List<AnimationState>(Active()))
        {
            s.time += dt * s.speed;
            if (s.time >= s.length && s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && s.wrapMode != WrapMode.ClampForever)
            {
                s.enabled = false;
                s.time = 0;
            }
        }
        mClones.RemoveAll(s => !s.enabled);
        if (!isPlaying && mQueue.Count > 0)
        {
            mQueue[0].enabled = true;
            mClones.Add(mQueue[0]);
            mQueue.RemoveAt(0);
        }
    }
}

/// <summary>No particles: playing, stopping and simulating show nothing.</summary>
public class ParticleSystem : Component
{
    public void Play(bool withChildren = true) { }
    public void Stop(bool withChildren = true) { }
    public void Simulate(float t, bool withChildren = true, bool restart = true) { }
}

public class Renderer : Component
{
    Material[] mMaterials = new Material[0];
    public bool enabled { get; set; } = true;
    public int lightmapIndex { get; set; } = -1;
    public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);

    public Material sharedMaterial
    {
        get => mMaterials.Length > 0 ? mMaterials[0] : null;
        set { if (mMaterials.Length == 0) mMaterials = new Material[1]; mMaterials[0] = value; }
    }
}

public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }

public class Material : Object
{
    internal Material() { }
}

public class Sprite : Object
{
    internal Sprite() { }
}

public class TextAsset : Object
{
    string mText;
    byte[] mBytes;
    public TextAsset() : this("") { }
    public TextAsset(string text) { mText = text; mBytes = System.Text.Encoding.UTF8.GetBytes(text); }
    internal TextAsset(byte[] bytes)
    {
        mBytes = bytes;
        mText = new System.IO.StreamReader(new System.IO.MemoryStream(bytes), System.Text.Encoding.UTF8, true).ReadToEnd();
    }
    public string text => mText;
    public override string ToString() => mText;
}
