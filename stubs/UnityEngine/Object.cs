// Stand-in for the Unity engine: Object (destroy, instantiate, find) and GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    static int sNextId;
    int mId = ++sNextId;
    string mName = "";
    internal bool mDestroyed;

    public virtual string name { get => mName; set => mName = value; }
    public int GetInstanceID() => mId;
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override int GetHashCode() => mId;
    public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);

    static bool IsNull(Object o) => (object)o == null || o.mDestroyed;
    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    /// <summary>Destroyed at the end of the frame (or t seconds of game time later).</summary>
    public static void Destroy(Object obj, float t = 0) { if (!IsNull(obj)) Host.DeferDestroy(obj, t); }
    /// <summary>There is one scene only: nothing to keep.</summary>
    public static void DontDestroyOnLoad(Object target) { }

    public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
    public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
    /// <summary>Components (or GameObjects) of the type on active scene objects.</summary>
    public static Object[] FindObjectsOfType(Type type)
    {
        var list = new List<Object>();
        foreach (GameObject go in Host.sObjects)
        {
            if (go.mDestroyed || !go.activeInHierarchy) continue;
            if (type.IsInstanceOfType(go)) list.Add(go);
            foreach (Component c in go.mComponents) if (type.IsInstanceOfType(c)) list.Add(c);
        }
        return list.ToArray();
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, false, default, default);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, false, default, default);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, true, position, rotation);

    /// <summary>Deep copy of the hierarchy: objects, components and their serialized values; references
    /// into the copied hierarchy point at the copies. Awake/OnEnable run once it is in place.</summary>
    static Object Clone(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
    {
        if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        if ((object)src == null)
        {
            // A shallow copy: reference-typed fields such as lists or arrays stay shared between
            // the original and the clone. Unity instead copies the object's serialized data.
            Object copy = (Object)original.MemberwiseClone();
            copy.mId = ++sNextId;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        GameObject root = CopyTree(src, null, map);
        foreach (var kv in map)
            if (kv.Key is Component c) Serial.CopyFields(c, kv.Value, map);
        root.name = src.name + "(Clone)";
        Transform t = root.transform, st = src.transform;
        if (setPose) { t.SetParent(parent, false); t.position = pos; t.rotation = rot; }
        else if (parent == null || worldStays) { t.localPosition = st.position; t.localRotation = st.rotation; t.SetParent(parent, true); }
        else t.SetParent(parent, false);
        Host.Register(root);
        Host.Refresh(root);
        return map[original];
    }

    static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
    {
        var go = new GameObject(src.name, src.transform.GetType(), true);
        go.mLayer = src.mLayer; go.mTag = src.mTag; go.mActiveSelf = src.mActiveSelf;
        map[src] = go;
        map[src.transform] = go.transform;
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Component c in src.mComponents)
            if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
        foreach (Transform child in src.transform.mChildren) CopyTree(child.gameObject, go.transform, map);
        return go;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> mComponents = new List<Component>();
    internal bool mActiveSelf = true, mTemplate;
    internal int mLayer;
    internal string mTag = "Untagged";
    Transform mTransform;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, typeof(Transform), false) { }
    public GameObject(string name, params Type[] components) : this(name)
    {
        foreach (Type t in components) AddComponent(t);
    }
    /// <summary>A template (prefab asset or a copy being built) is outside the scene: no lifecycle.</summary>
    internal GameObject(string name, Type transformType, bool template)
    {
        this.name = name;
        mTemplate = template;
        if (!template) Host.sObjects.Add(this);
        mTransform = (Transform)AddComponentRaw(transformType);
    }

    public Transform transform => mTransform;
    public GameObject gameObject => this;
    /// <summary>
    /// Any int is stored here. Unity rejects a layer outside 0 to 31 with an error.
    /// </summary>
    public int layer { get => mLayer; set => mLayer = value; }
    /// <summary>
    /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is not
    /// defined in its tag list.
    /// </summary>
    public string tag { get => mTag; set => mTag = value; }
    public bool CompareTag(string tag) => mTag == tag;
    public bool activeSelf => mActiveSelf;
    public bool activeInHierarchy => mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (mActiveSelf == value) return;
        mActiveSelf = value;
        Host.Refresh(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
        Component c = AddComponentRaw(type);
        if (c is MonoBehaviour mb && !mTemplate) mb.Refresh(activeInHierarchy);
        return c;
    }
    /// <summary>Attach without requirements or lifecycle; a RectTransform replaces the Transform.</summary>
    internal Component AddComponentRaw(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type) && mTransform != null)
        {
            if (type.IsInstanceOfType(mTransform)) return mTransform;
            var rt = (Transform)Activator.CreateInstance(type, true);
            rt.mGameObject = this;
            mTransform.MoveTo(rt);
            mComponents[0] = rt;
            mTransform = rt;
            return rt;
        }
        var c = (Component)Activator.CreateInstance(type, true);
        c.mGameObject = this;
        mComponents.Add(c);
        if (c is MonoBehaviour mb && !mTemplate) Host.sBehaviours.Add(mb);
        return c;
    }

    public T GetComponent<T>() { foreach (Component c in mComponents) if (c is T t) return t; return default; }
    public Component GetComponent(Type type) { foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c; return null; }
    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
        T[] all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default;
    }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var list = new List<T>();
        Collect(this, includeInactive, list);
        return list.ToArray();
    }
    static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
    {
        if (!includeInactive && !go.activeInHierarchy) return;
        foreach (Component c in go.mComponents) if (c is T t) list.Add(t);
        foreach (Transform child in go.mTransform.mChildren) Collect(child.gameObject, includeInactive, list);
    }
}
