/*
 * Picks one of twelve transitions at random and builds it with the two textures and fixed
 * settings. Every transition constructor instantiates its overlay at once, so the chosen overlay
 * already exists when this returns, before the action is added to any handler.
 */
using UnityEngine;

/// <summary>
/// 场景转换
/// </summary>
public class ActionTransitionRandom
{
    /// <summary>
    /// Every call overwrites this field, so it only records the latest pick.
    /// </summary>
    static int m_EffectIndex = UnityEngine.Random.Range(0, 12);
    public static ActionTransitionSimple CreateActionTransitionRandom(Texture tex1, Texture tex2)
    {
        ActionTransitionSimple simple = null;
        // The integer form of Range excludes 12, so the index runs 0 to 11 and the modulo changes
        // nothing. Each of those values has a case, so the result is never null.
        m_EffectIndex = UnityEngine.Random.Range(0, 12);
        switch (m_EffectIndex % 12)
        {
            case 0:
                simple = new ActionTransitionLine(1.0f, tex1, tex2);
                break;
            case 1:
                // Ripple and the circle clock in case 11 last 2 seconds, and the others last 1.
                simple = new ActionTransitionRipple(2.0f, tex1, tex2, 0.5f, 0.5f);
                break;
            case 2:
                simple = new ActionTransitionClock(1.0f, tex1, tex2);
                break;
            case 3:
                simple = new ActionTransitionGrid(1.0f, tex1, tex2, 10);
                break;
            case 4:
                simple = new ActionTransitionShutterH(1.0f, tex1, tex2, 50);
                break;
            case 5:
                simple = new ActionTransitionChess(1.0f, tex1, tex2, 50);
                break;
            case 6:
                simple = new ActionTransitionDissolve(1.0f, tex1, tex2, 10);
                break;
            case 7:
                simple = new ActionTransitionCircleOpen(1.0f, tex1, tex2, 0.5f, 0.5f);
                break;
            case 8:
                simple = new ActionTransitionCircleClose(1.0f, tex1, tex2, 0.5f, 0.5f);
                break;
            case 9:
                simple = new ActionTransitionCircleShutter(1.0f, tex1, tex2, 10);
                break;
            case 10:
                simple = new ActionTransitionShutterV(1.0f, tex1, tex2, 50);
                break;
            case 11:
                simple = new ActionTransitionCircleClock(2.0f, tex1, tex2, 8);
                break;
        }
        return simple;
    }
}
