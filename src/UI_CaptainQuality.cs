/*
 * Opens a popup panel. Create starts a coroutine that loads the panel's resource bundle, then
 * builds the panel and passes type and str to Init. Awake runs before Init: it fits the panel to
 * the screen, adds a 0.7 gray shade, makes the "tan/guanbi" button destroy the panel and plays the
 * pop-up effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptainQuality : MonoBehaviour
{
    /// <summary>
    /// Only Init reads type and str. With the defaults (0 and ""), "tan/baise" is hidden and str is
    /// never shown.
    /// </summary>
    public static void Create(int type = 0, string str = "")
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetList = new List<string>();
        assetList.Add(UIFactory.GetResPath<UI_CaptainQuality>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(assetList, delegate
        {
            UI_CaptainQuality ui = UIFactory.CreateGetUI<UI_CaptainQuality>();
            ui.Init(type, str);
        }));
    }
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UIEventListener.Get(gameObject.transform.Find("tan/guanbi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_CaptainQuality>();
        };
        UITool.UIPopUp(gameObject);
    }
    void Start()
    {
    }

    void Update()
    {
    }

    private void Init(int type, string str)
    {
        // Type 1 hides "tan/zuobiao" and shows str in "tan/baise", pivoted top-left and growing in
        // height to fit the text. Any other type only hides "tan/baise".
        if (type == 1)
        {
            gameObject.transform.Find("tan/zuobiao").gameObject.SetActive(false);
            gameObject.transform.Find("tan/baise").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            gameObject.transform.Find("tan/baise").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
            gameObject.transform.Find("tan/baise").GetComponent<UILabel>().text = str;
        }
        else
        {
            gameObject.transform.Find("tan/baise").gameObject.SetActive(false);
        }
        
    }

}
