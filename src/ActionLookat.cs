/*
 * Turns the transform toward the midpoint of two targets plus an offset. It blends from the
 * rotation saved at Start, so the turn is complete once elapsed fixed time reaches m_SmoothTime.
 */
using UnityEngine;

/// <summary>
/// lookat
/// </summary>
public class ActionLookat : ActionInterval
{
    private Transform m_Target1;
    private Transform m_Target2;
    private Vector3 m_Offset;
    Quaternion m_RotBak;
    private float m_SmoothTime;

    public ActionLookat(float duration, float smoothTime, Transform target1, Transform target2 , Vector3 offset)
        :base(duration)
    {
        m_Target1 = target1;
        m_Target2 = target2;
        m_Offset = offset;
        m_SmoothTime = smoothTime;
    }

    public override void Start()
    {
        base.Start();
        
        // Every later blend starts from this rotation, not from the previous step's rotation.
        m_RotBak = transform.rotation;
    }

    public override void FixedUpdate(float ratio)
    {
        if (m_Target1 != null && m_Target2 != null)
        {
            Vector3 lookatTarget = (m_Target1.transform.position + m_Target2.transform.position) / 2 + m_Offset;
            transform.LookAt(lookatTarget);
        }
        ratio = Mathf.Clamp01(m_ElapsedFixed / m_SmoothTime);
        // LookAt has just set the full target rotation. E.g. with smoothTime 1, at 0.25 s a
        // quarter of the turn from the start rotation is applied. Without targets, the blend goes
        // toward the previous step's rotation.
        transform.rotation = Quaternion.Slerp(m_RotBak, transform.rotation, ratio);
    }
}
