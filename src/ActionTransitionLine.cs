/*
 * Creates the lines transition overlay from its prefab, with only the shared parameters that
 * ActionTransitionSimple sets.
 */
using UnityEngine;

/// <summary>
/// 横线效果
/// </summary>
public class ActionTransitionLine : ActionTransitionSimple
{
    public ActionTransitionLine(float duration, Texture tex1, Texture tex2)
        :base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - Lines");
    }
}
