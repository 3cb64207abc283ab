/*
 * Builds and drives a task screen from the global PlayerData state. CreateData takes a snapshot of
 * that state as a TaskData: reward-box states for the overall and weekly reward tracks, one main
 * task (type 1), and every other task as a LimitTimeTask grouped by type. Create loads the
 * screen's resource bundle, builds the UI and calls Init. Init stores the snapshot in m_Data and
 * redraws the top reward block, the main task row and the task list. On every tenth frame, Update
 * checks PlayerData.DataChange and rebuilds with CreateData plus Init(isupdate: true). Click
 * handlers read m_Data and row names only at click time, so they always follow the latest Init.
 * GotoTask turns a task's condition string into navigation to another screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_Task : MonoBehaviour
{
    /// <summary>
    /// Frame counter that Update increments once per frame. Update runs its refresh check when the
    /// counter is a multiple of 10. Reward-claim callbacks reset it to 0, so the check runs on the
    /// very next Update instead of up to nine frames later.
    /// </summary>
    private long m_ticks;
    /// <summary>
    /// Latest snapshot passed to Init. Delegates bound to rows and buttons read it when clicked
    /// rather than capturing the data they were built with, so a rebuild does not need to rebind
    /// stale data.
    /// </summary>
    private TaskData m_Data;

    /// <summary>
    /// -1 means the first page is showing. The back button and the back key return to page 1 while
    /// it is above -1, and otherwise leave the screen. In the shown code only switchPage with type
    /// 1 assigns it. GotoTask callbacks store it as a string in the UI history.
    /// </summary>
    public int m_CurTypeIndex = -1;

    private List<GameObject> m_TaskTypeList = new List<GameObject>();
    /// <summary>
    /// Instantiated list rows, kept in display order. Entry i shows m_Data.DailyTask[i] and is
    /// named i.ToString(), which the click handlers parse back into an index. Rows are reused and
    /// trimmed in place on updates.
    /// </summary>
    private List<GameObject> m_TaskList = new List<GameObject>();
    /// <summary>
    /// Set while createobjs is sliding rows in, so RefreshFirstPage does not start building a
    /// second set of rows. Init and the claim button call StopAllCoroutines and clear it
    /// themselves, because the stopped coroutine would never reach its own reset.
    /// </summary>
    private bool iscreating = false;

    public UI_Task()
    {

    }

    /// <summary>
    /// Builds a new TaskData from PlayerData and the local tables without touching any UI, so both
    /// Create callers and Update can use it. Every table lookup and int.Parse here assumes that the
    /// ids exist and that the '|' and ',' strings are well formed; a short or malformed field
    /// throws.
    /// </summary>
    public static TaskData CreateData()
    {
        TaskData data = new TaskData();
        // Fraction of the overall activity target reached, used as the x-scale of the progress
        // bar. For example, 30 points against a setting value of 120 gives 0.25. RefreshTopBlock
        // clamps anything above 1 to full width.
        data.activityPoint = PlayerData.HonorPoint / float.Parse(GameLocalData.GetSettingDBByParam("Active").Value);
        // One state per overall reward, in list order: 2 when its state is 1 and the points have
        // reached the reward's min, 1 when its state is 1 but points are short, and 3 for any
        // other state. For example, min 50 with 60 points and state 1 gives 2. RefreshTopBlock
        // maps entry i to node i+1.
        for (int i = 0, rank = PlayerData.HonorRewardList.Count; i < rank; i++)
        {
            if (PlayerData.HonorRewardList[i].state == 1)
            {
                if (PlayerData.HonorPoint >= GameLocalData.GetActiveDBByID(PlayerData.HonorRewardList[i].id).min)
                {
                    data.boxState.Add(2);
                }
                else
                {
                    data.boxState.Add(1);
                }
            }
            else
            {
                data.boxState.Add(3);
            }
        }
        // Same three-way coding for the weekly rewards, but compared against HonorPointWeek.
        // RefreshTopBlock maps entry i to node i+5.
        for (int i = 0, rank = PlayerData.HonorRewardWeekList.Count; i < rank; i++)
        {
            if (PlayerData.HonorRewardWeekList[i].state == 1)
            {
                if (PlayerData.HonorPointWeek >= GameLocalData.GetActiveDBByID(PlayerData.HonorRewardWeekList[i].id).min)
                {
                    data.boxStateWeek.Add(2);
                }
                else
                {
                    data.boxStateWeek.Add(1);
                }
            }
            else
            {
                data.boxStateWeek.Add(3);
            }
        }
        // A fresh MainTask is filled only by a task of type 1. If there is none, it keeps its
        // constructed defaults, and RefreshMainTask hides the main row when its id is not
        // positive.
        data.mainTask = new MainTask();
        // Collects every non-main task under its type. The groups are later flattened into
        // DailyTask, and RefreshFirstPage sorts that list again by claim state before display.
        Dictionary<int, List<LimitTimeTask>> DailyTaskTypeDic = new Dictionary<int, List<LimitTimeTask>>();
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            TaskDB db = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id);
            if (PlayerData.TaskList[i].type == 1)
            {
                data.mainTask.id = PlayerData.TaskList[i].id;
                data.mainTask.name = db.Name;
                data.mainTask.icon = db.Icon;
                data.mainTask.process = PlayerData.TaskList[i].count;
                // The target count is the third '|' field of Condition, or of Purchase when
                // Condition is empty. For example, "1|2001|5" gives 5. With both strings empty,
                // processMax keeps its default.
                if (db.Condition != string.Empty)
                {
                    data.mainTask.processMax = int.Parse(db.Condition.Split('|')[2]);
                }
                else if (db.Purchase != string.Empty)
                {
                    data.mainTask.processMax = int.Parse(db.Purchase.Split('|')[2]);
                }

                // Status 3 or higher forces the progress to full so the row reads as finished
                // whatever count was stored. Status 4 additionally marks the reward as already
                // claimed.
                if (PlayerData.TaskList[i].status >= 3)
                {
                    data.mainTask.process = data.mainTask.processMax;
                }
                if (PlayerData.TaskList[i].status == 4)
                {
                    data.mainTask.isGetReward = true;
                }

                // Reward is a comma-separated list of "kind|id|count" entries. Kind 1 is looked up
                // in the Typedef table and created with type 1. Kinds 2, 4 and 5 use the Item,
                // Heros and Units tables with type 2. Any other kind adds nothing. For example,
                // "1|3|100,2|4001|2" adds two RewardData.
                if (db.Reward != string.Empty)
                {
                    string[] rinfoarr = db.Reward.Split(',');
                    foreach (string rinfo in rinfoarr)
                    {
                        string[] rarr = rinfo.Split('|');
                        switch (int.Parse(rarr[0]))
                        {
                            case 1: //钱
                                {
                                    TypedefDB tdb = GameLocalData.GetTypedefDBByID(int.Parse(rarr[1]));
                                    data.mainTask.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), tdb.icon, 1, GameLocalData.GetLocalText(tdb.Name)));
                                }
                                break;
                            case 2://物品
                                {
                                    ItemDB itemdb = GameLocalData.GetItemDBByID(int.Parse(rarr[1]));
                                    data.mainTask.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), itemdb.Icon1, 2, GameLocalData.GetLocalText(itemdb.Name)));
                                }
                                break;
                            case 4:
                                {
                                    HerosDB hdb = GameLocalData.GetHerosDBByID(int.Parse(rarr[1]));
                                    data.mainTask.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), hdb.Icon, 2, GameLocalData.GetLocalText(hdb.Name)));
                                }
                                break;
                            case 5:
                                {
                                    UnitsDB udb = GameLocalData.GetUnitsDBByID(int.Parse(rarr[1]));
                                    data.mainTask.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), udb.Icon, 2, GameLocalData.GetLocalText(udb.Name)));
                                }
                                break;
                        }
                    }
                }

                data.mainTask.activity = db.Active;
                // Condition strings are used as they are. For a purchase task, "100" is prepended
                // to the Purchase string, so "1|3|500" becomes "1001|3|500" and "2|7|4" becomes
                // "1002|7|4". Those first fields send GotoTask to its purchase-popup cases.
                if (db.Condition != string.Empty)
                {
                    data.mainTask.condition = db.Condition;
                }
                else if (db.Purchase != string.Empty)
                {
                    data.mainTask.processMax = int.Parse(db.Purchase.Split('|')[2]);
                    data.mainTask.condition = "100" + db.Purchase;
                }
                data.mainTask.desc = db.Desc;
            }
            else
            {
                // Creates the group for a type on first sight; later tasks of the same type are
                // appended in TaskList order.
                if (!DailyTaskTypeDic.ContainsKey(PlayerData.TaskList[i].type))
                {
                    DailyTaskTypeDic.Add(PlayerData.TaskList[i].type, new List<LimitTimeTask>());
                }

                LimitTimeTask taskdata = new LimitTimeTask();

                taskdata.id = PlayerData.TaskList[i].id;
                taskdata.name = db.Name;
                taskdata.icon = db.Icon;
                // Every task built here counts as accepted, so SetTaskObj's not-accepted branch is
                // never taken for rows made from CreateData.
                taskdata.isAccept = true;
                // Only status 4 counts as claimed. Status 3 leaves the task claimable, with its
                // progress forced to full below.
                taskdata.isGetReward = PlayerData.TaskList[i].status == 4 ? true : false;

                taskdata.process = PlayerData.TaskList[i].count;
                // The same Condition-then-Purchase rule as for the main task, including the "100"
                // prefix that routes purchase tasks to GotoTask cases 1001 and 1002.
                if (db.Condition != string.Empty)
                {
                    taskdata.processMax = int.Parse(db.Condition.Split('|')[2]);
                    taskdata.condition = db.Condition;
                }
                else if (db.Purchase != string.Empty)
                {
                    taskdata.processMax = int.Parse(db.Purchase.Split('|')[2]);
                    taskdata.condition = "100" + db.Purchase;
                }
                //处理后台发送错误
                if (PlayerData.TaskList[i].status >= 3)
                {
                    taskdata.process = taskdata.processMax;
                }
                // Parses rewards with the same kind rules as the main task. SetTaskObj shows at
                // most the first four entries.
                if (db.Reward != string.Empty)
                {
                    string[] rinfoarr = db.Reward.Split(',');
                    foreach (string rinfo in rinfoarr)
                    {
                        string[] rarr = rinfo.Split('|');
                        switch (int.Parse(rarr[0]))
                        {
                            case 1: //钱
                                {
                                    TypedefDB tdb = GameLocalData.GetTypedefDBByID(int.Parse(rarr[1]));
                                    taskdata.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), tdb.icon, 1, GameLocalData.GetLocalText(tdb.Name)));
                                }
                                break;
                            case 2://物品
                                {
                                    ItemDB itemdb = GameLocalData.GetItemDBByID(int.Parse(rarr[1]));
                                    taskdata.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), itemdb.Icon1, 2, GameLocalData.GetLocalText(itemdb.Name)));
                                }
                                break;
                            case 4:
                                {
                                    HerosDB hdb = GameLocalData.GetHerosDBByID(int.Parse(rarr[1]));
                                    taskdata.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), hdb.Icon, 2, GameLocalData.GetLocalText(hdb.Name)));
                                }
                                break;
                            case 5:
                                {
                                    UnitsDB udb = GameLocalData.GetUnitsDBByID(int.Parse(rarr[1]));
                                    taskdata.reward.Add(RewardData.CreateData(int.Parse(rarr[1]), int.Parse(rarr[2]), udb.Icon, 2, GameLocalData.GetLocalText(udb.Name)));
                                }
                                break;
                        }
                    }
                }
                taskdata.activity = db.Active;
                taskdata.desc = db.Desc;
                DailyTaskTypeDic[PlayerData.TaskList[i].type].Add(taskdata);
            }
        }
        // Flattens the groups into one list. DailyTask is assumed to start empty on a new
        // TaskData.
        foreach (var list in DailyTaskTypeDic.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                data.DailyTask.Add(list[i]);
            }
        }
        return data;
    }

    /// <summary>
    /// Comparison for List.Sort that ranks claimable tasks (done but unclaimed) as 1, claimed ones
    /// as -1 and the rest as 0, then returns rank(b) - rank(a) so higher ranks come first. For
    /// example, a claimable and b claimed gives -1 - 1 = -2, so a sorts before b. Equal ranks
    /// return 0, and List.Sort is not stable, so their relative order may change.
    /// </summary>
    private int sorttask(LimitTimeTask a, LimitTimeTask b)
    {
        int result1 = 0;
        int result2 = 0;

        if (a.processMax <= a.process && !a.isGetReward)
        {
            result1 = 1;
        }
        if (b.processMax <= b.process && !b.isGetReward)
        {
            result2 = 1;
        }

        if (a.isGetReward)
        {
            result1 = -1;
        }
        if (b.isGetReward)
        {
            result2 = -1;
        }

        return result2 - result1;
    }

    /// <summary>
    /// Loads this UI's resource bundle on the shared coroutine host, then, in the load callback,
    /// runs callback2 before the UI exists, creates the UI, opens it on the first page with
    /// typeIndex -1, and finally runs callback. Callers that need the built UI must use callback,
    /// not callback2.
    /// </summary>
    public static void Create(TaskData data, Action callback = null, Action callback2 = null)
    {
        List<string> reslist = new List<string>();
        reslist.Add(UIFactory.GetResPath<UI_Task>());
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        host.StartCoroutine(
            ResourceMgr.LoadResBundle(
                reslist,
                delegate
                {
                    if (callback2 != null)
                    {
                        callback2();
                    }
                    UI_Task com1 = UIFactory.CreateGetUI<UI_Task>();

                    com1.Init(data, -1);
                    if (callback != null)
                    {
                        callback();
                    }
                    return;
                },
                true)
        );
    }
    /// <summary>
    /// Fixes layout before the first Init. Setting the bar's pivot to Left makes the x-scale set in
    /// RefreshTopBlock shrink the bar toward its left edge. The tiao2 and tiao3 colliders are
    /// turned off because tiao2 is only read for row spacing. The back button returns to page 1
    /// while a type page is marked, and otherwise goes to the previous UI.
    /// </summary>
    void Awake()
    {
        transform.Find("ganjin/qian").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("renwumingxi/sc/ScrollView/tiao2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("renwumingxi/sc/ScrollView/tiao3").GetComponent<BoxCollider>().enabled = false;
        transform.Find("renwumingxi/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;

        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject clickobj)
        {
            if (m_CurTypeIndex > -1)
            {
                switchPage(1, -1, false);
            }
            else
            {
                UITool.ReturnLastUI();
            }

        };
    }
    /// <summary>
    /// Routes the device back key through the same rule as the back button. The callback is held
    /// statically by UIFactory, so OnDestroy clears it to stop it from referring to this destroyed
    /// screen.
    /// </summary>
    void Start()
    {
        UIFactory.BackKeyCallback = delegate()
        {
            if (m_CurTypeIndex > -1)
            {
                switchPage(1, -1, false);
            }
            else
            {
                UITool.ReturnLastUI();
            }
        };
    }
    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }
    /// <summary>
    /// Every tenth frame (ticks 0, 10, 20, ...), this refreshes the reset-time label and, if
    /// PlayerData reports a change, rebuilds the whole screen in place. DataHasRefresh runs only
    /// after Init so the change is consumed once. The open task popup is then compared against the
    /// new m_Data and reopened when its task's claim state, accept state or progress differs.
    /// </summary>
    void Update()
    {
        if (m_ticks % 10 == 0)
        {
            transform.Find("renwumingxi/dengjixinxi/chongzhishijian").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("tastResetTime"), TimeTools.GetZeroClock());
            if (PlayerData.DataChange)
            {
                Debug.LogError("task Frame refresh");
                // Keeps the current page index and passes isupdate true, so existing rows are
                // reused rather than slid in again.
                Init(CreateData(), m_CurTypeIndex, true);
                PlayerData.DataHasRefresh();

                UI_TaskPopup taskpopup = UIFactory.FindUI<UI_TaskPopup>();
                if (taskpopup != null)
                {
                    if (taskpopup.m_Data.id == m_Data.mainTask.id)
                    {
                        if (taskpopup.m_Data.isGetReward != m_Data.mainTask.isGetReward || taskpopup.m_Data.process != m_Data.mainTask.process)
                        {
                            StartCoroutine(reopenpopup());
                        }
                    }
                    else
                    {
                        for (int i = 0; i < m_Data.DailyTask.Count; i++)
                        {
                            if (taskpopup.m_Data.id == m_Data.DailyTask[i].id)
                            {
                                if (taskpopup.m_Data.isAccept != m_Data.DailyTask[i].isAccept || taskpopup.m_Data.isGetReward != m_Data.DailyTask[i].isGetReward || taskpopup.m_Data.process != m_Data.DailyTask[i].process)
                                {
                                    StartCoroutine(reopenpopup());
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        m_ticks++;
    }

    /// <summary>
    /// Reinitialises an open task popup with the fresh entry for the same id. The id is read first,
    /// one frame is waited, and then the task is looked up in m_Data. If the id is in neither the
    /// main task nor DailyTask, the popup is left as it is.
    /// </summary>
    IEnumerator reopenpopup()
    {
        UI_TaskPopup ui = UIFactory.FindUI<UI_TaskPopup>();
        if (ui != null)
        {
            int id = ui.m_Data.id;
            yield return null;
            if (m_Data.mainTask.id == id)
            {
                ui.Init(m_Data.mainTask);
            }
            else
            {
                for (int i = 0; i < m_Data.DailyTask.Count; i++)
                {
                    if (m_Data.DailyTask[i].id == id)
                    {
                        ui.Init(m_Data.DailyTask[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Main entry for drawing. StopAllCoroutines ends any slide-in animation or pending popup
    /// refresh from the previous data. On updates, rows are snapped back to the template's x, since
    /// a stopped slide can leave them offset as far as 700 to the left. iscreating is cleared
    /// because the stopped coroutine cannot clear it. The top block and main row are drawn before
    /// the list page.
    /// </summary>
    public void Init(TaskData data, int typeIndex, bool isupdate = false)
    {
        StopAllCoroutines();
        if (isupdate)
        {
            for (int i = 0; i < m_TaskList.Count; i++)
            {
                m_TaskList[i].transform.localPosition = new Vector3(transform.Find("renwumingxi/sc/ScrollView/tiao").localPosition.x, m_TaskList[i].transform.localPosition.y, 0);
            }

        }
        iscreating = false;
        m_Data = data;

        RefreshTopBlock(data);
        RefreshMainTask(data);

        // switchPage only handles type 1, so with typeIndex above -1 this call changes neither the
        // visible page nor m_CurTypeIndex.
        if (typeIndex > -1)
        {
            switchPage(2, typeIndex, isupdate);
        }
        else
        {
            switchPage(1, -1, isupdate);
        }
    }

    /// <summary>
    /// Navigates to whatever screen fulfils a task. The first '|' field of condition selects the
    /// case, and the later fields are ids or counts for that case. Each handled case opens a
    /// bottom-bar tab through UI_Bottom.Init, often with a delegate that finds the target UI and
    /// points it at the relevant building, technology or recipe. callback runs only when a case set
    /// IsCanGo, and it is invoked without a null check.
    /// </summary>
    public static void GotoTask(int id, string condition, Action callback)
    {
        bool IsCanGo = false;
        int frametype = 0;

        string[] _arr = condition.Split('|');
        int conditiontype = int.Parse(_arr[0]);
        switch (conditiontype)
        {
            // Builds fleet entries for every team on the main island. For each team, the unit
            // counts are summed, and carry is each count times that unit's Carry. For example, 10
            // units of Carry 5 plus 2 units of Carry 20 give count 12 and carry 90 before
            // PlayerData.GetTrueNumByBuff applies the carry buff. The leader's hero icon replaces
            // the default icon id when a leader is set.
            case -1:
                {
                    List<FleetData> fleetdatalist = new List<FleetData>();

                    List<TeamInfo> teamlist = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
                    for (int i = 0; i < teamlist.Count; i++)
                    {
                        int allcountmax = 0;
                        int allcarray = 0;
                        for (int j = 0; j < teamlist[i].info.Count; j++)
                        {
                            allcountmax += teamlist[i].info[j].count;
                            allcarray += teamlist[i].info[j].count * GameLocalData.GetUnitsDBByID(teamlist[i].info[j].tempId).Carry;
                        }

                        TeamInfo info = PlayerData.GetTeamInfo(teamlist[i].id);
                        int iconid = 51000;
                        if (info.leaderId > 0)
                        {
                            Captain cap = PlayerData.GetCaptain(info.leaderId);
                            HerosDB db = GameLocalData.GetHerosDBByID(cap.tmpId);
                            iconid = db.Icon;
                        }
                        fleetdatalist.Add(FleetData.CreateData(teamlist[i].id, iconid, teamlist[i].name, allcountmax, teamlist[i].status,
                            teamlist[i].action, teamlist[i].endTime, new Vector2(0, 0), false, (int)PlayerData.GetTrueNumByBuff(allcarray, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID())));
                    }

                    // Opens the expedition screen titled with the task's name and passes the task
                    // id along.
                    UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(100, string.Empty, GameLocalData.GetLocalText("PirateTask") + ":" + GameLocalData.GetTaskDBByID(id).Name, new Vector2(0, 0), 0, 0, 0, 0, 0, fleetdatalist, null, id));
                    IsCanGo = true;
                }
                break;
            case 1:
                {
                    // Fields 1 and 2 are a building id and level. The delegate given to tab 3
                    // points the building screen at that building's id.
                    BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(int.Parse(_arr[1]), int.Parse(_arr[2]));
                    frametype = UI_Building1.GetFrameBuildType(bdb);
                    UIFactory.FindUI<UI_Bottom>().Init(3, delegate { UIFactory.FindUI<UI_Building_New>().PointAt(bdb.BudlingId); });
                    IsCanGo = true;

                    break;
                }
            case 2:
                {
                    // Fields 1 and 2 are a technology id and level. ShowType 1 to 4 selects tabs
                    // 32 to 35 and the matching panel. Any other ShowType opens nothing, yet
                    // IsCanGo is still set, so callback runs.
                    TechnologyDB tdb = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(_arr[1]), int.Parse(_arr[2]));

                    switch (tdb.ShowType)
                    {
                        case 1:
                            UIFactory.FindUI<UI_Bottom>().Init(32, delegate { UIFactory.FindUI<UI_jingjikeji>().PointAt(tdb.TechnologyId); });
                            break;
                        case 2:
                            UIFactory.FindUI<UI_Bottom>().Init(33, delegate { UIFactory.FindUI<UI_FYKeji>().PointAt(tdb.TechnologyId); });
                            break;
                        case 3:
                            UIFactory.FindUI<UI_Bottom>().Init(34, delegate { UIFactory.FindUI<UI_WarkEJI>().PointAt(tdb.TechnologyId); });
                            break;
                        case 4:
                            UIFactory.FindUI<UI_Bottom>().Init(35, delegate { UIFactory.FindUI<UI_GONGYEKEji>().PointAt(tdb.TechnologyId); });
                            break;
                    }

                    IsCanGo = true;

                    break;
                }
            case 3:
                {
                    // Field 1 is a recipe id. The factory screen is opened in mode 1 when the
                    // recipe's WorkShop is 2 and in mode 2 otherwise, keeping its current scroll
                    // and clip values and preselecting the recipe and its SubClass.
                    PartRecipeDB db1 = GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1]));
                    UIFactory.FindUI<UI_Bottom>().Init(6,
                        delegate
                        {
                            UI_Factory01 ui1 = UIFactory.FindUI<UI_Factory01>();
                            if (db1.WorkShop == 2)
                            {
                                ui1.Init(UI_Factory01.CreateData(), 1, db1.WorkShop, db1.WorkShop, db1.SubClass,
                                    ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2, db1.Id);
                            }
                            else
                            {
                                ui1.Init(UI_Factory01.CreateData(), 2, db1.WorkShop, db1.WorkShop, db1.SubClass,
                                    ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2, db1.Id);
                            }
                        });
                    IsCanGo = true;

                    break;
                }
            case 4:
                {
                    // Like case 3, but mode 1 is chosen when WorkShop is 3, and the subclass
                    // argument is fixed at 0.
                    PartRecipeDB db2 = GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1]));
                    UIFactory.FindUI<UI_Bottom>().Init(6,
                        delegate
                        {
                            UI_Factory01 ui2 = UIFactory.FindUI<UI_Factory01>();
                            if (db2.WorkShop == 3)
                            {
                                ui2.Init(UI_Factory01.CreateData(), 1, db2.WorkShop, db2.WorkShop, 0, ui2.m_ScY1, ui2.m_ScY2, ui2.m_ClipY1, ui2.m_ClipY2, db2.Id);
                            }
                            else
                            {
                                ui2.Init(UI_Factory01.CreateData(), 2, db2.WorkShop, db2.WorkShop, 0, ui2.m_ScY1, ui2.m_ScY2, ui2.m_ClipY1, ui2.m_ClipY2, db2.Id);
                            }
                        });
                    IsCanGo = true;

                    break;
                }
            case 5:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                }
                break;
            case 6:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 7:
                {
                    break;
                }
            case 8:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(18, null);
                    IsCanGo = true;
                    break;
                }
            case 9:
                {
                    break;
                }
            case 10:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 11:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 12:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 13:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 14:
                {
                    // Before showing the pointer, the main screen checks whether its maoyizhongxin
                    // node lies off-screen horizontally and shifts the daoyu container by 320
                    // toward it. It then creates the SE_shouzhi animation on that node and stores
                    // the spawned object in m_finger.
                    UIFactory.FindUI<UI_Bottom>().Init(0, delegate
                    {
                        UI_Main_New ui = UIFactory.FindUI<UI_Main_New>();
                        Vector3 position = UIFactory.GetSceneCamera().WorldToScreenPoint(ui.transform.Find("daoyu/maoyizhongxin").position);
                        if (position.x < 0)
                        {
                            ui.transform.Find("daoyu").localPosition += new Vector3(320, 0);
                        }
                        else if (position.x > Screen.width)
                        {
                            ui.transform.Find("daoyu").localPosition -= new Vector3(320, 0);
                        }
                        Transform trans = ui.transform.Find("daoyu/maoyizhongxin");
                        UITool.CreateAnim(trans, "SE_shouzhi", -1, delegate
                        {
                            ui.m_finger = trans.Find("SE_shouzhi").gameObject;
                        }, true, true, 5);
                    });
                    IsCanGo = true;
                    break;
                }
            case 15:
                {
                    // Field 1 is another task's id, and its type minus 1 becomes the page index;
                    // it stays -1 if the task is not in TaskList, and the last match wins on
                    // duplicates. Tab 14 is opened, and this screen is then re-initialised with
                    // fresh data at that index.
                    int taskid = int.Parse(_arr[1]);
                    int typeindex = -1;
                    for (int i = 0; i < PlayerData.TaskList.Count; i++)
                    {
                        if (taskid == PlayerData.TaskList[i].id)
                        {
                            typeindex = PlayerData.TaskList[i].type - 1;
                        }
                    }
                    UIFactory.FindUI<UI_Bottom>().Init(14, delegate
                    {
                        UIFactory.FindUI<UI_Task>().Init(CreateData(), typeindex, false);
                    });

                    IsCanGo = true;
                    break;
                }
            case 16:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(1, null);
                    IsCanGo = true;
                    break;
                }
            case 17:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 18:
                {
                    // Same behaviour as case 14: pans the main screen toward maoyizhongxin if
                    // needed and attaches the pointer animation there.
                    UIFactory.FindUI<UI_Bottom>().Init(0, delegate
                    {
                        UI_Main_New ui = UIFactory.FindUI<UI_Main_New>();
                        Vector3 position = UIFactory.GetSceneCamera().WorldToScreenPoint(ui.transform.Find("daoyu/maoyizhongxin").position);
                        if (position.x < 0)
                        {
                            ui.transform.Find("daoyu").localPosition += new Vector3(320, 0);
                        }
                        else if (position.x > Screen.width)
                        {
                            ui.transform.Find("daoyu").localPosition -= new Vector3(320, 0);
                        }
                        Transform trans = ui.transform.Find("daoyu/maoyizhongxin");
                        UITool.CreateAnim(trans, "SE_shouzhi", -1, delegate
                        {
                            ui.m_finger = trans.Find("SE_shouzhi").gameObject;
                        }, true, true, 5);
                    });
                    IsCanGo = true;
                    break;
                }
            case 19:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(3, null);
                    IsCanGo = true;
                    break;
                }
            case 20:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(5, null);
                    IsCanGo = true;
                    break;
                }
            case 21:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(6, delegate
                    {
                        UI_Factory01 ui1 = UIFactory.FindUI<UI_Factory01>();
                        ui1.Init(UI_Factory01.CreateData(), 1, 3, 3, 0,
                            ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2);
                    });
                    IsCanGo = true;
                    break;
                }
            case 22:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(6, delegate
                    {
                        UI_Factory01 ui1 = UIFactory.FindUI<UI_Factory01>();
                        ui1.Init(UI_Factory01.CreateData(), 1, 2, 2, 1,
                            ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2);
                    });
                    IsCanGo = true;
                    break;
                }
            case 23:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(6, delegate
                    {
                        UI_Factory01 ui1 = UIFactory.FindUI<UI_Factory01>();
                        ui1.Init(UI_Factory01.CreateData(), 1, 1, 1, 0,
                            ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2);
                    });
                    IsCanGo = true;
                    break;
                }
            case 24:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 27:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 28:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(18, null);
                    IsCanGo = true;
                    break;
                }
            // Both values open tab 12 and then set the shop screen's m_AllShopType to 3.
            case 29:
            case 30:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(12, delegate
                    {
                        UIFactory.FindUI<UI_Shop_New>().m_AllShopType = 3;
                    });
                    IsCanGo = true;
                    break;
                }
            case 32:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                    IsCanGo = true;
                    break;
                }
            case 33:
                {
                    UIFactory.FindUI<UI_Bottom>().Init(27, null);
                    IsCanGo = true;
                    break;
                }
            // Purchase task for a resource (field 1 is the Typedef id, field 2 the amount),
            // produced by the "100" prefix in CreateData. A confirm popup is shown. When it is
            // confirmed, the resource count on the mother island is checked at that moment: if it
            // is enough, the task is finished on the server and a hint is shown; otherwise a
            // second popup offers to open tab 2.
            case 1001:
                {
                    string _str = string.Format(GameLocalData.GetLocalText("purchasetaskTips"), GameLocalData.GetTypedefDBByID(int.Parse(_arr[1])).Name, _arr[2]);
                    CommonPopup _data = CommonPopup.CreateData(1, _str, string.Empty,
                        delegate
                        {
                            if (PlayerData.GetResCnt(PlayerData.GetMotherIslandID(), int.Parse(_arr[1])) >= int.Parse(_arr[2]))
                            {
                                // FinishTask runs on the shared coroutine host rather than on this
                                // screen, so it keeps running even if this screen is destroyed by
                                // the navigation.
                                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.FinishTask(id, delegate
                                {
                                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("taskFinish"));
                                }));
                            }
                            else
                            {
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("itemNotEnough"), GameLocalData.GetTypedefDBByID(int.Parse(_arr[1])).Name), string.Format(GameLocalData.GetLocalText("Go"), GameLocalData.GetLocalText("Collect")), delegate
                                {
                                    UIFactory.FindUI<UI_Bottom>().Init(2, null);
                                }));
                            }
                        });
                    UI_CommonPopup.CreateCommonPopup(_data);

                    IsCanGo = true;
                    break;
                }
            // Purchase task for a crafted part: field 1 is a recipe id whose ItemId is counted in
            // mother-island storage, and field 2 is the amount. If storage is short, the fallback
            // popup opens the factory with the same WorkShop 3 rule as case 4.
            case 1002:
                {
                    int itemid = 0, cnt = 0;
                    itemid = GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1])).ItemId;
                    cnt = int.Parse(_arr[2]);

                    string _str2 = string.Format(GameLocalData.GetLocalText("purchasetaskTips"), GameLocalData.GetLocalText(GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1])).Name), _arr[2]);
                    CommonPopup _data2 = CommonPopup.CreateData(1, _str2, string.Empty,
                        delegate
                        {
                            if (PlayerData.GetStorageInfoCnt(PlayerData.GetMotherIslandID(), itemid) >= cnt)
                            {
                                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.FinishTask(id, delegate
                                {
                                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("taskFinish"));
                                }));
                            }
                            else
                            {
                                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("itemNotEnough"), GameLocalData.GetLocalText(GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1])).Name)), string.Format(GameLocalData.GetLocalText("Go"), GameLocalData.GetLocalText("Make")), delegate
                                {
                                    PartRecipeDB db3 = GameLocalData.GetPartRecipeDBByID(int.Parse(_arr[1]));
                                    UIFactory.FindUI<UI_Bottom>().Init(6,
                                        delegate
                                        {
                                            UI_Factory01 ui1 = UIFactory.FindUI<UI_Factory01>();
                                            if (db3.WorkShop == 3)
                                            {
                                                ui1.Init(UI_Factory01.CreateData(), 1, db3.WorkShop, db3.WorkShop, 0, ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2, db3.Id);
                                            }
                                            else
                                            {
                                                ui1.Init(UI_Factory01.CreateData(), 2, db3.WorkShop, db3.WorkShop, 0, ui1.m_ScY1, ui1.m_ScY2, ui1.m_ClipY1, ui1.m_ClipY2, db3.Id);
                                            }
                                        });
                                }));
                            }
                        });
                    UI_CommonPopup.CreateCommonPopup(_data2);

                    IsCanGo = true;
                    break;
                }
        }

        // Every case that navigated or opened a popup reports success through callback. Callers in
        // this screen use it to push UI_Task onto the UI history with the current page index.
        if (IsCanGo)
        {
            callback();
        }
        else
        {
            UI_Tips.MessageHint(null, GameLocalData.GetLocalText("RenWuTongYong"));
        }
    }

    /// <summary>
    /// Draws both reward tracks. Weekly box i uses node (i+5) with children "(i+5)1", "(i+5)2" and
    /// "(i+5)3", one shown per state. Overall box i uses node (i+1) in the same way. State 2 also
    /// starts an endless glow rotation and a bob of 6 units up in 0.2s and down in 0.3s. Each
    /// node's name must be numeric, since the click handler parses it back into an index.
    /// </summary>
    private void RefreshTopBlock(TaskData data)
    {
        transform.Find("zhouhuoyue/benzhouhuoyue1").GetComponent<UILabel>().text = PlayerData.HonorPointWeek.ToString();
        for (int i = 0; i < data.boxStateWeek.Count; i++)
        {
            // The threshold label for weekly box i shows the min of the matching weekly reward, so
            // boxStateWeek and HonorRewardWeekList must have the same length and order.
            transform.Find("zhouhuoyue/zhouhuoyue" + (i + 1)).GetComponent<UILabel>().text = GameLocalData.GetActiveDBByID(PlayerData.HonorRewardWeekList[i].id).min.ToString();

            switch (data.boxStateWeek[i])
            {
                case 1:
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "1").gameObject.SetActive(true);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "2").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "3").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/shanguang").gameObject.SetActive(false);
                    break;
                case 2:
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "1").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "2").gameObject.SetActive(true);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "3").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/shanguang").gameObject.SetActive(true);
                    iAction.AddAction(transform.Find("zhouhuoyue/" + (i + 5) + "/shanguang").gameObject, new ActionForever(new ActionRotateBySimple(0.5f, new Vector3(0, 0, 90))));
                    GameObject box = transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "2").gameObject;
                    iAction.AddAction(box, new ActionForever(new ActionSequence(new ActionBase[] { new ActionAcceleratedMoveTo(0.2f, box.transform.localPosition + new Vector3(0, 6, 0), false), new ActionAcceleratedMoveTo(0.3f, box.transform.localPosition - new Vector3(0, 6, 0), true) })));

                    break;
                case 3:
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "1").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "2").gameObject.SetActive(false);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/" + (i + 5) + "3").gameObject.SetActive(true);
                    transform.Find("zhouhuoyue/" + (i + 5) + "/shanguang").gameObject.SetActive(false);
                    break;
            }
            UITool.AddBoxCollider(transform.Find("zhouhuoyue/" + (i + 5)));
            UIEventListener.Get(transform.Find("zhouhuoyue/" + (i + 5)).gameObject).onClick = delegate(GameObject clickobj)
            {
                // Turns the node name back into a list index. For example, the second weekly box
                // is node "6", and 6 - 5 gives index 1.
                int index = int.Parse(clickobj.name);

                ActiveDB adb = GameLocalData.GetActiveDBByID(PlayerData.HonorRewardWeekList[index - 5].id);
                int _state = 0;
                // Converts box state to the popup's state: 1 (not reached) gives 0, 2 (claimable)
                // gives 1, and anything else gives 2.
                if (m_Data.boxStateWeek[index - 5] == 1) _state = 0;
                else if (m_Data.boxStateWeek[index - 5] == 2) _state = 1;
                else _state = 2;
                List<int> _idlist = new List<int>();
                List<int> _numlist = new List<int>();
                List<string> _namelist = new List<string>();
                // Reward1 uses the "kind|id|count" format. Kinds 1 and 2 add an icon and a
                // localized name. Kinds 4 and 5 add neither, but every entry adds its count, so
                // _numlist can be longer than the other two lists.
                string[] str = adb.Reward1.Split(',');
                for (int j = 0; j < str.Length; j++)
                {
                    string[] str1 = str[j].Split('|');
                    switch (int.Parse(str1[0]))
                    {
                        case 1:
                            TypedefDB mtdb = GameLocalData.GetTypedefDBByID(int.Parse(str1[1]));
                            _idlist.Add(mtdb.icon1);
                            _namelist.Add(GameLocalData.GetLocalText(mtdb.Name));
                            break;
                        case 2:
                            ItemDB mitdb = GameLocalData.GetItemDBByID(int.Parse(str1[1]));
                            _idlist.Add(mitdb.Icon1);
                            _namelist.Add(GameLocalData.GetLocalText(mitdb.Name));
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                    }
                    _numlist.Add(int.Parse(str1[2]));
                }
                UI_TaskPopup2.Create(PlayerData.HonorRewardWeekList[index - 5].id, _state, _idlist, _numlist, _namelist, adb.min);
            };
        }

        // Clamps the activity fraction to full width. For example, 0.25 draws a quarter bar, and
        // 1.5 draws a full one.
        if (data.activityPoint > 1)
        {
            transform.Find("ganjin/qian").localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.Find("ganjin/qian").localScale = new Vector3(data.activityPoint, 1, 1);
        }
        // The overall track uses node (i+1), so a click on node "3" maps back to index 2 in
        // boxState and HonorRewardList.
        for (int i = 0; i < data.boxState.Count; i++)
        {
            switch (data.boxState[i])
            {
                case 1:
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "1").gameObject.SetActive(true);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "2").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "3").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/shanguang").gameObject.SetActive(false);
                    break;
                case 2:
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "1").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "2").gameObject.SetActive(true);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "3").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/shanguang").gameObject.SetActive(true);
                    iAction.AddAction(transform.Find("ganjin/" + (i + 1) + "/shanguang").gameObject, new ActionForever(new ActionRotateBySimple(0.5f, new Vector3(0, 0, 90))));
                    GameObject box = transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "2").gameObject;
                    iAction.AddAction(box, new ActionForever(new ActionSequence(new ActionBase[] { new ActionAcceleratedMoveTo(0.2f, box.transform.localPosition + new Vector3(0, 6, 0), false), new ActionAcceleratedMoveTo(0.3f, box.transform.localPosition - new Vector3(0, 6, 0), true) })));
                    break;
                case 3:
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "1").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "2").gameObject.SetActive(false);
                    transform.Find("ganjin/" + (i + 1) + "/" + (i + 1) + "3").gameObject.SetActive(true);
                    transform.Find("ganjin/" + (i + 1) + "/shanguang").gameObject.SetActive(false);
                    break;
            }
            UITool.AddBoxCollider(transform.Find("ganjin/" + (i + 1)));
            UIEventListener.Get(transform.Find("ganjin/" + (i + 1)).gameObject).onClick = delegate(GameObject clickobj)
            {
                // As in the weekly handler, state is read from m_Data at click time, so a click
                // after a refresh uses the new state.
                int index = int.Parse(clickobj.name);

                ActiveDB adb = GameLocalData.GetActiveDBByID(PlayerData.HonorRewardList[index - 1].id);
                int _state = 0;
                if (m_Data.boxState[index - 1] == 1) _state = 0;
                else if (m_Data.boxState[index - 1] == 2) _state = 1;
                else _state = 2;
                List<int> _idlist = new List<int>();
                List<int> _numlist = new List<int>();
                List<string> _namelist = new List<string>();
                string[] str = adb.Reward1.Split(',');
                for (int j = 0; j < str.Length; j++)
                {
                    string[] str1 = str[j].Split('|');
                    switch (int.Parse(str1[0]))
                    {
                        case 1:
                            TypedefDB mtdb = GameLocalData.GetTypedefDBByID(int.Parse(str1[1]));
                            _idlist.Add(mtdb.icon1);
                            _namelist.Add(GameLocalData.GetLocalText(mtdb.Name));
                            break;
                        case 2:
                            ItemDB mitdb = GameLocalData.GetItemDBByID(int.Parse(str1[1]));
                            _idlist.Add(mitdb.Icon1);
                            _namelist.Add(GameLocalData.GetLocalText(mitdb.Name));
                            break;
                        case 4:
                            break;
                        case 5:
                            break;
                    }
                    _numlist.Add(int.Parse(str1[2]));
                }
                UI_TaskPopup2.Create(PlayerData.HonorRewardList[index - 1].id, _state, _idlist, _numlist, _namelist, adb.min);
            };
        }

    }

    public static bool checkIsShowGoto(int id)//副线任务是否显示Goto
    {
        // Only IsGo 0 hides the button; any other value shows it.
        TaskDB db = GameLocalData.GetTaskDBByID(id);
        if (db.IsGo == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Draws the main task row. If there is no main task, the row is hidden and nothing else is
    /// bound. Otherwise the label shows "[process/max]" or the finished text, and the row opens a
    /// popup with m_Data.mainTask. The blue button navigates while the task is unfinished; once it
    /// is done the green button shows, and it claims the reward only while unclaimed.
    /// </summary>
    private void RefreshMainTask(TaskData data)
    {
        if (data.mainTask.id <= 0)
        {
            transform.Find("zhuxianrenwu/tiao1").gameObject.SetActive(false);
            return;
        }

        string _str = string.Empty;
        if (data.mainTask.process < data.mainTask.processMax)
        {
            _str = "[" + data.mainTask.process + "/" + data.mainTask.processMax + "]";
        }
        else
        {
            _str = "[" + GameLocalData.GetLocalText("HasFinish") + "]";
        }
        transform.Find("zhuxianrenwu/tiao1/renwuming").GetComponent<UILabel>().text = data.mainTask.name + _str;

        UITool.ChangeSprIcon(transform.Find("zhuxianrenwu/tiao1/icon/tu").GetComponent<UISprite>(), data.mainTask.icon);

        UITool.AddBoxCollider(transform.Find("zhuxianrenwu/tiao1"));
        UIEventListener.Get(transform.Find("zhuxianrenwu/tiao1").gameObject).onClick = delegate(GameObject clickobj)
        {
            UI_TaskPopup.Create(m_Data.mainTask);
        };

        if (data.mainTask.process < data.mainTask.processMax)
        {
            transform.Find("zhuxianrenwu/tiao1/anniulan").gameObject.SetActive(true);
            transform.Find("zhuxianrenwu/tiao1/anniulv").gameObject.SetActive(false);
            transform.Find("zhuxianrenwu/tiao1/anniuhui").gameObject.SetActive(false);
            // A successful navigation pushes this screen onto the UI history with the current page
            // index, so returning can reopen it.
            UIEventListener.Get(transform.Find("zhuxianrenwu/tiao1/anniulan").gameObject).onClick = delegate(GameObject obj)
            {
                GotoTask(m_Data.mainTask.id, m_Data.mainTask.condition, delegate
                {
                    List<string> dataliststring = new List<string>();
                    dataliststring.Add(m_CurTypeIndex.ToString());
                    UITool.AddLastUI<UI_Task>(dataliststring);
                });
            };
        }
        else
        {
            transform.Find("zhuxianrenwu/tiao1/anniulan").gameObject.SetActive(false);
            transform.Find("zhuxianrenwu/tiao1/anniulv").gameObject.SetActive(true);
            transform.Find("zhuxianrenwu/tiao1/anniuhui").gameObject.SetActive(false);
            if (!data.mainTask.isGetReward)
            {
                UIEventListener.Get(transform.Find("zhuxianrenwu/tiao1/anniulv").gameObject).onClick = delegate(GameObject obj)
                {
                    // The collider stays disabled while the claim request is in flight, which
                    // blocks double claims. The completion callback re-enables it and zeroes
                    // m_ticks so the next Update picks up the new server data at once.
                    obj.GetComponent<BoxCollider>().enabled = false;

                    StartCoroutine(NetCmd.GetTaskReward(m_Data.mainTask.id, delegate
                    {
                        obj.GetComponent<BoxCollider>().enabled = true;

                        m_ticks = 0L;
                    }));
                };
            }
        }

        //主线奖励

        for (int i = 0; i < 4; i++)
        {
            // Only four reward slots exist (suffixes 0 to 3). Slots beyond the reward count are
            // hidden, and rewards past the fourth are not shown.
            if (i < data.mainTask.reward.Count)
            {
                transform.Find("zhuxianrenwu/tiao1/jianglilbl" + i).gameObject.SetActive(true);
                transform.Find("zhuxianrenwu/tiao1/jiangliIcon" + i).gameObject.SetActive(true);
                transform.Find("zhuxianrenwu/tiao1/jianglilbl" + i).GetComponent<UILabel>().text = data.mainTask.reward[i].name + " x" + data.mainTask.reward[i].cnt;
                UITool.ChangeSprIcon(transform.Find("zhuxianrenwu/tiao1/jiangliIcon" + i).GetComponent<UISprite>(), data.mainTask.reward[i].icon);
            }
            else
            {
                transform.Find("zhuxianrenwu/tiao1/jianglilbl" + i).gameObject.SetActive(false);
                transform.Find("zhuxianrenwu/tiao1/jiangliIcon" + i).gameObject.SetActive(false);
            }
        }

        // With progress at the target, the label invites claiming, or shows finished once claimed.
        // Claimed or unfinished rows lose the SE_tasklg effect if it is still present.
        if (data.mainTask.process == data.mainTask.processMax)
        {
            if (!data.mainTask.isGetReward)
            {
                transform.Find("zhuxianrenwu/tiao1/qianw").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GetReward");
            }
            else
            {
                //已领取
                if (transform.Find("zhuxianrenwu/tiao1/tiao2di/SE_tasklg") != null)
                {
                    Destroy(transform.Find("zhuxianrenwu/tiao1/tiao2di/SE_tasklg").gameObject);
                }
                transform.Find("zhuxianrenwu/tiao1/qianw").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasFinish");
            }
        }
        else
        {
            if (transform.Find("zhuxianrenwu/tiao1/tiao2di/SE_tasklg") != null)
            {
                Destroy(transform.Find("zhuxianrenwu/tiao1/tiao2di/SE_tasklg").gameObject);
            }
            transform.Find("zhuxianrenwu/tiao1/qianw").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
        }

    }
    /// <summary>
    /// Only type 1 has an effect: it shows the list panel, redraws it from m_Data and records
    /// typeIndex as the current page.
    /// </summary>
    private void switchPage(int type, int typeIndex, bool isupdate)
    {
        if (type == 1)
        {
            transform.Find("renwumingxi").gameObject.SetActive(true);
            RefreshFirstPage(m_Data, isupdate);
            m_CurTypeIndex = typeIndex;
        }
    }
    /// <summary>
    /// Moves obj under a sibling container named del_obj, creating it on first use, then waits one
    /// frame before hiding and destroying obj. Any lookup by name under the original parent stops
    /// finding obj immediately.
    /// </summary>
    IEnumerator desObj(GameObject obj)
    {
        if (obj.transform.parent.Find("del_obj") == null)
        {
            GameObject delobj = new GameObject();
            delobj.name = "del_obj";
            delobj.transform.parent = obj.transform.parent;
        }
        obj.transform.parent = obj.transform.parent.Find("del_obj");
        yield return null;
        obj.SetActive(false);
        Destroy(obj);
    }
    /// <summary>
    /// Sorts DailyTask in place before anything else, since row index i and every click handler
    /// rely on m_Data.DailyTask being in that sorted order. The first show builds animated rows
    /// through createobjs. An update reuses rows by index, instantiates any missing ones directly
    /// at their final position, and destroys surplus rows.
    /// </summary>
    private void RefreshFirstPage(TaskData data, bool isupdate)
    {
        Debug.LogError("RefreshFirstPage");
        data.DailyTask.Sort(sorttask);
        if (iscreating)
        {
            return;
        }
        if (!isupdate)
        {
            StartCoroutine(createobjs(data));
        }
        else
        {
            GameObject obj = transform.Find("renwumingxi/sc/ScrollView/tiao").gameObject;
            obj.SetActive(false);
            Vector3 pos = transform.Find("renwumingxi/sc/ScrollView/tiao2").localPosition;
            // Row spacing is the y distance from the template tiao to tiao2, and row i sits at
            // tiao.y + deltaY * i. For example, tiao at 0 and tiao2 at -110 put rows at 0, -110
            // and -220.
            float deltaY = pos.y - obj.transform.localPosition.y;
            for (int i = 0; i < data.DailyTask.Count; i++)
            {
                GameObject _obj;
                if (i < m_TaskList.Count)
                {
                    _obj = m_TaskList[i];
                }
                else
                {
                    _obj = Instantiate(obj) as GameObject;
                    _obj.transform.parent = obj.transform.parent;
                    _obj.transform.localScale = new Vector3(1, 1, 1);
                    _obj.transform.localPosition = obj.transform.localPosition + new Vector3(0, deltaY * i);
                    _obj.SetActive(true);
                    m_TaskList.Add(_obj);
                }

                SetTaskObj(_obj, data.DailyTask[i], i);
                // Rebinds the row click on every update. The handler parses the row's name, which
                // SetTaskObj has just set to i, and opens the popup for that entry of the latest
                // m_Data.
                UIEventListener.Get(_obj).onClick = delegate(GameObject clickobj)
                {
                    int index = int.Parse(clickobj.name);
                    UI_TaskPopup.Create(m_Data.DailyTask[index]);
                };
            }
            // Trims from the end so RemoveAt never shifts the rows still to be checked. For
            // example, 5 rows and 3 tasks destroys indices 4 and then 3.
            for (int i = m_TaskList.Count - 1; i >= data.DailyTask.Count; i--)
            {
                Destroy(m_TaskList[i]);
                m_TaskList.RemoveAt(i);
            }
        }

    }


    /// <summary>
    /// Builds every row in one frame, starting 700 units left of its final spot, so all rows are
    /// clickable at once. Then, every 0.2s, the next row slides in along a 0.2s Bezier curve whose
    /// control point is 30 units right of the final position. iscreating blocks a second build for
    /// the whole animation.
    /// </summary>
    IEnumerator createobjs(TaskData data)
    {
        iscreating = true;
        GameObject obj = transform.Find("renwumingxi/sc/ScrollView/tiao").gameObject;
        obj.SetActive(false);
        Vector3 pos = transform.Find("renwumingxi/sc/ScrollView/tiao2").localPosition;
        float deltaY = pos.y - obj.transform.localPosition.y;
        for (int i = 0; i < data.DailyTask.Count; i++)
        {
            GameObject _obj = Instantiate(obj) as GameObject;
            _obj.transform.parent = obj.transform.parent;
            _obj.transform.localScale = new Vector3(1, 1, 1);
            _obj.transform.localPosition = obj.transform.localPosition + new Vector3(-700, deltaY * i);
            _obj.SetActive(true);
            m_TaskList.Add(_obj);

            SetTaskObj(_obj, data.DailyTask[i], i);
            UIEventListener.Get(_obj).onClick = delegate(GameObject clickobj)
            {
                int index = int.Parse(clickobj.name);
                UI_TaskPopup.Create(m_Data.DailyTask[index]);
            };
        }

        // Animates every entry of m_TaskList, which assumes the list held no rows before this
        // build.
        for (int i = 0; i < m_TaskList.Count; i++)
        {
            iAction.AddAction(m_TaskList[i], new ActionBezierTo(0.2f, obj.transform.localPosition + new Vector3(30, deltaY * i), obj.transform.localPosition + new Vector3(0, deltaY * i)));
            yield return new WaitForSeconds(0.2f);
        }

        iscreating = false;

    }
    /// <summary>
    /// Fills one row and binds its buttons. The row name is the task's index in the sorted list,
    /// and button handlers read it from their parent. There are four mutually exclusive looks: not
    /// accepted (all buttons hidden), claimed (grey button that only shows a hint), complete (green
    /// claim button), and in progress (blue go-to button, hidden when checkIsShowGoto is false).
    /// </summary>
    private void SetTaskObj(GameObject obj, LimitTimeTask data, int taskIndex)
    {
        obj.name = taskIndex.ToString();

        obj.transform.Find("huoyuedu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("activityNum") + data.activity;
        UITool.ChangeSprIcon(obj.transform.Find("icon/tu").GetComponent<UISprite>(), data.icon);
        string _str = string.Empty;
        if (data.process < data.processMax)
        {
            _str = "[" + data.process + "/" + data.processMax + "]";
        }
        else
        {
            _str = "[" + GameLocalData.GetLocalText("HasFinish") + "]";
        }
        obj.transform.Find("renwu1").GetComponent<UILabel>().text = data.name + _str;
        if (!data.isAccept)
        {
            obj.transform.Find("lingj").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Accept");
            obj.transform.Find("anniuhui").gameObject.SetActive(false);
            obj.transform.Find("anniulv").gameObject.SetActive(false);
            obj.transform.Find("anniulan").gameObject.SetActive(false);
        }
        else if (data.isGetReward)
        {
            obj.transform.Find("lingj").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasFinish");
            obj.transform.Find("anniuhui").gameObject.SetActive(true);
            obj.transform.Find("anniulv").gameObject.SetActive(false);
            obj.transform.Find("anniulan").gameObject.SetActive(false);
            UIEventListener.Get(obj.transform.Find("anniuhui").gameObject).onClick = delegate(GameObject __obj)
            {
                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("HasFinish"));
            };
        }
        else if (data.process == data.processMax)
        {
            obj.transform.Find("lingj").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GetReward");
            obj.transform.Find("anniuhui").gameObject.SetActive(false);
            obj.transform.Find("anniulv").gameObject.SetActive(true);
            obj.transform.Find("anniulan").gameObject.SetActive(false);
            UIEventListener.Get(obj.transform.Find("anniulv").gameObject).onClick = delegate(GameObject __obj)
            {
                // A claim first stops the slide-in and snaps every row to the template x, so a
                // half-animated list cannot stay offset. iscreating is cleared by hand because the
                // stopped coroutine cannot clear it.
                StopAllCoroutines();
                iscreating = false;
                for (int i = 0; i < m_TaskList.Count; i++)
                {
                    m_TaskList[i].transform.localPosition = new Vector3(transform.Find("renwumingxi/sc/ScrollView/tiao").localPosition.x, m_TaskList[i].transform.localPosition.y, 0);
                }

                // The index comes from the button's parent row name, so it matches the
                // m_Data.DailyTask order used when the rows were last drawn.
                int index = int.Parse(__obj.transform.parent.name);
                LimitTimeTask _data = m_Data.DailyTask[index];
                __obj.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(
                    NetCmd.GetTaskReward(_data.id,
                        delegate
                        {
                            // Zeroing m_ticks makes the next Update rebuild from the server's
                            // answer. The popup check below compares against the current m_Data,
                            // in the same way as Update.
                            m_ticks = 0L;
                            __obj.GetComponent<BoxCollider>().enabled = true;
                            UI_TaskPopup taskpopup = UIFactory.FindUI<UI_TaskPopup>();
                            if (taskpopup != null)
                            {
                                if (taskpopup.m_Data.id == m_Data.mainTask.id)
                                {
                                    if (taskpopup.m_Data.isGetReward != m_Data.mainTask.isGetReward || taskpopup.m_Data.process != m_Data.mainTask.process)
                                    {
                                        StartCoroutine(reopenpopup());
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < m_Data.DailyTask.Count; i++)
                                    {
                                        if (taskpopup.m_Data.id == m_Data.DailyTask[i].id)
                                        {
                                            if (taskpopup.m_Data.isAccept != m_Data.DailyTask[i].isAccept || taskpopup.m_Data.isGetReward != m_Data.DailyTask[i].isGetReward || taskpopup.m_Data.process != m_Data.DailyTask[i].process)
                                            {
                                                StartCoroutine(reopenpopup());
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        })
                );
            };
        }
        else
        {
            obj.transform.Find("lingj").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
            // Searches every team list for a team assigned to this task. In each list only the
            // first matching team is considered. If that team's status is 2 or 3, its name, a
            // status text and its endTime are stored on the task data, and status 2 also appends
            // the Go/Attack text.
            List<long> teamkeys = new List<long>(PlayerData.TeamDic.Keys);
            for (int i = 0; i < teamkeys.Count; i++)
            {
                for (int j = 0; j < PlayerData.TeamDic[teamkeys[i]].Count; j++)
                {
                    if (PlayerData.TeamDic[teamkeys[i]][j].taskID == data.id)
                    {
                        if (PlayerData.TeamDic[teamkeys[i]][j].status == 2 || PlayerData.TeamDic[teamkeys[i]][j].status == 3)
                        {
                            string str = GameLocalData.GetLocalText("UI_Main__dibudaohang__anniu__chuandui__cd") + ":\"" + PlayerData.TeamDic[teamkeys[i]][j].name + "\"";
                            switch (PlayerData.TeamDic[teamkeys[i]][j].status)
                            {
                                case 2:
                                    str += string.Format(GameLocalData.GetLocalText("Go"), GameLocalData.GetLocalText("Attack"));
                                    break;
                                case 4:
                                    str += string.Format(GameLocalData.GetLocalText("Back"), string.Empty);
                                    break;
                            }
                            data.time = PlayerData.TeamDic[teamkeys[i]][j].endTime;
                            data.str = str;
                        }
                        break;
                    }
                }
            }
            obj.transform.Find("anniuhui").gameObject.SetActive(false);
            obj.transform.Find("anniulv").gameObject.SetActive(false);
            obj.transform.Find("anniulan").gameObject.SetActive(true);
            obj.transform.Find("lingj").gameObject.SetActive(true);
            // Tasks whose table row has IsGo 0 keep the Goto state but hide both the button and
            // its label.
            if (!checkIsShowGoto(data.id))
            {
                obj.transform.Find("anniulan").gameObject.SetActive(false);
                obj.transform.Find("lingj").gameObject.SetActive(false);
            }
            UIEventListener.Get(obj.transform.Find("anniulan").gameObject).onClick = delegate(GameObject __obj)
            {
                // Reads the task from m_Data at click time through the row's index name, and on
                // successful navigation records this screen in the UI history.
                int index = int.Parse(__obj.transform.parent.name);
                LimitTimeTask _data = m_Data.DailyTask[index];
                GotoTask(_data.id, _data.condition, delegate
                {
                    List<string> dataliststring = new List<string>();
                    dataliststring.Add(m_CurTypeIndex.ToString());
                    UITool.AddLastUI<UI_Task>(dataliststring);
                });
            };
        }

        // Same four-slot reward display as the main task row; only the first four rewards appear.
        for (int i = 0; i < 4; i++)
        {
            if (i < data.reward.Count)
            {
                obj.transform.Find("jiangliIcon" + i).gameObject.SetActive(true);
                obj.transform.Find("jianglilbl" + i).gameObject.SetActive(true);
                UITool.ChangeSprIcon(obj.transform.Find("jiangliIcon" + i).GetComponent<UISprite>(), data.reward[i].icon);
                obj.transform.Find("jianglilbl" + i).GetComponent<UILabel>().text = data.reward[i].name + " x" + data.reward[i].cnt;
            }
            else
            {
                obj.transform.Find("jiangliIcon" + i).gameObject.SetActive(false);
                obj.transform.Find("jianglilbl" + i).gameObject.SetActive(false);
            }
        }
    }
}
