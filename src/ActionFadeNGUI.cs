/*
 * Fades the alpha of an NGUI widget toward m_EndAlpha, and also the alpha of a panel on the same
 * transform when one exists. Start finds the components and stores the starting alpha in
 * m_Color.a, and Update blends from it while keeping the widget's stored RGB. The start alpha is
 * the given value when it is non-negative, otherwise the panel alpha if a panel exists, otherwise
 * the widget's own alpha.
 */
using UnityEngine;

/// <summary>
/// NGUI渐显渐隐
/// </summary>
public class ActionFadeNGUI : ActionInterval
{
    private float m_StartAlpha;
    private float m_EndAlpha;
    private Color m_Color;
    private UIWidget m_Widget;
    private UIPanel m_Panel;


    public ActionFadeNGUI(float duration, float startAlpha, float endAlpha)
        :base(duration)
    {
        m_StartAlpha = startAlpha;
        m_EndAlpha = endAlpha;
    }

    public override void Start()
    {
        base.Start();

        if (m_Widget == null)
        {
            m_Widget = transform.GetComponent<UIWidget>();
            if (m_Widget != null)
            {
                m_Color = m_Widget.color;
            }
            else 
            {
                // A widget is added when none exists, so m_Widget is set once Start has run.
                m_Widget = transform.gameObject.AddComponent<UIWidget>();
                m_Color = m_Widget.color;
            }
        }
        if (m_Widget != null && m_StartAlpha >= 0)
        {
            m_Color.a = m_StartAlpha;
        }
        if (m_Panel == null)
        {
            m_Panel = transform.GetComponent<UIPanel>();
            if (m_Panel != null)
            {
                // A panel found for the first time replaces the widget alpha as the start value,
                // but a cached panel is not re-read on restart.
                m_Color.a = m_Panel.alpha;
            }
        }
        if (m_Panel != null && m_StartAlpha >= 0)
        {
            m_Color.a = m_StartAlpha;
        }
    }

    public override void Update(float ratio)
    {
        if (m_Widget != null)
        {
            Color color = m_Color;
            // E.g. start 0.2, end 1 and ratio 0.5 give 0.6.
            color.a = m_Color.a * (1 - ratio) + m_EndAlpha * ratio;
            m_Widget.color = color;
        }
        if (m_Panel != null)
        {
            m_Panel.alpha = m_Color.a * (1 - ratio) + m_EndAlpha * ratio;
        }
    }
}
