/*
 * Keeps an NGUI element on screen over a 3D point. Each update projects the point through the 3D
 * camera, shifts it by a screen-space offset, and places the element at that screen position
 * through the UI camera. The point is m_Pos3D, plus the follow transform's position when one is
 * given. An optional scale makes farther points smaller.
 */
using UnityEngine;

/// <summary>
/// NGUI跟随transform
/// </summary>
public class ActionUIFollow3D : ActionInterval
{
    private Transform m_Transform;
    private Camera m_Camera3D;
    private Camera m_CameraUI;
    private Vector3 m_Pos3D;
    private Vector3 m_OffsetUI;
    private Transform m_TransFollow;

    private float m_ScalePlane = -1;  

    public ActionUIFollow3D(float duration, Transform trans, Camera camera3D, Camera cameraUI,   
        Vector3 pos3D, Vector3 offsetUI, Transform followTrans = null , float scalePlane = -1)
        :base(duration)
    {
        m_Transform = trans;
        m_Camera3D = camera3D;
        m_CameraUI = cameraUI;
        m_Pos3D = pos3D;
        m_TransFollow = followTrans;
        m_OffsetUI = offsetUI;
        m_ScalePlane = scalePlane;
    }

    public override void Start()
    {
        base.Start();

        Update(0);
    }

    public override void Update(float ratio)
    {
        if (m_Camera3D != null && m_CameraUI != null && m_Transform != null)
        {
            Vector3 pos3D = m_Pos3D;
            if (m_TransFollow != null)
            {
                // With a follow transform, m_Pos3D acts as an offset from it.
                pos3D += m_TransFollow.position;
            }
            Vector3 posUI = m_Camera3D.WorldToScreenPoint(pos3D);
            posUI += m_OffsetUI;
            // A value of -1 turns scaling off, and any other value, including 0, scales the
            // element.
            if (m_ScalePlane != -1)
            {
                //做了一个简单的缩放处理,达到近大远小的效果
                Vector3 vRenderSpace = m_CameraUI.ScreenToWorldPoint(posUI);
                // E.g. a plane of 10 at z 20 gives a scale of 0.5, while z 50 would give 0.2 and
                // is held at 0.4.
                float s = Mathf.Max(m_ScalePlane / vRenderSpace.z, 0.4f);
                m_Transform.localScale = new Vector3(s, s, s);
            }
            // The depth from the 3D projection is replaced, so the element sits 2 units in front
            // of the UI camera.
            posUI.z = 2;
            m_Transform.position = m_CameraUI.ScreenToWorldPoint(posUI);
        }
    }
}
