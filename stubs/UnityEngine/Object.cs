// Stand-in for UnityEngine.Object: Unity's null semantics, Instantiate (deep clone of serialized fields), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
        public HideFlags hideFlags { get; set; }
        /// <summary>
        /// Drawn from the runtime hash code, so two live objects can share a value here. In Unity,
        /// each object's instance ID is unique.
        /// </summary>
        public int GetInstanceID() => RuntimeHelpers.GetHashCode(this);

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.pendingDestroys.Add((obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object makes its root kept here. Unity only accepts root objects and logs a
            // warning for a child.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        // Active scene objects only.
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array here. Unity
        /// returns the active GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) =>
            EngineHost.comps.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    // Clones object trees the way Instantiate does: serialized fields are copied, references inside the tree remapped.
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("Instantiate: the original is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            EngineHost.suspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(srcGo, map);
                copy.name = srcGo.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
                Transform t = copy.transform;
                if (parent != null) t.SetParent(parent, false);
                if (placed) { t.position = pos; t.rotation = rot; }
            }
            finally { EngineHost.suspend--; }
            if (EngineHost.suspend == 0 && copy.inScene && copy.activeInHierarchy) EngineHost.Activate(copy);
            return original is Component oc ? (Object)map[oc] : copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.SetActive(src.activeSelf);
            map[src] = go;
            Transform s = src.transform, d = go.transform;
            map[s] = d;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in s) CopyTree(child.gameObject, map).transform.SetParent(d, false);
            return go;
        }

        static Object CloneAsset(Object o)
        {
            // Any asset but a Material is copied field by field, so arrays, lists and class
            // instances stay shared with the original. Unity's Instantiate gives the copy its own
            // serialized data.
            Object c = o is Material m ? new Material(m) : (Object)MemberwiseCopy(o);
            c.name = o.name + "(Clone)";
            c.destroyed = false;
            return c;
        }
        static object MemberwiseCopy(object o) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)) yield return f;
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map, depth));
                    return list;
            }
            if (v.GetType().IsValueType || depth > 7) return v;
            object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
            ConstructorInfo ctor = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) copy = ctor.Invoke(null);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

    public enum HideFlags { HideAndDontSave = 61 }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The required type is not stored. In Unity, adding this component also adds the required one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
