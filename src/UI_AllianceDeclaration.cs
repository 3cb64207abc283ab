/*
 * Lets the player edit the alliance declaration in a panel loaded from a resource bundle. Awake
 * seeds the label and the input with the stored declaration. Update copies the input into the
 * label every fifth frame and refreshes a character counter. The confirm button sends the label
 * text through NetCmd.ChangeSetting3, and the success callback closes the panel and stores the
 * text locally. Start installs a back-key callback that closes the panel, and OnDestroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceDeclaration : MonoBehaviour {

    public static void Create ()
    {
        var coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> assets = new List<string>();
        assets.Add(UIFactory.GetResPath<UI_AllianceDeclaration>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(assets, OnUILoadComplete, true));
    }
    private static void OnUILoadComplete()
    {
        UIFactory.CreateGetUI<UI_AllianceDeclaration>(null, false);
    }
    private long m_Ticks;
    private Transform m_Input1;
    private Transform m_Lbl1;
    private void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        UIEventListener.Get(transform.Find("aniu/lv").gameObject).onClick = OnYesBtnClicked;
        UIEventListener.Get(transform.Find("aniu/hong").gameObject).onClick = _obj =>
        {
            UIFactory.DestroyUI<UI_AllianceDeclaration>();
        };
        UIEventListener.Get(transform.Find("aniu/guanbi").gameObject).onClick = _obj =>
        {
            UIFactory.DestroyUI<UI_AllianceDeclaration>();
        };
        m_Input1 = transform.Find("leirong/inputBox2");
        m_Lbl1 = transform.Find("leirong/xuanyanneir");
        // A top-left pivot with ResizeHeight makes the label grow downward as the text wraps.
        m_Lbl1.GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        m_Lbl1.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        m_Lbl1.GetComponent<UILabel>().text = PlayerData.MyAlliance.info.declaration;
        m_Input1.Find("Label").GetComponent<UILabel>().trueTypeFont = null;
        m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
        m_Input1.GetComponent<UIInput>().characterLimit = 99;
        m_Input1.GetComponent<UIInput>().value = m_Lbl1.GetComponent<UILabel>().text;
        UITool.UIPopUp(gameObject);
    }

    void OnYesBtnClicked(GameObject _obj)
    {
        // Sends the label text, which matches the input as of the last refresh pass.
        StartCoroutine(NetCmd.ChangeSetting3(m_Lbl1.GetComponent<UILabel>().text, OnChangeSucceed));
    }

    void OnChangeSucceed(string text)
    {
        UIFactory.DestroyUI<UI_AllianceDeclaration>();
        // The stored declaration changes only after the server callback, using the text the
        // callback passes.
        PlayerData.MyAlliance.info.declaration = text;
    }

    void Start()
    {
        UIFactory.BackKeyCallback = () =>
        {
            UIFactory.DestroyUI<UI_AllianceDeclaration>();
        };
    }

    void OnDestroy()
    {
        // Clears the callback so the back key no longer targets this destroyed panel.
        UIFactory.BackKeyCallback = null;
    }

    void Update()
    {
        if (m_Ticks % 5 == 0)
        {
            RefreshInputBox();
        }
        m_Ticks++;
    }

    void RefreshInputBox()
    {
        var str = m_Input1.GetComponent<UIInput>().value;
        var label1 = m_Lbl1.GetComponent<UILabel>();
        label1.text = str;
        // Shows the current length against 100, for example "37/100 " followed by the localized
        // "word" text.
        transform.Find("leirong/zi").GetComponent<UILabel>().text = label1.GetComponent<UILabel>().text.Length + "/100 " + GameLocalData.GetLocalText("word");
    }
}
