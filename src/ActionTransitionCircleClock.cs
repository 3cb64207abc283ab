/*
 * Creates the round clock transition overlay and passes half of DivisionNum as x of _ParamRect.
 */
using UnityEngine;

/// <summary>
/// 圆钟
/// </summary>
public class ActionTransitionCircleClock : ActionTransitionSimple
{
    public ActionTransitionCircleClock(float duration, Texture tex1, Texture tex2, int DivisionNum = 8)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - CircleClock");
        if (m_uiTex != null)
        {
            // The halving is integer division: the default 8 gives 4, and an odd 7 gives 3.
            Vector4 param = new Vector4(DivisionNum/2, 0, 0, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
