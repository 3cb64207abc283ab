/*
 * Shows a detail screen for one map point, built from a CreatureDB row and from
 * YijiPointDetailInfo fetched from the server. OpenUIRelicMain finds the point's map id either in
 * PlayerData or by asking the server for the simple map at (x, y), fetches the point detail, then
 * loads and creates the UI and fills it. Init lays out buff rows in a two-column grid and then
 * calls setinfo, which shows the occupier's details only when the info's x is above 0. updateInfo
 * repeats the same fetch to redraw, and Update calls RefreshTime every frame to redraw the status
 * markers and the remaining time.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Server detail for one map point; setinfo and RefreshTime treat an x above 0 as a point that has
/// an occupier to show.
/// </summary>
public class YijiPointDetailInfo
{
    public long endtime;
    public int status;
    public int guildicon;
    public int playericon;
    public int x;
    public int y;
    public string guildname;
    public string leadername;
    public YijiPointDetailInfo(long endtime, int status, int guildicon, int playericon, int x, int y, string guildname, string leadername)
    {
        this.endtime = endtime;
        this.status = status;
        this.guildicon = guildicon;
        this.playericon = playericon;
        this.x = x;
        this.y = y;
        this.guildname = guildname;
        this.leadername = leadername;
    }
}

public class UI_RelicMain : MonoBehaviour
{
    /// <summary>
    /// Detail shown by setinfo and RefreshTime; it stays null until a fetch completes, and
    /// RefreshTime does nothing while it is null.
    /// </summary>
    YijiPointDetailInfo m_Info;
    /// <summary>
    /// Coordinates passed to OpenUIRelicMain; updateInfo uses them to find the point when
    /// PlayerData has no map info for m_cid.
    /// </summary>
    public int m_x = 0;
    public int m_y = 0;
    int m_cid = 0;

    /// <summary>
    /// Fetches the point detail again and redraws it, using the same two lookup paths as
    /// OpenUIRelicMain but without reopening the UI.
    /// </summary>
    public void updateInfo()
    {
        var minfo = PlayerData.GetMapInfo(m_cid);
        if (minfo != null)
        {
            CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(minfo.id, info => {
                m_Info = info;
                setinfo();
            }));
            return;
        }
        // With no cached map info, the map id must come from GetSimpleMap at (m_x, m_y) before the
        // point detail can be requested, so the second request starts inside the first one's
        // callback.
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSimpleMap(m_x, m_y, mapInfo => CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(mapInfo.id, info =>
            {
                m_Info = info;
                setinfo();
            })
            )));
    }
    /// <summary>
    /// Opens the UI only after the point detail arrives, so the screen never shows without data;
    /// callback runs before callback2, and both run after Init.
    /// </summary>
    public static void OpenUIRelicMain(int cid,int x=0,int y=0,System.Action callback=null, 
        System.Action callback2 =null)
    {
        var minfo = PlayerData.GetMapInfo(cid);
        if (minfo != null)
        {
            CoroutineHost.GetCoroutineHost().StartCoroutine(
                NetCmd.GetPointDetailInfo(minfo.id,
                    delegate(YijiPointDetailInfo info)
                    {
                        CoroutineHost host = CoroutineHost.GetCoroutineHost();
                        List<string> path = new List<string>
                                                {
                                                    UIFactory.GetResPath<UI_RelicMain>()
                                                };
                        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate()
                                                                                {
                                                                                    UI_RelicMain ui =
                                                                                        UIFactory.CreateGetUI
                                                                                            <UI_RelicMain>(null, false);
                                                                                    // m_Info, m_x and m_y are set before Init because
                                                                                    // Init ends with setinfo, which reads m_Info.
                                                                                    ui.m_Info = info;
                                                                                    ui.m_x = x;
                                                                                    ui.m_y = y;
                                                                                    ui.Init(cid);
                                                                                    if (callback != null)
                                                                                    {
                                                                                        callback();
                                                                                    }
                                                                                    if (callback2 != null)
                                                                                    {
                                                                                        callback2();
                                                                                    }
                                                                                }, true));
                    }));
        }
        else
        {
            // Same path as above, except the map id comes from GetSimpleMap at (x, y) first.
            CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSimpleMap(x, y, delegate(MapInfo mapInfo)
                {
                    CoroutineHost.GetCoroutineHost().StartCoroutine(
                        NetCmd.GetPointDetailInfo(mapInfo.id,
                        delegate(YijiPointDetailInfo info)
                        {
                            CoroutineHost host = CoroutineHost.GetCoroutineHost();
                            List<string> path = new List<string>
                                                {
                                                    UIFactory.GetResPath<UI_RelicMain>()
                                                };
                            host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate()
                                                        {
                                                            UI_RelicMain ui =
                                                                UIFactory.CreateGetUI
                                                                    <UI_RelicMain>(null, false);
                                                            ui.m_Info = info;
                                                            ui.m_x = x;
                                                            ui.m_y = y;
                                                            ui.Init(cid);
                                                            if (callback != null)
                                                            {
                                                                callback();
                                                            }
                                                            if (callback2 != null)
                                                            {
                                                                callback2();
                                                            }
                                                        }, true));
                        }));
                }));
        }
    }

    /// <summary>
    /// Stores the creature id and fills the name and buff rows from its CreatureDB row; this must
    /// run after m_Info is set, since it ends with setinfo.
    /// </summary>
    void Init(int cid)
    {

        m_cid = cid;
        // The guowang node is shown only when cid is 8006.
        transform.Find("zhanlinxinxi/guowang").gameObject.SetActive(m_cid == 8006);
        CreatureDB cdb = GameLocalData.GetCreatureDBByID(cid);
        transform.Find("meitou/lianmmc").GetComponent<UILabel>().text = cdb.Name;
        // The buff field is a |-separated list of BuffDB ids, and each id gets one cloned row.
        if (cdb.buff != string.Empty)
        {
            string[] str = cdb.buff.Split('|');
            GameObject chd = transform.Find("buffxg").gameObject;
            Vector3 offset = transform.Find("buffxgck").localPosition;
            // Column step is the x gap from buffxg to the buffxgck marker, and row step is the y
            // gap from buffxg down to buffxgck2; both markers are hidden once measured.
            float _offsetx = offset.x - chd.transform.localPosition.x;

            float _offsety = chd.transform.localPosition.y - transform.Find("buffxgck2").localPosition.y;
            transform.Find("buffxgck2").gameObject.SetActive(false);
            transform.Find("buffxgck").gameObject.SetActive(false);

            chd.SetActive(false);
            for (int i = 0; i < str.Length; i++)
            {
                GameObject go = Instantiate(chd) as GameObject;
                go.transform.parent = chd.transform.parent;
                go.transform.localScale = new Vector3(1, 1, 1);
                // Rows fill two columns per line: i % 2 picks the column and i / 2 the line, so i
                // = 3 sits one column right and one row down from the template.
                go.transform.localPosition = chd.transform.localPosition + new Vector3((i % 2) * _offsetx, -((i / 2)) * _offsety, 0);
                go.SetActive(true);
                BuffDB bdb = GameLocalData.GetBuffDBByID(int.Parse(str[i]));
                // With no BuffDB row for the id, the clone still shows but keeps the template's
                // text.
                if (bdb != null)
                {
                    go.transform.Find("yijizhufu1").GetComponent<UILabel>().text = bdb.Name;
                    // ValueType 1 shows the value as a flat bonus; any other type divides it by
                    // 100 as a percent, so 250 shows as +2.5%.
                    if (bdb.ValueType == 1)
                        go.transform.Find("jiacheng").GetComponent<UILabel>().text = "+" + bdb.Value;
                    else
                        go.transform.Find("jiacheng").GetComponent<UILabel>().text = "+" + (bdb.Value / 100f) + "%";
                }
            }
        }
        else
        {
            // With no buffs, the markers, the template and the buff frame parts are hidden.
            transform.Find("buffxgck2").gameObject.SetActive(false);
            transform.Find("buffxgck").gameObject.SetActive(false);

            transform.Find("di/xinghunsldi").gameObject.SetActive(false);
            transform.Find("yijizhufu").gameObject.SetActive(false);
            transform.Find("di/kuang2").gameObject.SetActive(false);
            transform.Find("buffxg").gameObject.SetActive(false);
        }
        setinfo();
    }

    /// <summary>
    /// Shows the occupier panel when m_Info has an x above 0 and the empty guardian view otherwise;
    /// a null m_Info also takes the empty view.
    /// </summary>
    void setinfo()
    {
        if (m_Info != null && m_Info.x > 0)
            {
                // Status 2 sets the Countdown label here; RefreshTime rewrites the same label
                // every frame.
                if (m_Info.status == 2)
                {
                    transform.Find("showtime/overtime").GetComponent<UILabel>().text =
                        GameLocalData.GetLocalText("Countdown");
                }
                transform.Find("zhanlinxinxi").gameObject.SetActive(true);
                transform.Find("shouhuzhe/heronr1").gameObject.SetActive(true);
                transform.Find("shouhuzhe/heronr2").gameObject.SetActive(false);
                transform.Find("zhanlinxinxi/lianmmc").GetComponent<UILabel>().text = m_Info.guildname;
                UITool.ChangeSprIcon(transform.Find("zhanlinxinxi/AI_huanxiang").GetComponent<UISprite>(),
                                     m_Info.guildicon);
                transform.Find("zhanlinxinxi/wanjmc").GetComponent<UILabel>().text = m_Info.leadername;
                transform.Find("zhanlinxinxi/wanjzuob").GetComponent<UILabel>().text = "X:" + m_Info.x +
                                                                                        "  Y:" + m_Info.y;
                UITool.AddBoxCollider(transform.Find("zhanlinxinxi/wanjzuob"));
                // Clicking the coordinates closes this UI and has UI_Bottom switch with 2, then
                // the callback asks UI_ExpeditionMain to refresh at the occupier's x and y.
                UIEventListener.Get(transform.Find("zhanlinxinxi/wanjzuob").gameObject).onClick =delegate(GameObject clickobj)
                                                                                     {
                                                                                         UIFactory.DestroyUI<UI_RelicMain>();
                                                                                         UIFactory.FindUI<UI_Bottom>().
                                                                                             Init(2, () =>
                                                                                                         UIFactory.
                                                                                                             FindUI
                                                                                                             <
                                                                                                             UI_ExpeditionMain
                                                                                                             >().
                                                                                                             RefreshFrame
                                                                                                             (m_Info.x, m_Info.y));
                                                                                     };
                    
                UITool.ChangeSprIcon(transform.Find("shouhuzhe/heronr1/hero").GetComponent<UISprite>(), m_Info.playericon);
            }
            else
            {
                transform.Find("zhanlinxinxi").gameObject.SetActive(false);
                transform.Find("shouhuzhe/heronr2").gameObject.SetActive(true);
                transform.Find("shouhuzhe/heronr1").gameObject.SetActive(false);
            }
    }


    /// <summary>
    /// Called from Update, so the status markers and the timer are recomputed every frame.
    /// </summary>
    void RefreshTime()
    {
        if (m_Info == null)
        {
            return;
        }
        // Status 1 shows hepingzt with the overtime text; any other status shows zhengduozt, with
        // Countdown when there is an occupier (x above 0) and overtime otherwise.
        if (m_Info.status == 1)
        {
            transform.Find("hepingzt").gameObject.SetActive(true);
            transform.Find("zhengduozt").gameObject.SetActive(false);

            transform.Find("showtime/overtime").GetComponent<UILabel>().text =
            GameLocalData.GetLocalText("overtime");
        }
        else
        {
            transform.Find("hepingzt").gameObject.SetActive(false);
            transform.Find("zhengduozt").gameObject.SetActive(true);

            if (m_Info.x > 0)
            {
                transform.Find("showtime/overtime").GetComponent<UILabel>().text =
                    GameLocalData.GetLocalText("Countdown");
            }
            else
            {
                transform.Find("showtime/overtime").GetComponent<UILabel>().text =
                    GameLocalData.GetLocalText("overtime");
            }
        }

        // Time left until endtime comes from TimeTools.GetSpanTime.
        int lasttime = TimeTools.GetSpanTime(m_Info.endtime);

        if (lasttime > 0)
        {
            // The span is divided by 10 before ChangeSecToTime formats it.
            transform.Find("showtime/time").GetComponent<UILabel>().text = UITool.ChangeSecToTime(lasttime / 10);
        }
        else
        {
            // A span at or below zero shows a zeroed timer.
            transform.Find("showtime/time").GetComponent<UILabel>().text = "00:00:00";

        }
    }

    void Awake()
    {
        // The back button returns to the previous UI through UITool.ReturnLastUI.
        UIEventListener.Get(transform.Find("di/fanhui").gameObject).onClick = delegate(GameObject btn)
        {
            UITool.ReturnLastUI(null);
        };
        UIEventListener.Get(transform.Find("wenhao").gameObject).onClick = delegate(GameObject btn)
        {
            // The help button opens UI_CaptainQuality with 1 and the localized yijihelp text.
            UI_CaptainQuality.Create(1,GameLocalData.GetLocalText("yijihelp"));
        };

     
    }

    void Start()
    {

    }


    void Update()
    {
        RefreshTime();
    }
}
