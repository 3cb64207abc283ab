/*
 * Holds the player's sound, music and language settings and shows a panel that edits them. The
 * panel works on the shared PlayerData.gameSetting object, so each toggle changes that object
 * directly. After every sound or music toggle, the whole object is written as one JSON line to
 * gamesetting.txt under MemTools.s_MemPath. Awake sets each switch's look from the current values
 * and wires the buttons, and Update refreshes a server-time label every frame. Start installs a
 * back-key handler that only closes the panel, and OnDestroy sets that global handler back to
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameSetting
{
    public bool gameSe = true;
    public bool gameBgm = true;
    /// <summary>
    /// The default language is taken from the platform plugin when the object is constructed.
    /// </summary>
    public int lang = MoblieInterFace.PluginLangType();
}
public class UI_GameSetting : MonoBehaviour
{
    long m_Id = 0L;
    int m_Groupid = 0;
    /// <summary>
    /// This is the same object as PlayerData.gameSetting, not a copy, because GameSetting is a
    /// class; every change here is visible to other readers of PlayerData.
    /// </summary>
    GameSetting m_GameSetting;//声音设置

    float x1 = 0f;
    float x2 = 0f;
    UILabel m_labWorldTime;

    public static void Create()
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_GameSetting>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_GameSetting>();
        }, true));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);

        UIFactory.GrayShade(-1,gameObject, 0.7f);

        m_GameSetting = PlayerData.gameSetting;
        m_Id = PlayerData.Roleid;
        m_Groupid = PlayerData.RoleInfo.countryID;
        x1 = transform.Find("tan/yinxiao/anniu").localPosition.x;
        x2 = transform.Find("tan/yinyue/anniu").localPosition.x;
        transform.Find("tan/zuobiao/wjid").GetComponent<UILabel>().text = m_Id.ToString();
        transform.Find("tan/zuobiao/555555").GetComponent<UILabel>().text = m_Groupid.ToString();
        // When a switch is on, kai and kailiang are shown and the slash xiexian is hidden, and the
        // reverse when off. The knob anniu sits 72 units further right when off. The click
        // handlers move the knob exactly 72 per toggle, so Awake places it to match. The sound
        // knob's prefab position counts as on and is shifted right when off. The music knob's
        // prefab position counts as off and is shifted left when on.
        if (m_GameSetting.gameSe)
        {
            transform.Find("tan/yinxiao/kai").gameObject.SetActive(true);
            transform.Find("tan/yinxiao/guan1").gameObject.SetActive(false);
            transform.Find("tan/yinxiao/kailiang").gameObject.SetActive(true);
            transform.Find("tan/yinxiao/anniu/xiexian").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("tan/yinxiao/kai").gameObject.SetActive(false);
            transform.Find("tan/yinxiao/guan1").gameObject.SetActive(true);
            transform.Find("tan/yinxiao/kailiang").gameObject.SetActive(false);
            transform.Find("tan/yinxiao/anniu/xiexian").gameObject.SetActive(true);
            transform.Find("tan/yinxiao/anniu").localPosition += new Vector3(72, 0f);
        }

        if (m_GameSetting.gameBgm)
        {
            transform.Find("tan/yinyue/kai1").gameObject.SetActive(true);
            transform.Find("tan/yinyue/guan").gameObject.SetActive(false);
            transform.Find("tan/yinyue/kailiang").gameObject.SetActive(true);
            transform.Find("tan/yinyue/anniu/xiexian").gameObject.SetActive(false);
            transform.Find("tan/yinyue/anniu").localPosition -= new Vector3(72, 0f);
        }
        else
        {
            transform.Find("tan/yinyue/kai1").gameObject.SetActive(false);
            transform.Find("tan/yinyue/guan").gameObject.SetActive(true);
            transform.Find("tan/yinyue/kailiang").gameObject.SetActive(false);
            transform.Find("tan/yinyue/anniu/xiexian").gameObject.SetActive(true);
        }

        LangureSettingDB lang = GameLocalData.LangType(m_GameSetting.lang);
        UITool.ChangeSprIcon(transform.Find("tan/jianti/guoqi/qi").GetComponent<UISprite>(), lang.Icon);
        transform.Find("tan/jianti/guojia").GetComponent<UILabel>().text = lang.Name;

        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = (go) =>
        {
            UIFactory.DestroyUI<UI_GameSetting>();
        };


        // Flips sound effects. Turning them off also stops the sound-effect source at once. The
        // switch look then follows the new value, and the settings file is rewritten.
        UIEventListener.Get(transform.Find("tan/yinxiao/di3").gameObject).onClick = (go) =>
        {
            if (m_GameSetting.gameSe)
            {
                m_GameSetting.gameSe = false;
                CoroutineHost.GetCoroutineHost().AudioSourceSE.Stop();
            }
            else
            {
                m_GameSetting.gameSe = true;
            }

            if (m_GameSetting.gameSe)
            {
                transform.Find("tan/yinxiao/kai").gameObject.SetActive(true);
                transform.Find("tan/yinxiao/guan1").gameObject.SetActive(false);
                transform.Find("tan/yinxiao/kailiang").gameObject.SetActive(true);
                transform.Find("tan/yinxiao/anniu/xiexian").gameObject.SetActive(false);
                transform.Find("tan/yinxiao/anniu").localPosition -= new Vector3(72, 0f);
            }
            else
            {
                transform.Find("tan/yinxiao/kai").gameObject.SetActive(false);
                transform.Find("tan/yinxiao/guan1").gameObject.SetActive(true);
                transform.Find("tan/yinxiao/kailiang").gameObject.SetActive(false);
                transform.Find("tan/yinxiao/anniu/xiexian").gameObject.SetActive(true);
                transform.Find("tan/yinxiao/anniu").localPosition += new Vector3(72, 0f);
            }

            // The whole settings object is serialized, so the file holds every field, including
            // lang, after each toggle. The music handler ends with the same save.
            string file_path = MemTools.s_MemPath + "/gamesetting.txt";
            List<string> str = new List<string>();
            str.Add(GameJson.ToJson(m_GameSetting));
            MemTools.WriteLinesToFile(file_path, str);
        };

        // Turning music off clears loop and then stops the music source. Turning it on starts a
        // looping track chosen from the current UI_Bottom type: type 2 plays outsidedemo, and any
        // other type plays cityoneshot.
        UIEventListener.Get(transform.Find("tan/yinyue/di3").gameObject).onClick = (go) =>
        {
            if (m_GameSetting.gameBgm)
            {
                m_GameSetting.gameBgm = false;
                CoroutineHost.GetCoroutineHost().AudioSourceBGM.loop = false;
                CoroutineHost.GetCoroutineHost().AudioSourceBGM.Stop();
            }
            else
            {
                m_GameSetting.gameBgm = true;
                if (UIFactory.FindUI<UI_Bottom>().GetCurType() == 2)
                {
                    UITool.PlayBgm("outsidedemo", true);
                }
                else
                {
                    UITool.PlayBgm("cityoneshot", true);
                }
            }
            if (m_GameSetting.gameBgm)
            {
                transform.Find("tan/yinyue/kai1").gameObject.SetActive(true);
                transform.Find("tan/yinyue/guan").gameObject.SetActive(false);
                transform.Find("tan/yinyue/kailiang").gameObject.SetActive(true);
                transform.Find("tan/yinyue/anniu/xiexian").gameObject.SetActive(false);
                transform.Find("tan/yinyue/anniu").localPosition -= new Vector3(72, 0f);
            }
            else
            {
                transform.Find("tan/yinyue/kai1").gameObject.SetActive(false);
                transform.Find("tan/yinyue/guan").gameObject.SetActive(true);
                transform.Find("tan/yinyue/kailiang").gameObject.SetActive(false);
                transform.Find("tan/yinyue/anniu/xiexian").gameObject.SetActive(true);
                transform.Find("tan/yinyue/anniu").localPosition += new Vector3(72, 0f);
            }
            
            string file_path = MemTools.s_MemPath + "/gamesetting.txt";
            List<string> str = new List<string>();
            str.Add(GameJson.ToJson(m_GameSetting));
            MemTools.WriteLinesToFile(file_path, str);
        };

        // The language entry here only shows a locked-feature hint; SetLang is the path that
        // changes lang.
        UIEventListener.Get(transform.Find("tan/jianti/anniu2").gameObject).onClick = (go) =>
        {
            UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("funcLock"));
        };

        // The fu, ping, qing and youxi entries are hidden before their handlers are attached, so
        // none of them gets clicks unless something shows it again.
        transform.Find("anniu/fu").gameObject.SetActive(false);
        UIEventListener.Get(transform.Find("anniu/fu/anniu3").gameObject).onClick = (go) =>
        {
        };

        transform.Find("anniu/ping").gameObject.SetActive(false);
        UIEventListener.Get(transform.Find("anniu/ping/anniu3").gameObject).onClick = (go) =>
        {
        };

        transform.Find("anniu/qing").gameObject.SetActive(false);
        // Clearing local data first asks for confirmation in a type-1 common popup with its
        // default confirm text. The deletion runs as that popup's first callback.
        UIEventListener.Get(transform.Find("anniu/qing/anniu3").gameObject).onClick = (go) =>
        {
            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("ClearMemTips"),string.Empty,
                ()=>
                {
                    {
                        // Deletes in this order: all fight reports, all mail, the chat list, world
                        // chat, all alliance entries and guild chat. It then shows a success hint.
                        // The id lists are built from each entry's id field.
                        List<long> ids = new List<long>();
                        for (int i = 0; i < PlayerData.FightReportIDList.Count; i++)
                        {
                            ids.Add(PlayerData.FightReportIDList[i].id);
                        }
                        PlayerData.DelFightReport(ids);

                        //清空系统邮件
                        List<long> ids1 = new List<long>();
                        for (int i = 0; i < PlayerData.MailIDList.Count; i++)
                        {
                            ids1.Add(PlayerData.MailIDList[i].id);
                        }
                        PlayerData.DelMail(ids1);

                        //世界聊天
                        ids1.Clear();
                        for (int i = 0; i < PlayerData.AllianceIDList.Count; i++)
                        {
                            ids1.Add(PlayerData.AllianceIDList[i].id);
                        }
                        PlayerData.DelChatInfo(PlayerData.ChatIDList);
                        PlayerData.DelWorldChat();
                        PlayerData.DelAlliance(ids1);
                        PlayerData.DelGuildChat();
                        UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("cleanMemSuc"));
                    }

                }));
        };

        transform.Find("anniu/youxi").gameObject.SetActive(false);
        UIEventListener.Get(transform.Find("anniu/youxi/anniu3").gameObject).onClick = (go) =>
        {
        };

        // Cached once so that Update can rewrite the server time every frame without searching the
        // hierarchy.
        m_labWorldTime = transform.Find("tan/zuobiao/5555555").GetComponent<UILabel>();

        UITool.UIPopUp(this.gameObject);
    }

    void Start()
    {
        UIFactory.BackKeyCallback = () => { UIFactory.DestroyUI<UI_GameSetting>(); };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    void Update()
    {
        if (m_labWorldTime != null)
        {
            m_labWorldTime.text = TimeTools.GetTime3(ServerData.SystemTime);
        }
    }

    /// <summary>
    /// Sets lang on the shared settings and refreshes the same flag icon and name label that Awake
    /// filled from the stored language.
    /// </summary>
    public void SetLang(int lang)
    {
        m_GameSetting.lang = lang;
        LangureSettingDB langdb = GameLocalData.LangType(m_GameSetting.lang);
        UITool.ChangeSprIcon(transform.Find("tan/jianti/guoqi/qi").GetComponent<UISprite>(), langdb.Icon);
        transform.Find("tan/jianti/guojia").GetComponent<UILabel>().text = langdb.Name;
    }
}
