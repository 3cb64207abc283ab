/*
 * Creates the grid transition overlay and logs DivisionNum. When the overlay has a UITexture,
 * DivisionNum is passed as x of _ParamRect.
 */
using UnityEngine;

/// <summary>
/// 网格渐变
/// </summary>
public class ActionTransitionGrid : ActionTransitionSimple
{
    public ActionTransitionGrid(float duration, Texture tex1, Texture tex2, int DivisionNum = 10)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - Grid");
        if (m_uiTex != null)
        {
            Debug.Log("DivisionNum: " + DivisionNum);
            Vector4 param = new Vector4(DivisionNum, 0, 0, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
