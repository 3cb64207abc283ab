/*
 * Shows a popup that lists the player's fight reports and lets one be picked and attached to
 * whichever of the write-mail, mail-chat or main-chat windows is open. The reports are the entries
 * of PlayerData.FightReportIDList whose types is 1. Create loads the UI resource and requests
 * summaries for up to ten reports from the server. It then builds the window and calls Init with
 * the first group, and refreshMailList instantiates up to MailMainGroupNum rows from template row
 * "1". Update watches the scroll position: pulling past the bottom fetches the next group and
 * rebuilds the rows, while rows leaving one edge are recycled to the other and rebound through
 * setObj, with the row's name holding its list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_MailInsertReport : MonoBehaviour
{
    /// <summary>
    /// False while a load-more request from Update is in flight, so a second group is not requested
    /// until the callback finishes.
    /// </summary>
    private bool m_IsRefresh = true;
    /// <summary>
    /// Index into m_MailList of the row whose circle was clicked last; -1 means nothing has been
    /// clicked, and the insert button then does nothing.
    /// </summary>
    private int m_SelectIndex = -1;
    private MailMainData m_Data;
    /// <summary>
    /// Detail entries loaded so far, appended to by Update; Init replaces this with the
    /// MailMainData's own list object, so both share the same list.
    /// </summary>
    private List<MailDetailData> m_MailList = new List<MailDetailData>();
    /// <summary>
    /// Every fight report ID of type 1, in PlayerData order; its count is the limit for loading
    /// more and for recycling rows downward.
    /// </summary>
    private List<long> m_MailIDList = new List<long>();
    /// <summary>
    /// Inclusive range of ID positions of the last group requested; Update advances both by
    /// MailMainGroupNum for each load.
    /// </summary>
    private int m_IndexMin;
    private int m_IndexMax;
    /// <summary>
    /// Thresholds two and five row steps from the template row, compared in Update against a row's
    /// y plus the scroll view's offset from m_ScY.
    /// </summary>
    private float m_MinY;
    private float m_MaxY;

    private Vector3 m_FirstPos;
    /// <summary>
    /// Spacing between rows, measured from template rows 1 and 2; recycled rows are placed one step
    /// beyond the current first or last row.
    /// </summary>
    private float m_DeltaY;
    /// <summary>
    /// Starting local y of the scroll view, recorded in Awake; each rebuild moves the scroll view
    /// back to it.
    /// </summary>
    private float m_ScY;

    /// <summary>
    /// Live row instances, kept in ascending list-index order so [0] is the first shown entry and
    /// the last element the last.
    /// </summary>
    private List<GameObject> m_ObjList = new List<GameObject>();

    /// <summary>
    /// Builds the list data for type 0: every type-1 ID goes into the ID list, but detail entries
    /// are made only for positions min..max inclusive. With 25 reports, min 0 and max 9, the result
    /// holds 25 IDs and 10 details. Any other type returns both lists empty.
    /// </summary>
    public static MailMainData GetMailData(int type, int min, int max)
    {
        List<MailDetailData> tmpmailList = new List<MailDetailData>();
        List<long> tmpmailIDlist = new List<long>();
        if (type == 0)
        {
            for (int i = 0; i < PlayerData.FightReportIDList.Count; i++)
            {
                if (PlayerData.FightReportIDList[i].types == 1)
                {
                    tmpmailIDlist.Add(PlayerData.FightReportIDList[i].id);     //战报ID
                }
            }
            // The loop runs to the end of the IDs, but the i <= max test makes positions past max
            // add nothing.
            for (int i = min; i < tmpmailIDlist.Count; i++)
            {
                if (i <= max)
                {
                    // Looks the ID up again in the source list and stops at its first match, so a
                    // duplicated ID yields one detail per position.
                    for (int j = 0; j < PlayerData.FightReportIDList.Count; j++)
                    {
                        if (PlayerData.FightReportIDList[j].id == tmpmailIDlist[i])
                        {
                            MailDetailData mailData = UI_MailMain.createMailDetailData(PlayerData.FightReportIDList[j].id, type);
                            tmpmailList.Add(mailData);
                            break;
                        }
                    }
                }
            }
        }
        return MailMainData.CreateData(type, 0, tmpmailIDlist, tmpmailList, PlayerData.UnreadMailCnt);
    }

    /// <summary>
    /// Init is passed ft.m_ScY, which only Awake sets, so the window's Awake must have run before
    /// the callback calls Init.
    /// </summary>
    public static void Create()
    {
        CoroutineHost cb = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_MailInsertReport>());

        cb.StartCoroutine(
            ResourceMgr.LoadResBundle(
            list,
            delegate
            {
                List<long> simpleFightReportIDList = new List<long>();
                // Collects the first ten type-1 IDs; the loop ends at ten IDs or at the end of the
                // list, whichever comes first.
                for (int i = 0; simpleFightReportIDList.Count < 10 && i < PlayerData.FightReportIDList.Count; i++)
                {
                    if (PlayerData.FightReportIDList[i].types == 1)
                    {
                        simpleFightReportIDList.Add(PlayerData.FightReportIDList[i].id);
                    }
                }

                CoroutineHost.GetCoroutineHost().StartCoroutine(
                    NetCmd.GetFightReportList(simpleFightReportIDList, delegate(List<SimpleFightReportInfo> slist)
                    {
                        UI_MailInsertReport ft = UIFactory.CreateGetUI<UI_MailInsertReport>();
                        // The fetched summaries in slist are not read here; the first group is
                        // built by GetMailData from PlayerData.
                        ft.Init(GetMailData(0, 0, SEnum.MailMainGroupNum - 1), 0, SEnum.MailMainGroupNum - 1, ft.m_ScY, 0f);
                    }
                    )
                );

            },
            true
            )
        );
    }


    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);

        // Close button: removes the window without attaching anything.
        UIEventListener.Get(transform.Find("caruzhanbao/xia/anniu/an").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_MailInsertReport>();
        };
        UIEventListener.Get(transform.Find("caruzhanbao/xia/anniu/anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            if (m_SelectIndex < 0)
            {
                return;
            }
            // The localized text chosen depends on the fight type and is formatted with the
            // player's name. A monster fight with another subtype, or any type not listed, leaves
            // tmpStr empty, so the attachment text is just "[u][/u]".
            string tmpStr = string.Empty;
            switch (m_MailList[m_SelectIndex].type1)
            {
                case SEnum.FightType.TYPE_FIGHT_WITH_MONSTER:
                    if (m_MailList[m_SelectIndex].subtype == SEnum.FightSubType.TYPE_FIGHT_WITH_DEFENCER)
                    {
                        tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent2"), PlayerData.RoleInfo.name);
                    }
                    break;
                case SEnum.FightType.TYPE_FIGHT_WITH_FARM:
                    tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent4"), PlayerData.RoleInfo.name);
                    break;
                case SEnum.FightType.TYPE_FIGHT_WITH_ATTACK:
                    tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent1"), PlayerData.RoleInfo.name);
                    break;
                case SEnum.FightType.TYPE_FIGHT_WITH_ROB:
                    tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent3"), PlayerData.RoleInfo.name);
                    break;
                case SEnum.FightType.TYPE_FIGHT_WITH_LOOTED:
                    tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent5"), PlayerData.RoleInfo.name);
                    break;
                case SEnum.FightType.TYPE_FIGHT_WITH_EXPROB:
                    tmpStr = string.Format(GameLocalData.GetLocalText("fightreportcontent6"), PlayerData.RoleInfo.name);
                    break;
            }
            // Each of the three windows that is open receives the same attachment, so zero, one or
            // several may get it, and then this popup closes.
            UI_WriteMail tmpUI_WriteMail = UIFactory.FindUI<UI_WriteMail>();
            if (tmpUI_WriteMail != null)
            {
                tmpUI_WriteMail.AddAttach(m_MailList[m_SelectIndex].id, m_MailList[m_SelectIndex].time, "[u]" + tmpStr + "[/u]");
            }
            UI_MailChat tmpUI_MailChat = UIFactory.FindUI<UI_MailChat>();
            if (tmpUI_MailChat != null)
            {
                tmpUI_MailChat.AddAttach(m_MailList[m_SelectIndex].id, m_MailList[m_SelectIndex].time, "[u]" + tmpStr + "[/u]");
            }
            UI_MainChat tmpUI_MainChat = UIFactory.FindUI<UI_MainChat>();
            if (tmpUI_MainChat != null)
            {
                tmpUI_MainChat.AddAttach(m_MailList[m_SelectIndex].id, m_MailList[m_SelectIndex].time, "[u]" + tmpStr + "[/u]");
            }
            UIFactory.DestroyUI<UI_MailInsertReport>();
        };
        m_ScY = transform.Find("caruzhanbao/sc/ScrollView").localPosition.y;
        // Rows 2 and 3 are hidden, but row 2's position is still read in refreshMailList to
        // measure the row spacing.
        transform.Find("caruzhanbao/sc/ScrollView/2").gameObject.SetActive(false);
        transform.Find("caruzhanbao/sc/ScrollView/3").gameObject.SetActive(false);
        // The template row's collider is turned off; clones get their own click handler on their
        // "yuan" child.
        transform.Find("caruzhanbao/sc/ScrollView/1").GetComponent<BoxCollider>().enabled = false;

        // zhairu1 is the hint that Update shows while more reports can be loaded by dragging.
        transform.Find("zhairu1").gameObject.SetActive(false);
        transform.Find("zhairu2").gameObject.SetActive(false);
        UITool.UIPopUp(gameObject);
    }

    void Start()
    {

    }

    /// <summary>
    /// Runs every frame with two jobs: it loads the next group when the list is pulled past the
    /// bottom, and it recycles rows as they scroll out of view.
    /// </summary>
    void Update()
    {
        bool isLoadMore = false;
        if (m_ObjList.Count > 0)
        {
            // Nothing happens while the first row is still above the top threshold; otherwise only
            // a full set of ten rows can trigger a load.
            if (m_ObjList[0].transform.localPosition.y + transform.Find("caruzhanbao/sc/ScrollView").localPosition.y < m_MinY + m_ScY)
            {
                //到顶
            }
            else if (m_ObjList.Count == 10)
            {
                if (m_ObjList[m_ObjList.Count - 1].transform.localPosition.y + transform.Find("caruzhanbao/sc/ScrollView").localPosition.y > m_MaxY + m_ScY)
                {
                    // While the user is dragging, only the hint is shown. On release, a new group
                    // is requested if none is in flight and IDs remain. With range 0..9 and 25
                    // IDs, a release moves the range to 10..19; the next release moves it to
                    // 20..29, which the loop below clips to 24.
                    if (!transform.Find("caruzhanbao/sc/ScrollView").GetComponent<UIScrollView>().isDragging)
                    {
                        if (m_IsRefresh && m_IndexMax < m_MailIDList.Count - 1)
                        {
                            m_IndexMin += SEnum.MailMainGroupNum;
                            m_IndexMax += SEnum.MailMainGroupNum;
                            isLoadMore = true;
                        }
                        transform.Find("zhairu1").gameObject.SetActive(false);
                    }
                    else
                    {
                        if (m_IndexMax < m_MailIDList.Count - 1)
                        {
                            transform.Find("zhairu1").gameObject.SetActive(true);
                        }
                    }

                }
            }
            if (isLoadMore)
            {
                // Blocks further loads until the callback has rebuilt the rows.
                m_IsRefresh = false;
                List<long> idlist = new List<long>();
                for (int i = m_IndexMin; i <= m_IndexMax && i < m_MailIDList.Count; i++)
                {
                    idlist.Add(m_MailIDList[i]);
                }
                StartCoroutine(NetCmd.GetFightReportList(idlist, delegate(List<SimpleFightReportInfo> slist)
                {
                    // Removing the panel's SpringPanel stops its spring motion, which would
                    // otherwise keep moving the panel after the rebuild resets its position.
                    if (transform.Find("caruzhanbao/sc/ScrollView").GetComponent<SpringPanel>() != null)
                    {
                        Destroy(transform.Find("caruzhanbao/sc/ScrollView").GetComponent<SpringPanel>());
                    }
                    for (int i = 0; i < idlist.Count; i++)
                    {
                        // Only IDs with a summary in SimpleFightReportDic are appended, so
                        // m_MailList can grow by less than the requested range.
                        if (PlayerData.SimpleFightReportDic.ContainsKey(idlist[i]))
                        {
                            m_MailList.Add(UI_MailMain.createMailDetailData(idlist[i], m_Data.type));
                        }
                    }
                    // m_MailList now holds at least a full group, so refreshMailList binds its
                    // last MailMainGroupNum entries, which are the newly loaded ones, with the
                    // scroll view back at m_ScY.
                    refreshMailList(m_Data.type, m_MailList, m_IndexMin, m_IndexMax, m_ScY, 0f);
                    m_IsRefresh = true;
                }
                ));
            }
            //添加循环
            if (m_ObjList.Count >= 10)
            {
                // When the last row has dropped below the world-y limit, it moves to one step
                // before the first row and is bound to the index before it. With rows named
                // 10..19, the last row becomes index 9 and the order becomes 9..18. Nothing moves
                // once the first row is index 0.
                if (m_ObjList[m_ObjList.Count - 1].transform.position.y < -0.7f)
                {
                    int tmpIndex = int.Parse(m_ObjList[0].name) - 1;
                    if (tmpIndex < 0)
                    {
                        return;
                    }
                    m_ObjList[m_ObjList.Count - 1].transform.localPosition = m_ObjList[0].transform.localPosition - new Vector3(0, m_DeltaY, 0);
                    GameObject tmpobj = m_ObjList[m_ObjList.Count - 1];
                    for (int i = 0; i < m_ObjList.Count - 1; i++)
                    {
                        // Shifts every row down one slot so the moved row can sit at [0] and the
                        // list stays in index order.
                        m_ObjList[m_ObjList.Count - 1 - i] = m_ObjList[m_ObjList.Count - 2 - i];
                    }
                    m_ObjList[0] = tmpobj;
                    setObj(m_ObjList[0], m_MailList[tmpIndex], tmpIndex);
                }
                else if (m_ObjList[0].transform.position.y > 1.7f)
                {
                    // Moves the first row past the last only if all details are loaded or the next
                    // index is already in m_MailList, and never past the last ID.
                    if (m_MailList.Count >= m_MailIDList.Count ||
                        (int.Parse(m_ObjList[m_ObjList.Count - 1].name) + 1) <= (m_MailList.Count - 1))
                    {
                        int tmpIndex = int.Parse(m_ObjList[m_ObjList.Count - 1].name) + 1;
                        if (tmpIndex > m_MailIDList.Count - 1)
                        {
                            return;
                        }
                        m_ObjList[0].transform.localPosition = m_ObjList[m_ObjList.Count - 1].transform.localPosition + new Vector3(0, m_DeltaY, 0);
                        GameObject tmpobj = m_ObjList[0];
                        for (int i = 0; i < m_ObjList.Count - 1; i++)
                        {
                            m_ObjList[i] = m_ObjList[i + 1];
                        }
                        m_ObjList[m_ObjList.Count - 1] = tmpobj;
                        setObj(m_ObjList[m_ObjList.Count - 1], m_MailList[tmpIndex], tmpIndex);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Clear runs on the previous lists before the fields are pointed at the data's lists, so later
    /// appends in Update also change data.mailDList.
    /// </summary>
    private void Init(MailMainData data, int min, int max, float curScY, float curScClipY)
    {
        m_MailList.Clear();
        m_MailIDList.Clear();
        m_MailList = data.mailDList;
        m_MailIDList = data.mailIDList;
        refreshMailList(data.type, m_MailList, min, max, curScY, curScClipY);
        m_Data = data;
    }

    /// <summary>
    /// Destroys the current rows, resets the scroll view to curScY and the clip offset to
    /// curScClipY, then builds rows from template "1". The empty label zhairu3 is shown and the
    /// insert button disabled when mailList is empty.
    /// </summary>
    private void refreshMailList(int type, List<MailDetailData> mailList, int minindex, int maxindex, float curScY, float curScClipY, int index = 0)
    {
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            Destroy(m_ObjList[i]);
        }
        m_ObjList.Clear();
        transform.Find("caruzhanbao/sc/ScrollView").localPosition = new Vector3(transform.Find("caruzhanbao/sc/ScrollView").localPosition.x,
    curScY, transform.Find("caruzhanbao/sc/ScrollView").localPosition.z);
        transform.Find("caruzhanbao/sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0f, curScClipY);
        int tmpCount = 0;

        GameObject tmpobj = transform.Find("caruzhanbao/sc/ScrollView/1").gameObject;
        tmpobj.SetActive(false);
        float deltaY = transform.Find("caruzhanbao/sc/ScrollView/2").localPosition.y - tmpobj.transform.localPosition.y;

        transform.Find("zhairu3").gameObject.SetActive(mailList.Count > 0 ? false : true);
        transform.Find("caruzhanbao/xia/anniu/anniu").GetComponent<UIButton>().isEnabled = mailList.Count > 0 ? true : false;

        for (int i = 0; i < mailList.Count && i < SEnum.MailMainGroupNum; i++)
        {
            GameObject tmp = (GameObject)Instantiate(tmpobj);
            tmp.transform.parent = tmpobj.transform.parent;
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = tmpobj.transform.localPosition + new Vector3(0, i * deltaY, 0);
            tmp.SetActive(true);
            m_ObjList.Add(tmp);
            // The starting value is always replaced. Under a full group, rows bind indices
            // 0..count-1; otherwise they bind the last group, so with 20 entries and a group of 10
            // the rows show 10..19.
            int tmpIndex = minindex + i;
            if (m_MailList.Count < SEnum.MailMainGroupNum)
            {
                tmpIndex = i;
            }
            else
            {
                tmpIndex = (m_MailList.Count - SEnum.MailMainGroupNum) + i;
            }
            setObj(tmp, mailList[tmpIndex], tmpIndex);
            // Clicking a row's circle clears every visible check mark, toggles isChoose on that
            // row's entry, and shows the mark only if it is now chosen. m_SelectIndex is set even
            // when the click turns isChoose off.
            UIEventListener.Get(tmp.transform.Find("yuan").gameObject).onClick = delegate(GameObject __obj)
            {
                for (int j = 0; j < m_ObjList.Count; j++)
                {
                    m_ObjList[j].transform.Find("gou").gameObject.SetActive(false);
                }
                int mailIndex = int.Parse(__obj.transform.parent.name);
                if (m_MailList[mailIndex].isChoose)
                {
                    m_MailList[mailIndex].isChoose = false;
                }
                else
                {
                    m_MailList[mailIndex].isChoose = true;
                }
                __obj.transform.parent.Find("gou").gameObject.SetActive(m_MailList[mailIndex].isChoose);
                m_SelectIndex = mailIndex;
            };
        }
        m_IndexMin = minindex;
        m_IndexMax = maxindex;
        m_FirstPos = tmpobj.transform.localPosition;
        m_MinY = tmpobj.transform.localPosition.y + 2 * deltaY;
        m_MaxY = tmpobj.transform.localPosition.y + 5 * deltaY;
        m_DeltaY = deltaY;

        // Offsets the scroll view by index rows; every call here uses the default 0, so nothing
        // shifts.
        transform.Find("caruzhanbao/sc/ScrollView").localPosition -= new Vector3(0, index * m_DeltaY, 0);
        transform.Find("caruzhanbao/sc/ScrollView").GetComponent<UIPanel>().clipOffset += new Vector2(0, index * m_DeltaY);

    }

    private void setObj(GameObject obj, MailDetailData data, int index)
    {
        // The name stores the list index, which the click handler and Update's recycling parse
        // back with int.Parse.
        obj.name = index.ToString();
        obj.transform.Find("gou").gameObject.SetActive(false);

        obj.transform.Find("zhanbaobiaoti1").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        obj.transform.Find("zhanbaobiaoti1").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        obj.transform.Find("zhanbaobiaoti1").GetComponent<UILabel>().text = data.name;

        obj.transform.Find("fubiaoti").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        obj.transform.Find("fubiaoti").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        obj.transform.Find("fubiaoti").GetComponent<UILabel>().text = data.smallContent;

        obj.transform.Find("riqi").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
        obj.transform.Find("riqi").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;
        // The day test is true when the span is under 864000 in either sign, because integer
        // division truncates toward zero. Spans of -72000 give "2" for hoursago, -6000 gives 10
        // for minsago, and -300 gives JustNow. A small positive span also gives JustNow, because
        // its negation divided by 10 is below 60.
        int tmpTime = TimeTools.GetSpanTime(data.time);
        if (tmpTime / 10 / 60 / 60 / 24 == 0)//小于1天
        {
            if ((-tmpTime) / 10 / 60 / 60 > 0)
            {
                obj.transform.Find("riqi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hoursago"), (-tmpTime) / 10 / 60 / 60);
            }
            else if ((-tmpTime) / 10 < 60)
            {
                obj.transform.Find("riqi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("JustNow");
            }
            else
            {
                obj.transform.Find("riqi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("minsago"), (-tmpTime) / 10 / 60);
            }
        }
        else
        {
            obj.transform.Find("riqi").GetComponent<UILabel>().text = TimeTools.GetTime(data.time);
        }

        // Read entries show the yidu state; unread ones show weidu and the hong marker.
        if (data.isRead)
        {
            obj.transform.Find("ztai/yidu").gameObject.SetActive(true);
            obj.transform.Find("ztai/weidu").gameObject.SetActive(false);
            obj.transform.Find("hong").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("ztai/yidu").gameObject.SetActive(false);
            obj.transform.Find("ztai/weidu").gameObject.SetActive(true);
            obj.transform.Find("hong").gameObject.SetActive(true);
        }
    }
}
/// <summary>
/// Plain data for one list entry. CreateData fills only the fields it takes and leaves type1,
/// isChoose, isEdit, isGetAttch and isHasAttch at their defaults, with moveEnd true.
/// </summary>
public class MailDetailData
{
    public long id;
    public string name;
    public string smallContent;
    public bool isRead;
    public string content;
    public int type;
    public long time;
    public bool isChoose;
    public bool isEdit;
    public int subtype;
    public int type1;
    public bool isGetAttch;
    public bool isHasAttch;
    public bool moveEnd = true;             //是否移动完毕

    public static MailDetailData CreateData(long id, string name, string smallContent, bool isRead, string content, int type, long time, int subtype)
    {
        MailDetailData data = new MailDetailData();
        data.id = id;
        data.name = name;
        data.smallContent = smallContent;
        data.isRead = isRead;
        data.content = content;
        data.type = type;
        data.time = time;
        data.subtype = subtype;
        return data;
    }
}
/// <summary>
/// Holds the lists for one mail view. CreateData stores the given list references rather than
/// copies, so callers and the window share them.
/// </summary>
public class MailMainData
{
    public int type;
    public int mode;
    public List<MailDetailData> mailDList = new List<MailDetailData>();
    public List<long> mailIDList = new List<long>();
    public List<int> unreadList = new List<int>();

    public static MailMainData CreateData(int type, int mode, List<long> mailIDList, List<MailDetailData> mailDList, List<int> unreadList)
    {
        MailMainData data = new MailMainData();
        data.type = type;
        data.mode = mode;
        data.mailIDList = mailIDList;
        data.mailDList = mailDList;
        data.unreadList = unreadList;
        return data;
    }
}
