/*
 * Plays a named clip on a legacy Animation through a cross-fade. It reports done through a flag
 * set by Step rather than by elapsed time.
 */
using UnityEngine;

public class ActionPlayAnim : ActionBase
{
    private Animation m_Anim;
    private string m_AnimName;
    private int m_PlayCount;
    private AnimationState m_AnimState;
    private bool m_EndFlag;

    public ActionPlayAnim(Animation anim, string animName, int playCount)
    {
        m_Anim = anim;
        m_AnimName = animName;
        m_PlayCount = playCount;
    }

    public override void Step(float dt)
    {
        // A step acts only while m_Anim is set and no state is held. With plays left, it starts
        // the clip at once with a 0.1 s cross-fade and keeps the returned state; with none left,
        // it raises the end flag. If m_Anim is null, IsDone never becomes true.
        if (m_Anim != null && m_AnimState == null)
        {
            if (m_PlayCount > 0)
            {
                m_AnimState = m_Anim.CrossFadeQueued(m_AnimName, 0.1f, QueueMode.PlayNow);
                m_PlayCount--;
            }
            else
            {
                m_EndFlag = true;
            }
        }
    }

    public override bool IsDone()
    {
        return m_EndFlag;
    }
}
