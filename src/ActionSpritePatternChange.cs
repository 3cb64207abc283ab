/*
 * Cycles an NGUI sprite through numbered frames of an atlas. Start loads the atlas and shows the
 * first frame, and Step advances one frame per interval, wrapping from m_MaxNo back to m_MinNo.
 * Frame names come from formatting m_SprName with the number, e.g. "run_{0}" and 3 give "run_3".
 * The action never finishes on its own, so it must be removed to stop.
 */
using UnityEngine;

/// <summary>
/// 序列帧动画
/// </summary>
public class ActionSpritePatternChange : ActionBase
{
    private UISprite m_Sprite;
    private string m_AtlasPath;
    private string m_SprName;
    private int m_MinNo;
    private int m_MaxNo;
    private int m_CurrentNo;
    private float m_Interval;
    private float m_Timer;

    public ActionSpritePatternChange(UISprite sprite, string atlasPath, string sprName, int minNo, int maxNo, float interval,int startNo = -1)
    {
        m_Sprite = sprite;
        m_AtlasPath = atlasPath;
        m_SprName = sprName;
        m_MinNo = minNo;
        m_MaxNo = maxNo;

        // A startNo of -1 begins at minNo, and a start above maxNo wraps to minNo on the first
        // advance.
        m_CurrentNo = startNo != -1 ? startNo : m_MinNo;
        m_Interval = interval;
    }

    public override void Start()
    {
        // The atlas path must load a GameObject that carries a UIAtlas.
        m_Sprite.atlas = ResourceMgr.GetRes<GameObject>(m_AtlasPath, true).GetComponent<UIAtlas>();
        m_Sprite.spriteName = string.Format(m_SprName, m_CurrentNo.ToString());
    }

    public override void Step(float dt)
    {
        m_Timer += dt;
        if (m_Timer < m_Interval)
            return;
        // Resetting to 0 drops the leftover time: with interval 0.1 and dt 0.03, the frame
        // advances every fourth step and 0.02 s is lost each time.
        m_Timer = 0;

        m_CurrentNo++;
        if (m_CurrentNo > m_MaxNo)
        {
            // With min 1 and max 3, the frames run 1, 2, 3, 1.
            m_CurrentNo = m_MinNo;
        }
        m_Sprite.spriteName = string.Format(m_SprName, m_CurrentNo.ToString());
    }

    public override bool IsDone()
    {
        return false;
    }
}
