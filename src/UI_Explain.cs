/*
 * Shows a closable explanation panel. Init fills the title and body labels, the body grows
 * downward from its top-left corner to fit its text, and the close button destroys the panel.
 */
using UnityEngine;

public class UI_Explain : MonoBehaviour
{
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);

        UIFactory.GrayShade(-1,gameObject, 0.7f);

        transform.Find("tan/zuo").GetComponent<UILabel>().pivot = UILabel.Pivot.TopLeft;
        transform.Find("tan/zuo").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;

        UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = (go) =>
        {
            UIFactory.DestroyUI<UI_Explain>();
        };

        UITool.UIPopUp(this.gameObject);
    }


    void Start()
    {
  
    }

    void Update()
    { 

    }
    
    void Init(string title, string content)
    {
        transform.Find("tan/biaoti").GetComponent<UILabel>().text = title;
        transform.Find("tan/zuo").GetComponent<UILabel>().text = content;
    }
}
