/*
 * Shows a modal message popup with one or two buttons and passes button presses to caller-supplied
 * callbacks. The two Create methods load the prefab's bundle on the shared coroutine host and call
 * Init only in the completion delegate, after Awake has wired every button. Init copies the two
 * callbacks into fields that the click handlers and the back key read. It then picks the button
 * group by data.type, may start a confirm countdown, and enlarges the background for long text.
 * Each close path destroys the popup before running its callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UI_CommonPopup : MonoBehaviour {

    CommonPopup m_Data;

    /// <summary>
    /// Run by an1 in either button group; Init sets it from data.callback1.
    /// </summary>
    System.Action m_Callback;
    System.Action m_Callback2;

    /// <summary>
    /// Same flow as CreateCommonPopup, except that it passes false to LoadResBundle and moves the
    /// popup and all its children to layer 8 after Init.
    /// </summary>
    public static void CreateCurtainCommonPopup(CommonPopup data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_CommonPopup>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_CommonPopup>();
            ui.Init(data);
            UICommon.SetLayerWithChild(ui.gameObject, 8);
        }, false));
    }

    public static void CreateCommonPopup(CommonPopup data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_CommonPopup>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_CommonPopup>();
            ui.Init(data);
        }, true));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject, true);
        UIFactory.GrayShade2(-1, gameObject, 0.7f);


        UIEventListener.Get(transform.Find("pannel/anniu1/an1").gameObject).onClick = 
        (go) =>
        {
            UIFactory.DestroyUI<UI_CommonPopup>();
            if(m_Callback != null)
            {
                m_Callback();
            }

        };

        UIEventListener.Get(transform.Find("pannel/anniu/an1").gameObject).onClick =
       (go) =>
       {
           UIFactory.DestroyUI<UI_CommonPopup>();
           if (m_Callback != null)
           {
               m_Callback();
           }

       };

        // an2 exists only in the two-button group and runs callback2, the same thing the back key
        // does in Start.
        UIEventListener.Get(transform.Find("pannel/anniu/an2").gameObject).onClick = 
        (go) =>
        {
            UIFactory.DestroyUI<UI_CommonPopup>();
            if(m_Callback2 != null)
            {
                m_Callback2();
            }
        };
    }

    void Start()
    {
        // Installs a global back-key handler that closes the popup and then runs callback2. It
        // replaces any handler set before; OnDestroy sets it back to null.
        UIFactory.BackKeyCallback = () => { UIFactory.DestroyUI<UI_CommonPopup>(); if (m_Callback2 != null) { m_Callback2(); } };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    void Update()
    {

    }

    /// <summary>
    /// Countdown for type 3. It turns off an1's button, visual state and collider while the label
    /// counts down once per second. With sec 3 and confirm "OK" the label reads OK(3), OK(2),
    /// OK(1), then OK, and an1 is turned back on. With sec 0 or less the loop is skipped and an1 is
    /// re-enabled at once.
    /// </summary>
    IEnumerator waitForSec(int sec)
    {
        transform.Find("pannel/anniu/an1").GetComponent<UIButton>().enabled = false;
        transform.Find("pannel/anniu/an1").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;

        transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < sec; i++)
        {
            transform.Find("pannel/anniu/queren").GetComponent<UILabel>().text = m_Data.confirm + "(" + (sec - i).ToString() + ")";
            yield return new WaitForSeconds(1);
        }
        transform.Find("pannel/anniu/queren").GetComponent<UILabel>().text = m_Data.confirm;
        transform.Find("pannel/anniu/an1").GetComponent<UIButton>().enabled = true;
        transform.Find("pannel/anniu/an1").GetComponent<UIButton>().state = UIButtonColor.State.Normal;

        transform.Find("pannel/anniu/an1").GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Type 1 or 3 keeps the two-button group anniu, and any other value keeps the single-button
    /// group anniu1; the other group is hidden. An empty confirm keeps the prefab's button text.
    /// </summary>
    void Init(CommonPopup data)
    {
        m_Data = data;
        m_Callback = data.callback1;
        m_Callback2 = data.callback2;
        // The default background height, read before any resize. It is the baseline for both the
        // overflow test and the button shift.
        int norheight = transform.Find("pannel/di").GetComponent<UISprite>().height;
        transform.Find("pannel/neirong").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        transform.Find("pannel/neirong").GetComponent<UILabel>().text = data.content;
        if (data.type == 1 || data.type == 3)
        {
            transform.Find("pannel/anniu1").gameObject.SetActive(false);
            if (data.confirm != string.Empty)
            {
                transform.Find("pannel/anniu/queren").GetComponent<UILabel>().text = data.confirm;
            }
            if (data.type == 3)
            {
                StartCoroutine(waitForSec(data.sec));
            }
        }
        else
        {
            transform.Find("pannel/anniu").gameObject.SetActive(false);
            if (data.confirm != string.Empty)
            {
                transform.Find("pannel/anniu1/queren").GetComponent<UILabel>().text = data.confirm;
            }
        }
        // ResizeHeight above lets the label height follow the text, which makes this test
        // possible. Example: default 300 and text 330, which is more than 260. di becomes 370 and
        // di2 becomes 470, and both button groups move down by (470 - 300) / 3 = 56 in integer
        // division.
        if (transform.Find("pannel/neirong").GetComponent<UILabel>().height > norheight - 40)
        {
            transform.Find("pannel/di").GetComponent<UISprite>().height = transform.Find("pannel/neirong").GetComponent<UILabel>().height + 40;
            int oldheight = transform.Find("pannel/di2").GetComponent<UISprite>().height;
            transform.Find("pannel/di2").GetComponent<UISprite>().height = transform.Find("pannel/di").GetComponent<UISprite>().height + 100;
            transform.Find("pannel/anniu").localPosition -= new Vector3(0, (transform.Find("pannel/di2").GetComponent<UISprite>().height - norheight) / 3);
            transform.Find("pannel/anniu1").localPosition -= new Vector3(0, (transform.Find("pannel/di2").GetComponent<UISprite>().height - norheight) / 3);
        }
    }
}
