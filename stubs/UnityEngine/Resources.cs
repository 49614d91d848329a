// Stand-in for the Unity engine: Resources.Load over prefab views (*.prefab.json) and text files, and the
// copying of serialized field values that Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public static class Resources
{
    internal static readonly Dictionary<(string, Type), Object> sCache = new Dictionary<(string, Type), Object>();
    static readonly string[] sTextExtensions = { ".json", ".xml", ".csv", ".txt", ".bytes" };

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    /// <summary>GameObject: a template from &lt;path&gt;.prefab.json (not in the scene); TextAsset from
    /// &lt;path&gt;.json|.xml|.csv|.txt|.bytes; other assets (Sprite, Material): a blank placeholder
    /// named after the path. Missing prefab or text: null. The same asset comes back on each load.</summary>
    public static Object Load(string path, Type type)
    {
        string file = Path.Combine(Host.ResourcesPath, path);
        if (sCache.TryGetValue((file, type), out Object cached) && cached) return cached;
        Object o = LoadNew(file, Path.GetFileName(path), type);
        if (o) sCache[(file, type)] = o;
        return o;
    }

    static Object LoadNew(string file, string name, Type type)
    {
        if ((type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab.json"))
        {
            GameObject go = PrefabView.Read(file + ".prefab.json", name);
            return type.IsAssignableFrom(typeof(GameObject)) ? go : go.GetComponent(type);
        }
        if (type.IsAssignableFrom(typeof(TextAsset)))
            foreach (string ext in sTextExtensions)
                if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = name };
        if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            return null;
        // The placeholder is made without looking for any file, so a Sprite or Material path that
        // names nothing still loads, where Unity's Resources.Load returns null.
        var asset = (Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }
}

/// <summary>Reads a prefab view: { "layer", "tag", "active", "components": { "Type": { member: value } },
/// "children": { "name": node } }. Members are public or [SerializeField] fields, or settable properties;
/// vectors, quaternions (3 = Euler angles, 4 = x y z w) and colours are arrays, enums names. A string for an
/// object reference is a child path ("" = the object itself, "/a/b" from the root), else a Resources path.</summary>
static class PrefabView
{
    static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

    internal static GameObject Read(string file, string name)
    {
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file),
            new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        var nodes = new List<(GameObject, JsonElement)>();
        GameObject root = Build(doc.RootElement, name, null, nodes, file);
        foreach (var (go, node) in nodes)
        {
            if (!node.TryGetProperty("components", out JsonElement comps)) continue;
            foreach (JsonProperty p in comps.EnumerateObject())
            {
                Type t = FindType(p.Name);
                Component c = t == null ? null : go.mComponents.FirstOrDefault(x => x.GetType() == t) ?? go.GetComponent(t);
                if (c != null) SetMembers(c, p.Value, go, root, file);
            }
        }
        return root;
    }

    static GameObject Build(JsonElement e, string name, Transform parent, List<(GameObject, JsonElement)> nodes, string file)
    {
        var go = new GameObject(name, typeof(Transform), true);
        if (parent != null) go.transform.SetParent(parent, false);
        nodes.Add((go, e));
        if (e.TryGetProperty("layer", out JsonElement v))
            go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
        if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
        if (e.TryGetProperty("active", out v)) go.mActiveSelf = v.GetBoolean();
        if (e.TryGetProperty("components", out v))
            foreach (JsonProperty p in v.EnumerateObject())
            {
                Type t = FindType(p.Name);
                if (t == null) Debug.LogWarning(file + ": no component type " + p.Name);
                else if (!go.mComponents.Any(x => x.GetType() == t)) go.AddComponent(t);
            }
        if (e.TryGetProperty("children", out v))
            foreach (JsonProperty p in v.EnumerateObject()) Build(p.Value, p.Name, go.transform, nodes, file);
        return go;
    }

    static Type FindType(string name)
    {
        lock (sTypes)
        {
            if (sTypes.TryGetValue(name, out Type found)) return found;
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != engine && !a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(x => x != null).ToArray(); }
                found = types.FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name));
                if (found != null) break;
            }
            return sTypes[name] = found;
        }
    }

    static void SetMembers(object target, JsonElement obj, GameObject ctx, GameObject root, string file)
    {
        foreach (JsonProperty p in obj.EnumerateObject())
        {
            MemberInfo m = FindMember(target.GetType(), p.Name);
            try
            {
                if (m is FieldInfo f) { object v = Convert(p.Value, f.FieldType, ctx, root, file); if (v != Serial.Skip) f.SetValue(target, v); }
                else if (m is PropertyInfo pi) { object v = Convert(p.Value, pi.PropertyType, ctx, root, file); if (v != Serial.Skip) pi.SetValue(target, v); }
                else Debug.LogWarning(file + ": " + target.GetType().Name + " has no member " + p.Name);
            }
            catch (Exception ex) { Debug.LogWarning(file + ": cannot set " + target.GetType().Name + "." + p.Name + ": " + ex.Message); }
        }
    }

    static MemberInfo FindMember(Type type, string name)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, all);
            if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) return f;
            PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // Settable properties are accepted here, while Unity's serializer fills only fields,
            // so a prefab view can set values that a real prefab could not hold.
            if (p != null && p.GetSetMethod(true) != null) return p;
        }
        return null;
    }

    static object Convert(JsonElement e, Type t, GameObject ctx, GameObject root, string file)
    {
        if (e.ValueKind == JsonValueKind.Null) return null;
        if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String ? Ref(e.GetString(), t, ctx, root, file) : Serial.Skip;
        if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
        if (t == typeof(bool)) return e.GetBoolean();
        if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
        if (t.IsPrimitive) return System.Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, CultureInfo.InvariantCulture);
        if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect))
        {
            float[] f = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
            float At(int i) => i < f.Length ? f[i] : 0;
            if (t == typeof(Vector2)) return new Vector2(At(0), At(1));
            if (t == typeof(Vector3)) return new Vector3(At(0), At(1), At(2));
            if (t == typeof(Vector4)) return new Vector4(At(0), At(1), At(2), At(3));
            if (t == typeof(Rect)) return new Rect(At(0), At(1), At(2), At(3));
            if (t == typeof(Color)) return new Color(At(0), At(1), At(2), f.Length > 3 ? f[3] : 1);
            return f.Length == 3 ? Quaternion.Euler(f[0], f[1], f[2]) : new Quaternion(At(0), At(1), At(2), At(3));
        }
        if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var items = e.EnumerateArray().Select(x => Convert(x, et, ctx, root, file)).Where(x => x != Serial.Skip).ToList();
            IList list = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Count; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
            return list;
        }
        // Dictionaries are read from JSON objects whose names become keys, though Unity's
        // serializer does not store dictionaries at all.
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
            Type kt = t.GetGenericArguments()[0], vt = t.GetGenericArguments()[1];
            var dict = (IDictionary)Activator.CreateInstance(t);
            foreach (JsonProperty p in e.EnumerateObject())
                dict[kt.IsEnum ? Enum.Parse(kt, p.Name) : System.Convert.ChangeType(p.Name, kt, CultureInfo.InvariantCulture)] = Convert(p.Value, vt, ctx, root, file);
            return dict;
        }
        object o = Activator.CreateInstance(t, true);
        SetMembers(o, e, ctx, root, file);
        return o;
    }

    static object Ref(string path, Type t, GameObject ctx, GameObject root, string file)
    {
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            Transform at = path.StartsWith("/") ? (path == "/" ? root.transform : root.transform.Find(path.Substring(1)))
                : path == "" ? ctx.transform : ctx.transform.Find(path);
            if (at != null) return t == typeof(GameObject) ? at.gameObject : (object)at.GetComponent(t) ?? Serial.Skip;
        }
        Object asset = Resources.Load(path, t);
        if (asset) return asset;
        Debug.LogWarning(file + ": no " + t.Name + " at " + path);
        return Serial.Skip;
    }
}

