/*
 * Shows two kinds of tip from one UI_Tips instance obtained through UIFactory. ShowTips places a
 * tooltip with a pointer triangle beside a widget through setTips and initTips. MessageHint clones
 * the tip panel under "UI Root" and floats it upward while fading, then destroys it. Awake caches
 * the children and hides the triangles and labels, so each path enables only what it uses.
 */
using System;
using UnityEngine;

public class UI_Tips : MonoBehaviour 
{
    /// <summary>
    /// Side of the target the tooltip appears on; setTips uses it to pick the triangle, the pivots
    /// and the offsets.
    /// </summary>
    public enum TipsTriDir
    {
        TopLeft,
        TopRight,
        Left,
        BottomLeft,
        BottomRight,
        Right,
    }
    
    private GameObject m_TipsObj = null;
    private UILabel m_uiLabelTips = null;
    private UILabel m_uiLabelIconName = null;
    private UILabel m_uiLabelIconText = null;
    private UILabel m_uiLabelItemName = null;
    private GameObject m_TriangleBottom = null;
    private GameObject m_TriangleLeft = null;
    private GameObject m_TriangleTop = null;
    private GameObject m_TriangleRight = null;
    private GameObject m_Icon = null;
    /// <summary>
    /// Scale returned by ScreenAutoFit; setTips multiplies maxW by its x.
    /// </summary>
    private Vector2 m_ScreenScale;
    private GameObject m_bg;

	// Use this for initialization
	void Awake () 
    {
        m_ScreenScale = UICommon.ScreenAutoFit(gameObject);
        m_TipsObj = transform.Find("tishi").gameObject;
        m_TriangleBottom = m_TipsObj.transform.Find("sanjiao").gameObject;
        m_TriangleBottom.SetActive(false);
        m_TriangleLeft = m_TipsObj.transform.Find("sanjiao1").gameObject;
        m_TriangleLeft.SetActive(false);
        m_TriangleTop = m_TipsObj.transform.Find("sanjiao3").gameObject;
        m_TriangleTop.SetActive(false);
        m_TriangleRight = m_TipsObj.transform.Find("sanjiao2").gameObject;
        m_TriangleRight.SetActive(false);
        m_Icon = m_TipsObj.transform.Find("tubiao").gameObject;
        m_uiLabelIconName = m_TipsObj.transform.Find("xingxitishi").GetComponent<UILabel>();
        m_uiLabelIconName.gameObject.SetActive(false);
        m_uiLabelIconText = m_TipsObj.transform.Find("daojumingzii").gameObject.GetComponent<UILabel>();
        m_uiLabelIconText.gameObject.SetActive(false);
        m_uiLabelItemName = m_TipsObj.transform.Find("xingxitishi1").gameObject.GetComponent<UILabel>();
        m_uiLabelItemName.gameObject.SetActive(false);
        m_bg = m_TipsObj.transform.Find("xingxitishi_bg").gameObject;

        // Default setup for MessageHint's single centered line; initTips switches the label to
        // fixed width with ResizeHeight for tooltips.
        m_uiLabelTips = transform.Find("tishi/tishiyu").GetComponent<UILabel>();
        m_uiLabelTips.fontSize = 24;
        m_uiLabelTips.transform.localPosition = new Vector3(0, 0, 0);
        m_uiLabelTips.alignment = NGUIText.Alignment.Center;
        m_uiLabelTips.pivot = UIWidget.Pivot.Center;
        m_uiLabelTips.overflowMethod = UILabel.Overflow.ResizeFreely;
        m_uiLabelTips.gameObject.SetActive(false);
	}

    void Start ()
    {
    }

