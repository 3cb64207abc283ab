// Part of the Unity engine stand-in: engine components and assets that hold their values (nothing is drawn or played).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public float depth, fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;
        /// <summary>
        /// Does nothing in this stub, whereas Unity renders the camera's view into its target when
        /// this is called.
        /// </summary>
        public void Render() { }
        float HalfHeight(float z) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(l.x / (h * aspect * 2) + 0.5f, l.y / (h * 2) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            var l = new Vector3((v.x - 0.5f) * h * aspect * 2, (v.y - 0.5f) * h * 2, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
    }

    public sealed class GUILayer : Behaviour { }
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }
    public sealed class Animator : Behaviour { }

    public abstract class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Shared;
        bool m_Instanced;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; m_Instanced = false; } }
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Shared != null) { m_Shared = new Material(m_Shared) { name = m_Shared.name + " (Instance)" }; m_Instanced = true; }
                return m_Shared;
            }
            set { m_Shared = value; m_Instanced = true; }
        }
    }
    public sealed class MeshRenderer : Renderer { }

    public abstract class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }
    }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        /// <summary>
        /// Play, Stop and both PlayOneShot overloads are empty here, so no sound plays and no
        /// playback state changes, unlike Unity's AudioSource.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AnimationState
    {
        public string name;
        public float time, speed = 1f;
    }
    public sealed class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool playAutomatically = true;
        int m_Frame = -1;
        /// <summary>
        /// True only during the frame in which Play ran, since it compares against Time.frameCount;
        /// in Unity it stays true for as long as the clip plays. Play also returns true for any
        /// name here.
        /// </summary>
        public bool isPlaying => m_Frame == Time.frameCount;
        public bool Play(string animation) { m_Frame = Time.frameCount; return true; }
        /// <summary>
        /// Starts playing at once and ignores fadeLength and queue, where Unity waits for the queue
        /// condition before the clip starts.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return new AnimationState { name = animation }; }
        public AnimationState PlayQueued(string animation, QueueMode queue) => CrossFadeQueued(animation, 0, queue);
        public void Stop() { m_Frame = -1; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        Shader() { }
        public static Shader Find(string name)
        {
            // Any name yields a shader, created and cached on first request, so this never returns
            // null, unlike Unity, which returns null for a shader it cannot find.
            if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; name = source.name; m_Props = new Dictionary<string, object>(source.m_Props); }
        internal override void OnCloned() { m_Props = new Dictionary<string, object>(m_Props); }
        T Get<T>(string n, T d) => m_Props.TryGetValue(n, out var v) && v is T t ? t : d;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetFloat(string n, float v) { m_Props[n] = v; }
        public float GetFloat(string n) => Get(n, 0f);
        public void SetVector(string n, Vector4 v) { m_Props[n] = v; }
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public void SetColor(string n, Color v) { m_Props[n] = v; }
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetTexture(string n, Texture v) { m_Props[n] = v; }
        public Texture GetTexture(string n) => Get<Texture>(n, null);
    }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        protected Texture() { }
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }
    public sealed class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
    }
    public sealed class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; this.depth = depth; this.format = format; }
        public void Release() { }
    }

    public enum EventType { MouseUp = 1, Used = 12 }
    public sealed class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public void Use() { type = EventType.Used; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            var e = Event.current;
            if (e == null || e.type != EventType.MouseUp || !position.Contains(e.mousePosition)) return false;
            e.Use();
            return true;
        }
        /// <summary>
        /// Returns the text unchanged, so no typing ever reaches the caller, unlike Unity's text
        /// field.
        /// </summary>
        public static string TextField(Rect position, string text) => text;
    }

    public class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }
    }

    public class AndroidJavaClass : IDisposable
    {
        readonly string m_Class;
        public AndroidJavaClass(string className) { m_Class = className; }
        /// <summary>
        /// Only logs the call here; no Java method runs, and the generic overload always returns
        /// default(T).
        /// </summary>
        public void CallStatic(string methodName, params object[] args) { Debug.Log("AndroidJavaClass " + m_Class + "." + methodName + " (no Android runtime)"); }
        public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
        public void Dispose() { }
    }
}
