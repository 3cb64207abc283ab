// Stands in for the NGUI plug-in (the renderer's side): widgets, panels, scroll views, inputs and event listeners hold what the scripts set; nothing is drawn
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100, mHeight = 100;
    public int depth;
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int width { get { return mWidth; } set { mWidth = Math.Max(2, value); OnResize(); } }
    public int height { get { return mHeight; } set { mHeight = Math.Max(2, value); OnResize(); } }
    public void SetDimensions(int w, int h) { mWidth = Math.Max(2, w); mHeight = Math.Max(2, h); OnResize(); }
    protected virtual void OnResize() { }
    internal static Vector2 Offset(Pivot p) => new Vector2((int)p % 3 * 0.5f, 1 - (int)p / 3 * 0.5f);
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            Vector2 d = Vector2.Scale(Offset(value) - Offset(mPivot), new Vector2(mWidth, mHeight));
            mPivot = value;
            Vector3 p = transform.localPosition, s = transform.localScale;
            transform.localPosition = new Vector3(Mathf.Round(p.x + d.x * s.x), Mathf.Round(p.y + d.y * s.y), p.z);
        }
    }
    public Vector4 drawingDimensions
    {
        get { Vector2 o = Offset(mPivot); float x = -o.x * mWidth, y = -o.y * mHeight; return new Vector4(x, y, x + mWidth, y + mHeight); }
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 24, mSpacingY;
    [SerializeField] Overflow mOverflow;
    [SerializeField] Vector2 mPrinted;
    public Font trueTypeFont;
    public NGUIText.Alignment alignment;
    public Effect effectStyle;
    public Vector2 effectDistance = Vector2.one;
    public string text { get { return mText; } set { mText = value ?? ""; ProcessAndRequest(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; ProcessAndRequest(); } }
    public int spacingY { get { return mSpacingY; } set { mSpacingY = value; ProcessAndRequest(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; ProcessAndRequest(); } }
    public Vector2 printedSize => mPrinted;
    protected override void OnResize() { if (mOverflow != Overflow.ResizeFreely) ProcessAndRequest(); }

    /// <summary>
    /// Every character counts as fontSize wide and each line as fontSize tall, after color and
    /// [b]/[i]/[s]/[u] tags are stripped, unlike NGUI, which measures the font's glyphs; e.g. ten
    /// characters at size 24 are 240 wide, so at width 100 they take three lines and, with spacingY
    /// 0, 72 high.
    /// </summary>
    public void ProcessAndRequest()
    {
        float wrap = mOverflow == Overflow.ResizeFreely ? float.MaxValue : mWidth, w = 0;
        int lines = 0;
        foreach (string s in Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-|/?[bisu])\]", "").Split('\n'))
        {
            float lw = s.Length * mFontSize;
            lines += Math.Max(1, (int)Math.Ceiling(lw / wrap));
            w = Math.Max(w, Math.Min(lw, wrap));
        }
        float h = lines * (mFontSize + mSpacingY) - mSpacingY;
        if (mOverflow == Overflow.ResizeFreely) mWidth = Math.Max(2, Mathf.CeilToInt(w));
        if (mOverflow >= Overflow.ResizeFreely) mHeight = Math.Max(2, Mathf.CeilToInt(h));
        else if (h > mHeight) { float k = mHeight / h; w = mOverflow == Overflow.ShrinkContent ? w * k : w; h = mHeight; }
        mPrinted = new Vector2(w, h);
    }

    public static GameObject dealPos(UILabel lbl, string text, bool right = false, string color = "[0000ff]") => null;
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public UIAtlas atlas;
    public string spriteName;
    public Type type;
    public float fillAmount = 1;
    public bool invert;
    public Material material => atlas != null ? atlas.spriteMaterial : null;
    public void TiledFillWithAnim(float ratio) { }
}

public class UITexture : UIWidget
{
    public Material material = new Material((Shader)null); // blank, as the absent art's material
}

[Serializable]
public class UISpriteData
{
    public string name;
    public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    public Texture texture => spriteMaterial != null ? spriteMaterial.mainTexture : null;
    public UISpriteData GetSprite(string name) => mSprites.Find(s => s.name == name);
}

public class UIDrawCall
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }
    public int renderQueue;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
    public int depth;
    public UIDrawCall.Clipping clipping;
    public Vector4 baseClipRegion = new Vector4(0, 0, 300, 200);
    public Vector2 clipOffset;
    public float height => clipping != UIDrawCall.Clipping.None ? baseClipRegion.w : Screen.height;
    /// <summary>
    /// Builds a new draw call on every call, its render queue 3000 plus the count of distinct
    /// widget depths below w's, unlike NGUI, which returns the panel's existing draw call holding
    /// the widget; e.g. depths 0, 0 and 5 under a widget of depth 7 give 3002.
    /// </summary>
    public UIDrawCall FindDrawCall(UIWidget w) =>
        new UIDrawCall { renderQueue = 3000 + GetComponentsInChildren<UIWidget>().Select(o => o.depth).Where(d => d < w.depth).Distinct().Count() };
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public delegate void OnDragNotification();
    public Movement movement;
    public OnDragNotification onDragFinished;
    Action mPullTop, mPullBottom;
    bool mPressed, mDragStarted;
    public Movement _movement { get { return movement; } set { movement = value; } }
    public bool isDragging => mPressed && mDragStarted;
    public void SetCallback1(Action pulledPastTop) { mPullTop = pulledPastTop; }
    public void SetCallback2(Action pulledPastBottom) { mPullBottom = pulledPastBottom; }
    public void Drag() { if (mPressed) mDragStarted = true; }

    /// <summary>
    /// Releasing after a drag shifts the content at once by its overshoot, and only for Vertical
    /// movement, where NGUI's scroll view springs it back over several frames; e.g. with the clip
    /// top at 100 and the content's top at 80, it moves up 20 and calls the pulled-past-top
    /// callback.
    /// </summary>
    public void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed || !mDragStarted) return;
        mDragStarted = false;
        UIPanel p = GetComponent<UIPanel>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        float top = p.baseClipRegion.y + p.clipOffset.y + p.baseClipRegion.w / 2, bottom = top - p.baseClipRegion.w;
        float down = top - b.max.y, up = Math.Min(b.max.y - top, b.min.y - bottom), move = 0;
        if (movement == Movement.Vertical && down > 0) { move = down; mPullTop?.Invoke(); }
        else if (movement == Movement.Vertical && up > 0) { move = -up; mPullBottom?.Invoke(); }
        transform.localPosition += new Vector3(0, move);
        p.clipOffset -= new Vector2(0, move);
        onDragFinished?.Invoke();
    }

    public void ResetPosition()
    {
        UIPanel p = GetComponent<UIPanel>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 r = p.baseClipRegion;
        float cx = r.x + p.clipOffset.x, cy = r.y + p.clipOffset.y;
        float ox = movement == Movement.Vertical ? cx : b.min.x + r.z / 2, oy = movement == Movement.Horizontal ? cy : b.max.y - r.w / 2;
        transform.localPosition += new Vector3(cx - ox, cy - oy);
        p.clipOffset = new Vector2(ox - r.x, oy - r.y);
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
    public bool canDrag = true;
    public void OnDrag2() { (scrollView != null ? scrollView : GetComponentInParent<UIScrollView>())?.Drag(); }
}

