/*
 * CaptainExchangeConfirm carries the values for a confirmation dialog. UI_CaptainExchangeConfirm
 * loads its bundle, creates the dialog and passes those values to Init. Init sets the two icons,
 * shows up to five stars, formats the localized text with the name and writes "cnt1/cnt2". The
 * confirm button invokes the stored callback and then destroys the dialog; the cancel button and
 * the back key only destroy it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CaptainExchangeConfirm
{


    public int icon;
    public string name;
    public int star;
    public int cnt1;
    public int cnt2;
    public int itemIcon;


    /// <summary>
    /// Copies the six arguments into a new instance with no validation.
    /// </summary>
    public static CaptainExchangeConfirm createData(int icon, string name, int star, int cnt1, int cnt2, int itemIcon)
    {
        CaptainExchangeConfirm data = new CaptainExchangeConfirm();
        data.icon = icon;
        data.name = name;
        data.star = star;
        data.cnt1 = cnt1;
        data.cnt2 = cnt2;
        data.itemIcon = itemIcon;
        return data;
    }
}
public class UI_CaptainExchangeConfirm : MonoBehaviour
{
    /// <summary>
    /// Assigned in Init. The confirm handler calls it without a null check, so it must be set
    /// before that button is clicked.
    /// </summary>
    System.Action m_Callback;

    public static void CreateCaptainExchangeConfirm(CaptainExchangeConfirm data, System.Action callback)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> reInfos = new List<string>();
        reInfos.Add(UIFactory.GetResPath<UI_CaptainExchangeConfirm>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(reInfos, delegate ()
       {
           var ui = UIFactory.CreateGetUI<UI_CaptainExchangeConfirm>();
           ui.Init(data, callback);
       }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);

        // Shades the background behind the dialog at 0.7 and runs the pop-up effect once the
        // handlers are wired.
        UIFactory.GrayShade(-1, gameObject, 0.7f);

        UIEventListener.Get(transform.Find("tan/anniu/an1").gameObject).onClick = delegate (GameObject _obj)
        {
            // The callback runs before the dialog is destroyed, so anything it opens appears while
            // this dialog still exists.
            m_Callback();
            UIFactory.DestroyUI<UI_CaptainExchangeConfirm>();
        };
        UIEventListener.Get(transform.Find("tan/anniu/an").gameObject).onClick = delegate (GameObject _obj)
        {
            UIFactory.DestroyUI<UI_CaptainExchangeConfirm>();

        };

        UITool.UIPopUp(gameObject);
    }

    void Start()
    {
        // The back key is routed to close this dialog; OnDestroy clears it so the global hook does
        // not outlive the dialog.
        UIFactory.BackKeyCallback = delegate ()
        {
            UIFactory.DestroyUI<UI_CaptainExchangeConfirm>();
        };
    }
    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }


    void Update()
    {

    }

    void Init(CaptainExchangeConfirm data, System.Action callback)
    {
        UITool.ChangeSprIcon(transform.Find("touxiang/touxiang").GetComponent<UISprite>(), data.icon);
        UITool.ChangeSprIcon(transform.Find("tan/zuanshi").GetComponent<UISprite>(), data.itemIcon);
        m_Callback = callback;
        // Stars s1 to s5 show for indices below data.star. For example, star 3 shows s1 to s3 and
        // hides s4 and s5. A value of 5 or more shows all five, and 0 or less hides all.
        for (int i = 0; i < 5; i++)
        {
            if (i < data.star)
            {
                transform.Find("tan/s" + (i + 1).ToString()).gameObject.SetActive(true);
            }
            else
            {
                transform.Find("tan/s" + (i + 1).ToString()).gameObject.SetActive(false);
            }
        }

        transform.Find("tan/wenzi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("cpExConfirm"), data.name);
        // Written as "cnt1/cnt2", for example 40/100.
        transform.Find("tan/99999999").GetComponent<UILabel>().text = data.cnt1 + "/" + data.cnt2;
    }
}
