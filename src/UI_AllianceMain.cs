/*
 * Builds and drives the alliance main screen. Create loads the screen's resource bundle on a
 * coroutine host, then builds the UI and fills it through Init with a snapshot that CreateData
 * copies from PlayerData.MyAlliance. Awake wires click handlers on the buttons under "anniu"; most
 * first record this screen with UITool.AddLastUI and then switch UI_Bottom to another page id. The
 * help, war and gift badge counts are set in Init and refreshed again every fifth frame in Update.
 * GetAllRedPoint adds up the same three counts for callers outside the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceMain : MonoBehaviour
{
    /// <summary>
    /// Frame counter used only by Update to refresh the badges on every fifth frame.
    /// </summary>
    private long ticks;

    /// <summary>
    /// Takes a snapshot of the alliance so that Init never reads PlayerData directly. memNum comes
    /// from memberList.Count rather than from info. A null or empty declaration is replaced by the
    /// localized default text.
    /// </summary>
    public static AllianceMainData CreateData()
    {
        AllianceMainData allianceMainData = new AllianceMainData();
        allianceMainData.aid = PlayerData.MyAlliance.info.id;
        allianceMainData.name = PlayerData.MyAlliance.info.name;
        allianceMainData.commanderName = PlayerData.MyAlliance.info.leaderName;
        allianceMainData.memNum = PlayerData.MyAlliance.memberList.Count;
        allianceMainData.memMax = PlayerData.MyAlliance.info.limit;
        allianceMainData.cashCnt = PlayerData.MyAlliance.info.cash;
        allianceMainData.fightP = PlayerData.MyAlliance.info.fightP;
        allianceMainData.icon = PlayerData.MyAlliance.info.icon;
        allianceMainData.langType = PlayerData.MyAlliance.info.langtype;
        if (PlayerData.MyAlliance.info.declaration == null || PlayerData.MyAlliance.info.declaration == string.Empty)
        {
            allianceMainData.declaration = GameLocalData.GetLocalText("defaultAllianceDelcar");
        }
        else
        {
            allianceMainData.declaration = PlayerData.MyAlliance.info.declaration;
        }
        string empty = string.Empty;
        // lastChat stays an empty string unless the last speaker's name is non-null and non-empty.
        if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.chatinfo.lastContentroleName != null && PlayerData.MyAlliance.chatinfo.lastContentroleName != string.Empty)
        {
            // For example, a speaker "A" with the content "hi" gives "A:hi".
            empty = string.Concat(PlayerData.MyAlliance.chatinfo.lastContentroleName, ":", PlayerData.MyAlliance.chatinfo.lastContent);
        }
        allianceMainData.lastChat = empty;
        return allianceMainData;
    }

    /// <summary>
    /// callback2 runs before the UI is created. callback runs only after Init has filled the UI and
    /// the waiting indicator has been removed.
    /// </summary>
    public static void Create(Action callback = null, Action callback2 = null)
    {
        // The waiting indicator stays up until the bundle-loaded callback below calls
        // DestroyWaiting.
        UI_Waiting.ShowWaiting(1f);
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> strs = new List<string>();
        strs.Add(UIFactory.GetResPath<UI_AllianceMain>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(strs, () => {
            if (callback2 != null)
            {
                callback2();
            }
            UI_AllianceMain uIAllianceMain = UIFactory.CreateGetUI<UI_AllianceMain>(null, false);
            uIAllianceMain.Init(UI_AllianceMain.CreateData());
            UI_Waiting.DestroyWaiting(false);
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Every handler finds its node by hierarchy path. If a path is renamed, Find returns null and
    /// reading .gameObject throws a NullReferenceException.
    /// </summary>
    private void Awake()
    {
        UIEventListener uIEventListener = UIEventListener.Get(this.transform.Find("di/fanhui").gameObject);
        uIEventListener.onClick = ((GameObject _obj) => {
            UITool.ReturnLastUI(null);
        });
        UIEventListener uIEventListener1 = UIEventListener.Get(this.transform.Find("anniu/chengyuan/anniukuang").gameObject);
        uIEventListener1.onClick = ((GameObject _obj) => {
            UITool.AddLastUI<UI_AllianceMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(26, null);
        });
        // The rizhi button is shut off in every way: the UIButton is disabled and set to the
        // Disabled state, its collider is turned off so it cannot be hit, the node is hidden, and
        // its click handler is empty.
        this.transform.Find("anniu/rizhi/anniukuang").GetComponent<UIButton>().enabled = false;
        this.transform.Find("anniu/rizhi/anniukuang").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
        this.transform.Find("anniu/rizhi/anniukuang").GetComponent<BoxCollider>().enabled = false;
        this.transform.Find("anniu/rizhi").gameObject.SetActive(false);
        UIEventListener.Get(this.transform.Find("anniu/rizhi/anniukuang").gameObject).onClick = new UIEventListener.VoidDelegate((GameObject _obj) => {
        });
        UIEventListener uIEventListener2 = UIEventListener.Get(this.transform.Find("anniu/lmsd/anniukuang").gameObject);
        uIEventListener2.onClick = ((GameObject _obj) => {
            UITool.AddLastUI<UI_AllianceMain>(null);
            // This callback runs after UI_Bottom switches pages and sets m_AllShopType on the shop
            // UI to 2.
            UIFactory.FindUI<UI_Bottom>().Init(12, () => {
                UIFactory.FindUI<UI_Shop_New>().m_AllShopType = 2;
            });
        });
        UIEventListener uIEventListener3 = UIEventListener.Get(this.transform.Find("anniu/bangzhu/anniukuang").gameObject);
        uIEventListener3.onClick = ((GameObject _obj) => {
            UITool.AddLastUI<UI_AllianceMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(27, () => {
            });
        });
        UIEventListener uIEventListener4 = UIEventListener.Get(this.transform.Find("anniu/liwu/anniukuang").gameObject);
        uIEventListener4.onClick = ((GameObject _obj) => {
            UITool.AddLastUI<UI_AllianceMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(42, () => {
            });
        });
        // The war badge starts hidden. Init's call to refreshAllianceWallPoint shows it again when
        // there are war entries.
        this.transform.Find("anniu/zhanzheng/lvse").gameObject.SetActive(false);
        this.transform.Find("anniu/zhanzheng/shuliangg").gameObject.SetActive(false);
        // Opens UI_AllianceWar directly and does not call AddLastUI first.
        UIEventListener.Get(this.transform.Find("anniu/zhanzheng/anniukuang").gameObject).onClick = ((GameObject _obj) => {
            UI_AllianceWar.Create(1, () => {
            });
        });
        UIEventListener uIEventListener5 = UIEventListener.Get(this.transform.Find("anniu/paihang/anniukuang").gameObject);
        uIEventListener5.onClick = ((GameObject _obj) => {
            // flag true means the ranking for key 2 must be fetched again. A cached entry is
            // reused only while GetSpanTime(nextRefreshTime) is still above zero.
            bool flag = true;
            if (PlayerData.Paihangbang.ContainsKey(2))
            {
                if (TimeTools.GetSpanTime(PlayerData.Paihangbang[2].nextRefreshTime) > 0)
                {
                    flag = false;
                }
            }
            if (!flag)
            {
                UITool.AddLastUI<UI_AllianceMain>(null);
                UIFactory.FindUI<UI_Bottom>().Init(25, () => {
                    UIFactory.FindUI<UI_Rank2>().init(2, PlayerData.Paihangbang[2]);
                });
            }
            else
            {
                // The stale entry is removed first because Dictionary.Add in the fetch callback
                // throws if key 2 already exists.
                if (PlayerData.Paihangbang.ContainsKey(2))
                {
                    PlayerData.Paihangbang.Remove(2);
                }
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPaihangbang(1, 2, (Paihangbang obj) => {
                    PlayerData.Paihangbang.Add(2, obj);
                    UITool.AddLastUI<UI_AllianceMain>(null);
                    UIFactory.FindUI<UI_Bottom>().Init(25, () => {
                        UIFactory.FindUI<UI_Rank2>().init(2, obj);
                    });
                }));
            }
        });
        UIEventListener uIEventListener6 = UIEventListener.Get(this.transform.Find("anniu/liebiao/anniukuang").gameObject);
        uIEventListener6.onClick = ((GameObject _obj) => {
            // The apply list opens without recording this screen through AddLastUI.
            UI_AllianceApplyList.Create();
        });
        UIEventListener uIEventListener7 = UIEventListener.Get(this.transform.Find("anniu/shezhi/anniukuang").gameObject);
        uIEventListener7.onClick = ((GameObject _obj) => {
            UITool.AddLastUI<UI_AllianceMain>(null);
            UIFactory.FindUI<UI_Bottom>().Init(28, () => {
            });
        });
        UIEventListener uIEventListener8 = UIEventListener.Get(this.transform.Find("anniu/yaoqing/anniukuang").gameObject);
        uIEventListener8.onClick = ((GameObject _obj) => {
            // Inviting needs right 101 in the player's post. Without it, only a hint is shown.
            if (!this.hasRight(101))
            {
                UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
            }
            else
            {
                UI_AllianceInvite.Create();
                UIFactory.DestroyUI<UI_AllianceSetting>();
            }
        });
        // With a top-left pivot and ResizeHeight, a long declaration makes the label grow downward
        // while its top edge stays in place.
        this.transform.Find("leirong/wenzi/xynr").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        this.transform.Find("leirong/wenzi/xynr").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
    }

    /// <summary>
    /// Looks up the row for the player's post and searches two '|'-separated lists, Right1 and
    /// Right2, for the given number. For example, Right1 "100|101" with right 101 returns true. An
    /// empty list is skipped. Every token must parse as an integer, or int.Parse throws.
    /// </summary>
    private bool hasRight(int right)
    {
        PostDB postDBByID = GameLocalData.GetPostDBByID(PlayerData.MyAlliance.post);
        if (postDBByID.Right1 != string.Empty)
        {
            string[] strArrays = postDBByID.Right1.Split('|');
            for (int i = 0; i < strArrays.Length; i++)
            {
                if (int.Parse(strArrays[i]) == right)
                {
                    return true;
                }
            }
        }
        if (postDBByID.Right2 != string.Empty)
        {
            string[] strArrays1 = postDBByID.Right2.Split('|');
            for (int j = 0; j < strArrays1.Length; j++)
            {
                if (int.Parse(strArrays1[j]) == right)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds the help count, the number of war entries and the gift count, the same sources the
    /// per-button badges use. For example, 2 + 1 + 0 gives 3.
    /// </summary>
    public static int GetAllRedPoint()
    {
        List<AllianceWarData> allianceWarDatas = UI_AllianceWar.CreateData();
        return UI_AllianceHelp.GetneedHelpNum() + allianceWarDatas.Count + PlayerData.GetGuildGiftsNum();
    }

    /// <summary>
    /// Fills the labels from the snapshot, for example "12/50" for 12 members and a limit of 50. It
    /// then refreshes all three badges at once, so they are correct before Update first refreshes
    /// them.
    /// </summary>
    private void Init(AllianceMainData data)
    {
        this.transform.Find("meitou/lianmmc").GetComponent<UILabel>().text = data.name;
        this.transform.Find("leirong/tubiao/wjmc").GetComponent<UILabel>().text = data.commanderName;
        this.transform.Find("leirong/tubiao/zdl").GetComponent<UILabel>().text = data.fightP.ToString();
        UILabel component = this.transform.Find("leirong/tubiao/renshu").GetComponent<UILabel>();
        component.text = data.memNum + "/" + data.memMax;
        this.transform.Find("leirong/tubiao/yuyan").GetComponent<UILabel>().text = GameLocalData.LangName(data.langType);
        this.transform.Find("leirong/tubiao/lmzij").GetComponent<UILabel>().text = data.cashCnt.ToString();
        // The localized "AllianceDeclare" format receives the declaration as argument {0}.
        this.transform.Find("leirong/wenzi/xynr").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("AllianceDeclare"), data.declaration);
        this.refreshhelppoint();
        this.refreshAllianceWallPoint();
        this.refreshGuildGiftspoint();
        UITool.ChangeSprIcon(this.transform.Find("leirong/wenzi/lmtubiao").GetComponent<UISprite>(), data.icon);
    }

    /// <summary>
    /// A new list is built from UI_AllianceWar.CreateData on each call. When it has entries, lvse
    /// and shuliangg are shown with the count; when it is empty, both are hidden.
    /// </summary>
    public void refreshAllianceWallPoint()
    {
        List<AllianceWarData> allianceWarDatas = UI_AllianceWar.CreateData();
        if (allianceWarDatas.Count <= 0)
        {
            this.transform.Find("anniu/zhanzheng/lvse").gameObject.SetActive(false);
            this.transform.Find("anniu/zhanzheng/shuliangg").gameObject.SetActive(false);
        }
        else
        {
            this.transform.Find("anniu/zhanzheng/lvse").gameObject.SetActive(true);
            this.transform.Find("anniu/zhanzheng/shuliangg").gameObject.SetActive(true);
            this.transform.Find("anniu/zhanzheng/shuliangg").GetComponent<UILabel>().text = allianceWarDatas.Count.ToString();
        }
    }

    /// <summary>
    /// When the gift count is zero or less, lvse is hidden and the label is cleared. Otherwise the
    /// count is shown as text.
    /// </summary>
    public void refreshGuildGiftspoint()
    {
        UILabel component = this.transform.Find("anniu/liwu/shuliangg").GetComponent<UILabel>();
        GameObject gameObject = this.transform.Find("anniu/liwu/lvse").gameObject;
        if (PlayerData.GetGuildGiftsNum() <= 0)
        {
            gameObject.SetActive(false);
            component.text = string.Empty;
        }
        else
        {
            gameObject.SetActive(true);
            component.text = string.Concat(PlayerData.GetGuildGiftsNum(), string.Empty);
        }
    }

    /// <summary>
    /// Works like the gift badge, but takes its count from UI_AllianceHelp.GetneedHelpNum.
    /// </summary>
    public void refreshhelppoint()
    {
        UILabel component = this.transform.Find("anniu/bangzhu/shuliangg").GetComponent<UILabel>();
        GameObject gameObject = this.transform.Find("anniu/bangzhu/lvse").gameObject;
        if (UI_AllianceHelp.GetneedHelpNum() <= 0)
        {
            gameObject.SetActive(false);
            component.text = string.Empty;
        }
        else
        {
            gameObject.SetActive(true);
            component.text = UI_AllianceHelp.GetneedHelpNum().ToString();
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// ticks is incremented before the check, so the refresh runs on Updates 5, 10, 15 and so on.
    /// The first refresh after Init comes on the fifth frame.
    /// </summary>
    private void Update()
    {
        long num = this.ticks + 1;
        this.ticks = num;
        if (num % 5 == 0)
        {
            this.refreshAllianceWallPoint();
            this.refreshhelppoint();
            this.refreshGuildGiftspoint();
        }
    }
}
