// Part of the Unity engine stand-in: Transform (hierarchy and local/world pose).
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_Pos = Vector3.zero, m_Scale = Vector3.one;
        Quaternion m_Rot = Quaternion.identity;

        public Vector3 localPosition { get { return m_Pos; } set { m_Pos = value; } }
        public Quaternion localRotation { get { return m_Rot; } set { m_Rot = value; } }
        public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }
        public Vector3 localEulerAngles { get { return m_Rot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(m_Pos) : m_Pos; }
            set { localPosition = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_Rot : m_Rot; }
            set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale => m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_Scale) : m_Scale;

        public Vector3 TransformPoint(Vector3 p)
        {
            p = m_Rot * Vector3.Scale(m_Scale, p) + m_Pos;
            return m_Parent != null ? m_Parent.TransformPoint(p) : p;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            p = Quaternion.Inverse(m_Rot) * (p - m_Pos);
            return new Vector3(m_Scale.x != 0 ? p.x / m_Scale.x : 0, m_Scale.y != 0 ? p.y / m_Scale.y : 0, m_Scale.z != 0 ? p.z / m_Scale.z : 0);
        }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot set parent: '" + name + "' would become its own ancestor"); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p != null) { var ps = p.lossyScale; localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z); }
                else localScale = ws;
            }
            gameObject.Refresh();
        }
        internal void AttachRaw(Transform p)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = p; p?.m_Children.Add(this);
        }
        internal void Attach(Transform p)
        {
            var go = gameObject;
            if (m_Parent == null) EngineHost.roots.Remove(go);
            AttachRaw(p);
            if (p == null && !go.m_Destroyed) { go.m_Asset = false; EngineHost.roots.Add(go); }
        }

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform c = t.m_Children.Find(x => !x.m_Destroyed && x.gameObject.m_Name == part);
                // A missing child under a placeholder object is made as a new placeholder instead
                // of giving null as Unity does, so any path below a placeholder resolves.
                if (c == null)
                {
                    if (!t.gameObject.m_Placeholder) return null;
                    var go = new GameObject(part, false) { m_Placeholder = true };
                    go.transform.Attach(t); go.Refresh();
                    c = go.transform;
                }
                t = c;
            }
            return t;
        }
        internal Transform FindActiveChild(string n) => m_Children.Find(x => x.gameObject.m_Name == n && x.gameObject.activeInHierarchy);
    }
}
