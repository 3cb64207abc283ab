/*
 * Animates the field of view of a Camera on the same transform, blending linearly from the value
 * read at first start to m_EndFov in each FixedUpdate.
 */
using UnityEngine;

/// <summary>
/// 相机fov变换
/// </summary>
public class ActionCameraFov : ActionInterval
{
    private float m_StartFov;
    private float m_EndFov;
    private new Camera m_Camera;

    public ActionCameraFov(float duration, float endFov)
        : base(duration)
    {
        m_EndFov = endFov;
    }

    public override void Start()
    {
        base.Start();

        // The camera and its start FOV are looked up only once, so a restarted action blends from
        // the first value read.
        if (m_Camera == null)
        {
            m_Camera = transform.GetComponent<Camera>();
            if (m_Camera != null)
            {
                m_StartFov = m_Camera.fieldOfView;
            }
        }
        if (m_Camera != null)
        {
            FixedUpdate(0);
        }
    }

    public override void FixedUpdate(float ratio)
    {
        // Without a Camera on the transform, every step does nothing.
        if (m_Camera == null)
            return;

        m_Camera.fieldOfView = m_StartFov * (1 - ratio) + m_EndFov * ratio;
    }
}
