// Part of the Unity engine stand-in: the frame loop and scheduler the player and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        static float s_FixedAccum;
        static string s_DataPath, s_Streaming, s_Persistent;

        public static bool QuitRequested { get; internal set; }
        public static event Action<string, string> LogMessageReceived;
        internal static void RaiseLog(string type, string message) { LogMessageReceived?.Invoke(type, message); }

        public static string DataPath
        {
            get
            {
                if (s_DataPath == null)
                    for (var d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null && s_DataPath == null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets"))) s_DataPath = Path.Combine(d.FullName, "src", "Assets");
                return s_DataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            }
            set { s_DataPath = value; }
        }
        public static string StreamingAssetsPath { get { return s_Streaming ?? DataPath + "/StreamingAssets"; } set { s_Streaming = value; } }
        public static string PersistentDataPath
        {
            get { if (s_Persistent == null) s_Persistent = Path.Combine(Path.GetTempPath(), "game-persistent"); Directory.CreateDirectory(s_Persistent); return s_Persistent; }
            set { s_Persistent = value; PlayerPrefs.Unload(); }
        }

        public static void RunFrame(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            float dt = deltaTime * Time.timeScale;
            // Caps the backlog at ten fixed steps, so one long frame runs at most ten FixedUpdate
            // passes; for a 1 s frame at the default 0.02 s step, only 0.2 s is caught up. Unity
            // limits catch-up with Time.maximumDeltaTime instead.
            s_FixedAccum = Math.Min(s_FixedAccum + dt, Time.fixedDeltaTime * 10);
            while (s_FixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                s_FixedAccum -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var b in Live()) Message(b, "FixedUpdate");
                foreach (var c in coroutines.ToArray()) if (c.m_Wait is WaitForFixedUpdate) Step(c);
            }
            Time.deltaTime = dt; Time.time += dt;
            foreach (var b in behaviours.ToArray())
                if (b.m_On && !b.m_Started && !b.m_Destroyed) { b.m_Started = true; Message(b, "Start"); }
            foreach (var b in Live()) Message(b, "Update");
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.m_Destroyed) { invokes.Remove(i); continue; }
                var m = FindMethod(i.owner.GetType(), i.method, null);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.owner, m, null);
            }
            foreach (var c in coroutines.ToArray())
            {
                if (c.m_Done || c.m_Frame >= Time.frameCount) continue;
                var w = c.m_Wait;
                if (w == null || w is WaitForSeconds && Time.time >= c.m_Until || w is WWW www && www.isDone
                    || !(w is WaitForSeconds || w is WWW || w is WaitForEndOfFrame || w is WaitForFixedUpdate || w is Coroutine))
                    Step(c);
            }
            foreach (var b in Live()) Message(b, "LateUpdate");
            // OnGUI runs at most once per frame, and only when Event.current was set beforehand,
            // after which the event is cleared; Unity calls OnGUI once for each event it
            // processes, several times a frame.
            if (Event.current != null) { foreach (var b in Live()) Message(b, "OnGUI"); Event.current = null; }
            foreach (var c in coroutines.ToArray()) if (c.m_Wait is WaitForEndOfFrame) Step(c);
            foreach (var d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
        }
        static List<MonoBehaviour> Live() => behaviours.FindAll(b => b.m_On && b.m_Started && !b.m_Destroyed);

        public static void Reset()
        {
            foreach (var r in roots.ToArray())
                try { DestroyNow(r); } catch (Exception e) { Debug.LogException(e); }
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            Resources.Clear(); PlayerPrefs.Unload();
            Time.frameCount = 0; Time.time = 0; Time.deltaTime = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; s_FixedAccum = 0;
            QuitRequested = false;
        }

        internal static void ScheduleDestroy(Object o, float t)
        {
            if (!destroys.Exists(d => ReferenceEquals(d.Key, o))) destroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }
        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed || o.m_Dying) return;
            o.m_Dying = true;
            if (o is GameObject go)
            {
                var all = go.GetComponentsInChildren(typeof(Component), true);
                foreach (var c in all) if (c is MonoBehaviour mb && mb.m_On) { mb.m_On = false; Message(mb, "OnDisable"); }
                foreach (var c in all) if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Message(mb, "OnDestroy");
                var gos = go.GetComponentsInChildren(typeof(Transform), true);
                foreach (var c in go.GetComponentsInChildren(typeof(Component), true)) Kill(c);
                foreach (var t in gos) t.gameObject.m_Destroyed = true;
                var tr = go.transform;
                if (tr.m_Parent != null) tr.m_Parent.m_Children.Remove(tr); else roots.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_On) { mb.m_On = false; Message(mb, "OnDisable"); }
                    if (mb.m_Awoken) Message(mb, "OnDestroy");
                }
                Kill(c);
                c.m_GameObject?.m_Components.Remove(c);
            }
            else o.m_Destroyed = true;
        }
        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb); invokes.RemoveAll(i => i.owner == mb);
                StopCoroutines(mb, x => true);
            }
        }

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static void Message(MonoBehaviour b, string name)
        {
            Dictionary<string, MethodInfo> d;
            lock (s_Messages)
                if (!s_Messages.TryGetValue(b.GetType(), out d))
                {
                    d = new Dictionary<string, MethodInfo>();
                    foreach (var n in new[] { "Awake", "Start", "Update", "LateUpdate", "FixedUpdate", "OnGUI", "OnEnable", "OnDisable", "OnDestroy" })
                        d[n] = FindMethod(b.GetType(), n, null, true);
                    s_Messages[b.GetType()] = d;
                }
            var m = d[name];
            if (m == null) return;
            var r = Call(b, m, null);
            if (r is IEnumerator e && (name == "Start" || name == "Awake") && b.m_GameObject.activeInHierarchy) Start(b, e, null);
        }
        internal static MethodInfo FindMethod(Type t, string name, object arg, bool noArgs = false)
        {
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(F))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 || !noArgs && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
                }
            return null;
        }
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                bool more;
                try { more = c.m_Routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.m_Done) return;
                if (!more) { Finish(c); return; }
                object w = c.m_Routine.Current;
                c.m_Wait = w; c.m_Frame = Time.frameCount;
                if (w is WaitForSeconds s) c.m_Until = Time.time + s.m_Seconds;
                else if (w is IEnumerator e)
                {
                    if (!c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Wait = null; return; }
                    c.m_Wait = w = Start(c.m_Owner, e, null);
                }
                if (w is Coroutine child)
                {
                    if (child.m_Done) continue;
                    child.m_Waiter = c;
                }
                return;
            }
        }
        static void Finish(Coroutine c)
        {
            c.m_Done = true; coroutines.Remove(c);
            var w = c.m_Waiter;
            if (w != null && !w.m_Done && w.m_Wait == c) Step(w);
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.ToArray())
                if (c.m_Owner == owner && match(c)) { c.m_Done = true; coroutines.Remove(c); }
        }

        internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
    }
}