    public static void ShowTips(GameObject parent, TipsTriDir dir, string des, int maxW)
    {
        // Parents without a UIWidget get no tooltip.
        if (parent.GetComponent<UIWidget>() == null)
        {
            return;
        }

        Vector3 screenPos = new Vector3(0f, 0f ,0f);
        UI_Tips ui = UIFactory.CreateGetUI<UI_Tips>();

        // Saved so the parent can be put back after its pivot and position are changed temporarily
        // to read a screen point.
        Vector3 parentPosMem = new Vector3(parent.transform.localPosition.x, parent.transform.localPosition.y, 0f);

        switch (dir)
        {
            case TipsTriDir.BottomLeft:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.TopLeft;
                // Switches the pivot, shifts 24 units, and takes the screen position of the
                // resulting transform as the tooltip anchor.
                parent.transform.localPosition += new Vector3(0f, 24f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            case TipsTriDir.Left:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Right;
                parent.transform.localPosition += new Vector3(24f, 0f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            case TipsTriDir.TopLeft:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.BottomLeft;
                parent.transform.localPosition += new Vector3(0f, -24f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            case TipsTriDir.TopRight:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.BottomRight;
                parent.transform.localPosition += new Vector3(0f, -24f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            case TipsTriDir.Right:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
                parent.transform.localPosition += new Vector3(-24f, 0f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            case TipsTriDir.BottomRight:
                parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.TopRight;
                parent.transform.localPosition += new Vector3(0f, 24f, 0f);
                screenPos = UICommon.GetScreenPos(parent.transform.position);
                break;
            // An unknown direction leaves screenPos at zero, and setTips draws nothing for it.
            default:
                break;
        }

        ui.setTips(screenPos, dir, des, maxW);

        // Pivot is always set to Center here, so a parent that used another pivot ends up
        // centered.
        parent.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
        parent.transform.localPosition = parentPosMem;
    }

    public static void CloseTips()
    {
        UIFactory.DestroyUI<UI_Tips>();
    }


    /// <summary>
    /// The parent argument is replaced by the object named "UI Root", so callers may pass null, as
    /// ClickUse does.
    /// </summary>
    public static void MessageHint(GameObject parent, string des)
    {
        UI_Tips ui = UIFactory.CreateGetUI<UI_Tips>();
        ui.setTips(des);
        GameObject _go = ui.getTipsObj();
        // Animates a copy of the tip panel placed 100 units below the root center, with its own
        // UIPanel, depth and layer 8, while the original is hidden.
        GameObject bg = GameObject.Instantiate(_go) as GameObject;



        parent = GameObject.Find("UI Root") ;
        
        bg.transform.parent = parent.transform;
        bg.transform.localScale = new Vector3(1.0f, 1f, 1f);
        bg.transform.localPosition = new Vector3(0, -100, 0);
        bg.SetActive(true);
        bg.AddComponent<UIPanel>();
        
        UIFactory.SetDepth(bg);
        _go.SetActive(false);
        UICommon.SetLayerWithChild(bg, 8);
        
        for( int i=0;i<bg.transform.childCount;i++)
        {
            Transform child = bg.transform.GetChild(i);
            UIWidget uiW = child.GetComponent<UIWidget>() ;
            if (uiW != null)
            {
                // Each child widget rises 30 units over 0.5 s and, after a 1 s wait, fades over
                // 0.5 s.
                ActionMoveBy move = new ActionMoveBy(0.5f,new Vector3(0,30f,0));
                ActionInterval taction = new ActionInterval(1f);
                ActionFadeOutNGUI fadeout = new ActionFadeOutNGUI(0.5f, 1f);                
                
                //移动上去
                iAction.AddAction(child.gameObject,move);
                
                //渐灭
                ActionSequence sequence = new ActionSequence(taction,fadeout);
                iAction.AddAction(child.gameObject,sequence);

            
            }
        }
        // After 1 second, the UI_Tips instance and the clone are both destroyed.
        iAction.AddActionCallbackDelay(bg,1.0f,()=>{
            UIFactory.DestroyUI<UI_Tips>();	
            UnityEngine.Object.Destroy(bg);
        });
    }

    /// <summary>
    /// Places bg at parentPos and the triangle and label at given offsets from it. The label width
    /// is fixed at maxW and its height grows with the text, and bg is sized to the label plus 40 by
    /// 20: maxW 300 with a 66-high label gives 340 by 86.
    /// </summary>
    private void initTips(Vector3 parentPos, GameObject tri, UISprite bg, UILabel tips, string des, 
        Vector3 triPos, Vector3 tipsPos, int maxW)
    {
        bg.gameObject.transform.localPosition = parentPos;
        bg.gameObject.SetActive(true);
        tri.transform.localPosition = parentPos + triPos;
        tri.SetActive(true);
        tips.width = maxW;
        tips.overflowMethod = UILabel.Overflow.ResizeHeight;
        tips.text = des;
        tips.fontSize = 18;
        tips.gameObject.transform.localPosition = parentPos + tipsPos;
        tips.gameObject.SetActive(true);
        bg.SetDimensions(tips.width + 40, tips.height + 20);
    }

    public void setTips(Vector3 parentPos, TipsTriDir dir, string des, int maxW)
    {
        // Scales the requested width to the screen: 200 with a scale x of 1.5 gives 300.
        maxW = (int)(maxW * m_ScreenScale.x);

        GameObject uiRoot = GameObject.Find("UI Root");
        // Reparented under "UI Root" at the origin, so parentPos is read relative to the root.
        gameObject.transform.parent = uiRoot.transform;
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
        gameObject.transform.Find("tishi").localPosition = new Vector3(0, 0, 0);
        UICommon.SetLayerWithChild(gameObject, 8);

        switch (dir)
        {
            // Offsets mirror by side: BottomRight uses triangle (-49,-9) and label (-20,10), while
            // BottomLeft uses (49,-9) and (20,10).
            case TipsTriDir.BottomRight:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomRight;
                m_uiLabelTips.pivot = UIWidget.Pivot.BottomRight;
                m_uiLabelTips.alignment = NGUIText.Alignment.Right;
                initTips(parentPos, m_TriangleBottom, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(-49f, -9f, 0f), new Vector3(-20f, 10f, 0f), maxW);
                break;
            case TipsTriDir.BottomLeft:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomLeft;
                m_uiLabelTips.pivot = UIWidget.Pivot.BottomLeft;
                m_uiLabelTips.alignment = NGUIText.Alignment.Left;
                initTips(parentPos, m_TriangleBottom, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(49f, -9f, 0f), new Vector3(20f, 10f, 0f), maxW);
                break;
            case TipsTriDir.Left:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
                m_uiLabelTips.pivot = UIWidget.Pivot.Left;
                m_uiLabelTips.alignment = NGUIText.Alignment.Left;
                initTips(parentPos, m_TriangleLeft, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(-9f, -2f, 0f), new Vector3(20f, 0f, 0f), maxW);
                break;
            case TipsTriDir.TopRight:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.TopRight;
                m_uiLabelTips.pivot = UIWidget.Pivot.TopRight;
                m_uiLabelTips.alignment = NGUIText.Alignment.Right;
                initTips(parentPos, m_TriangleTop, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(-49f, 9f, 0f), new Vector3(-20f, -10f, 0f), maxW);
                break;
            case TipsTriDir.TopLeft:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.TopLeft;
                m_uiLabelTips.pivot = UIWidget.Pivot.TopLeft;
                m_uiLabelTips.alignment = NGUIText.Alignment.Left;
                initTips(parentPos, m_TriangleTop, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(49f, 9f, 0f), new Vector3(20f, -10f, 0f), maxW);
                break;
            case TipsTriDir.Right:
                m_bg.GetComponent<UISprite>().pivot = UIWidget.Pivot.Right;
                m_uiLabelTips.pivot = UIWidget.Pivot.Right;
                m_uiLabelTips.alignment = NGUIText.Alignment.Right;
                initTips(parentPos, m_TriangleRight, m_bg.GetComponent<UISprite>(), m_uiLabelTips, des, new Vector3(9f, -2f, 0f), new Vector3(-20f, 0f, 0f), maxW);
                break;
            default:
                break;
        }
    }

    public void setTips(string des)
    {
        m_uiLabelTips.gameObject.SetActive(true);
        m_uiLabelTips.text = des;
        // Sizes bg to the label's drawn extent plus 40 by 20: a 200 by 30 label gives 240 by 50.
        m_bg.GetComponent<UISprite>().SetDimensions((int)(m_uiLabelTips.drawingDimensions.z - m_uiLabelTips.drawingDimensions.x) + 40, (int)(m_uiLabelTips.drawingDimensions.w - m_uiLabelTips.drawingDimensions.y) + 20);
    }

    /// <summary>
    /// The cached panel that MessageHint clones.
    /// </summary>
    public GameObject getTipsObj()
    {
        return m_TipsObj;
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}
}
