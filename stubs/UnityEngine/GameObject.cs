// Part of the Unity engine stand-in: GameObject (components, activation, lookup, placeholders).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true, m_Placeholder, m_Asset;
        Transform m_Transform;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool inScene)
        {
            m_Name = name ?? ""; m_Asset = !inScene;
            m_Transform = new Transform(); AttachComponent(m_Transform);
            if (inScene) EngineHost.roots.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !m_Destroyed && m_Active && (m_Transform.m_Parent != null ? m_Transform.m_Parent.gameObject.activeInHierarchy : !m_Asset);
        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            m_Active = value; Refresh();
        }
        internal void Refresh()
        {
            foreach (var c in m_Components.ToArray()) if (c is MonoBehaviour mb) mb.RefreshState();
            foreach (var ch in m_Transform.m_Children.ToArray()) ch.gameObject.Refresh();
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this; m_Components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(MonoBehaviour) || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponentRaw(rt) == null) AddComponent(PlaceholderType(rt));
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is MonoBehaviour mb) mb.RefreshState();
            return c;
        }
        static Type PlaceholderType(Type t) => t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Renderer) ? typeof(MeshRenderer) : t;

        internal Component GetComponentRaw(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            var c = GetComponentRaw(type);
            // On a placeholder object a missing component is added and returned, a Collider as a
            // BoxCollider and a Renderer as a MeshRenderer, unlike Unity, whose GetComponent gives
            // null when the component is absent.
            if (c == null && m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type))
            {
                type = PlaceholderType(type);
                if (!type.IsAbstract && type != typeof(MonoBehaviour)) c = AddComponent(type);
            }
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => m_Components.FindAll(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var a = GetComponentsInChildren(type, includeInactive);
            return a.Length > 0 ? a[0] : null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>(); Collect(type, includeInactive, r); return r.ToArray();
        }
        void Collect(Type type, bool inactive, List<Component> r)
        {
            if (m_Destroyed || !inactive && !activeInHierarchy) return;
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            foreach (var ch in m_Transform.m_Children.ToArray()) ch.gameObject.Collect(type, inactive, r);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponentRaw(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        internal bool Deliver(string name, object value)
        {
            if (!activeInHierarchy) return false;
            bool any = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                var m = EngineHost.FindMethod(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                var ps = m.GetParameters();
                EngineHost.Call(c, m, ps.Length == 0 ? null : new[] { value });
            }
            return any;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Split('/');
            bool anchored = name.StartsWith("/");
            foreach (var root in EngineHost.roots.ToArray())
            {
                var r = FindIn(root, parts, anchored);
                if (r != null) return r;
            }
            return null;
        }
        static GameObject FindIn(GameObject go, string[] parts, bool anchored)
        {
            if (!go.activeInHierarchy) return null;
            if (anchored)
            {
                if (go.m_Name != parts[1]) return null;
                Transform t = go.transform;
                for (int i = 2; i < parts.Length && t != null; i++) t = t.FindActiveChild(parts[i]);
                return t != null ? t.gameObject : null;
            }
            if (go.m_Name == parts[parts.Length - 1])
            {
                Transform t = go.transform; int i = parts.Length - 2;
                for (; i >= 0 && t.m_Parent != null && t.m_Parent.gameObject.m_Name == parts[i]; i--) t = t.m_Parent;
                if (i < 0) return go;
            }
            foreach (var ch in go.transform.m_Children.ToArray())
            {
                var r = FindIn(ch.gameObject, parts, false);
                if (r != null) return r;
            }
            return null;
        }
        public Animation animation => GetComponent<Animation>();
    }
}