/// <summary>What Instantiate copies: Unity's serialized fields (public or [SerializeField], not readonly or
/// [NonSerialized]; also the backing fields of public properties), and every field of the engine's own
/// components except the [NonSerialized] ones.</summary>
static class Serial
{
    internal static readonly object Skip = new object();
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    static bool Serialized(FieldInfo f)
    {
        if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
        if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
        if (f.IsInitOnly) return false;
        if (f.IsPublic || f.IsDefined(typeof(SerializeField))) return true;
        int end = f.Name.IndexOf('>');
        // Backing fields of public auto-properties count as serialized here, which Unity does only
        // when the field is marked with [field: SerializeField].
        return f.Name.StartsWith("<") && end > 1 && f.DeclaringType.GetProperty(f.Name.Substring(1, end - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) != null;
    }

    internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
    {
        for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(All))
            {
                if (!Serialized(f)) continue;
                object v = CopyValue(f.GetValue(src), map, depth);
                if (v != Skip) f.SetValue(dst, v);
            }
    }

    static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out Object m) ? m : o;
            case string _: return v;
            case Array a:
                Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object x = CopyValue(a.GetValue(i), map, depth); if (x != Skip) arr.SetValue(x, i); }
                return arr;
            case IList l when v.GetType().IsGenericType:
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) { object c = CopyValue(x, map, depth); list.Add(c == Skip ? null : c); }
                return list;
            // Dictionaries are copied into the clone with their values remapped, whereas Unity
            // does not serialize them, so in a real clone such a field keeps its initial value.
            case IDictionary d when v.GetType().IsGenericType:
                var dict = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry x in d) { object c = CopyValue(x.Value, map, depth); dict[x.Key] = c == Skip ? null : c; }
                return dict;
        }
        Type t = v.GetType();
        // A struct without [Serializable] is still copied as a whole value here, while Unity
        // copies custom structs only when they are marked [Serializable].
        if (depth >= 10 || !t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System")) return v is ValueType ? v : Skip;
        object copy = Activator.CreateInstance(t, true);
        CopyFields(v, copy, map, depth + 1);
        return copy;
    }
}
