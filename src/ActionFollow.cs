/*
 * Moves the transform each fixed step toward the midpoint of two targets plus an offset. Each step
 * covers a fraction of the remaining gap that grows with elapsed fixed time.
 */
using UnityEngine;

/// <summary>
/// follow
/// </summary>
public class ActionFollow : ActionInterval
{
    private Transform m_Target1;
    private Transform m_Target2;
    private Vector3 m_Offset;
    private float m_SmoothTime;

    public ActionFollow(float duration, float smoothTime, Transform target1, Transform target2, Vector3 offset)
        : base(duration)
    {
        m_Target1 = target1;
        m_Target2 = target2;
        m_Offset = offset;
        m_SmoothTime = smoothTime;
    }

    public override void FixedUpdate(float ratio)
    {
        Vector3 pos = transform.position;

        // If either target is missing, pos stays at the current position and nothing moves.
        if (m_Target1 != null && m_Target2 != null)
        {
            pos = (m_Target1.transform.position + m_Target2.transform.position) / 2 + m_Offset;
        }
        // The passed ratio is ignored. E.g. with smoothTime 0.5, at 0.1 s a step closes 20% of the
        // gap, and from 0.5 s on the transform snaps to the target.
        ratio = Mathf.Clamp01(m_ElapsedFixed / m_SmoothTime);
        transform.position = transform.position * (1 - ratio) + pos * ratio;
    }
}