/// <summary>
/// Empty here, so nothing springs, unlike NGUI, whose SpringPanel moves a panel toward a target
/// over frames.
/// </summary>
public class SpringPanel : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }
    public Color defaultColor = Color.white;
    public State state;
}

public class UIButton : UIButtonColor
{
    public bool isEnabled
    {
        get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
        // Sets only the state field and tints nothing, unlike NGUI, where switching to Disabled or
        // Normal also changes the button's color.
        set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; state = value ? State.Normal : State.Disabled; }
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback mCall;
    public EventDelegate(Callback call) { mCall = call; }
    public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d?.mCall?.Invoke(); }
}

public class UIInput : MonoBehaviour
{
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name, Filename }
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
    public static int IMEType;
    public static Action ConfirmCallback;
    public UILabel label;
    public Validation validation;
    public KeyboardType keyboardType;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mValue = "";
    public string value
    {
        get { return mValue; }
        // Stores the text without applying validation or characterLimit, unlike NGUI's UIInput,
        // which validates and truncates a new value.
        set { if (mValue == (value ?? "")) return; mValue = value ?? ""; if (label != null) label.text = mValue; EventDelegate.Execute(onChange); }
    }
    public void OnSelectEvent() { }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }
    public GameObject container;
    public Side side = Side.Center;
    public Vector2 pixelOffset;
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans) => CalculateRelativeWidgetBounds(trans, false);

    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled) continue;
            Vector4 d = w.drawingDimensions;
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(new Vector3(i < 2 ? d.x : d.z, i % 2 == 0 ? d.y : d.w)));
                if (any) b.Encapsulate(p); else { b = new Bounds(p, Vector3.zero); any = true; }
            }
        }
        return b;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }

    public static UIEventListener Get(GameObject go, string clickSound, bool pressEffect = true) => Get(go);
}

public class UICamera : MonoBehaviour
{
    public static Vector3 lastWorldPosition;
}
