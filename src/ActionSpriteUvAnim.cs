/// <summary>
/// UV动画 (要求ui需要是reapet模式)
/// </summary>
public class ActionSpriteUvAnim : ActionInterval
{
    private UISprite m_Spr;

    /// <summary>
    /// spr must be non-null, because Update uses it without a check.
    /// </summary>
    public ActionSpriteUvAnim(float duration, UISprite spr)
        :base(duration)
    {
        m_Spr = spr;
    }

    public override void Start()
    {
        base.Start();

        Update(0);
    }

    public override void Update(float ratio)
    {
        // The raw ratio drives the tiled fill, and Start applies ratio 0 at once.
        m_Spr.TiledFillWithAnim(ratio);
    }
}
