/*
 * Moves the transform under constant gravity and bounces it off a horizontal plane in local space.
 * Start fixes the plane height, and each Step integrates velocity and position and reflects the
 * vertical speed on contact. IsDone reports done once the contact count reaches m_BounceTimeLimit.
 */
using UnityEngine;

/// <summary>
/// 弹动
/// </summary>
public class ActionBounce : ActionBase
{
    protected int m_BounceTimeNow = 0;
    protected int m_BounceTimeLimit = 3;
    protected Vector3 m_Velocity = new Vector3(0, 0, 0);
    protected Vector3 m_Gravity = new Vector3(0, -9.8f, 0);
    protected float m_Attenuation = 0.5f;
    protected float m_PlaneOffsetY;
    protected float m_Plane;

    public ActionBounce(Vector3 vel, float gravity, float planeOffsetY,  int bounceTime = 3)
    {
        m_BounceTimeLimit = bounceTime;
        m_Velocity = vel;
        // Only the y of gravity comes from the argument, so pass a negative value to pull
        // downward.
        m_Gravity.y = gravity;
        m_PlaneOffsetY = planeOffsetY;
    }

    public void SetAttenuation(float attenuation)
    {
        m_Attenuation = attenuation;
    }

    public override void Start()
    {
        // A positive offset puts the plane above the start height, so unless the first step lifts
        // the object past it, the object snaps up and a bounce is counted.
        m_Plane = transform.localPosition.y + m_PlaneOffsetY;
    }

    public override void Step(float dt)
    {
        Vector3 currentLocalPosition = transform.localPosition;

        m_Velocity += m_Gravity * dt;
        currentLocalPosition += m_Velocity * dt;

        if (currentLocalPosition.y < m_Plane)
        {
            currentLocalPosition.y = m_Plane;
            m_BounceTimeNow++;
            // Only y is reflected and damped, e.g. -4 on contact with attenuation 0.5 becomes 2,
            // while x and z keep their speed.
            m_Velocity.y = -m_Velocity.y * m_Attenuation;
        }
        transform.localPosition = currentLocalPosition;
    }

    public override bool IsDone()
    {
        // A limit of 0 or less is met before any bounce.
        return m_BounceTimeNow >= m_BounceTimeLimit;
    }
}
