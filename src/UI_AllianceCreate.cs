/*
 * Shows a panel for creating an alliance, loaded through a resource bundle and built by UIFactory
 * once loading finishes. Awake wires every button, sets up the name input, hides the second tag
 * slot and applies the default icon and language. Update copies the input into a label every fifth
 * frame, and the create button sends that label text with the icon, application condition,
 * language and tag list to NetCmd.CreateGuild. SetAllianceIcon, SetLangType and SetLbl are public
 * setters that store a chosen value and refresh the matching widgets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceCreate : MonoBehaviour
{
    /// <summary>
    /// Builds a one-entry asset list with this panel's resource path and runs the bundle load on
    /// the shared coroutine host, because no panel instance exists yet to run it; OnUILoadComplete
    /// creates the panel after loading.
    /// </summary>
    public static void CreateAlliance()
    {
        var coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> assets = new List<string>();
        assets.Add(UIFactory.GetResPath<UI_AllianceCreate>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(assets, OnUILoadComplete, true));
    }

    private static void OnUILoadComplete()
    {
        UIFactory.CreateGetUI<UI_AllianceCreate>(null, false);
    }

    /// <summary>
    /// The name comes from m_Lbl1 rather than from the input, so it holds whatever the last
    /// RefreshInputBox pass copied; the icon is sent as the icon string of the entry for m_IconID,
    /// not as the id.
    /// </summary>
    IEnumerator OnCreateGuildClicked(GameObject _obj)
    {
        yield return StartCoroutine(NetCmd.CreateGuild(m_Lbl1.GetComponent<UILabel>().text, GameLocalData.GetAllianceIconDB(m_IconID).icon,
            m_AppCondition,
            m_LangType,
            m_LblType, 
            () =>
        {
            // The success callback closes the panel, shows the localized success hint and calls
            // Init(4) on the bottom bar.
            UIFactory.DestroyUI<UI_AllianceCreate>();
            UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("createAllianceSuc"));
            UIFactory.FindUI<UI_Bottom>().Init(4);
        }));
    }

    /// <summary>
    /// Counts Update frames so the input is mirrored only on every fifth frame.
    /// </summary>
    private long m_Ticks;
    private Transform m_Input1;
    private Transform m_Lbl1;
    /// <summary>
    /// Default language 11 is shown by SetLangType in Awake.
    /// </summary>
    private int m_LangType = 11;
    private int m_IconID = 1;
    /// <summary>
    /// Valid range is 1 to 4; both arrow handlers wrap around inside it.
    /// </summary>
    private int m_AppCondition = 1;
    /// <summary>
    /// Two zero entries; SetLbl shows a tag only for a first entry above zero, so this default
    /// changes no widget.
    /// </summary>
    private List<int> m_LblType = new List<int> { 0, 0 };

    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        m_Input1 = transform.Find("lianmmc/inputBox");
        m_Lbl1 = transform.Find("lianmmc/qingshuru");
        // The label is cleared before it is copied into the input below, so the input starts
        // empty.
        m_Lbl1.GetComponent<UILabel>().text = string.Empty;
        m_Input1.Find("Label").GetComponent<UILabel>().trueTypeFont = null;
        m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
        // Names are capped at 20 characters.
        m_Input1.GetComponent<UIInput>().characterLimit = 20;
        m_Input1.GetComponent<UIInput>().value = m_Lbl1.GetComponent<UILabel>().text;

        UIEventListener.Get(transform.Find("anniu/anniu")
            .gameObject).onClick = _obj =>
            {
                StartCoroutine(OnCreateGuildClicked(_obj));
            };
        UIEventListener.Get(transform.Find("beijingg/guanbi")
            .gameObject).onClick = _obj =>
            {
                UIFactory.DestroyUI<UI_AllianceCreate>();
            };
        UIEventListener.Get(transform.Find("huizhang/lananniu")
            .gameObject).onClick = _obj =>
            {
                UI_AllianceSetting3.Create(1, m_IconID);
            };
        UIEventListener.Get(transform.Find("yuyan/lananniu")
            .gameObject).onClick = _obj =>
            {
                UI_AllianceSetting3.Create(0, m_LangType);
            };
        UIEventListener.Get(transform.Find("shenqingtiaoj/you")
            .gameObject).onClick = _obj =>
            {
                // Steps backwards with wrap-around: 1 goes to 0, which becomes 4.
                m_AppCondition--;
                if(m_AppCondition<1)
                {
                    m_AppCondition = 4;
                }
                transform.Find("shenqingtiaoj/tiaojian1").GetComponent<UILabel>().text = GameLocalData.GetAppCondition(m_AppCondition);
            };
        UIEventListener.Get(transform.Find("shenqingtiaoj/zuo")
            .gameObject).onClick = _obj =>
            {
                // Steps forwards with wrap-around: 4 goes to 5, which becomes 1.
                m_AppCondition++;
                if (m_AppCondition > 4)
                {
                    m_AppCondition = 1;
                }
                transform.Find("shenqingtiaoj/tiaojian1").GetComponent<UILabel>().text = GameLocalData.GetAppCondition(m_AppCondition);
            };
        UIEventListener.Get(transform.Find("xingqu/anniu1/tjkuang").gameObject).onClick = _obj =>
        {
            // All four tag buttons open the same picker with mode 2 and the current tag list.
            UI_AllianceSetChange2.Create(2, m_LblType);
        };
        UIEventListener.Get(transform.Find("xingqu/anniu2/tjkuang").gameObject).onClick = _obj =>
        {
            UI_AllianceSetChange2.Create(2, m_LblType);
        };
        UIEventListener.Get(transform.Find("xingqu/anniu1/anniu2").gameObject).onClick = _obj =>
        {
            UI_AllianceSetChange2.Create(2, m_LblType);
        };
        UIEventListener.Get(transform.Find("xingqu/anniu2/anniu2").gameObject).onClick = _obj =>
        {
            UI_AllianceSetChange2.Create(2, m_LblType);
        };
        // The second tag slot starts hidden; only SetLbl reveals it once a first tag exists.
        transform.Find("xingqu/anniu1/tiaojian1").gameObject.SetActive(false);
        transform.Find("xingqu/anniu2").gameObject.SetActive(false);
        transform.Find("xingqu/anniu1/anniu2").gameObject.SetActive(false);
        transform.Find("xingqu/anniu2/anniu2").gameObject.SetActive(false);
        // The create button's cost label shows the value of the "CAlliance" setting.
        transform.Find("anniu/300zuan").GetComponent<UILabel>().text = GameLocalData.GetSettingDBByParam("CAlliance").Value;
        // Applies the defaults so the icon sprite and language text match the fields from the
        // first frame.
        SetAllianceIcon(m_IconID);
        SetLangType(m_LangType);
        UITool.UIPopUp(gameObject);
    }

    void Start()
    {

    }

    void Update()
    {
        // Ticks 0, 5, 10 and so on refresh, so the first Update already mirrors the input.
        if(m_Ticks%5 == 0)
        {
            RefreshInputBox();
        }
        m_Ticks++;
    }

    public void SetAllianceIcon(int iconid)
    {
        m_IconID = iconid;
        AllianceIconDB info = GameLocalData.GetAllianceIconDB(m_IconID);
        UITool.ChangeSprIcon(
            transform.Find("huizhang/lmtubiao").GetComponent<UISprite>(),
            info.icon);
    }

    public void SetLangType(int langType)
    {
        m_LangType = langType;
        transform.Find("yuyan/jtzw1").GetComponent<UILabel>().text = GameLocalData.LangName(m_LangType);
    }

    /// <summary>
    /// Copies the input value into m_Lbl1 and shows qingshuru2 only while the input is empty.
    /// </summary>
    private void RefreshInputBox()
    {
        var str = m_Input1.GetComponent<UIInput>().value;
        var label1 = m_Lbl1.GetComponent<UILabel>();
        label1.text = str;
        
        if (str == string.Empty)
            transform.Find("lianmmc/qingshuru2").gameObject.SetActive(true);
        else
            transform.Find("lianmmc/qingshuru2").gameObject.SetActive(false);
    }

    /// <summary>
    /// An empty list shows the add marker in slot one and hides slot two; a first entry above zero
    /// shows its text in slot one and reveals slot two. A non-empty list whose first entry is zero
    /// or less leaves every widget unchanged. Example: [3, 0] shows tag 3 in slot one and the add
    /// marker in slot two.
    /// </summary>
    public void SetLbl(List<int> lbllist)
    {
        m_LblType = lbllist;
        if(lbllist.Count == 0)
        {
            transform.Find("xingqu/anniu1/zengjia").gameObject.SetActive(true);
            transform.Find("xingqu/anniu1/tiaojian1").gameObject.SetActive(false);
            transform.Find("xingqu/anniu2").gameObject.SetActive(false);
        }
        else if(lbllist[0] > 0)
        {
            transform.Find("xingqu/anniu1/zengjia").gameObject.SetActive(false);
            transform.Find("xingqu/anniu1/tiaojian1").gameObject.SetActive(true);
            transform.Find("xingqu/anniu1/tiaojian1").GetComponent<UILabel>().text = GameLocalData.GetAllianceLblByID(lbllist[0]);

            transform.Find("xingqu/anniu1/tjkuang").gameObject.SetActive(false);
            transform.Find("xingqu/anniu1/anniu2").gameObject.SetActive(true);

            transform.Find("xingqu/anniu2").gameObject.SetActive(true);
            // Checking Count first keeps a one-entry list from indexing past its end.
            if (lbllist.Count<2 || lbllist[1] == 0)
            {
                transform.Find("xingqu/anniu2/tiaojian1").gameObject.SetActive(false);
                transform.Find("xingqu/anniu2/zengjia").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("xingqu/anniu2/tiaojian1").gameObject.SetActive(true);
                transform.Find("xingqu/anniu2/zengjia").gameObject.SetActive(false);
                transform.Find("xingqu/anniu2/tiaojian1").GetComponent<UILabel>().text = GameLocalData.GetAllianceLblByID(lbllist[1]);

                transform.Find("xingqu/anniu2/tjkuang").gameObject.SetActive(false);
                transform.Find("xingqu/anniu2/anniu2").gameObject.SetActive(true);
            }
        }
    }
}
