/*
 * Shows a scrolling list of incoming marches aimed at the player's targets, each row with an
 * attacker label, icon and countdown bars. Create loads the panel's resource bundle, builds the
 * panel and passes Init the entries CreateData derives from PlayerData.LineInfoList. Init clones
 * up to 20 rows from a hidden template and starts two network lookups: single marches by team id,
 * and type-2 entries by route coordinates. Their callbacks fill attacker details in place and
 * redraw the matching rows. Each row's GameObject name holds its index into m_WaringList, and
 * Update, the click handler and every refresh rely on that. Update redraws rows every 8 frames and
 * moves rows that scroll past one edge to the other end.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


public class UI_Warning : MonoBehaviour
{

    /// <summary>
    /// Entries in display order; a row named "5" shows element 5. Callbacks change the elements in
    /// place, so WarningData is a reference type here.
    /// </summary>
    private List<WarningData> m_WaringList = new List<WarningData>();

    /// <summary>
    /// First and last data index currently assigned to the pooled rows; Update shifts both by one
    /// at a time, so they stay 19 apart.
    /// </summary>
    private int m_IndexMin;
    private int m_IndexMax;
    /// <summary>
    /// Pooled row objects, at most 20, reused as the list scrolls.
    /// </summary>
    private List<GameObject> m_ObjList = new List<GameObject>();

    /// <summary>
    /// Template row position, spacing between rows, and the scroll bounds that trigger recycling;
    /// all are set at the end of Init.
    /// </summary>
    private Vector3 m_FirstPos;
    private float m_MinY;
    private float m_MaxY;
    private float m_DeltaY;

    private float m_ScY;  //ScrollView 初始Y

    // Use this for initialization
    void Awake()
    {
        // The help button opens a popup with the localized radar help text, and the back button
        // returns to the previous UI.
        UICommon.ScreenAutoFit(this.gameObject);

        UIEventListener.Get(transform.Find("jingbao/wenhao").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("radarhelp"));
        };

        UIEventListener.Get(transform.Find("jingbao/fanhui").gameObject).onClick = delegate(GameObject _obj)
        {
            UITool.ReturnLastUI();
        };

        // Captured once so Update can measure how far the ScrollView has moved from where it
        // started.
        m_ScY = transform.Find("jingbao/sc1/ScrollView").localPosition.y;
        // The two reference objects only provide positions for row spacing, so their colliders are
        // turned off and they do not take clicks.
        transform.Find("jingbao/sc1/ScrollView/canzhao1").GetComponent<BoxCollider>().enabled = false;
        transform.Find("jingbao/sc1/ScrollView/canzhao2").GetComponent<BoxCollider>().enabled = false;

    }

    void Start()
    {
    }

    /// <summary>
    /// Frame counter that limits full row redraws to one frame in eight.
    /// </summary>
    private long m_Ticks = 0;
    // Update is called once per frame
    void Update()
    {
        // Countdown text and bars change over time, so every visible row is redrawn periodically
        // even when no data has changed.
        if (m_Ticks % 8 == 0)
        {
            for (int i = 0; i < m_ObjList.Count; ++i)
            {
                // The row name gives the data index, which stays correct after the row has been
                // recycled.
                int _index = int.Parse(m_ObjList[i].name);
                refreshObj(m_ObjList[i], m_WaringList[_index], _index);
            }
        }
        ++m_Ticks;

        // A row is recycled when its on-screen y, measured from the initial scroll position,
        // leaves the band between m_MaxY and m_MinY. Only one index step happens per row per
        // frame.
        for (int i = 0; i < m_ObjList.Count; ++i)
        {
            if (m_ObjList[i].transform.localPosition.y + transform.Find("jingbao/sc1/ScrollView").localPosition.y > m_MinY + m_ScY)
            {
                // A row that has left past m_MinY moves to the far end and takes the next unseen
                // entry. This stops at the last entry, so with fewer than 20 entries no row moves
                // because m_IndexMax starts at 19.
                if (m_IndexMax < m_WaringList.Count - 1)
                {
                    m_IndexMin++;
                    m_IndexMax++;
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY, 0);
                    m_ObjList[i].name = m_IndexMax.ToString();
                    // Entries whose details have not arrived yet (icon1 still 0) are left for the
                    // periodic redraw or the network callback to draw.
                    if (m_WaringList[m_IndexMax].icon1 != 0)
                    {
                        refreshObj(m_ObjList[i], m_WaringList[m_IndexMax], m_IndexMax);
                    }
                }
            }
            else if (m_ObjList[i].transform.localPosition.y + transform.Find("jingbao/sc1/ScrollView").localPosition.y < m_MaxY + m_ScY)
            {
                // The same step in the other direction: the row takes the entry before m_IndexMin
                // and moves to that slot.
                if (m_IndexMin > 0)
                {
                    m_IndexMin--;
                    m_IndexMax--;
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY, 0);
                    m_ObjList[i].name = m_IndexMin.ToString();
                    if (m_WaringList[m_IndexMin].icon1 != 0)
                    {
                        refreshObj(m_ObjList[i], m_WaringList[m_IndexMin], m_IndexMin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Updates or appends the entry for one team and fetches its attacker details again. If the
    /// team has no line in PlayerData, it does nothing.
    /// </summary>
    public void RefreshData(long teamID)
    {
        LineInfo _line = PlayerData.GetLine(teamID);
        if (_line != null)
        {
            bool _is_find = false;
            // The new entry carries only times and coordinates, so the name, guild and icon it
            // replaces are fetched again below.
            WarningData _wd = CreateWarningData(_line);
            for (int i = 0; i < m_WaringList.Count; ++i)
            {
                // Every entry with this team id gets the same new object, and any visible row
                // showing it is redrawn.
                if (m_WaringList[i].id == teamID)
                {
                    _is_find = true;
                    m_WaringList[i] = _wd;
                    for (int j = 0; j < m_ObjList.Count; ++j)
                    {
                        if (m_ObjList[j].name == (i.ToString()))
                        {
                            refreshObj(m_ObjList[j], m_WaringList[i], i);
                        }
                    }
                }
            }

            if (!_is_find)
            {
                m_WaringList.Add(_wd);
                // While the pool has room, the whole list is rebuilt. Init starts lookups for
                // every entry, so the single fetch below is skipped. With 20 rows already present,
                // the new entry is shown only when scrolling reaches it.
                if (m_ObjList.Count < 20)
                {
                    Init(m_WaringList);
                    return;
                }
            }

            // Single marches are looked up by team id, and type-2 entries by their route.
            if (_wd.type == 1)
            {
                List<long> _list_id = new List<long>();
                _list_id.Add(teamID);
                getLineDataFromNet(_list_id);
            }
            else
            {
                List<Vector4> _pos = new List<Vector4>();
                _pos.Add(new Vector4(_wd.x1, _wd.y1, _wd.x2, _wd.y2));
                getJijieDataFromNet(_pos);
            }

        }
    }

    /// <summary>
    /// Entries from a line with jijieType above 0 become type 2 and all others type 1. The march
    /// duration is seconds multiplied by 10, subtracted from the arrival time to get the start
    /// time, which matches the divide-by-10 in refreshObj.
    /// </summary>
    private static WarningData CreateWarningData(LineInfo lineInfo)
    {
        WarningData _data = new WarningData();
        _data.id = lineInfo.teamId;
        _data.islandid = lineInfo.islandid;
        _data.x1 = lineInfo.departX;
        _data.y1 = lineInfo.departY;
        _data.x2 = lineInfo.arriveX;
        _data.y2 = lineInfo.arriveY;
        if (lineInfo.jijieType > 0)
        {
            _data.type = 2;
            // For type 2, action 13 fills the first phase (beginTime/endTime) and any other action
            // fills the second phase (beginTime2/endTime2). The unfilled pair stays 0, and
            // getJijieDataFromNet and refreshObj test for that.
            if (lineInfo.action == 13)
            {
                _data.beginTime = TimeTools.GetTimeBeforeSubSecs(lineInfo.time, (int)lineInfo.seconds * 10);
                _data.endTime = lineInfo.time;
            }
            else
            {
                _data.beginTime2 = TimeTools.GetTimeBeforeSubSecs(lineInfo.time, (int)lineInfo.seconds * 10);
                _data.endTime2 = lineInfo.time;
            }
        }
        else
        {
            _data.type = 1;
            _data.beginTime = TimeTools.GetTimeBeforeSubSecs(lineInfo.time, (int)lineInfo.seconds * 10);
            _data.endTime = lineInfo.time;
        }
        return _data;
    }

    /// <summary>
    /// Keeps only lines that still have time remaining and whose target belongs to the player, in
    /// LineInfoList order.
    /// </summary>
    public static List<WarningData> CreateData()
    {
        List<WarningData> _dataList = new List<WarningData>();
        for (int i = 0; i < PlayerData.LineInfoList.Count; ++i)
        {
            if ((TimeTools.GetSpanTime(PlayerData.LineInfoList[i].time) > 0) && PlayerData.CheckLineTargetIsMine(PlayerData.LineInfoList[i]))
            {
                _dataList.Add(CreateWarningData(PlayerData.LineInfoList[i]));
            }
        }
        return _dataList;
    }

    /// <summary>
    /// callback2 runs after the bundle loads but before the panel is built. callback runs after
    /// Init has filled it.
    /// </summary>
    public static void Create(Action callback = null, Action callback2 = null)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> pathList = new List<string>();
        string path = UIFactory.GetResPath<UI_Warning>();
        pathList.Add(path);
        ch.StartCoroutine(ResourceMgr.LoadResBundle(pathList, delegate()
        {
            if (callback2 != null)
            {
                callback2();
            }

            UI_Warning ui = (UI_Warning)UIFactory.CreateGetUI<UI_Warning>();
            ui.Init(CreateData());
			if (callback != null)
			{
                callback();
			}
        }));

    }
    /// <summary>
    /// Can be called again from RefreshData, so existing rows are destroyed first. m_WaringList
    /// takes the passed list itself, not a copy.
    /// </summary>
    void Init(List<WarningData> warningData)
    {
        for (int i = 0; i < m_ObjList.Count; ++i)
        {
            Destroy(m_ObjList[i]);
        }
        m_ObjList.Clear();
        // This object is shown only when there are no warnings.
        transform.Find("jingbao/mssm").gameObject.SetActive(warningData.Count <= 0);

        m_WaringList = warningData;

        List<long> _lineID = new List<long>();
        List<Vector4> _unknowPos = new List<Vector4>();
        for (int i = 0; i < m_WaringList.Count; ++i)
        {
            if (m_WaringList[i].type == 1)
            {
                _lineID.Add(m_WaringList[i].id);
            }
            else
            {
                _unknowPos.Add(new Vector4(m_WaringList[i].x1, m_WaringList[i].y1, m_WaringList[i].x2, m_WaringList[i].y2));
            }
        }

        if (_lineID.Count > 0)
        {
            getLineDataFromNet(_lineID);  
        }

        if (_unknowPos.Count > 0)
        {
            getJijieDataFromNet(_unknowPos);
        }

        // The template stays hidden, and only its clones are shown.
        GameObject _prefab_obj = transform.Find("jingbao/sc1/ScrollView/1").gameObject;
        _prefab_obj.SetActive(false);

        Vector3 _wLtpos = transform.Find("jingbao/sc1/ScrollView/canzhao1").localPosition;  //warninglist top position
        // The row spacing is the offset from the template to the reference object canzhao1. Row i
        // is placed at the template position plus i times this spacing.
        float _deltaY = _wLtpos.y - transform.Find("jingbao/sc1/ScrollView/1").localPosition.y;
        for (int i = 0; (i < m_WaringList.Count) && (i < 20); ++i)
        {
            GameObject _obj = Instantiate(_prefab_obj) as GameObject;
            _obj.transform.parent = _prefab_obj.transform.parent;
            _obj.transform.localScale = new Vector3(1f, 1f, 1f);
            _obj.transform.localPosition = _prefab_obj.transform.localPosition + new Vector3(0, i * _deltaY, 0);
            _obj.name = i.ToString();

            m_ObjList.Add(_obj);

            // A left pivot makes the x-scale set in refreshObj grow the bars from their left edge.
            _obj.transform.Find("jindu1/jindut1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            _obj.transform.Find("jindu2/jindut2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

            // Rows without details yet keep their template contents until a callback or the
            // periodic redraw fills them.
            if (m_WaringList[i].icon1 != 0)
            {
                refreshObj(_obj, m_WaringList[i], i);
            }
            _obj.SetActive(true);

            // The index is read from the clicked row's name at click time, so recycled rows open
            // the entry they currently show. If the second-phase end time is unknown, the popup
            // gets the first end time plus the estimated secsAll2, scaled by 10 like the other
            // times.
            UIEventListener.Get(_obj).onClick = delegate(GameObject clickobj)
            {
                int _index = int.Parse(clickobj.name);
                long _endTime = 0;
                if (m_WaringList[_index].endTime2 == 0)
                {
                    _endTime = TimeTools.GetTimeAfterSubSecs(m_WaringList[_index].endTime, m_WaringList[_index].secsAll2 * 10);
                }
                else
                {
                    _endTime = m_WaringList[_index].endTime2;
                }
                UI_WarningPopup.Create(m_WaringList[_index].islandid, m_WaringList[_index].id, _endTime, m_WaringList[_index].type, m_WaringList[_index].x1, m_WaringList[_index].y1);
            };
        }

        m_IndexMin = 0;
        // Set to 19 even when fewer rows exist, which disables recycling for short lists.
        m_IndexMax = 19;
        m_FirstPos = _prefab_obj.transform.localPosition;
        // Example with the template at y 0 and a spacing of -100: m_MinY is 100 and m_MaxY is
        // -1900. A row that scrolls above 100 goes to the bottom, and one below -1900 goes to the
        // top.
        m_MinY = _prefab_obj.transform.localPosition.y - _deltaY;
        m_MaxY = _prefab_obj.transform.localPosition.y + 19 * _deltaY;
        m_DeltaY = _deltaY;
    }

    /// <summary>
    /// The callback matches each returned item to the first entry with the same start and end
    /// coordinates, fills attacker name, guild and icon, and redraws that entry's visible row.
    /// </summary>
    void getJijieDataFromNet(List<Vector4> posList)
    {
        StartCoroutine(NetCmd.GetJijieInfo(posList, delegate(List<JijieInfo> jijieinfo)
        {
            for (int ii = 0; ii < jijieinfo.Count; ++ii)
            {
                if (jijieinfo[ii] != null)
                {
                    for (int i = 0; i < m_WaringList.Count; ++i)
                    {
                        if (m_WaringList[i].x1 == jijieinfo[ii].beginX
                        && m_WaringList[i].y1 == jijieinfo[ii].beginY
                        && m_WaringList[i].x2 == jijieinfo[ii].endX
                        && m_WaringList[i].y2 == jijieinfo[ii].endY)
                        {
                            m_WaringList[i].guildName1 = jijieinfo[ii].info.atkerInfo.guildName;
                            m_WaringList[i].name1 = jijieinfo[ii].info.atkerInfo.name;
                            // When the first phase is unset, the second-phase times come from the
                            // local line with the same route. If several lines match, the last one
                            // wins.
                            if (m_WaringList[i].beginTime == 0)
                            {
                                for (int j = 0; j < PlayerData.LineInfoList.Count; ++j)
                                {
                                    if (jijieinfo[ii].beginX == PlayerData.LineInfoList[j].departX
                                        && jijieinfo[ii].beginY == PlayerData.LineInfoList[j].departY
                                        && jijieinfo[ii].endX == PlayerData.LineInfoList[j].arriveX
                                        && jijieinfo[ii].endY == PlayerData.LineInfoList[j].arriveY)
                                    {
                                        m_WaringList[i].beginTime2 = TimeTools.GetTimeBeforeSubSecs(PlayerData.LineInfoList[j].time, (int)PlayerData.LineInfoList[j].seconds * 10);
                                        m_WaringList[i].endTime2 = PlayerData.LineInfoList[j].time;
                                    }
                                }
                            }

                            // The icon comes from the team member whose roleid equals the item's
                            // roleid. The speed used is the slowest march speed among all units of
                            // all teams.
                            int _minSpeed = int.MaxValue;
                            for (int j = 0; j < jijieinfo[ii].info.teamInfo.Count; ++j)
                            {
                                if (jijieinfo[ii].info.teamInfo[j].roleid == jijieinfo[ii].roleid)
                                {
                                    m_WaringList[i].icon1 = jijieinfo[ii].info.teamInfo[j].icon;
                                }

                                for (int k = 0; k < jijieinfo[ii].info.teamInfo[j].units.Count; ++k)
                                {
                                    UnitsDB _udb = GameLocalData.GetUnitsDBByID(jijieinfo[ii].info.teamInfo[j].units[k].id);
                                    if (_minSpeed > _udb.MarchSpeed)
                                    {
                                        _minSpeed = _udb.MarchSpeed;
                                    }
                                }
                            }
                            // Without known second-phase times, the duration is estimated.
                            // Example: a slowest speed of 40 with speedAdd 25 gives 50; a 3-by-4
                            // route is 5 points, times a PerPointDistance of 10 gives 50; 50 * 50
                            // / 50 gives secsAll2 = 50.
                            if (m_WaringList[i].beginTime2 == 0)
                            {
                                _minSpeed = (int)((float)_minSpeed + ((float)_minSpeed * (float)jijieinfo[ii].info.speedAdd / 100f));
                                int _dis = (int)(Mathf.Sqrt((jijieinfo[ii].beginX - jijieinfo[ii].endX) * (jijieinfo[ii].beginX - jijieinfo[ii].endX) + (jijieinfo[ii].beginY - jijieinfo[ii].endY) * (jijieinfo[ii].beginY - jijieinfo[ii].endY))
                                    * int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value));
                                m_WaringList[i].secsAll2 = _dis * 50 / _minSpeed;
                            }

                            for (int j = 0; j < m_ObjList.Count; ++j)
                            {
                                if (m_ObjList[j].name == (i.ToString()))
                                {
                                    refreshObj(m_ObjList[j], m_WaringList[i], i);
                                }
                            }

                            // Only the first matching entry is updated for each returned item.
                            break;
                        }
                    }
                }
            }
        }));
    }

    /// <summary>
    /// Copies attacker icon, guild and name onto the first entry whose team id matches each
    /// returned item, then redraws its visible row.
    /// </summary>
    void getLineDataFromNet(List<long> idlist)
    {
        StartCoroutine(NetCmd.GetLineInfo(idlist, delegate(List<LineDetailInfo> dlist)
        {
            for (int d = 0; d < dlist.Count; ++d)
            {
                for (int i = 0; i < m_WaringList.Count; ++i)
                {
                    if (m_WaringList[i].id == dlist[d].teamId)
                    {
                        m_WaringList[i].icon1 = dlist[d].atkerIcon;
                        m_WaringList[i].guildName1 = dlist[d].atkerGuildName;
                        m_WaringList[i].name1 = dlist[d].atkerName;

                        for (int j = 0; j < m_ObjList.Count; ++j)
                        {
                            if (m_ObjList[j].name == (i.ToString()))
                            {
                                refreshObj(m_ObjList[j], m_WaringList[i], i);
                            }
                        }

                        break;
                    }
                }
            }
        }));

    }

    /// <summary>
    /// Renames the row to its index, keeping the name-to-index link, then draws the label, icon and
    /// bars from the entry's stored times.
    /// </summary>
    void refreshObj(GameObject obj, WarningData data, int index)
    {
        obj.name = index.ToString();
        // Example label: guild "A", name "B" at (3, 4) gives "[A] B(x: 3, y: 4)"; without a guild
        // the bracket part is dropped.
        if ((data.guildName1 != null) && (data.guildName1 != string.Empty))
        {
            obj.transform.Find("wjxx").GetComponent<UILabel>().text = "[" + data.guildName1 + "] " + data.name1 + "(x: " + data.x1 + ", y: " + data.y1 + ")";
        }
        else
        {
            obj.transform.Find("wjxx").GetComponent<UILabel>().text = data.name1 + "(x: " + data.x1 + ", y: " + data.y1 + ")";
        }
        UITool.ChangeSprIcon(obj.transform.Find("tou").GetComponent<UISprite>(), data.icon1);

        if (data.type == 1)
        {
            int _secsSpanCur = 100;
            int _secsSpanAll = 100;

            // Spans are divided by 10 to give seconds. The bar shows the elapsed fraction: 600 s
            // in total with 150 s left gives a scale of 0.75.
            _secsSpanCur = TimeTools.GetSpanTime(data.endTime) / 10;
            _secsSpanAll = TimeTools.GetSpanTime(data.beginTime, data.endTime) / 10;

            if (_secsSpanCur < 0) _secsSpanCur = 0;
            obj.transform.Find("jindu1/xingjunsj").GetComponent<UILabel>().text = UITool.ChangeSecToTime(_secsSpanCur);
            obj.transform.Find("jindu1/jindut1").localScale = new Vector3((float)(_secsSpanAll - _secsSpanCur) / (float)(_secsSpanAll), 1, 1);

            obj.transform.Find("jindu1/lmxj").GetComponent<UILabel>().text = GameLocalData.GetLocalText("singleMarch");

            obj.transform.Find("jindu2").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("jindu2").gameObject.SetActive(true);

            int _secsSpanCur2 = 100;
            int _secsSpanAll2 = 100;

            // The first-phase end time decides which stage a type-2 entry is in.
            _secsSpanCur2 = TimeTools.GetSpanTime(data.endTime) / 10;

            if (_secsSpanCur2 > 0)  //还在外围未接触
            {
                _secsSpanAll2 = TimeTools.GetSpanTime(data.beginTime, data.endTime) / 10;

                if (_secsSpanCur2 < 0) _secsSpanCur2 = 0;
                obj.transform.Find("jindu2/jijiesj2").GetComponent<UILabel>().text = UITool.ChangeSecToTime(_secsSpanCur2);
                obj.transform.Find("jindu2/jindut2").localScale = new Vector3((float)(_secsSpanAll2 - _secsSpanCur2) / (float)(_secsSpanAll2), 1, 1);


                // While the first phase runs, the march bar stays empty and shows the estimated
                // march time.
                obj.transform.Find("jindu1/xingjunsj").GetComponent<UILabel>().text = UITool.ChangeSecToTime(data.secsAll2);
                obj.transform.Find("jindu1/jindut1").localScale = new Vector3(0, 1, 1); 
            }
            else  //已接触
            {
                // Once the first phase is over, its bar is full and the march bar counts down to
                // the second-phase end time.
                obj.transform.Find("jindu2/jijiesj2").GetComponent<UILabel>().text = "00:00:00";
                obj.transform.Find("jindu2/jindut2").localScale = new Vector3(1f, 1, 1);

                _secsSpanCur2 = TimeTools.GetSpanTime(data.endTime2) / 10;
                _secsSpanAll2 = TimeTools.GetSpanTime(data.beginTime2, data.endTime2) / 10;

                if (_secsSpanCur2 < 0) _secsSpanCur2 = 0;
                // A zero total means the second-phase times are unset, so the bar stays empty
                // instead of dividing by zero.
                if (_secsSpanAll2 != 0)
                {
                    obj.transform.Find("jindu1/xingjunsj").GetComponent<UILabel>().text = UITool.ChangeSecToTime(_secsSpanCur2);
                    obj.transform.Find("jindu1/jindut1").localScale = new Vector3((float)(_secsSpanAll2 - _secsSpanCur2) / (float)(_secsSpanAll2), 1, 1);
                }
                else
                {
                    obj.transform.Find("jindu1/xingjunsj").GetComponent<UILabel>().text = UITool.ChangeSecToTime(_secsSpanCur2);
                    obj.transform.Find("jindu1/jindut1").localScale = new Vector3(0, 1, 1); 
                }
            }
            obj.transform.Find("jindu1/lmxj").GetComponent<UILabel>().text = (GameLocalData.GetLocalText("AllianceMarch")); 
        }

    }

}

