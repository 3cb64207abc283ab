/*
 * Keeps a GameObject's legacy Animation cycling through a list of clip names: whenever nothing is
 * playing, the whole list is queued again in order. The interval is built with duration 0, and
 * automatic playback is switched off at construction.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 简单循环动作播放
/// 可用于转圈圈播放等
/// </summary>
public class ActionPlayModelAnim : ActionInterval
{
    private GameObject m_Obj;
    private List<string> m_ActionList;

    public ActionPlayModelAnim(GameObject obj, List<string> actionList)
        : base(0)
    {
        m_Obj = obj;
        // obj must be non-null, since its Animation is touched immediately.
        m_Obj.animation.playAutomatically = false;
        m_ActionList = actionList;
    }

    public override void FixedUpdate(float ratio)
    {
        // An empty list queues nothing, and each queued clip waits for the clips before it to
        // complete.
        if (m_Obj != null && !m_Obj.animation.isPlaying)
        {
            for (int i = 0; i < m_ActionList.Count; i++)
            {
                m_Obj.animation.PlayQueued(m_ActionList[i], QueueMode.CompleteOthers);
                m_Obj.animation.wrapMode = WrapMode.Once;
            }
        }
    }
}
