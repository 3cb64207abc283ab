/*
 * Creates the clock transition overlay from its prefab, with no extra shader parameters.
 */
using UnityEngine;

/// <summary>
/// 表效果
/// </summary>
public class ActionTransitionClock : ActionTransitionSimple
{
    public ActionTransitionClock(float duration, Texture tex1, Texture tex2)
        : base(duration)
    {
        Init(tex1, tex2, "Prefabs/Transition/Transition - Clock");
    }
}
