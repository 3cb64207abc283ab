/*
 * Shows the player's alliance members as a scrolling list that reuses at most twenty row objects,
 * plus an action menu for the selected member. CreateData copies and sorts the members from
 * PlayerData.MyAlliance. Create loads the UI bundle, creates the panel and calls Init, which
 * builds rows through RefreshItem and then selects a row through refreshPos. Update recycles rows
 * as they leave a band around the window m_IndexMin..m_IndexMax. Each row's GameObject name holds
 * its current data index, which click handlers, getpos and refreshPos parse back. Menu actions
 * send network commands, then rebuild the data and rows at the saved scroll position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceMember : MonoBehaviour
{
    /// <summary>
    /// Member snapshot from CreateData; row and menu indices point into its memberList, so after
    /// each action it is replaced together with a RefreshItem call.
    /// </summary>
    private AllianceMemberData m_Data;
    /// <summary>
    /// Row objects created by RefreshItem, at most twenty; Update moves and refills them instead of
    /// creating new ones.
    /// </summary>
    private List<GameObject> m_ObjList = new List<GameObject>();
    /// <summary>
    /// Hidden menu template; refreshPos clones it, and its offset from the row template gives
    /// m_DeltaY2.
    /// </summary>
    private GameObject m_btngroup;
    /// <summary>
    /// The one live menu clone, or null; its name is the selected member index, which the menu
    /// click handlers read back.
    /// </summary>
    private GameObject m_btngroupIns;
    /// <summary>
    /// Selected member index; int.MaxValue means none, so the index &gt; m_CurSelectIndex gap shift
    /// in refreshPos and Update then never applies.
    /// </summary>
    private int m_CurSelectIndex;
    /// <summary>
    /// Data indices of the first and last row slots; RefreshItem sets m_IndexMax to m_IndexMin + 19
    /// even when fewer rows exist.
    /// </summary>
    private int m_IndexMin;
    private int m_IndexMax;
    /// <summary>
    /// Row template position; row i sits at m_FirstPos plus i * m_DeltaY, minus m_btnGH when i is
    /// past the selection.
    /// </summary>
    private Vector3 m_FirstPos;
    /// <summary>
    /// Recycle thresholds: one step before the first slot and nineteen steps after it, compared in
    /// Update with the scroll view offset added and the baseline m_ScY.
    /// </summary>
    private float m_MinY;
    private float m_MaxY;
    private float m_DeltaY;
    /// <summary>
    /// Offset of the menu template from the row template, added to a row's slot y to place the menu
    /// under that row.
    /// </summary>
    private float m_DeltaY2;
    /// <summary>
    /// Scroll view y read in Awake, the baseline for Update's thresholds.
    /// </summary>
    private float m_ScY;
    private float m_CurScY;
    private float m_CurClipY;
    /// <summary>
    /// Measured height of the open menu; rows after the selected one move by this much to leave
    /// room for it.
    /// </summary>
    private float m_btnGH;

    public static AllianceMemberData CreateData()
    {
        AllianceMemberData data = new AllianceMemberData();
        data.memNum = PlayerData.MyAlliance.info.count;
        data.memNumMax = PlayerData.MyAlliance.info.limit;

        // Each live alliance member is copied into a new MemberData, so later edits to the copies
        // do not touch PlayerData.
        for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
        {
            MemberData memData = new MemberData();
            memData.id = PlayerData.MyAlliance.memberList[i].roleId;
            memData.name = PlayerData.MyAlliance.memberList[i].name;
            memData.rank = PlayerData.MyAlliance.memberList[i].post;
            memData.fightP = PlayerData.MyAlliance.memberList[i].fightP;
            memData.icon = PlayerData.MyAlliance.memberList[i].icon;
            memData.lastLogoutTime = PlayerData.MyAlliance.memberList[i].lastLogoutDate;
            memData.x = PlayerData.MyAlliance.memberList[i].x;
            memData.y = PlayerData.MyAlliance.memberList[i].y;
            data.memberList.Add(memData);
        }

        // Members with lastLogoutTime <= 0, whom SetObj shows as online, come first; otherwise
        // ascending rank decides, even when both are online. Example: an offline rank 1 and an
        // online rank 3 sort with the online member first. List.Sort is not stable, so members of
        // equal rank may swap between calls.
        data.memberList.Sort((memData1, memData2) =>
        {
            return memData1.lastLogoutTime <= 0 && memData2.lastLogoutTime > 0 ? -1 :
                memData2.lastLogoutTime <= 0 && memData1.lastLogoutTime > 0 ? 1 : memData1.rank > memData2.rank ? 1 : memData1.rank < memData2.rank ? -1 : 0;
        });

        return data;
    }

    /// <summary>
    /// The panel is created and initialised only in the bundle-load callback, and callback runs
    /// after Init. It passes the instance's own m_ScY and m_CurClipY, which Awake reads from the
    /// scroll view, and starts the rows with no first-row y.
    /// </summary>
    public static void Create(int min, int select, System.Action callback)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> loadList = new List<string>();
        loadList.Add(UIFactory.GetResPath<UI_AllianceMember>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(loadList, delegate ()
        {
            UI_AllianceMember ui = UIFactory.CreateGetUI<UI_AllianceMember>();
            ui.Init(CreateData(), min, select, ui.m_ScY, ui.m_CurClipY, 0);
            if (callback != null)
                callback();
        }));
    }

    /// <summary>
    /// The parameters mirror the five values the 0 menu entry stores with UITool.AddLastUI: window
    /// start, selection, scroll y, clip y and first row y.
    /// </summary>
    public static void Create(int min, int select, float scy, float clipy, System.Action callback,float miny)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> loadList = new List<string>();
        loadList.Add(UIFactory.GetResPath<UI_AllianceMember>());
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(loadList, delegate ()
        {
            UI_AllianceMember ui = UIFactory.CreateGetUI<UI_AllianceMember>();
            ui.Init(CreateData(), min, select, scy, clipy, miny);
            if (callback != null)
                callback();
        }));
    }

    void Awake()
    {
        // The on-screen back button goes through UITool.ReturnLastUI; the back key set in Start
        // opens UI_AllianceMain instead.
        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate (GameObject _obj)
        {
            UITool.ReturnLastUI();
        };

        UIEventListener.Get(transform.Find("renshu/tab/wenhao").gameObject).onClick = delegate (GameObject _obj)
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Allianceposthelp"));
        };

        // item2 only supplies the row step in RefreshItem, so it is hidden. The colliders on item3
        // and btnGroup are disabled so the templates take no clicks.
        transform.Find("sc/ScrollView/item2").gameObject.SetActive(false);
        transform.Find("sc/ScrollView/item3").GetComponent<BoxCollider>().enabled = false;

        m_btngroup = transform.Find("sc/ScrollView/btnGroup").gameObject;
        m_btngroup.GetComponent<BoxCollider>().enabled = false;
        m_btngroup.SetActive(false);

        m_ScY = transform.Find("sc/ScrollView").localPosition.y;
        m_CurSelectIndex = int.MaxValue;

        // m_CurScY and m_CurClipY start from the current scroll state, so a public RefreshItem
        // before any action keeps the view in place.
        m_CurScY = transform.Find("sc/ScrollView").localPosition.y;
        m_CurClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
    }

    void Start()
    {
        // OnDestroy clears this callback, so it does not outlive the panel.
        UIFactory.BackKeyCallback = delegate ()
        {
            UI_AllianceMain.Create();
            UIFactory.DestroyUI<UI_AllianceMember>();
        };
    }

    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    /// <summary>
    /// Example with m_FirstPos.y 0, m_DeltaY -100 and m_ScY 0: m_MinY is 100 and m_MaxY is -1900. A
    /// row whose y plus the scroll view's y rises above 100 becomes index m_IndexMax + 1. One that
    /// falls below -1900 becomes index m_IndexMin - 1.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            if (m_ObjList[i].transform.localPosition.y + transform.Find("sc/ScrollView").localPosition.y > m_MinY + m_ScY)
            {
                // At the end of the data the row stays put; this also stops recycling when fewer
                // than twenty members leave m_IndexMax past the count.
                if (m_IndexMax >= m_Data.memberList.Count - 1)
                    continue;
                ++m_IndexMin;
                ++m_IndexMax;
                // Indices after the selection keep the menu gap, matching refreshPos's layout.
                if (m_IndexMax > m_CurSelectIndex)
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY - m_btnGH);
                else
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY);
                // SetObj renames the row to its new index, which the click handlers and getpos
                // rely on.
                SetObj(m_ObjList[i], m_Data.memberList[m_IndexMax], m_IndexMax);
            }
            else if (m_ObjList[i].transform.localPosition.y + transform.Find("sc/ScrollView").localPosition.y < m_MaxY + m_ScY)
            {
                if (m_IndexMin <= 0)
                    continue;
                --m_IndexMin;
                --m_IndexMax;
                if (m_IndexMin > m_CurSelectIndex)
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY - m_btnGH);
                else
                    m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY);
                SetObj(m_ObjList[i], m_Data.memberList[m_IndexMin], m_IndexMin);
            }
        }
    }

    /// <summary>
    /// Finds the row now showing m_IndexMin by parsing row names and returns its local position, or
    /// a zero vector when no row has that index, as with an empty list.
    /// </summary>
    Vector3 getpos()
    {
        for(int i = 0; i < m_ObjList.Count; i++)
        {
            if(int.Parse(m_ObjList[i].name) == m_IndexMin)
            {
                return m_ObjList[i].transform.localPosition;
            }
        }

        return new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Fills the count label as memNum/memNumMax, builds rows from min, then applies select.
    /// refreshPos treats a select past the data, or one equal to the int.MaxValue set in Awake, as
    /// no selection.
    /// </summary>
    void Init(AllianceMemberData data, int min, int select, float scy, float clipy, float miny)
    {
        m_Data = data;

        transform.Find("renshu/9999").GetComponent<UILabel>().text = data.memNum + "/" + data.memNumMax;

        RefreshItem(data, scy, clipy, min, 0f);

        refreshPos(select);
    }

    public void RefreshItem()
    {
        // Rebuilds from fresh alliance data at the saved m_CurScY and m_CurClipY, not at the live
        // scroll view position.
        RefreshItem(CreateData(), m_CurScY, m_CurClipY, m_IndexMin);
    }

    /// <summary>
    /// Object.Destroy takes effect only at the end of the frame. The row is first hidden and moved
    /// under a del_obj holder, created on demand beside it, so it leaves its parent's direct
    /// children at once.
    /// </summary>
    IEnumerator desObj(GameObject obj)
    {
        if (obj.transform.parent.Find("del_obj") == null) {
            GameObject delobj = new GameObject();
            delobj.name = "del_obj";
            delobj.transform.parent = obj.transform.parent;
        }
        obj.transform.parent = obj.transform.parent.Find("del_obj");
        obj.SetActive(false);
        Destroy(obj);
        yield return null;
    }

    /// <summary>
    /// Rebuilds rows for data from index min, then restores the scroll view's y and clip offset.
    /// The open menu is only hidden here; refreshPos destroys it on the next selection.
    /// </summary>
    void RefreshItem(AllianceMemberData data, float scY, float clipY, int min, float miny = 0)
    {
        if (m_btngroupIns != null)
            m_btngroupIns.SetActive(false);

        for (int i = 0; i < m_ObjList.Count; i++)
            StartCoroutine(desObj(m_ObjList[i]));
        m_ObjList.Clear();
        GameObject item1 = transform.Find("sc/ScrollView/item").gameObject;
        item1.SetActive(false);

        float deltaY = transform.Find("sc/ScrollView/item2").localPosition.y - item1.transform.localPosition.y;
        m_DeltaY2 = m_btngroup.transform.localPosition.y - item1.transform.localPosition.y;
        // Builds at most twenty rows, fewer near the end: 25 members with min 10 give rows 10 to
        // 24.
        for (int i = min; i < data.memberList.Count && i < min + 20; i++)
        {
            GameObject o = Instantiate(item1) as GameObject;
            o.transform.parent = item1.transform.parent;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            // A nonzero miny places rows at miny + i * deltaY, with x from the template; otherwise
            // rows sit at the template position + i * deltaY.
            if (miny != 0)
            {
                o.transform.localPosition = new Vector3(item1.transform.localPosition.x, miny, 0) + new Vector3(0, i * deltaY);
            }
            else
                o.transform.localPosition = item1.transform.localPosition + new Vector3(0, i * deltaY);
            o.SetActive(true);
            m_ObjList.Add(o);

            SetObj(o, data.memberList[i], i);

            // Reads the clicked row's current name, not the loop's i, so the handler stays right
            // after Update recycles the row.
            UIEventListener.Get(o).onClick = delegate (GameObject clickObj)
            {
                int index = int.Parse(clickObj.name);
                refreshPos(index);
            };
        }

        transform.Find("sc/ScrollView").localPosition = new Vector3(transform.Find("sc/ScrollView").localPosition.x, scY, 0);
        transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.x, clipY);

        m_IndexMin = min;
        m_IndexMax = min + 19;
        m_FirstPos = item1.transform.localPosition;
        // m_MinY is one step before the template slot and m_MaxY is nineteen steps after it, which
        // assumes twenty rows.
        m_MinY = m_FirstPos.y - deltaY;
        m_MaxY = m_FirstPos.y + 19 * deltaY;
        m_DeltaY = deltaY;
    }

    /// <summary>
    /// Fills a menu clone for the member with rank pos and id roleid. Codes come from a '|' list
    /// that starts with 0 and continues with Right2 of the caller's post. Only 0, 100, 103, 104,
    /// 105 and 106 get past the first switch, and the caller's post then filters some of them.
    /// </summary>
    void refreshBtnGroup(GameObject obj, int pos, long roleid)
    {
        PostDB dB = GameLocalData.GetPostDBByID(PlayerData.MyAlliance.post);
        string str = string.Empty;

        str = 0 + "|" + dB.Right2;

        // RemoveEmptyEntries drops empty pieces, such as one after a trailing '|'; every other
        // piece must parse as an int.
        string[] strs = str.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

        // wanjia is the entry template, while tichu and zhuanrang only supply the row and column
        // steps, so all three are hidden.
        GameObject item1 = obj.transform.Find("wanjia").gameObject;
        item1.SetActive(false);

        float deltaY = obj.transform.Find("tichu").localPosition.y - item1.transform.localPosition.y;
        float deltaX = obj.transform.Find("zhuanrang").localPosition.x - item1.transform.localPosition.x;
        obj.transform.Find("tichu").gameObject.SetActive(false);
        obj.transform.Find("zhuanrang").gameObject.SetActive(false);

        int index = 0;
        for (int i = 0; i < strs.Length; i++)
        {
            switch (int.Parse(strs[i]))
            {
                case 0:
                case 100:
                case 103:
                case 104:
                case 105:
                case 106:
                    break;
                default:
                    continue;
            }
            
            // Example with caller post 2: 103 shows only for pos 4 or more; 104 shows for pos
            // above 2 except 4; 105 shows for pos above 2 unless roleid is the caller's. 100 is
            // hidden on the caller's own entry.
            if (int.Parse(strs[i]) == 103 && PlayerData.MyAlliance.post >= pos - 1)
                continue;
            if (int.Parse(strs[i]) == 104 && (PlayerData.MyAlliance.post >= pos || pos == 4))
                continue;
            if (int.Parse(strs[i]) == 105 && (PlayerData.MyAlliance.post >= pos || roleid == PlayerData.RoleInfo.roleId))
                continue;
            if (int.Parse(strs[i]) == 100 && roleid == PlayerData.RoleInfo.roleId)
                continue;

            GameObject o = Instantiate(item1) as GameObject;
            o.transform.parent = item1.transform.parent;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
            // Entries fill a grid four per row: entry 5 lands in column 1 of row 1, one deltaX and
            // one deltaY from the template.
            o.transform.localPosition = item1.transform.localPosition + new Vector3((index % 4) * deltaX, (index / 4) * deltaY, 0);
            o.name = strs[i];
            o.SetActive(true);
            ++index;

            switch (int.Parse(strs[i]))
            {
                case 100:
                    o.transform.Find("wjxq").GetComponent<UILabel>().text = GameLocalData.GetLocalText("leaderChange");
                    break;
                case 101:
                case 102:
                    break;
                case 103:
                    o.transform.Find("wjxq").GetComponent<UILabel>().text = GameLocalData.GetLocalText("appointPost");
                    break;
                case 104:
                    o.transform.Find("wjxq").GetComponent<UILabel>().text = GameLocalData.GetLocalText("reducepost");
                    break;
                case 105:
                    o.transform.Find("wjxq").GetComponent<UILabel>().text = GameLocalData.GetLocalText("kickout");
                    break;
                case 106:
                    o.transform.Find("wjxq").GetComponent<UILabel>().text = GameLocalData.GetLocalText("mail2all");
                    break;
                default:
                    break;
            }

            // The action code comes from the entry's name and the member index from the menu
            // clone's name, set by refreshPos.
            UIEventListener.Get(o.transform.Find("dib").gameObject).onClick = delegate (GameObject clickObj)
            {
                int postType = int.Parse(clickObj.transform.parent.name);
                int index1 = int.Parse(clickObj.transform.parent.parent.name);

                switch (postType)
                {
                    case 100:
                        if (PlayerData.MyAlliance.post == 1)
                        {
                            // Only a caller with post 1 gets this branch. After confirmation,
                            // NetCmd.Post sends post 1 for the target; on success the local post
                            // becomes 4 and the list is rebuilt at the current scroll state.
                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("changeAlliance"), m_Data.memberList[index1].name), string.Empty, delegate ()
                            {
                                StartCoroutine(NetCmd.Post(m_Data.memberList[index1].id, 1, delegate ()
                                {
                                    m_CurScY = transform.Find("sc/ScrollView").localPosition.y;
                                    m_CurClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
                                    m_Data = CreateData();
                                    PlayerData.MyAlliance.post = 4;
                                    RefreshItem(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                                }));
                            }));
                        }
                        break;
                    case 103:
                        // Sends the target's rank minus one; the 104 branch sends rank plus one.
                        // Both rebuild only in the success callback.
                        StartCoroutine(NetCmd.Post(m_Data.memberList[index1].id, m_Data.memberList[index1].rank - 1, delegate ()
                        {
                            m_CurScY = transform.Find("sc/ScrollView").localPosition.y;
                            m_CurClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
                            m_Data = CreateData();
                            RefreshItem(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                        }));
                        break;
                    case 104:
                        StartCoroutine(NetCmd.Post(m_Data.memberList[index1].id, m_Data.memberList[index1].rank + 1, delegate ()
                        {
                            m_CurScY = transform.Find("sc/ScrollView").localPosition.y;
                            m_CurClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
                            m_Data = CreateData();
                            RefreshItem(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                        }));
                        break;
                    case 105:
                        // Runs NetCmd.Tick only after the popup is confirmed, and rebuilds the
                        // list in its success callback.
                        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("tichulianmeng"), m_Data.memberList[index1].name), string.Empty, delegate ()
                        {
                            StartCoroutine(NetCmd.Tick(m_Data.memberList[index1].id, delegate ()
                            {
                                m_CurScY = transform.Find("sc/ScrollView").localPosition.y;
                                m_CurClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
                                m_Data = CreateData();
                                RefreshItem(m_Data, m_CurScY, m_CurClipY, m_IndexMin);
                            }));
                        }));
                        break;
                    case 0:
                        // The selection, window start, scroll y, clip y and first row y are pushed
                        // with UITool.AddLastUI before UI_Bottom opens. This panel is destroyed in
                        // UI_Bottom's Init callback. Another member's entry passes its id as an
                        // init parameter; the caller's own entry passes neither id nor extra
                        // parameter.
                        if (m_Data.memberList[index1].id != PlayerData.Roleid)
                        {
                            List<string> param = new List<string>();
                            param.Add(m_CurSelectIndex.ToString());
                            param.Add(m_IndexMin.ToString());
                            param.Add(transform.Find("sc/ScrollView").localPosition.y.ToString());
                            param.Add(transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
                            param.Add(getpos().y.ToString());

                            UITool.AddLastUI<UI_AllianceMember>(param);
                            UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
                            ui.AddInitParam("2");
                            ui.AddInitParam(m_Data.memberList[index1].id.ToString());
                            ui.AddInitParam("2");

                            ui.Init(23, delegate ()
                            {
                                UIFactory.DestroyUI<UI_AllianceMember>();
                            });
                        }
                        else
                        {
                            List<string> param = new List<string>();
                            param.Add(m_CurSelectIndex.ToString());
                            param.Add(m_IndexMin.ToString());
                            param.Add(transform.Find("sc/ScrollView").localPosition.y.ToString());
                            param.Add(transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
                            param.Add(getpos().y.ToString());

                            UITool.AddLastUI<UI_AllianceMember>(param);
                            UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
                            ui.AddInitParam("1");
                            ui.AddInitParam("2");
                            ui.Init(23, delegate ()
                            {
                                UIFactory.DestroyUI<UI_AllianceMember>();
                            });
                        }
                        break;
                }
            };
        }

        // Under five entries fill at most one grid row, so the frame is pinned at its top and
        // shortened by 52 from the bottom; refreshPos measures m_btnGH after this.
        if (index < 5)
        {
            obj.transform.Find("caidankuang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Top;
            obj.transform.Find("caidankuang").GetComponent<UISprite>().height -= 52;
        }
    }

    /// <summary>
    /// Toggles the menu under a row. Any open menu is destroyed first. Picking the selected index
    /// again, or an index past the data, closes it; otherwise a clone is placed under the row's
    /// slot, filled and measured.
    /// </summary>
    void refreshPos(int index)
    {
        if (m_btngroupIns != null)
            Destroy(m_btngroupIns);

        if (index >= m_Data.memberList.Count || m_CurSelectIndex == index)
        {
            m_btngroupIns = null;
            // m_btnGH keeps its old value, which does nothing because no row index exceeds
            // int.MaxValue.
            m_CurSelectIndex = int.MaxValue;
        }
        else
        {
            m_btngroupIns = Instantiate(m_btngroup) as GameObject;
            m_btngroupIns.name = index.ToString();
            m_btngroupIns.transform.parent = m_btngroup.transform.parent;
            m_btngroupIns.transform.localScale = new Vector3(1f, 1f, 1f);
            m_btngroupIns.transform.localPosition = new Vector3(m_btngroup.transform.localPosition.x, m_FirstPos.y + index * m_DeltaY + m_DeltaY2, 0);
            m_btngroupIns.SetActive(true);
            refreshBtnGroup(m_btngroupIns, m_Data.memberList[index].rank, m_Data.memberList[index].id);
            // Height comes from the widget bounds after refreshBtnGroup has added the entries and
            // sized the frame.
            m_btnGH = NGUIMath.CalculateRelativeWidgetBounds(m_btngroupIns.transform).size.y;
            m_CurSelectIndex = index;
        }

        // Re-lays every row. With m_DeltaY -100, m_btnGH 150 and index 3 selected, row 5 goes to
        // m_FirstPos.y - 650, while row 3 stays at -300 and alone shows xuanzhong.
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            int index1 = int.Parse(m_ObjList[i].name);
            if (index1 > m_CurSelectIndex)
                m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, index1 * m_DeltaY - m_btnGH);
            else
                m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, index1 * m_DeltaY);
            m_ObjList[i].transform.Find("xuanzhong").gameObject.SetActive(index1 == m_CurSelectIndex);
        }
    }

    /// <summary>
    /// Renames a row to its data index and refills every field, since Update passes recycled rows
    /// through here as well as new ones.
    /// </summary>
    void SetObj(GameObject obj, MemberData data, int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("wanjiajuesem").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zhihuig").GetComponent<UILabel>().text = GameLocalData.GetPostNameByID(data.rank);
        obj.transform.Find("333333").GetComponent<UILabel>().text = data.fightP.ToString();
        obj.transform.Find("xuanzhong").gameObject.SetActive(data.isSelect);
        UITool.ChangeSprIcon(obj.transform.Find("tou").GetComponent<UISprite>(), data.icon);

        obj.transform.Find("buzaixian").GetComponent<UILabel>().text = string.Empty;
        GameObject online = obj.transform.Find("zaixian").gameObject;
        online.SetActive(false);
        // lastLogoutTime <= 0 shows zaixian and leaves buzaixian empty.
        if (data.lastLogoutTime <= 0)
            online.SetActive(true);
        else
        {
            int spanTime = TimeTools.GetSpanTime(data.lastLogoutTime);
            // Integer division truncates toward zero, so this branch covers spanTime from -863999
            // to 863999. With -72000, hoursago1 gets 2. With -300, the hours are 0 and -spanTime /
            // 10 is 30, so minsago1 gets 1. With -6000, minsago1 gets 10.
            if (spanTime / 10 / 60 / 60 / 24 == 0)
            {
                if (-spanTime / 10 / 60 / 60 > 0)
                    obj.transform.Find("buzaixian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hoursago1"), -spanTime / 10 / 60 / 60);
                else if (-spanTime / 10 < 60)
                    obj.transform.Find("buzaixian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("minsago1"), "1");
                else
                    obj.transform.Find("buzaixian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("minsago1"), -spanTime / 10 / 60);
            }
            else
                obj.transform.Find("buzaixian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("beforedays1"), TimeTools.GetTime4(ServerData.ServerTime - data.lastLogoutTime));
        }

        // The caller's own row shows xuanzhongcziji instead of xuanzhongc.
        if (data.id == PlayerData.Roleid)
        {
            obj.transform.Find("xuanzhongcziji").gameObject.SetActive(true);
            obj.transform.Find("xuanzhongc").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("xuanzhongcziji").gameObject.SetActive(false);
            obj.transform.Find("xuanzhongc").gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// Plain holder of another alliance's details. memberList starts empty but lbl starts null, so lbl
/// must be assigned before items are added.
/// </summary>
public class AllianceOtherInfoData
{
    public long id;
    public int icon;
    public string name;

    public long commanderID;
    public string commanderName;
    public int memCnt;
    public int memMax;
    public long fightP;
    public string langtype;

    public List<MemberData> memberList = new List<MemberData>();
    public List<string> lbl;
}
