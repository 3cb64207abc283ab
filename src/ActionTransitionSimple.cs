/*
 * Each derived constructor calls Init, which instantiates the overlay prefab, sizes it and gives
 * its material both textures; the derived constructor then sets _ParamRect. Update feeds the ratio
 * and duration to the shader as _Param. IsDone destroys the overlay once elapsed time reaches the
 * duration. If the prefab or its UITexture is missing, the action still runs for its duration but
 * draws nothing.
 */
using UnityEngine;

/// <summary>
/// 简化的基类
/// </summary>
public class ActionTransitionSimple : ActionTransitionBase
{
    protected GameObject m_Root;
    protected UITexture m_uiTex;

    public ActionTransitionSimple(float duration)
        : base(duration)
    {

    }

    protected void Init(Texture tex1, Texture tex2, string prefabName)
    {
        Object prefab = Resources.Load(prefabName);
        if (prefab != null)
        {
            // The overlay is instantiated at construction time, before the action starts.
            m_Root = GameObject.Instantiate(prefab) as GameObject;
        }
        if (m_Root != null)
        {
            m_uiTex = m_Root.GetComponent<UITexture>();
        }
        if (m_uiTex != null)
        {
            Vector2 resolution = UICommon.CaluAutoFitScale(true);
            // E.g. a 1136 by 640 screen with resolution (1, 1) gives 1138 by 642, with 2 pixels
            // added after rounding up.
            m_uiTex.SetDimensions((int)Mathf.Ceil(640f / Screen.height * Screen.width / resolution.x) + 2, (int)Mathf.Ceil(640f / resolution.y) + 2);
            BoxCollider boxCollider = m_uiTex.gameObject.AddComponent<BoxCollider>();
            // The collider size is fixed at 640 by 1136 and does not follow the computed
            // dimensions.
            boxCollider.size = new Vector3(640f, 1136f, 1);

            //载入传进来的第一张纹理
            SetTexture(tex1, tex2);
            if (m_Texture1 != null)
            {
                m_uiTex.material.SetTexture("_MainTex1", m_Texture1);
            }

            //载入传进来的最后一章纹理
            if (m_Texture2 != null)
            {
                m_uiTex.material.SetTexture("_MainTex2", m_Texture2);
            }
        }
    }

    public override void Update(float ratio)
    {
        if(m_uiTex != null)
        {
            Vector4 param = new Vector4(ratio, m_Duration, 0, 0);
            // x carries the ratio and y carries the total duration.
            m_uiTex.material.SetVector("_Param", param);

            // Turning the object off and on runs its OnDisable and OnEnable on every update.
            m_uiTex.gameObject.SetActive(false);
            m_uiTex.gameObject.SetActive(true);
        }
    }

    public override bool IsDone()
    {
        bool b = m_Elapsed >= m_Duration;
        if (b && m_Root != null)
        {
            // Clearing the fields makes later Update calls do nothing and stops the overlay from
            // being destroyed twice.
            GameObject.Destroy(m_Root);
            m_Root = null;
            m_uiTex = null;
        }
        return b;
    }
}
