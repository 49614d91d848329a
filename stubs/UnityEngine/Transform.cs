// Stand-in for the Unity engine: Transform hierarchy and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World, Self }

public class Transform : Component, IEnumerable
{
    Vector3 mLocalPosition;
    Quaternion mLocalRotation = Quaternion.identity;
    Vector3 mLocalScale = Vector3.one;
    [NonSerialized] internal Transform mParent;
    [NonSerialized] internal List<Transform> mChildren = new List<Transform>();

    public Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }
    public Quaternion localRotation { get => mLocalRotation; set => mLocalRotation = value; }
    public Vector3 localScale { get => mLocalScale; set => mLocalScale = value; }

    public Vector3 position
    {
        get => mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition);
        set => mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation;
        set => mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
    }
    /// <summary>
    /// Scales are multiplied axis by axis, ignoring rotation, so under a rotated, non-uniformly
    /// scaled parent this can differ from Unity's lossyScale, which is taken from the world matrix.
    /// </summary>
    public Vector3 lossyScale => mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);

    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 inParent = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
        return mParent == null ? inParent : mParent.TransformPoint(inParent);
    }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
        Vector3 v = Quaternion.Inverse(mLocalRotation) * (inParent - mLocalPosition);
        return new Vector3(Div(v.x, mLocalScale.x), Div(v.y, mLocalScale.y), Div(v.z, mLocalScale.z));
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
    {
        Quaternion q = Quaternion.Euler(eulers);
        if (relativeTo == Space.Self) mLocalRotation = mLocalRotation * q;
        else rotation = q * rotation;
    }

    public Transform parent { get => mParent; set => SetParent(value, true); }
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        mParent?.mChildren.Remove(this);
        mParent = p;
        p?.mChildren.Add(this);
        if (worldPositionStays)
        {
            position = wp; rotation = wr;
            if (p != null) { Vector3 s = p.lossyScale; mLocalScale = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); }
            else mLocalScale = ws;
        }
        if (!mGameObject.mTemplate) Host.Refresh(mGameObject);
    }

    /// <summary>True for the transform itself and for its descendants.</summary>
    public bool IsChildOf(Transform parent)
    {
        for (Transform t = this; t != null; t = t.mParent) if (t == parent) return true;
        return false;
    }
    public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
    /// <summary>Child by name, or by a path "a/b" of names.</summary>
    public Transform Find(string path)
    {
        Transform cur = this;
        foreach (string part in path.Split('/'))
        {
            Transform next = null;
            foreach (Transform c in cur.mChildren) if (c.name == part) { next = c; break; }
            if (next == null) return null;
            cur = next;
        }
        return cur;
    }

    /// <summary>Hands the local values and the place in the hierarchy to the transform that replaces this one.</summary>
    internal void MoveTo(Transform t)
    {
        t.mLocalPosition = mLocalPosition; t.mLocalRotation = mLocalRotation; t.mLocalScale = mLocalScale;
        t.mParent = mParent; t.mChildren = mChildren;
        if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = t;
        foreach (Transform c in mChildren) c.mParent = t;
        mChildren = new List<Transform>();
        mParent = null;
        mDestroyed = true;
    }
}

public class RectTransform : Transform
{
    public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 sizeDelta { get; set; }
    /// <summary>Size is sizeDelta plus the anchors' share of the parent rect; origin at the pivot.</summary>
    public Rect rect
    {
        get
        {
            Vector2 size = sizeDelta;
            if (parent is RectTransform p)
            {
                Rect pr = p.rect;
                size += new Vector2(pr.width * (anchorMax.x - anchorMin.x), pr.height * (anchorMax.y - anchorMin.y));
            }
            return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
        }
    }
}
