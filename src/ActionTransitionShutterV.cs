/*
 * Creates the vertical shutter transition overlay and passes DivisionNum (default 50) as x of
 * _ParamRect.
 */
using UnityEngine;

/// <summary>
/// 垂直
/// </summary>
public class ActionTransitionShutterV : ActionTransitionSimple
{
    public ActionTransitionShutterV(float duration, Texture tex1, Texture tex2, int DivisionNum = 50)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - ShutterV");
        if (m_uiTex != null)
        {
            Vector4 param = new Vector4(DivisionNum, 0, 0, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
