/*
 * Shows a popup for editing the beizhu text of one friend, identified by roleid. Create loads the
 * popup's resource bundle, then builds the UI and passes the roleid to Init. Awake wires the close
 * and confirm buttons and sets up the input box. Update copies the input value into a label every
 * fifth frame. On confirm, the server call's callback updates the matching PlayerData.FriendList
 * entry, closes the popup and refreshes UI_Friend.
 */
using UnityEngine;

public class UI_FriendPopup : MonoBehaviour {
    /// <summary>
    /// 创造界面
    /// </summary>
    public static void Create(long roleid) {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        System.Collections.Generic.List<string> path = new System.Collections.Generic.List<string>();
        path.Add(UIFactory.GetResPath<UI_FriendPopup>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate {
            // Awake has already run during creation, so m_roleid is set here, before any click can
            // read it.
            UI_FriendPopup ui = UIFactory.CreateGetUI<UI_FriendPopup>(null, false);
            ui.Init(roleid);
        }, true));
    }

    void Awake() {
        //-----------------屏幕适配
        UICommon.ScreenAutoFit(this.gameObject, true);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);

        UIEventListener.Get(transform.Find("anniu/anniu").gameObject).onClick = delegate(GameObject _obj) {
            UIFactory.DestroyUI<UI_FriendPopup>();
        };
        UIEventListener.Get(transform.Find("anniu/anniu1").gameObject).onClick = delegate (GameObject _obj) {
            StartCoroutine(NetCmd.ModifyBeizhu(m_roleid, m_Input1.GetComponent<UIInput>().value, delegate {
                // Only the first entry with this roleId is updated; if none matches, the list is
                // left unchanged but the popup still closes.
                for(int i = 0; i < PlayerData.FriendList.Count; i++) {
                    if (PlayerData.FriendList[i].roleId == m_roleid) {
                        PlayerData.FriendList[i].beizhu = m_Input1.GetComponent<UIInput>().value;
                        break;
                    }
                }
                UIFactory.DestroyUI<UI_FriendPopup>();
                UIFactory.FindUI<UI_Friend>().Refresh();
            } ));
        };

        m_Input1 = transform.Find("inputBox");
        m_Lbl1 = transform.Find("shuru1");
        m_Input1.Find("Label").GetComponent<UILabel>().trueTypeFont = null;
        m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
        m_Input1.GetComponent<UIInput>().characterLimit = 20;
        // The input starts out with whatever text the shuru1 label already holds.
        m_Input1.GetComponent<UIInput>().value = m_Lbl1.GetComponent<UILabel>().text;

        UITool.UIPopUp(this.gameObject);
    }

    void Start() {

    }

    void Update() {
        // m_ticks starts at 0, so the label refreshes on frames 0, 5, 10 and so on.
        if (m_ticks % 5 == 0) {
            RefreshInputBox();
        }
        m_ticks++;
    }

    void RefreshInputBox() {
        m_Lbl1.GetComponent<UILabel>().text = m_Input1.GetComponent<UIInput>().value;
    }

    void Init(long roleid) {
        m_roleid = roleid;
    }

    //数据
    long m_roleid;
    long m_ticks;
    Transform m_Input1;
    Transform m_Lbl1;
}
