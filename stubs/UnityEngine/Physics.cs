// Stand-in for the Unity engine: axis-aligned box colliders, raycasts, trigger contacts, CharacterController.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    /// <summary>World axis-aligned box.</summary>
    public Bounds bounds => WorldBounds();
    internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
    internal bool Live => !mDestroyed && enabled && gameObject.activeInHierarchy;
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    /// <summary>The box of the eight transformed corners.</summary>
    internal override Bounds WorldBounds()
    {
        Transform t = transform;
        var b = new Bounds(t.TransformPoint(center), Vector3.zero);
        for (int i = 0; i < 8; i++)
            b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
        return b;
    }
}

[Flags]
public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

public class CharacterController : Collider
{
    public Vector3 center { get; set; }
    public float height { get; set; } = 2;
    public float radius { get; set; } = 0.5f;
    public bool isGrounded { get; private set; }

    /// <summary>
    /// The controller is treated as an upright box, twice the scaled radius wide and at least that
    /// tall, not as Unity's capsule, so its corners reach past where the rounded ends would.
    /// </summary>
    internal override Bounds WorldBounds()
    {
        Vector3 s = transform.lossyScale;
        float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
        return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, Math.Max(height * Math.Abs(s.y), 2 * r), 2 * r));
    }

    /// <summary>Moves the transform; a downward move stops on the top of a solid (non-trigger) collider
    /// below, and then the controller is grounded.</summary>
    public CollisionFlags Move(Vector3 motion)
    {
        // Only downward motion is checked, by one ray from the middle of the box bottom, so
        // sideways and upward moves pass through colliders and Sides or Above never come back;
        // Unity's CharacterController blocks and slides in every direction.
        isGrounded = false;
        if (motion.y < 0)
        {
            Bounds b = WorldBounds();
            Vector3 foot = new Vector3(b.center.x, b.min.y + 0.01f, b.center.z);
            if (Physics.Cast(foot, Vector3.down, -motion.y + 0.01f, -1, c => !c.isTrigger && !c.transform.IsChildOf(transform), out RaycastHit hit))
            {
                motion.y = -(hit.distance - 0.01f);
                isGrounded = true;
            }
        }
        transform.position += motion;
        return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
    }
}

public static class Physics
{
    public const int DefaultRaycastLayers = ~4;
    internal static readonly Dictionary<(int, int), (Collider, Collider)> sContacts = new Dictionary<(int, int), (Collider, Collider)>();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
        Cast(ray.origin, ray.direction, maxDistance, layerMask, null, out hitInfo);
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
        Cast(origin, direction, maxDistance, layerMask, null, out hitInfo);

    static List<Collider> LiveColliders()
    {
        var list = new List<Collider>();
        foreach (GameObject go in Host.sObjects)
            if (!go.mDestroyed && go.activeInHierarchy)
                foreach (Component c in go.mComponents) if (c is Collider col && col.enabled) list.Add(col);
        return list;
    }

    /// <summary>Nearest hit of the ray on the colliders of the mask's layers; a ray starting inside a box misses it.</summary>
    internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Func<Collider, bool> filter, out RaycastHit hitInfo)
    {
        hitInfo = default;
        Vector3 d = direction.normalized;
        bool found = false;
        foreach (Collider c in LiveColliders())
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0 || filter != null && !filter(c)) continue;
            // Each collider is tested as its world axis-aligned box, so a rotated BoxCollider is
            // hit on its enclosing box, unlike Unity, which tests the oriented box.
            Bounds b = c.WorldBounds();
            Vector3 min = b.min, max = b.max, normal = Vector3.zero;
            float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
            bool miss = false;
            for (int i = 0; i < 3 && !miss; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] < min[i] || origin[i] > max[i]; continue; }
                float t1 = (min[i] - origin[i]) / d[i], t2 = (max[i] - origin[i]) / d[i];
                float n = -1;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; n = 1; }
                if (t1 > tEnter) { tEnter = t1; normal = Vector3.zero; normal[i] = n; }
                tExit = Math.Min(tExit, t2);
                miss = tEnter > tExit;
            }
            if (miss || tEnter < 0 || tEnter > maxDistance || found && tEnter >= hitInfo.distance) continue;
            hitInfo = new RaycastHit { point = origin + d * tEnter, normal = normal, distance = tEnter, collider = c };
            found = true;
        }
        return found;
    }

    /// <summary>OnTriggerEnter/OnTriggerExit(Collider) to both objects of each pair (one a trigger) whose boxes
    /// begin or stop overlapping. Only objects with a trigger method take part; a pair whose collider was
    /// disabled or destroyed ends without a message, as in Unity.</summary>
    internal static void UpdateTriggers()
    {
        List<Collider> all = LiveColliders();
        var boxes = new Dictionary<Collider, Bounds>();
        foreach (Collider c in all) boxes[c] = c.WorldBounds();
        var now = new Dictionary<(int, int), (Collider, Collider)>();
        foreach (Collider a in all)
        {
            if (!Listens(a.gameObject)) continue;
            foreach (Collider b in all)
            {
                // Pairs form here with no Rigidbody on either side, whereas Unity sends trigger
                // messages only when one of the two has a Rigidbody or a CharacterController.
                if (a == b || !a.isTrigger && !b.isTrigger || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                if (!boxes[a].Intersects(boxes[b])) continue;
                int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                now[ia < ib ? (ia, ib) : (ib, ia)] = ia < ib ? (a, b) : (b, a);
            }
        }
        foreach (var kv in now)
            if (!sContacts.ContainsKey(kv.Key)) Notify("OnTriggerEnter", kv.Value.Item1, kv.Value.Item2);
        foreach (var kv in sContacts)
            if (!now.ContainsKey(kv.Key) && kv.Value.Item1.Live && kv.Value.Item2.Live) Notify("OnTriggerExit", kv.Value.Item1, kv.Value.Item2);
        sContacts.Clear();
        foreach (var kv in now) sContacts[kv.Key] = kv.Value;
    }

    static bool Listens(GameObject go)
    {
        foreach (Component c in go.mComponents)
            if (c is MonoBehaviour && (MonoBehaviour.Find(c.GetType(), "OnTriggerEnter", true) != null || MonoBehaviour.Find(c.GetType(), "OnTriggerExit", true) != null)) return true;
        return false;
    }

    static void Notify(string method, Collider a, Collider b)
    {
        foreach (Component c in a.gameObject.mComponents.ToArray()) if (c is MonoBehaviour mb && !mb.mDestroyed) mb.Call(method, b);
        if (!a.Live || !b.Live) return;
        foreach (Component c in b.gameObject.mComponents.ToArray()) if (c is MonoBehaviour mb && !mb.mDestroyed) mb.Call(method, a);
    }
}
