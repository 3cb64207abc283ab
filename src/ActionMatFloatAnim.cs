/*
 * Animates a named float property on a material linearly from a start value to an end value. Start
 * writes ratio 0 at once, and each Update writes the blend with SetFloat.
 */
using UnityEngine;

/// <summary>
/// 材质float值变化
/// </summary>
public class ActionMatFloatAnim : ActionInterval
{
    private Material m_Material;
    private float m_StartValue;
    private float m_EndValue;
    private string m_Name;

    public ActionMatFloatAnim(float duration, Material mat, string name, float startValue, float endValue)
        :base(duration)
    {
        m_Material = mat;
        m_Name = name;
        m_StartValue = startValue;
        m_EndValue = endValue;
    }

    public override void Start()
    {
        base.Start();

        Update(0);
    }

    public override void Update(float ratio)
    {
        if (m_Material != null)
        {
            // E.g. 0 to 10 at ratio 0.25 gives 2.5, and with a null material nothing is written.
            float value = (1 - ratio) * m_StartValue + ratio * m_EndValue;
            m_Material.SetFloat(m_Name, value);
        }
    }
}
