/*
 * Creates the dissolve transition overlay. When the overlay has a UITexture, DivisionNum (default
 * 10) is passed as x of _ParamRect.
 */
using UnityEngine;

/// <summary>
/// 扭曲抠图效果
/// </summary>
public class ActionTransitionDissolve : ActionTransitionSimple
{
    public ActionTransitionDissolve(float duration, Texture tex1, Texture tex2, int DivisionNum = 10)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - Dissolve");
        if (m_uiTex != null)
        {
            Vector4 param = new Vector4(DivisionNum, 0, 0, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
