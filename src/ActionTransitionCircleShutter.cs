/*
 * Creates the circular shutter transition overlay. DivisionNum and the screen aspect ratio go into
 * x and z of _ParamRect, and y and w stay 0.
 */
using UnityEngine;

/// <summary>
/// 扩散
/// </summary>
public class ActionTransitionCircleShutter : ActionTransitionSimple
{
    public ActionTransitionCircleShutter(float duration, Texture tex1, Texture tex2, int DivisionNum = 10)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - CircleShutter");
        if (m_uiTex != null)
        {
            Vector4 param = new Vector4(DivisionNum, 0, (float)Screen.width / (float)Screen.height, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
