/*
 * Creates the chessboard transition overlay from its prefab. When the overlay has a UITexture,
 * DivisionNum (default 50) is passed as x of the material's _ParamRect.
 */
using UnityEngine;

/// <summary>
/// 国际象棋棋盘效果
/// </summary>
public class ActionTransitionChess : ActionTransitionSimple
{
    public ActionTransitionChess(float duration, Texture tex1, Texture tex2, int DivisionNum = 50)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - Chess");
        if (m_uiTex != null)
        {
            Vector4 param = new Vector4(DivisionNum, 0, 0, 0);
            m_uiTex.material.SetVector("_ParamRect", param);
        }
    }
}
