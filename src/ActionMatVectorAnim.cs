/*
 * Animates a named vector property on a material from a start Vector4 to an end Vector4. Start
 * writes the start value at once, and each Update writes the linear blend with SetVector.
 */
using UnityEngine;

/// <summary>
/// 材质vector值变化
/// </summary>
public class ActionMatVectorAnim : ActionInterval
{
    private Material m_Material;
    private Vector4 m_StartValue;
    private Vector4 m_EndValue;
    private string m_Name;

    public ActionMatVectorAnim(float duration, Material mat, string name, Vector4 startValue, Vector4 endValue)
        : base(duration)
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
            // Each of the four components is blended by the same ratio, e.g. x going from 0 to 4
            // at ratio 0.5 gives 2.
            Vector4 value = (1 - ratio) * m_StartValue + ratio * m_EndValue;
            m_Material.SetVector(m_Name, value);
        }
    }
}
