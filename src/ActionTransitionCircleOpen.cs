/*
 * Creates the opening-circle transition overlay. Its _ParamRect follows the closing circle's
 * layout: centre x, centre y, width over height, and 0.25.
 */
using UnityEngine;

/// <summary>
/// 圆形开场
/// </summary>
public class ActionTransitionCircleOpen : ActionTransitionSimple
{
    public ActionTransitionCircleOpen(float duration, Texture tex1, Texture tex2, float centerX = 0.5f, float centerY = 0.5f)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - CircleOpen");
        if (m_uiTex != null)
        {
            Vector4 param = new Vector4(centerX, centerY, (float)Screen.width/(float)Screen.height, 0.25f);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
