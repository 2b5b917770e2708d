// Stand-in for Unity's Resources and TextAsset, with the one loader for the JSON prefab files.
//
// Resources.Load(path) looks in EngineHost.ResourcesPath for <path>.json / .txt / .bytes (-> TextAsset) or <path>.prefab
// (-> a prefab GameObject, cached). Anything else, or a missing file, gives null. A prefab is an asset: it is not part of
// the scene, gets no messages and is not found by Find; Instantiate makes a live copy.
//
// Prefab file: one JSON object tree (comments and trailing commas allowed). Every key but "name" is optional.
//   {"name":"Dialog", "active":true, "layer":5, "tag":"Untagged",
//    "position":[x,y,z], "rotation":[ex,ey,ez], "scale":[x,y,z],          local values; rotation as Euler angles
//    "components":[{"type":"DialogController", "fields":{"speed":2.5, ...}}],
//    "children":[ {...same shape...} ]}
// "type" is a simple type name, searched in all loaded assemblies ("Transform" sets fields on the object's transform).
// Field values (a field of that name, or else a writable property, public or not, on the type or a base type):
//   numbers, bools, strings; enums by name (or number); Vector2/Vector3/Color/Rect as arrays [x,y(,z)] / [r,g,b(,a)] /
//   [x,y,w,h]; Quaternion as Euler angles [x,y,z] (or [x,y,z,w]);
//   {"ref":"Child/Grandchild"} a path relative to the prefab's root ("" or "." is the root itself), giving the
//     GameObject, the Transform, or the component of the field's (element) type found on that object;
//   {"ref":"path","type":"UILabel"} the component of that type on that object;
//   {"resource":"Prefabs/Other"} the asset Resources.Load gives for that path;
//   [ ... ] an array or List<T> of any of these;
//   {...} any other object: a new instance of the field's (element) type whose members are set by name, recursively
//     (e.g. NGUI's EventDelegate: "onClick":[{"target":{"ref":"..","type":"SettingContainer"},"methodName":"OnClickX"}]).
// All objects and components are built first, then the fields are set, so references resolve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public byte[] bytes => data;
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            string file = Path.Combine(EngineHost.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                if (File.Exists(file + ext)) return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
            if (cache.TryGetValue(path, out Object o) && o != null) return o;
            if (!File.Exists(file + ".prefab")) return null;
            return cache[path] = PrefabLoader.Load(file + ".prefab", path);
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file, string path)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            bool wasAsset = EngineHost.assetMode;
            EngineHost.assetMode = true;
            try
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), options);
                var pending = new List<(Component, JsonElement)>();
                GameObject root = Build(doc.RootElement, null, pending);
                foreach (var (c, fields) in pending)
                    foreach (JsonProperty p in fields.EnumerateObject()) SetMember(c, p.Name, p.Value, root);
                return root;
            }
            catch (Exception e)
            {
                Debug.LogError("Prefab " + path + ": " + e.Message);
                return null;
            }
            finally { EngineHost.assetMode = wasAsset; }
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> pending)
        {
            var go = new GameObject(e.GetProperty("name").GetString());
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (e.TryGetProperty("layer", out JsonElement v)) go.layer = v.GetInt32();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("position", out v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out v)) t.localRotation = (Quaternion)Convert(v, typeof(Quaternion), null);
            if (e.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3), null);
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = FindType(typeName) ?? throw new Exception("unknown component type " + typeName);
                    Component comp = type == typeof(Transform) ? t : go.AddComponent(type);
                    if (c.TryGetProperty("fields", out JsonElement f)) pending.Add((comp, f));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) Build(c, t, pending);
            if (e.TryGetProperty("active", out v)) go.SetActive(v.GetBoolean());
            return go;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            Type best = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types; }
                foreach (Type t in all)
                    if (t != null && t.Name == name && (best == null || !typeof(Component).IsAssignableFrom(best) && typeof(Component).IsAssignableFrom(t))) best = t;
            }
            if (best != null) types[name] = best;
            return best;
        }

        static void SetMember(object target, string name, JsonElement v, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) { f.SetValue(target, Convert(v, f.FieldType, root)); return; }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, root)); return; }
            }
            throw new Exception(target.GetType().Name + " has no field or property " + name);
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("ref", out JsonElement r)) return Ref(r.GetString(), v, type, root);
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("resource", out r)) return Resources.Load(r.GetString());
            if (v.ValueKind == JsonValueKind.Array && type.Namespace == "UnityEngine" && type.IsValueType)
            {
                var n = new List<float>();
                foreach (JsonElement x in v.EnumerateArray()) n.Add(x.GetSingle());
                float N(int i, float d = 0) => i < n.Count ? n[i] : d;
                if (type == typeof(Vector2)) return new Vector2(N(0), N(1));
                if (type == typeof(Vector3)) return new Vector3(N(0), N(1), N(2));
                if (type == typeof(Quaternion)) return n.Count == 4 ? new Quaternion(N(0), N(1), N(2), N(3)) : Quaternion.Euler(N(0), N(1), N(2));
                if (type == typeof(Color)) return new Color(N(0), N(1), N(2), N(3, 1));
                if (type == typeof(Rect)) return new Rect(N(0), N(1), N(2), N(3));
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, et, root));
                if (!type.IsArray) return list;
                Array arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            switch (v.ValueKind)
            {
                case JsonValueKind.String: return v.GetString();
                case JsonValueKind.True: case JsonValueKind.False: return v.GetBoolean();
                case JsonValueKind.Number:
                    return type == typeof(object) ? v.GetDouble() : System.Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
                case JsonValueKind.Object:
                    object o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is ConstructorInfo c
                        ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
                    foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
                    return o;
            }
            throw new Exception("cannot read " + v + " as " + type.Name);
        }

        static object Ref(string path, JsonElement v, Type type, GameObject root)
        {
            Transform t = path == "" || path == "." ? root.transform : root.transform.Find(path);
            if (t == null) throw new Exception("no object at " + path);
            if (v.TryGetProperty("type", out JsonElement tn))
                type = FindType(tn.GetString()) ?? throw new Exception("unknown type " + tn.GetString());
            if (type == typeof(GameObject) || type == typeof(Object) || type == typeof(object)) return t.gameObject;
            return t.GetComponent(type) ?? throw new Exception("no " + type.Name + " on " + path);
        }
    }
}
