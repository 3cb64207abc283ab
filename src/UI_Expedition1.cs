/*
 * Runs an expedition dispatch panel in Unity with NGUI. CreateExpedition1 loads the panel's
 * bundle, creates it and passes an Expedition1Data to Init. Init draws the target, builds a
 * scrolling list of the main island's fleets and, for TaskType 5, a list of transport rows with
 * slider, typed input and held plus/minus buttons. Selecting a fleet, dragging, typing and holding
 * all change m_Data in place. Update recomputes cargo space, clamps typed counts, steps countdowns
 * and held buttons every fifth frame, and moves rows that scroll past the visible area. The
 * confirm button checks limits, then sends a network command chosen by TaskType.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MonoBehaviour on the panel root. Every child it touches is found by a path under its own
/// transform, so renaming a node in the prefab breaks the matching lookup.
/// </summary>
public class UI_Expedition1 : MonoBehaviour
{
    /// <summary>
    /// Holds up to six cloned fleet rows that are reused while scrolling. Each row's GameObject
    /// name is its current index into m_Data.FleetList, and the click handlers parse that name back
    /// to find their data.
    /// </summary>
    List<GameObject> m_FleetList = new List<GameObject>();
    /// <summary>
    /// Holds up to five cloned transport rows. They use the same convention: each row's name is its
    /// current index into m_Data.TransportList.
    /// </summary>
    List<GameObject> m_ItemList = new List<GameObject>();
    //可显示舰队的最大索引值
    int m_FleetIndexMin = 0;
    /// <summary>
    /// Together with m_FleetIndexMin this is the range of data indices bound to rows. Init sets it
    /// to 0..5, and Update always shifts both ends by one together, so the range never changes
    /// width.
    /// </summary>
    int m_FleetIndexMax = 0;
    //第一个舰队的初始位置
    Vector3 m_FleetFirstPos = Vector3.zero;
    //第一个舰队的下边界
    float m_FleetMinY = 0f;
    //最后一个的上边界
    float m_FleetMaxY = 0f;
    //固定间距
    float m_FleetDeltaY = 0f;
    //初始sc.y 原来为0，后来为限制可视范围
    float m_FleetScY = 0f;
    //同舰队
    int m_ItemIndexMin = 0;
    /// <summary>
    /// Init sets the item range to 0..4 to match the five item rows.
    /// </summary>
    int m_ItemIndexMax = 0;
    Vector3 m_ItemFirstPos = Vector3.zero;
    /// <summary>
    /// Recycling thresholds for item rows: MinY is one row step before the first row and MaxY is
    /// four steps past it. Both are compared after adding the scroll view's offset.
    /// </summary>
    float m_ItemMinY = 0f;
    float m_ItemMaxY = 0f;
    float m_ItemDeltaY = 0f;
    float m_ItemScY = 0f;
    //倒计时的label字典
    Dictionary<UILabel, long> m_CountDownDic = new Dictionary<UILabel, long>();
    //计数框对应的计数条（数量label）
    Dictionary<UIInput, UILabel> m_CntLabelDic = new Dictionary<UIInput, UILabel>();
    /// <summary>
    /// Cloned label that exists only when TaskType is 6. refreshBottomData writes to it only in
    /// that case.
    /// </summary>
    UILabel m_Recycle = null;

    /// <summary>
    /// Shared, mutable state. Fleet selection, sliders, inputs and the plus/minus buttons all write
    /// CurCnt, Space, SpaceAll, OilCost, Speed and Time directly into this object.
    /// </summary>
    Expedition1Data m_Data;

    /// <summary>
    /// Set while a row's plus (jia) or minus (jian) button is held and cleared on release. Update
    /// turns a held button into one step every fifth frame.
    /// </summary>
    GameObject m_AddObj = null;
    GameObject m_MinusObj = null;
    /// <summary>
    /// Frame counter used by Update's every-fifth-frame gate. The press handlers reset it to 0 so
    /// the first step happens on the very next Update, because 0 % 5 is 0.
    /// </summary>
    long m_ticks = 0;

    #region create
    /// <summary>
    /// Starts the bundle load on the shared coroutine host. The UI is created and Init is called
    /// only in the load callback, so the panel exists only after its resources are loaded, and Init
    /// is the first call made on it after creation.
    /// </summary>
    public static void CreateExpedition1(Expedition1Data data)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> pathList = new List<string>();
        pathList.Add(UIFactory.GetResPath<UI_Expedition1>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(pathList, () =>
        {
            UI_Expedition1 t_ui = UIFactory.CreateGetUI<UI_Expedition1>();

            t_ui.Init(data);
        }));
    }
    /// <summary>
    /// Wires the buttons once. The handlers read m_Data when clicked rather than when wired, so
    /// they always act on the data from the latest Init.
    /// </summary>
    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject);
        // Confirm handler. It checks, in order: today's expedition count against the maximum, oil,
        // and whether a fleet is chosen, then branches on TaskType. Each failed check shows a hint
        // and sends nothing.
        UIEventListener.Get(transform.Find("kuang/kuang1").gameObject).onClick = delegate(GameObject _obj)
        {
            //每天出征任务上限数量
            int Action = PlayerData.GetExpeditionNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
            if (Action < PlayerData.GetExpeditionMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id))
            {
                //检测油量
                long truecost = 0;
                // The CurCnt of the transport entry whose id is 7 is subtracted from the island's
                // oil before the compare. Example: oil 1000, that entry's CurCnt 300, OilCost 800;
                // 800 <= 700 is false, so the Lack hint is shown.
                if (m_Data.TransportList != null)
                {
                    for (int i = 0; i < m_Data.TransportList.Count; ++i)
                    {
                        if (m_Data.TransportList[i].id == 7)
                        {
                            truecost = m_Data.TransportList[i].CurCnt;
                            break;
                        }
                    }
                }
                if (m_Data.OilCost <= PlayerData.GetIslandOil(PlayerData.IslandList[PlayerData.MainLandIndex].id) - truecost)
                {
                    long t_fleetID = 0;

                    // If several fleets have isChoose set, the last one in the list wins. A result
                    // of 0 means no fleet is chosen. The selection handler clears isChoose only on
                    // other fleets with state 1.
                    for (int i = 0; i < m_Data.FleetList.Count; ++i)
                    {
                        if (m_Data.FleetList[i].isChoose)
                        {
                            t_fleetID = m_Data.FleetList[i].id;
                        }
                    }
                    if (t_fleetID == 0)
                    {
                        UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("chooseTeam"));
                        return;
                    }
                    else
                    {
                        // For TaskType 5, only entries with CurCnt > 0 are sent. Ids above 1000
                        // become goods with 1000 subtracted and the count cast to int; other ids
                        // are sent as resources with type = id. Example: id 1003 with 50 becomes
                        // goods id 3, value 50.
                        if (m_Data.TaskType == 5)
                        {
                            List<_LoadGoods> t_Goods = new List<_LoadGoods>();
                            List<_LoadRes> t_Res = new List<_LoadRes>();
                            for (int i = 0; i < m_Data.TransportList.Count; ++i)
                            {
                                if (m_Data.TransportList[i].CurCnt > 0)
                                {
                                    if (m_Data.TransportList[i].id > 1000)
                                    {
                                        _LoadGoods t_good = new _LoadGoods();
                                        t_good.id = m_Data.TransportList[i].id - 1000;
                                        t_good.value = (int)m_Data.TransportList[i].CurCnt;
                                        t_Goods.Add(t_good);
                                    }
                                    else
                                    {
                                        _LoadRes t_res = new _LoadRes();
                                        t_res.type = m_Data.TransportList[i].id;
                                        t_res.value = m_Data.TransportList[i].CurCnt;
                                        t_Res.Add(t_res);
                                    }
                                }
                            }


                            // The request runs on this panel, and the panel is destroyed only
                            // inside its success callback, so the panel stays open until the
                            // server answers.
                            UITool.PlaySound("m_setoff", 0f);
                            //start net
                            StartCoroutine(NetCmd.Yunshu(
                                PlayerData.IslandList[PlayerData.MainLandIndex].id,
                                (int)m_Data.Pos.x,
                                (int)m_Data.Pos.y,
                                t_fleetID,
                                t_Goods,
                                t_Res,
                                delegate()
                               {
                                   UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("DepartTeamSuc"));
                                   UIFactory.DestroyUI<UI_Expedition1>();
                               }));
                        }
                        else if (m_Data.TaskType == 100)
                        {
                            // TaskType 100 plays the sound only. No request is sent and the panel
                            // stays open.
                            UITool.PlaySound("m_setoff", 0f);
                        }
                        else if (m_Data.TaskType == 13)
                        {
                            UITool.PlaySound("m_setoff", 0f);
                            // Looks up the map entry at Pos. The panel is destroyed only if one
                            // was found. The Xuanzhan request is sent either way, with targetId 0
                            // when nothing matched.
                            long targetId = 0;
                            for (int i = 0; i < PlayerData.MapInfoList.Count; ++i)
                            {
                                if (PlayerData.MapInfoList[i].x == (int)m_Data.Pos.x && PlayerData.MapInfoList[i].y == (int)m_Data.Pos.y)
                                {
                                    targetId = PlayerData.MapInfoList[i].id;
                                    break;
                                }
                            }
                            if (targetId > 0)
                            {
                                UIFactory.DestroyUI<UI_Expedition1>();
                            }
                            // Started on the net coroutine host rather than on this panel, so
                            // destroying the panel just above does not stop the request.
                            CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.Xuanzhan(PlayerData.IslandList[PlayerData.MainLandIndex].id, targetId, m_Data.waitMins, t_fleetID, delegate(Xuanzhan obj)
                            {
                                // After Xuanzhan returns, requests Jijie info for one segment
                                // packed as Vector4(mainX, mainY, targetX, targetY). The callback
                                // ignores the result.
                                CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetJijieInfo(new List<Vector4>(){new Vector4(PlayerData.IslandList[PlayerData.MainLandIndex].x,PlayerData.IslandList[PlayerData.MainLandIndex].y,
                                    (int)m_Data.Pos.x,
                                (int)m_Data.Pos.y)},delegate(List<JijieInfo> jijieInfo){
                                }));
                            }));
                        }
                        else if (m_Data.TaskType == 14)
                        {
                            UITool.PlaySound("m_setoff", 0f);

                            // TaskType 14 closes the panel before sending Jijie with both Pos and
                            // pos2. The request runs on the net host, so it outlives the panel.
                            UIFactory.DestroyUI<UI_Expedition1>();

                            CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.Jijie(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)m_Data.Pos.x, (int)m_Data.Pos.y, (int)m_Data.pos2.x, (int)m_Data.pos2.y, t_fleetID, delegate(Jijie obj)
                            {
                            }));
                        }
                        else
                        {
                            UITool.PlaySound("m_setoff", 0f);

                            // With flag 1 set, the departure goes to the server and the panel
                            // closes on success. Otherwise a LineInfo is built and appended to
                            // PlayerData.LineInfoList locally, with no request.
                            if (PlayerData.GetFlagValue(1))
                            {
                                StartCoroutine(NetCmd.TeamDepart(
                                    PlayerData.IslandList[PlayerData.MainLandIndex].id,
                                    t_fleetID,
                                    (int)m_Data.Pos.x,
                                    (int)m_Data.Pos.y,
                                    m_Data.TaskType,
                                    delegate()
                                   {
                                       UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("DepartTeamSuc"));
                                       UIFactory.DestroyUI<UI_Expedition1>();
                                   }
                                    ));
                            }
                            else
                            {
                                LineInfo t_lineInfo = new LineInfo();
                                //假数据
                                t_lineInfo.departX = 450;
                                t_lineInfo.departY = 450;
                                t_lineInfo.arriveX = 451;
                                t_lineInfo.arriveY = 452;
                                // Both timing fields are derived from m_Data.Time. Example: Time
                                // 100 gives GetTimeAfterSubSecs(200) here and seconds = 20 on the
                                // line below it.
                                t_lineInfo.time = TimeTools.GetTimeAfterSubSecs((int)(m_Data.Time / 5f * 10f));
                                t_lineInfo.teamId = -1;
                                t_lineInfo.chuzhengType = 1;
                                t_lineInfo.seconds = (long)(m_Data.Time / 5f);
                                t_lineInfo.action = m_Data.TaskType;
                                t_lineInfo.jijieType = 0;
                                t_lineInfo.cnt = 10;
                                t_lineInfo.atkerId = -1;
                                t_lineInfo.definerId = -1;

                                PlayerData.LineInfoList.Add(t_lineInfo);

                                UIFactory.DestroyUI<UI_Expedition1>();
                                // Called after the line is added and the panel is destroyed, so
                                // the change is reported once the local list already holds the new
                                // entry.
                                PlayerData.DataHasChanged();
                            }
                        }
                    }

                }
                else
                {
                    // Fills the Lack template with the localized Oil text.
                    UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Oil")));
                }
            }
            else
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("overActionNum"));
            }
        };
        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_Expedition1>();
        };
        // The empty-list hint gets a collider so it can be clicked. Clicking it opens UI_Bottom
        // with argument 1 and closes this panel.
        UITool.AddBoxCollider(transform.Find("kuang2/kongkong"));
        UIEventListener.Get(transform.Find("kuang2/kongkong").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init(1);
            UIFactory.DestroyUI<UI_Expedition1>();
        };
        // Both lists scroll vertically only. tiao2 is made invisible here, and Init disables its
        // collider, so it neither shows nor takes clicks.
        UIScrollView t_sc = transform.Find("kuang2/sc/ScrollView").GetComponent<UIScrollView>();
        t_sc.movement = UIScrollView.Movement.Vertical;
        UIScrollView t_sc2 = transform.Find("sc2/ScrollView").GetComponent<UIScrollView>();
        t_sc2.movement = UIScrollView.Movement.Vertical;
        transform.Find("kuang2/sc/ScrollView/tiao2").GetComponent<UISprite>().alpha = 0;
        UITool.UIPopUp(gameObject);
    }
    #endregion
    /// <summary>
    /// The back key is routed to closing this panel. The callback is a single shared slot, and
    /// OnDestroy sets it to null rather than restoring any earlier handler.
    /// </summary>
    void Start()
    {
        UIFactory.BackKeyCallback = delegate()
        {
            UIFactory.DestroyUI<UI_Expedition1>();
        };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    #region checkNum Input


    bool checkNumVaild(int num, TransportData data)
    {
        return true;
    }
    #endregion

    /// <summary>
    /// Per-frame driver. refreshCurCnt runs first, so refreshNumInput's capacity checks use this
    /// frame's total space. Both read m_Data, which Init sets.
    /// </summary>
    void Update()
    {
        if (m_Data.TaskType != 100)
        {
            refreshCurCnt();
        }
        refreshNumInput();
        // Countdowns and held plus/minus steps run only on ticks 0, 5, 10 and so on, which gives a
        // held button its repeat rate.
        if (m_ticks % 5 == 0)
        {
            refreshTime();
            refreshAdd();
            refreshMinus();
        }
        ++m_ticks;
        // Fleet row recycling. Example: first row y = 0, step = -100, scroll start 0, so MinY =
        // 100 and MaxY = -600. Scrolling up 150 puts row 0 at 150 > 100, so the range becomes 1..6
        // and that row moves to -600, bound to FleetList[6].
        for (int i = 0; i < m_FleetList.Count; ++i)
        {
            //下拉
            Vector3 t_localPos = m_FleetList[i].transform.localPosition;
            if (t_localPos.y + transform.Find("kuang2/sc/ScrollView").localPosition.y > m_FleetMinY + m_FleetScY)//Y值变小 上移
            {
                // At the end of the data the row is left where it is and the range does not move.
                if (m_FleetIndexMax >= m_Data.FleetList.Count - 1)
                {
                    continue;
                }
                ++m_FleetIndexMin;
                ++m_FleetIndexMax;
                //更新item
                m_FleetList[i].transform.localPosition = m_FleetFirstPos + new Vector3(0, m_FleetIndexMax * m_FleetDeltaY, 0);
                // setFleetObjData renames the row to its new index, so its button and click now
                // resolve to the new fleet.
                setFleetObjData(m_FleetList[i], m_Data.FleetList[m_FleetIndexMax], m_FleetIndexMax);
            }
            //上拉
            else if (m_FleetList[i].transform.localPosition.y + transform.Find("kuang2/sc/ScrollView").localPosition.y < m_FleetMaxY + m_FleetScY)
            {
                // At index 0 no earlier fleet exists, so a row below the lower threshold is left
                // in place.
                if (m_FleetIndexMin <= 0)
                {
                    continue;
                }
                --m_FleetIndexMin;
                --m_FleetIndexMax;
                m_FleetList[i].transform.localPosition = m_FleetFirstPos + new Vector3(0, m_FleetIndexMin * m_FleetDeltaY, 0);
                setFleetObjData(m_FleetList[i], m_Data.FleetList[m_FleetIndexMin], m_FleetIndexMin);
            }
        }
        // Same recycling for the transport rows. They use the five-row range and the item
        // thresholds, and are bounded by TransportList.Count.
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            //下拉
            if (m_ItemList[i].transform.localPosition.y + transform.Find("sc2/ScrollView").localPosition.y > m_ItemMinY + m_ItemScY)//Y值变小 上移
            {
                if (m_ItemIndexMax >= m_Data.TransportList.Count - 1)
                {
                    continue;
                }
                ++m_ItemIndexMin;
                ++m_ItemIndexMax;
                //更新item
                m_ItemList[i].transform.localPosition = m_ItemFirstPos + new Vector3(0, m_ItemIndexMax * m_ItemDeltaY, 0);
                setItemObjData(m_ItemList[i], m_Data.TransportList[m_ItemIndexMax], m_ItemIndexMax);
            }
            //上拉
            else if (m_ItemList[i].transform.localPosition.y + transform.Find("sc2/ScrollView").localPosition.y < m_ItemMaxY + m_ItemScY)
            {
                if (m_ItemIndexMin <= 0)
                {
                    continue;
                }
                --m_ItemIndexMin;
                --m_ItemIndexMax;
                m_ItemList[i].transform.localPosition = m_ItemFirstPos + new Vector3(0, m_ItemIndexMin * m_ItemDeltaY, 0);
                setItemObjData(m_ItemList[i], m_Data.TransportList[m_ItemIndexMin], m_ItemIndexMin);
            }
        }
    }

    /// <summary>
    /// Can run more than once on the same panel; refreshFrame calls it again. Old rows are
    /// destroyed and both dictionaries cleared first, so Update no longer touches labels or inputs
    /// from destroyed rows.
    /// </summary>
    public void Init(Expedition1Data data)
    {
        #region 初始化复用性的问题 清空数据
        for (int i = 0; i < m_FleetList.Count; ++i)
        {
            Destroy(m_FleetList[i]);
        }
        m_FleetList.Clear();
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            Destroy(m_ItemList[i]);
        }
        m_ItemList.Clear();
        m_CountDownDic.Clear();
        m_CntLabelDic.Clear();
        #endregion

        m_Data = data;
        // The list for this TaskType needs at least three entries: [0] is the title and [2] the
        // description text. setFleetObjData reads [1] for each fleet's own task type.
        List<string> strs = GameLocalData.GetstrListByTarType(data.TaskType);
        transform.Find("kuang1/gongji").GetComponent<UILabel>().text = strs[0];
        string t_outputText = strs[2];
        string t_playerName = string.Empty;
        // The alliance name is wrapped in NGUI color markup before the player name. Example:
        // alliance "Foo", name "Bar", Pos (10, 20) gives "[0000ff][Foo][-]Bar(X: 10, Y: 20)";
        // coordinates are left out for TaskType 100.
        if (data.AllianceName != string.Empty)
        {
            t_playerName = "[0000ff][" + data.AllianceName + "][-]";
        }
        t_playerName = t_playerName + data.PlayerName;
        if (data.TaskType != 100)
        {
            t_playerName += "(X: " + data.Pos.x + ", Y: " + data.Pos.y + ")";
        }
        transform.Find("kuang1/wanjia").GetComponent<UILabel>().text = t_playerName;
        // Lines up danceng and shi with juli's x, and kongjian with zuida's x, keeping each
        // label's own y and z.
        transform.Find("wenzi/danceng").localPosition = new Vector3(transform.Find("wenzi/juli").localPosition.x, transform.Find("wenzi/danceng").localPosition.y, transform.Find("wenzi/danceng").localPosition.z);
        transform.Find("wenzi/shi").localPosition = new Vector3(transform.Find("wenzi/juli").localPosition.x, transform.Find("wenzi/shi").localPosition.y, transform.Find("wenzi/shi").localPosition.z);
        transform.Find("wenzi/kongjian").localPosition = new Vector3(transform.Find("wenzi/zuida").localPosition.x, transform.Find("wenzi/kongjian").localPosition.y, transform.Find("wenzi/kongjian").localPosition.z);
        if (data.TaskType == 6)
        {
            // For TaskType 6 an extra label is cloned from kongjian and placed at kongjian's x and
            // shi's y. Its scale is reset because reparenting through transform.parent keeps world
            // scale, not local scale.
            m_Recycle = Instantiate(transform.Find("wenzi/kongjian").GetComponent<UILabel>()) as UILabel;
            m_Recycle.transform.parent = transform.Find("wenzi");
            m_Recycle.transform.localScale = new Vector3(1, 1, 1);
            m_Recycle.transform.localPosition = new Vector3(transform.Find("wenzi/kongjian").localPosition.x, transform.Find("wenzi/shi").localPosition.y, 0);
        }
        // tiao1 is the hidden template; every fleet row is a clone of it.
        GameObject t_fleetItem = transform.Find("kuang2/sc/ScrollView/tiao1").gameObject;
        t_fleetItem.SetActive(false);
        // With no fleets, the clickable empty hint replaces the scroll view.
        if (data.FleetList.Count == 0)
        {
            transform.Find("kuang2/kongkong").gameObject.SetActive(true);
            transform.Find("kuang2/sc").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("kuang2/sc").gameObject.SetActive(true);
            transform.Find("kuang2/kongkong").gameObject.SetActive(false);

            //设置生成位置相关
            float t_deltaY = transform.Find("kuang2/sc/ScrollView/pos").localPosition.y - t_fleetItem.transform.localPosition.y;
            transform.Find("kuang2/sc/ScrollView/pos").gameObject.SetActive(false);
            transform.Find("kuang2/sc/ScrollView/tiao2").GetComponent<BoxCollider>().enabled = false;
            // No more than six rows are created however many fleets there are; the rest are
            // reached by recycling in Update.
            for (int i = 0; i < data.FleetList.Count && i < 6; ++i)
            {
                GameObject fleetObj = Instantiate(t_fleetItem) as GameObject;
                fleetObj.transform.parent = t_fleetItem.transform.parent;
                // Reset after reparenting for the same reason as the recycle label: the clone
                // would otherwise keep its world scale.
                fleetObj.transform.localScale = new Vector3(1, 1, 1);
                fleetObj.transform.localPosition = t_fleetItem.transform.localPosition + new Vector3(0, i * t_deltaY, 0);
                fleetObj.SetActive(true);

                m_FleetList.Add(fleetObj);
                // Selection handler. The fleet index comes from the parent row's current name, so
                // it follows the row through recycling.
                UIEventListener.Get(fleetObj.transform.Find("anniu").gameObject).onClick = delegate(GameObject _obj)
                {
                    int t_index = int.Parse(_obj.transform.parent.name);
                    m_Data.FleetList[t_index].isChoose = true;
                    _obj.gameObject.SetActive(false);
                    _obj.transform.parent.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Choosen");

                    // Only fleets in state 1 other than this one are deselected. Their rows are
                    // matched by name because only on-screen fleets have rows.
                    for (int j = 0; j < m_Data.FleetList.Count; ++j)
                    {
                        if (m_Data.FleetList[j].state == 1 && j != t_index)
                        {
                            m_Data.FleetList[j].isChoose = false;

                            for (int k = 0; k < m_FleetList.Count; ++k)
                            {
                                if (int.Parse(m_FleetList[k].name) == j)
                                {
                                    m_FleetList[k].transform.Find("anniu").gameObject.SetActive(true);
                                    m_FleetList[k].transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Choose");
                                }
                            }
                        }

                    }
                    // For TaskType 5, picking a fleet empties all cargo. Each item row m is
                    // rebound to TransportList[m]. SpaceAll is taken from the fleet for the label
                    // here, then recomputed from the team's units below.
                    if (m_Data.TaskType == 5)
                    {
                        for (int m = 0; m < m_Data.TransportList.Count; ++m)
                        {
                            m_Data.TransportList[m].CurCnt = 0;
                        }
                        m_Data.Space = 0;
                        m_Data.SpaceAll = m_Data.FleetList[t_index].spaceAll;
                        transform.Find("di/ditext1").GetComponent<UILabel>().text = m_Data.Space + "/" + m_Data.SpaceAll;
                        for (int m = 0; m < m_ItemList.Count; ++m)
                        {
                            setItemObjData(m_ItemList[m], m_Data.TransportList[m], m);
                        }
                    }


                    // Recomputes the march totals from the team whose id matches the chosen fleet.
                    // Speed starts at int.MaxValue so the first unit type sets it, and each slower
                    // type lowers it.
                    List<TeamInfo> TeamList = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];

                    m_Data.OilCost = 0;
                    m_Data.Speed = int.MaxValue;
                    m_Data.SpaceAll = 0;
                    m_Data.Recycle = 0;


                    for (int m = 0; m < TeamList.Count; ++m)
                    {
                        if (TeamList[m].id == m_Data.FleetList[t_index].id)
                        {
                            for (int j = 0; j < TeamList[m].info.Count; ++j)
                            {
                                UnitsDB t_temp = GameLocalData.GetUnitsDBByID(TeamList[m].info[j].tempId);
                                // Oil per unit type = Energy / MarchA * count^(MarchC/100) *
                                // (Distance * 50 / MarchB), truncated to int. Example: Energy 10,
                                // MarchA 10, count 100, MarchC 50, Distance 2, MarchB 100 gives 1
                                // * 10 * 1 = 10.
                                int t_Single = (int)((float)(t_temp.Energy) / (float)(int.Parse(GameLocalData.GetSettingDBByParam("MarchA").Value)) *
                                    Mathf.Pow(TeamList[m].info[j].count, int.Parse(GameLocalData.GetSettingDBByParam("MarchC").Value) / 100f) *
                                    (m_Data.Distance * 50f / int.Parse(GameLocalData.GetSettingDBByParam("MarchB").Value)));

                                long t_SingleTemp = t_Single;

                                List<GameLocalData.BUFFTYPE> BufList = new List<GameLocalData.BUFFTYPE>();
                                BufList.Add(GameLocalData.BUFFTYPE.JianOilCost);
                                // The oil-cost buff is applied to each unit type's cost. A result
                                // of zero or less still adds 1, so every unit type in the team
                                // costs at least 1 oil.
                                t_Single = (int)PlayerData.GetTrueNumByBuff(t_SingleTemp, BufList, PlayerData.IslandList[PlayerData.MainLandIndex].id);

                                m_Data.OilCost += t_Single > 0 ? t_Single : 1;
                                // Capacity sums Carry times count over all unit types before any
                                // buff.
                                m_Data.SpaceAll += t_temp.Carry * TeamList[m].info[j].count;
                                long t_speedtemp = t_temp.MarchSpeed;
                                BufList = new List<GameLocalData.BUFFTYPE>();
                                BufList.Add(GameLocalData.BUFFTYPE.AddShipSpe);
                                BufList.Add(GameLocalData.BUFFTYPE.AlShipSpeed);
                                // Speed of each unit type after the two speed buffs. The slowest
                                // type sets the fleet speed.
                                t_Single = (int)PlayerData.GetTrueNumByBuff((long)t_speedtemp, BufList, PlayerData.IslandList[PlayerData.MainLandIndex].id, true);
                                if (t_Single < m_Data.Speed)
                                {
                                    m_Data.Speed = t_Single;
                                }
                                // For template 11, Recycle is assigned rather than added, so only
                                // the last matching entry in the team sets it.
                                if (TeamList[m].info[j].tempId == 11)
                                {
                                    m_Data.Recycle = TeamList[m].info[j].count * (int)t_temp.Special;
                                }
                            }


                            if (TeamList[m].leaderId > 0)
                            {
                                Captain cp = PlayerData.GetCaptain(TeamList[m].leaderId);
                                HerosDB hdb = GameLocalData.GetHerosDBByID(cp.tmpId, cp.quality);
                                float t_carry = 0;
                                m_Data.SpaceAll = (int)(m_Data.SpaceAll + (m_Data.SpaceAll * t_carry));
                            }
                            // The carry-percent buff is applied to the summed capacity using the
                            // mother island's id.
                            m_Data.SpaceAll = (int)PlayerData.GetTrueNumByBuff((float)m_Data.SpaceAll, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID(), true);
                            break;
                        }
                    }
                    //野怪 资源
                    if (m_Data.TaskType != 100)
                    {
                        InvestigateDB TDB = null;
                        if (m_Data.TaskType == 3)
                        {
                            // taskID ranges: 1–1000 and 5001–6000 each map to a fixed row. For
                            // type 3, 2001–5000 maps by the creature's Type (3, 6 or 7). Any other
                            // id leaves TDB null.
                            if (m_Data.taskID >= 1 && m_Data.taskID <= 1000)
                            {
                                TDB = GameLocalData.GetInvestigate(2, 1);
                            }
                            else if (m_Data.taskID >= 5001 && m_Data.taskID <= 6000)
                            {
                                TDB = GameLocalData.GetInvestigate(2, 2);
                            }
                            else if (m_Data.taskID >= 2001 && m_Data.taskID <= 5000)
                            {
                                CreatureDB t_creatureDB = GameLocalData.GetCreatureDBByID(m_Data.taskID);
                                if (t_creatureDB.Type == 3)
                                {
                                    TDB = GameLocalData.GetInvestigate(2, 4);
                                }
                                else if (t_creatureDB.Type == 6)
                                {
                                    TDB = GameLocalData.GetInvestigate(2, 5);
                                }
                                else if (t_creatureDB.Type == 7)
                                {
                                    TDB = GameLocalData.GetInvestigate(2, 6);
                                }
                            }
                        }
                        else if (m_Data.TaskType == 4)
                        {
                            TDB = GameLocalData.GetInvestigate(3, 1);
                        }
                        else if (m_Data.TaskType == 14)
                        {
                            TDB = GameLocalData.GetInvestigate(3, 2);
                        }
                        else if (m_Data.TaskType == 1)
                        {
                            TDB = GameLocalData.GetInvestigate(4, 1);
                        }
                        else if (m_Data.TaskType == 10)
                        {
                            TDB = GameLocalData.GetInvestigate(4, 2);
                        }
                        else if (m_Data.TaskType == 6)
                        {
                            TDB = GameLocalData.GetInvestigate(4, 3);
                        }
                        else if (m_Data.TaskType == 13)
                        {
                            if (m_Data.taskID >= 1 && m_Data.taskID <= 1000)
                            {
                                TDB = GameLocalData.GetInvestigate(2, 3);
                            }
                            else if (m_Data.taskID >= 5001 && m_Data.taskID <= 6000)
                            {
                                TDB = GameLocalData.GetInvestigate(2, 7);
                            }
                        }
                        // With a row: Time = BaseTime + buff(Distance * 50 * Parameter / Speed) /
                        // 100. Example: Distance 4, Parameter 100, Speed 20 gives 1000, so
                        // BaseTime + 10 if the buff leaves it unchanged. Without a row, the buffed
                        // Distance * 50 / Speed is used directly.
                        if (TDB != null)
                        {
                            m_Data.Time = (int)PlayerData.GetTrueNumByBuff(
                                m_Data.Distance * 50f * TDB.Parameter / m_Data.Speed,
                                GameLocalData.BUFFTYPE.JianFleetSpe,
                                PlayerData.IslandList[PlayerData.MainLandIndex].id
                                , false);
                            m_Data.Time = (int)(TDB.BaseTime + m_Data.Time / 100f);
                        }
                        else
                        {
                            m_Data.Time = (int)PlayerData.GetTrueNumByBuff(
                                m_Data.Distance * 50f / m_Data.Speed,
                                GameLocalData.BUFFTYPE.JianFleetSpe,
                                PlayerData.IslandList[PlayerData.MainLandIndex].id
                                , false);

                        }

                    }
                    // Updates the bottom labels with the recalculated oil, speed, capacity and
                    // time.
                    refreshBottomData(m_Data);
                };

                // Binds the new row to fleet i and names it "i".
                setFleetObjData(fleetObj, data.FleetList[i], i);
            }
            // The range is set to 0..5 even with fewer than six fleets. Update's end check (Max >=
            // Count - 1) then stops any downward recycling, and Min 0 stops upward recycling.
            m_FleetIndexMin = 0;
            m_FleetIndexMax = 5;
            // MinY is one step before the first row and MaxY six steps past it, just beyond the
            // sixth row, so a row is recycled only once it is fully past the visible set.
            m_FleetMinY = t_fleetItem.transform.localPosition.y - t_deltaY;
            m_FleetMaxY = t_fleetItem.transform.localPosition.y + 6f * t_deltaY;
            m_FleetDeltaY = t_deltaY;
            // Saves the scroll view's y at Init so Update compares row positions against the
            // starting scroll offset rather than zero.
            m_FleetScY = transform.Find("kuang2/sc/ScrollView").localPosition.y;
            m_FleetFirstPos = t_fleetItem.transform.localPosition;

        }
        // Shows the totals as passed in; they are recalculated only when a fleet is chosen.
        refreshBottomData(data);

        // Transport mode. wuzi3 is the template, the step is measured from wuzi1, and wuzi1 and
        // wuzi2 are hidden.
        if (data.TaskType == 5)
        {
            transform.Find("wenzi/wenxintishi").gameObject.SetActive(false);
            transform.Find("di/ditext1").GetComponent<UILabel>().text = data.Space + "/" + data.SpaceAll;
            GameObject t_itemPre = transform.Find("sc2/ScrollView/wuzi3").gameObject;
            t_itemPre.SetActive(false);
            float deltaY = transform.Find("sc2/ScrollView/wuzi1").localPosition.y - t_itemPre.transform.localPosition.y;
            transform.Find("sc2/ScrollView/wuzi1").gameObject.SetActive(false);
            transform.Find("sc2/ScrollView/wuzi2").gameObject.SetActive(false);
            // No more than five item rows; longer lists are reached by recycling.
            for (int i = 0; i < data.TransportList.Count && i < 5; ++i)
            {
                GameObject itemObj = Instantiate(t_itemPre) as GameObject;
                itemObj.transform.parent = t_itemPre.transform.parent;
                itemObj.transform.localScale = new Vector3(1, 1, 1);
                itemObj.transform.localPosition = t_itemPre.transform.localPosition + new Vector3(0, i * deltaY, 0);
                itemObj.SetActive(true);

                m_ItemList.Add(itemObj);

                UISprite sSpr = itemObj.transform.Find("tiao").GetComponent<UISprite>();
                // With a left pivot, scaling the stripe's x grows it from its left edge. This
                // matches the handle position, which is the stripe's position plus fraction times
                // width.
                sSpr.pivot = UIWidget.Pivot.Left;

                itemObj.transform.Find("num1/Label").GetComponent<UILabel>().trueTypeFont = null;
                itemObj.transform.Find("num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
                itemObj.transform.Find("num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
                // Numeric pad, integer-only validation, 20 characters. Text too long for a long
                // fails TryParse in refreshNumInput and is left untouched.
                itemObj.transform.Find("num1").GetComponent<UIInput>().characterLimit = 20;

                // Pairs the row's input with its count label. refreshNumInput walks these pairs
                // every frame.
                m_CntLabelDic.Add(itemObj.transform.Find("num1").GetComponent<UIInput>(), itemObj.transform.Find("num").GetComponent<UILabel>());
                setItemObjData(itemObj, data.TransportList[i], i);
                // Press stores the button and restarts the tick counter; release clears it. The
                // step itself happens in refreshMinus.
                UIEventListener.Get(itemObj.transform.Find("jian").gameObject).onPress = delegate(GameObject _obj, bool state)
                {
                    if (state)
                    {
                        m_MinusObj = _obj;
                        m_ticks = 0;
                    }
                    else
                    {
                        m_MinusObj = null;
                    }
                };
                // Same pattern for the plus button, handled in refreshAdd.
                UIEventListener.Get(itemObj.transform.Find("jia").gameObject).onPress = delegate(GameObject _obj, bool state)
                {
                    if (state)
                    {
                        m_AddObj = _obj;
                        m_ticks = 0;
                    }
                    else
                    {
                        m_AddObj = null;
                    }
                };
                // Drag handler. The handle moves by the drag's x, and its offset is turned into a
                // whole percent of the stripe width. The count rounds up when dragging right and
                // truncates when dragging left, is clamped to 0..maxCnt, then limited by free
                // space.
                UIEventListener.Get(itemObj.transform.Find("yuan").gameObject).onDrag = delegate(GameObject _go, Vector2 _delta)
                {
                    Transform t_root = _go.transform.parent;
                    int t_index = int.Parse(t_root.name);
                    _go.transform.localPosition += new Vector3(_delta.x, 0, 0);
                    Transform t_spr = t_root.Find("tiao");

                    float t_deltaX = _go.transform.localPosition.x - t_spr.localPosition.x;
                    int percent = (int)(t_deltaX / t_spr.GetComponent<UISprite>().width * 100);
                    //按钮范围0-100
                    long t_cnt = 0;
                    TransportData t_data = m_Data.TransportList[t_index];

                    if (_delta.x > 0)
                    {
                        // Example: width 200, handle 101 px right gives percent 50; maxCnt 30
                        // dragged right gives ceil(15) = 15.
                        t_cnt = Mathf.CeilToInt((float)percent * t_data.maxCnt / 100f);
                    }
                    else
                    {
                        t_cnt = (int)((float)percent * t_data.maxCnt / 100f);
                    }
                    if (t_cnt < 0)
                    {
                        t_cnt = 0;
                    }
                    if (t_cnt > t_data.maxCnt)
                    {
                        t_cnt = t_data.maxCnt;
                    }
                    // Space used by every other entry, from the Space value computed in the last
                    // Update. Example: Space 40, this entry 5 x volume 2, so others use 30;
                    // SpaceAll 50 caps 15 down to (50 - 30) / 2 = 10.
                    long t_Temp = m_Data.Space - t_data.CurCnt * t_data.volume;
                    if (t_cnt * t_data.volume + t_Temp > m_Data.SpaceAll)
                    {
                        t_cnt = (m_Data.SpaceAll - t_Temp) / t_data.volume;
                    }

                    m_Data.TransportList[t_index].CurCnt = t_cnt;

                    // Writes the count to the input, scales the stripe, and snaps the handle to
                    // the stripe's end so it lands on the clamped value.
                    t_root.Find("num1").GetComponent<UIInput>().value = t_cnt.ToString();
                    t_spr.localScale = new Vector3((float)t_cnt / t_data.maxCnt, 1, 1);
                    _go.transform.localPosition = t_spr.localPosition + new Vector3((float)(t_spr.GetComponent<UISprite>().width * t_cnt) / t_data.maxCnt, 0, 0);
                };
            }
            // The item range 0..4 matches the five rows, with the lower threshold four steps past
            // the first row.
            m_ItemIndexMin = 0;
            m_ItemIndexMax = 5 - 1;
            m_ItemMinY = t_itemPre.transform.localPosition.y - deltaY;
            m_ItemMaxY = t_itemPre.transform.localPosition.y + 4f * deltaY;
            m_ItemDeltaY = deltaY;
            m_ItemScY = transform.Find("sc2/ScrollView").localPosition.y;
            m_ItemFirstPos = t_itemPre.transform.localPosition;
        }
        else
        {
            // Outside transport mode the item list and capacity display are hidden. The
            // description text is shown in a label that grows downward from its top-left corner.
            transform.Find("sc2").gameObject.SetActive(false);
            transform.Find("di/wuzi").gameObject.SetActive(false);
            transform.Find("di/ditext1").gameObject.SetActive(false);
            transform.Find("wenzi/wenxintishi").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            transform.Find("wenzi/wenxintishi").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
            transform.Find("wenzi/wenxintishi").GetComponent<UILabel>().text = t_outputText;
        }
    }

    //end data
    void refreshBottomData(Expedition1Data data)
    {
        transform.Find("wenzi/zuida99").GetComponent<UILabel>().text = string.Empty;
        transform.Find("wenzi/danceng99").GetComponent<UILabel>().text = string.Empty;
        transform.Find("wenzi/kongjian99").GetComponent<UILabel>().text = string.Empty;
        transform.Find("wenzi/shi99").GetComponent<UILabel>().text = string.Empty;

        transform.Find("wenzi/juli99").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_juli"), data.Distance);
        transform.Find("wenzi/danceng99").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_danceng"), UITool.ChangeSecToTime(data.Time));
        transform.Find("wenzi/shi99").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_shi"), data.OilCost);
        transform.Find("wenzi/zuida99").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_zuida"), data.Speed);
        transform.Find("wenzi/kongjian99").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_kongjian"), data.SpaceAll);

        if (data.TaskType == 6)
        {
            // m_Recycle exists only because Init created it for TaskType 6, so this write is
            // limited to that type.
            m_Recycle.text = string.Format(GameLocalData.GetLocalText("RecyclePower"), data.Recycle);
        }
        if (data.TaskType == 100)
        {
            transform.Find("wenzi/zuida").gameObject.SetActive(false);
            transform.Find("wenzi/danceng").gameObject.SetActive(false);
            transform.Find("wenzi/kongjian").gameObject.SetActive(false);
            transform.Find("wenzi/shi").gameObject.SetActive(false);
            transform.Find("wenzi/juli").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("UI_Expedition1_danceng"), UITool.ChangeSecToTime(data.Time));

        }
    }

    /// <summary>
    /// Turns each stored end time into hh:mm:ss. Example: a span of 36610 becomes 3661 after
    /// dividing by 10, shown as 01:01:01. Entries at or below 0 are skipped.
    /// </summary>
    void refreshTime()
    {

        foreach (KeyValuePair<UILabel, long> temp in m_CountDownDic)
        {
            if (temp.Value <= 0)
            {
                continue;
            }
            int t_CountTime = TimeTools.GetSpanTime(temp.Value);

            t_CountTime = t_CountTime / 10;

            temp.Key.text = (t_CountTime / 3600).ToString("00") + ":" + (t_CountTime / 60 % 60).ToString("00") + ":" + (t_CountTime % 60).ToString("00");
            // Once a span goes negative, the whole panel is rebuilt. The break is required because
            // refreshFrame calls Init, which clears m_CountDownDic, and continuing the foreach
            // would throw on the changed dictionary.
            if (t_CountTime < 0)
            {
                refreshFrame();
                break;
            }
        }
    }

    /// <summary>
    /// Space is the sum of CurCnt * volume over every transport entry, not just the visible rows.
    /// Example: 10 x 2 + 5 x 4 = 40.
    /// </summary>
    void refreshCurCnt()
    {
        m_Data.Space = 0;
        for (int i = 0; i < m_Data.TransportList.Count; ++i)
        {
            m_Data.Space += m_Data.TransportList[i].CurCnt * m_Data.TransportList[i].volume;
        }
        transform.Find("di/ditext1").GetComponent<UILabel>().text = m_Data.Space + "/" + m_Data.SpaceAll;
    }

    /// <summary>
    /// Runs every frame. Each input that parses is clamped to 0..maxCnt and then to free space, and
    /// the result goes to the count label, CurCnt, the stripe and back into the input. Empty or
    /// unparsable text is left as is.
    /// </summary>
    void refreshNumInput()
    {
        foreach (KeyValuePair<UIInput, UILabel> temp in m_CntLabelDic)
        {
            //防止无效值干扰
            long result;
            if (long.TryParse(temp.Key.value, out result))
            {
                // The row's name gives the current TransportList index, so recycled rows read the
                // right entry.
                TransportData t_transportData = m_Data.TransportList[int.Parse(temp.Key.transform.parent.name)];
                //剔除soruce为0的
                if (t_transportData.maxCnt == 0)
                {
                    continue;
                }

                if (result < 0)
                {
                    result = 0;
                }
                if (result > t_transportData.maxCnt)
                {
                    result = t_transportData.maxCnt;

                }
                long t_Temp = m_Data.Space - t_transportData.CurCnt * t_transportData.volume;
                if (result * t_transportData.volume + t_Temp > m_Data.SpaceAll)
                {
                    result = (m_Data.SpaceAll - t_Temp) / t_transportData.volume;
                }

                temp.Value.text = result.ToString();
                t_transportData.CurCnt = result;


                // maxCnt is non-zero here because of the check above, so the fraction is a finite
                // 0..1.
                refreshStripe(temp.Key.transform.parent.Find("tiao").GetComponent<UISprite>(), temp.Key.transform.parent.Find("yuan").gameObject, (float)t_transportData.CurCnt / t_transportData.maxCnt);

                // Writing the clamped value back replaces any out-of-range typed number on the
                // same frame.
                temp.Key.value = result.ToString();
            }
        }
    }

    /// <summary>
    /// Scales the stripe's x to the fraction and puts the handle that fraction of the widget width
    /// from the stripe's left edge. Example: 0.25 with width 200 puts it 50 to the right.
    /// </summary>
    void refreshStripe(UISprite sSpr, GameObject cycleObj, float precent)
    {
        sSpr.transform.localScale = new Vector3(precent, 1, 1);
        cycleObj.transform.localPosition = sSpr.transform.localPosition + new Vector3(precent * sSpr.width, 0, 0);
    }

    /// <summary>
    /// Binds one fleet row to a FleetData: click opens a popup, the row is named after the index,
    /// state controls what is visible, and a countdown is registered when the fleet is busy.
    /// </summary>
    void setFleetObjData(GameObject _fleet, FleetData data, int _index)
    {
        FleetData t_data = data;
        UIEventListener.Get(_fleet).onClick = delegate(GameObject btn)
        {
            // Values are "inTeam|total" strings keyed by unit template. Example: team has 5 of
            // type 3 and the island 10 more, giving "5|15"; an island-only type 4 with 7 gives
            // "0|7". Spy units on the island are skipped.
            Dictionary<int, string> t_dic = new Dictionary<int, string>();
            List<SpaceShipData> t_list = new List<SpaceShipData>();
            List<SpaceShipInfo> t_shipInfo = PlayerData.SpaceShipDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
            //dic 初始化 count | type
            TeamInfo TI = PlayerData.GetTeamInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, t_data.id);
            for (int i = 0; i < TI.info.Count; ++i)
            {
                // Each tempId can appear only once in the team's info, since Dictionary.Add throws
                // on a repeated key.
                t_dic.Add(TI.info[i].tempId, TI.info[i].count + "|" + TI.info[i].count);
            }

            for (int i = 0; i < t_shipInfo.Count; ++i)
            {
                if (t_shipInfo[i].templateId == GameLocalData.SpyUnitID)
                {
                    continue;
                }

                if (t_dic.ContainsKey(t_shipInfo[i].templateId))
                {
                    string[] t_temp = t_dic[t_shipInfo[i].templateId].Split('|');
                    t_dic[t_shipInfo[i].templateId] = t_temp[0] + "|" + (int.Parse(t_temp[1]) + t_shipInfo[i].count);
                }
                else
                {
                    t_dic.Add(t_shipInfo[i].templateId, "0" + "|" + t_shipInfo[i].count);
                }
            }

            foreach (KeyValuePair<int, string> k in t_dic)
            {
                string[] t_values = k.Value.Split('|');
                t_list.Add(SpaceShipData.CreateData(k.Key, GameLocalData.GetUnitsDBByID(k.Key).Icon, GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(k.Key).Name),
                    int.Parse(t_values[0]), int.Parse(t_values[1]), GameLocalData.GetPartRecipeDBByTID(k.Key).Sequence,
                    GameLocalData.GetUnitsDBByID(k.Key).Carry, GameLocalData.GetUnitsDBByID(k.Key).MarchSpeed));
            }

            TeamInfo t_team = PlayerData.GetTeamInfo(t_data.id);

            CaptainData t_captainData = null;
            if (t_team.leaderId > 0)
            {
                Captain cp = PlayerData.GetCaptain(t_team.leaderId);
                HerosDB hdb = GameLocalData.GetHerosDBByID(cp.tmpId, cp.quality);
                int huolinum = 0;
                // CommanderNumber is "base|perLevel". Example: "10|2" at level 5 gives 10 + 2 * 5
                // = 20.
                if (hdb.CommanderNumber != string.Empty)
                {
                    string[] huoli = hdb.CommanderNumber.Split('|');
                    huolinum = int.Parse(huoli[0]) + int.Parse(huoli[1]) * cp.lv;
                }
                float t_carry = 0;
                t_captainData = CaptainData.CreateData(t_team.leaderId, cp.tmpId, cp.star, cp.quality, GameLocalData.GetLocalText(hdb.Name), cp.lv, hdb.Icon, huolinum, t_carry, 0);
            }
            // A team with action 0 gets the popup data that carries id, unit limit and state. Any
            // other action gets the other data type, which has only name, captain and units.
            if (t_team.action == 0)
            {
                UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data.CreateData(t_data.id, t_data.name, t_captainData, int.Parse(GameLocalData.GetSettingDBByParam("TeamUnitNumber").Value), t_list, t_data.state));
            }
            else
            {
                UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data2.CreateData(t_data.name, t_captainData, t_list));
            }
        };


        // The row name is the data index that every handler parses, so it must be set on each
        // rebind.
        _fleet.name = _index.ToString();
        UITool.ChangeSprIcon(_fleet.transform.Find("miw003").GetComponent<UISprite>(), data.icon);
        _fleet.transform.Find("die").GetComponent<UILabel>().text = data.name;
        _fleet.transform.Find("num").GetComponent<UILabel>().text = data.num.ToString();
        List<string> strs = GameLocalData.GetstrListByTarType(data.taskType);
        string t_name = strs[1];
        // All four parts are made visible first because rows are reused. The switch then hides
        // what this state does not need.
        _fleet.transform.Find("zhuangtai").gameObject.SetActive(true);
        _fleet.transform.Find("daojishi").gameObject.SetActive(true);
        _fleet.transform.Find("kongxian").gameObject.SetActive(true);
        _fleet.transform.Find("anniu").gameObject.SetActive(true);
        // State 1 hides the status and countdown, and the button follows isChoose. States 2–4 hide
        // kongxian and the button and show status text built from strs[1]. Any other state leaves
        // all four visible and xuanze's text unchanged.
        switch (data.state)
        {
            case 1:
                _fleet.transform.Find("zhuangtai").gameObject.SetActive(false);
                _fleet.transform.Find("daojishi").gameObject.SetActive(false);
                if (data.isChoose)
                {
                    _fleet.transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Choosen");
                    _fleet.transform.Find("anniu").gameObject.SetActive(false);
                }
                else
                {
                    _fleet.transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Choose");
                    _fleet.transform.Find("anniu").gameObject.SetActive(true);
                }
                break;
            case 2:
                _fleet.transform.Find("kongxian").gameObject.SetActive(false);
                _fleet.transform.Find("zhuangtai").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Go"), t_name);
                _fleet.transform.Find("anniu").gameObject.SetActive(false);
                _fleet.transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Working");
                break;
            case 3:
                _fleet.transform.Find("kongxian").gameObject.SetActive(false);
                _fleet.transform.Find("zhuangtai").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("During"), t_name);
                _fleet.transform.Find("anniu").gameObject.SetActive(false);
                _fleet.transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Working");
                break;
            case 4:
                _fleet.transform.Find("kongxian").gameObject.SetActive(false);
                _fleet.transform.Find("zhuangtai").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Back"), t_name);
                _fleet.transform.Find("anniu").gameObject.SetActive(false);
                _fleet.transform.Find("xuanze").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Working");
                break;

        }

        // The label is used as the key, so a recycled row overwrites its own entry instead of
        // adding one.
        if (data.taskType != 0)//非空闲状态
        {
            UILabel t_timeLabel = _fleet.transform.Find("daojishi").GetComponent<UILabel>();
            if (m_CountDownDic.ContainsKey(t_timeLabel))
            {
                m_CountDownDic[t_timeLabel] = data.time;
            }
            else
            {
                m_CountDownDic.Add(t_timeLabel, data.time);
            }
        }
    }

    /// <summary>
    /// Binds a transport row: name = index, icon and name, stripe scaled to CurCnt/maxCnt, and the
    /// handle at the stripe's end, or at its left edge when maxCnt is 0.
    /// </summary>
    void setItemObjData(GameObject _item, TransportData data, int index)
    {
        _item.name = index.ToString();
        UISprite sSpr = _item.transform.Find("tiao").GetComponent<UISprite>();
        UITool.ChangeSprIcon(_item.transform.Find("kuangshi").GetComponent<UISprite>(), data.icon);
        _item.transform.Find("kuang").GetComponent<UILabel>().text = data.name;

        sSpr.transform.localScale = new Vector3((float)data.CurCnt / data.maxCnt, 1f, 1f);
        if (data.maxCnt > 0)
        {
            _item.transform.Find("yuan").localPosition = sSpr.transform.localPosition + new Vector3((float)data.CurCnt / data.maxCnt * sSpr.width, 0, 0);
        }
        else
        {
            _item.transform.Find("yuan").localPosition = sSpr.transform.localPosition;
        }
        UITool.AddBoxCollider(_item.transform.Find("yuan"));
        long temp = data.CurCnt;
        _item.transform.Find("num").GetComponent<UILabel>().text = temp.ToString();
        // Copies the count into the input too, so the next refreshNumInput starts from the bound
        // value rather than the row's previous one.
        _item.transform.Find("num1").GetComponent<UIInput>().value = _item.transform.Find("num").GetComponent<UILabel>().text;
    }
    //clear data
    void refreshTransPortItem(GameObject _item, TransportData data, int _index)
    {
        _item.name = _index.ToString();
        UISprite sSpr = _item.transform.Find("tiao").GetComponent<UISprite>();
        UITool.ChangeSprIcon(_item.transform.Find("kuangshi").GetComponent<UISprite>(), data.icon);
        _item.transform.Find("kuang").GetComponent<UILabel>().text = data.name;
        sSpr.transform.localScale = new Vector3(0, 1, 1);

        _item.transform.Find("yuan").localPosition = sSpr.transform.localPosition;
        UITool.AddBoxCollider(_item.transform.Find("yuan"));
        _item.transform.Find("num").GetComponent<UILabel>().text = "0";
        data.CurCnt = 0;
    }

    /// <summary>
    /// Steps from the input's text, not from CurCnt. Example: input "9", maxCnt 10 gives 10. Empty
    /// text gives 1, because TryParse outputs 0 on failure.
    /// </summary>
    void refreshAdd()
    {
        if (m_AddObj != null)
        {
            Transform t_root = m_AddObj.transform.parent;
            int t_index = int.Parse(t_root.name);
            Transform t_spr = t_root.Find("tiao");
            TransportData t_data = m_Data.TransportList[t_index];

            string t_value = t_root.Find("num1").GetComponent<UIInput>().value;
            long t_cnt;
            long.TryParse(t_value, out t_cnt);
            t_cnt = t_cnt + 1;

            if (t_cnt < 0)
            {
                t_cnt = 0;
            }
            if (t_cnt > t_data.maxCnt)
            {
                t_cnt = t_data.maxCnt;
            }
            long t_Temp = m_Data.Space - t_data.CurCnt * t_data.volume;
            if (t_cnt * t_data.volume + t_Temp > m_Data.SpaceAll)
            {
                // Limited to the space left by the other entries, using whole units of volume.
                t_cnt = (m_Data.SpaceAll - t_Temp) / t_data.volume;
            }
            m_Data.TransportList[t_index].CurCnt = t_cnt;

            t_root.Find("num1").GetComponent<UIInput>().value = t_cnt.ToString();
            // Only the stripe scale is set here. The handle and count label catch up on the next
            // frame through refreshNumInput, which reads the new input value.
            t_spr.localScale = new Vector3((float)t_cnt / t_data.maxCnt, 1, 1);
        }
    }

    /// <summary>
    /// Mirror of refreshAdd with a step of -1. Clamping at 0 keeps a held minus button from going
    /// negative.
    /// </summary>
    void refreshMinus()
    {
        if (m_MinusObj != null)
        {
            Transform t_root = m_MinusObj.transform.parent;
            int t_index = int.Parse(t_root.name);
            Transform t_spr = t_root.Find("tiao");
            TransportData t_data = m_Data.TransportList[t_index];

            string t_value = t_root.Find("num1").GetComponent<UIInput>().value;
            long t_cnt;
            long.TryParse(t_value, out t_cnt);
            t_cnt = t_cnt - 1;

            if (t_cnt < 0)
            {
                t_cnt = 0;
            }
            if (t_cnt > t_data.maxCnt)
            {
                t_cnt = t_data.maxCnt;
            }
            long t_Temp = m_Data.Space - t_data.CurCnt * t_data.volume;
            if (t_cnt * t_data.volume + t_Temp > m_Data.SpaceAll)
            {
                t_cnt = (m_Data.SpaceAll - t_Temp) / t_data.volume;
            }

            m_Data.TransportList[t_index].CurCnt = t_cnt;
            t_root.Find("num1").GetComponent<UIInput>().value = t_cnt.ToString();
            t_spr.localScale = new Vector3((float)t_cnt / t_data.maxCnt, 1, 1);
        }
    }

    /// <summary>
    /// Rebuilds FleetData for every team on the main island and calls Init again with the other
    /// fields copied from m_Data. The same TransportList object is passed along, so cargo counts
    /// survive the rebuild.
    /// </summary>
    public void refreshFrame()
    {
        //refresh fleetList and FrameData
        List<FleetData> t_temp = new List<FleetData>();
        List<TeamInfo> t_teamList = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];

        for (int i = 0; i < t_teamList.Count; ++i)
        {
            int fleetNum = 0;
            int carryNum = 0;
            for (int j = 0; j < t_teamList[i].info.Count; ++j)
            {
                fleetNum += t_teamList[i].info[j].count;
                carryNum += t_teamList[i].info[j].count * GameLocalData.GetUnitsDBByID(t_teamList[i].info[j].tempId).Carry;
            }
            TeamInfo t_team = PlayerData.GetTeamInfo(t_teamList[i].id);
            // Default icon id, used when the team has no leader; otherwise the leader's hero icon
            // replaces it.
            int t_tempId = 51000;
            if (t_team.leaderId > 0)
            {
                Captain cp = PlayerData.GetCaptain(t_team.leaderId);
                HerosDB hdb = GameLocalData.GetHerosDBByID(cp.tmpId);
                t_tempId = hdb.Icon;
            }
            // isChoose is passed as false for every fleet, so any selection is cleared after a
            // rebuild. Capacity gets the same carry-percent buff as the selection handler uses.
            t_temp.Add(FleetData.CreateData(t_teamList[i].id, t_tempId, t_teamList[i].name, fleetNum, t_teamList[i].status, t_teamList[i].action, t_teamList[i].endTime, new Vector2(0, 0), false,
                (int)PlayerData.GetTrueNumByBuff((float)carryNum, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID(), true)));
        }


        Init(Expedition1Data.CreateData(m_Data.TaskType, m_Data.AllianceName, m_Data.PlayerName, m_Data.Pos, m_Data.Distance, m_Data.Speed, m_Data.Time, m_Data.OilCost, m_Data.Recycle,
            t_temp, m_Data.TransportList, m_Data.taskID, m_Data.waitMins, (int)m_Data.pos2.x, (int)m_Data.pos2.y));
    }
}
