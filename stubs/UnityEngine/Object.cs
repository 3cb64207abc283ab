// Part of the Unity engine stand-in: Object (lifetime, Destroy, Instantiate with Unity-style field copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
        public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
    }

    public class Object
    {
        static int s_NextId;
        internal int m_Id = ++s_NextId;
        internal bool m_Destroyed, m_Dying;
        internal string m_Name = "";
        public HideFlags hideFlags { get; set; }
        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string n) { m_Name = n ?? ""; }
        public int GetInstanceID() => m_Id;
        public override int GetHashCode() => m_Id;
        public override bool Equals(object o) => o is Object ob ? ob == this : o == null && !this;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
            EngineHost.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            EngineHost.DestroyNow(obj);
        }
        /// <summary>
        /// Has an empty body, so nothing is kept across scene loads here; in Unity the target
        /// survives when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object Instantiate(Object original) => Clone(original, null, false, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        static Object Clone(Object original, Transform parent, bool worldStays, bool pose, Vector3 pos, Quaternion rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An object outside any GameObject tree gets a shallow MemberwiseClone, so
                // reference fields such as lists are shared by the original and the copy, whereas
                // Unity's Instantiate copies the serialized data into the clone.
                var c = (Object)original.MemberwiseClone();
                c.m_Id = ++s_NextId; c.m_Name = original.m_Name + "(Clone)"; c.OnCloned();
                return c;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
            copy.m_Name = src.m_Name + "(Clone)";
            Transform t = copy.transform, st = src.transform;
            if (!pose) { pos = st.position; rot = st.rotation; }
            if (parent != null)
            {
                t.Attach(parent);
                if (worldStays) { t.position = pos; t.rotation = rot; t.localScale = Div(st.lossyScale, parent.lossyScale); }
            }
            else { t.localPosition = pos; t.localRotation = rot; t.localScale = st.lossyScale; t.Attach(null); }
            copy.Refresh();
            return map[original];
        }
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x != 0 ? a.x / b.x : a.x, b.y != 0 ? a.y / b.y : a.y, b.z != 0 ? a.z / b.z : a.z);
        internal virtual void OnCloned() { }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name, false);
            go.m_Active = src.m_Active; go.layer = src.layer; go.tag = src.tag; go.m_Placeholder = src.m_Placeholder; go.hideFlags = src.hideFlags;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go; map[st] = t;
            foreach (var c in src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(n);
                map[c] = n;
            }
            foreach (var ch in st.m_Children.ToArray())
                if (!ch.m_Destroyed) CloneTree(ch.gameObject, map).transform.AttachRaw(t);
            return go;
        }

        static readonly object Skip = new object();
        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
            d.hideFlags = s.hideFlags;
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = engine ? Remap(f.GetValue(s), map) : CopyValue(f.GetValue(s), map, 0);
                    if (v != Skip) f.SetValue(d, v);
                }
            }
        }
        static object Remap(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var r) ? r : v;
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Delegate) return Skip;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) ? v : Skip;
            // Nested values deeper than 7 are not copied here, while Unity's serializer goes down
            // to a depth of 10.
            if (depth > 7) return Skip;
            if (v is Array a)
            {
                if (a.Rank != 1) return Skip;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { var c = CopyValue(e, map, depth + 1); l.Add(c == Skip ? null : c); }
                return l;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System")) return Skip;
            object copy;
            try { copy = Activator.CreateInstance(t, true); } catch { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    var fv = CopyValue(f.GetValue(v), map, depth + 1);
                    if (fv != Skip) f.SetValue(copy, fv);
                }
            return copy;
        }
    }
}
