/*
 * Base for the screen transitions, holding the two textures that ActionTransitionSimple.Init
 * stores through SetTexture.
 */
using UnityEngine;

/// <summary>
/// 场景转换(基类)
/// </summary>
public class ActionTransitionBase : ActionInterval
{
    protected Texture m_Texture1;
    protected Texture m_Texture2;

    public ActionTransitionBase(float duration)
        : base(duration)
    {
        // ActionTransitionSimple does its per-step work in Update, which matches this flag being
        // cleared.
        isFixedUpdate = false;
    }

    protected void SetTexture(Texture tex1, Texture tex2)
    {
        m_Texture1 = tex1;
        m_Texture2 = tex2;
    }
}
