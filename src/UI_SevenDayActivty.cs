/*
 * Drives a seven-day task screen. A static opener loads the prefab bundle, creates the screen and
 * calls Init. Init works out the current day from s_BeginTime and the server clock, then cascades
 * through SetDaysBtn, SetTabName, SetTabBtn, SetTaskList and SetTaskObj to fill the selected day's
 * tab with pooled task rows. Each row parses its SevenDaysDB target and reward strings and shows
 * progress, reward icons and a goto or claim button, whose handlers call GotoTask or a claim
 * request. Update polls every frame to refresh resources, countdowns, day-button locks, red dots
 * and the day rollover. The two static fields are shared by every instance and by the static
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI_SevenDayActivty : MonoBehaviour
{
    /// <summary>
    /// Activity start time in milliseconds, on the same clock as ServerData.SystemTime; every day
    /// count and deadline in this class is measured from it.
    /// </summary>
    public static long s_BeginTime;
    /// <summary>
    /// Last day number computed by Init or CheckTodayIsOver. Being static, it outlives a single
    /// screen; while it is zero, CheckTodayIsOver skips its rollover check.
    /// </summary>
    private static int m_CurDay;

    /// <summary>
    /// The seven day-button groups found in Awake, with index i holding day i + 1. Awake renames
    /// each group to its day number so click handlers can parse the day back.
    /// </summary>
    List<GameObject> m_DayBtnGroups = new List<GameObject>();
    /// <summary>
    /// The three tab buttons. SetTabName renames each one to the task type it shows, and SetTabBtn
    /// and setRedPoint parse that name back.
    /// </summary>
    List<GameObject> m_TabBtnObjs = new List<GameObject>();
    /// <summary>
    /// Pool of cloned task rows kept across refreshes. SetTaskList reuses rows by index and hides
    /// the surplus rather than destroying them.
    /// </summary>
    List<GameObject> m_TaskList = new List<GameObject>();
    /// <summary>
    /// Selected day, capped at 7 by SetDaysBtn; SetTaskList and setRedPoint read it.
    /// </summary>
    int m_Day = 1;
    /// <summary>
    /// Selected task type, set by SetTabBtn and read by SetTaskList.
    /// </summary>
    private int m_Type = 0;


    /// <summary>
    /// Sends the player to wherever a task is done. The first '|' field of TargetType picks the
    /// branch and later fields hold ids; for example "4|id|level" looks up that building and opens
    /// bottom panel 3 pointing at it. Branches that set hasaction run callback afterwards, and the
    /// rest show the generic hint instead. Most branches pass their follow-up work as the second
    /// argument to UI_Bottom.Init.
    /// </summary>
    public static void GotoTask(SevenDaysDB db, Action callback)
    {
        bool hasaction = false;
        string[] target = db.TargetType.Split('|');
        int buildtype = 0;
        // int.Parse throws on a non-numeric first field. A value with no matching case leaves
        // hasaction false, so only the hint is shown.
        switch (int.Parse(target[0]))
        {
            case -1:
                break;
            case 2:
                UIFactory.FindUI<UI_Bottom>().Init(40, null);
                break;
            case 4:
                {
                    // target[1] and target[2] are the id and level handed to GetBuildingDBByBIDLv.
                    BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(int.Parse(target[1]), int.Parse(target[2]));
                    buildtype = UI_Building1.GetFrameBuildType(bdb);
                    UIFactory.FindUI<UI_Bottom>().Init(3, () =>
                    {
                        UIFactory.FindUI<UI_Building_New>().PointAt(bdb.BudlingId);
                    });
                    hasaction = true;
                    break;
                }
            case 9:
                {
                    TechnologyDB tdb = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(target[1]), int.Parse(target[2]));
                    // ShowType 1 to 4 chooses which technology panel opens and whose PointAt
                    // receives the technology id.
                    switch (tdb.ShowType)
                    {
                        case 1:
                            UIFactory.FindUI<UI_Bottom>().Init(32, () => { UIFactory.FindUI<UI_jingjikeji>().PointAt(tdb.TechnologyId); });
                            break;
                        case 2:
                            UIFactory.FindUI<UI_Bottom>().Init(33, () => { UIFactory.FindUI<UI_FYKeji>().PointAt(tdb.TechnologyId); });
                            break;
                        case 3:
                            UIFactory.FindUI<UI_Bottom>().Init(34, () => { UIFactory.FindUI<UI_WarkEJI>().PointAt(tdb.TechnologyId); });
                            break;
                        case 4:
                            UIFactory.FindUI<UI_Bottom>().Init(35, () => { UIFactory.FindUI<UI_GONGYEKEji>().PointAt(tdb.TechnologyId); });
                            break;
                    }
                    hasaction = true;
                    break;
                }
            case 3:
                {
                    PartRecipeDB db1 = GameLocalData.GetPartRecipeDBByID(int.Parse(target[1]));
                    UIFactory.FindUI<UI_Bottom>().Init(6, () =>
                    {
                        UI_Factory01 ui = UIFactory.FindUI<UI_Factory01>();
                        // WorkShop 3 opens UI_Factory01 in mode 1 with sub-class 0. Other
                        // workshops use mode 2 and pass the recipe's SubClass; the case 5 branch
                        // below passes 0 instead.
                        if (db1.WorkShop == 3)
                        {
                            ui.Init(UI_Factory01.CreateData(), 1, db1.WorkShop, db1.WorkShop, 0, ui.m_ScY1, ui.m_ScY2, ui.m_ClipY1, ui.m_ClipY2, db1.Id, 0);
                        }
                        else
                        {
                            ui.Init(UI_Factory01.CreateData(), 2, db1.WorkShop, db1.WorkShop, db1.SubClass, ui.m_ScY1, ui.m_ScY2, ui.m_ClipY1, ui.m_ClipY2, db1.Id, 0);
                        }
                    });
                    hasaction = true;
                    break;
                }
            case 5:
                {
                    PartRecipeDB db2 = GameLocalData.GetPartRecipeDBByID(int.Parse(target[1]));
                    UIFactory.FindUI<UI_Bottom>().Init(6, () =>
                    {
                        UI_Factory01 ui = UIFactory.FindUI<UI_Factory01>();
                        if (db2.WorkShop == 3)
                        {
                            ui.Init(UI_Factory01.CreateData(), 1, db2.WorkShop, db2.WorkShop, 0, ui.m_ScY1, ui.m_ScY2, ui.m_ClipY1, ui.m_ClipY2, db2.Id, 0);
                        }
                        else
                        {
                            ui.Init(UI_Factory01.CreateData(), 2, db2.WorkShop, db2.WorkShop, 0, ui.m_ScY1, ui.m_ScY2, ui.m_ClipY1, ui.m_ClipY2, db2.Id, 0);
                        }
                    });
                    hasaction = true;
                    break;
                }
            case 6:
                UIFactory.FindUI<UI_Bottom>().Init(4, null);
                hasaction = true;
                break;
            case 7:
            case 8:
                // A player whose alliance info is set goes to panel 27; others get panel 4, the
                // same panel case 6 opens.
                if (PlayerData.MyAlliance.info != null)
                {
                    UIFactory.FindUI<UI_Bottom>().Init(27, null);
                }
                else
                {
                    UIFactory.FindUI<UI_Bottom>().Init(4, null);
                }
                hasaction = true;
                break;
            case 10:
                // Cases 10, 13 and 16 share this shape: open panel 2, create the map search, then
                // select index 1, 5 or 0 respectively.
                UIFactory.FindUI<UI_Bottom>().Init(2, () =>
                {
                    UI_MapSearch.Create(() =>
                    {
                        UIFactory.FindUI<UI_MapSearch>().setobjbyindex(1);
                    });
                });
                hasaction = true;
                break;
            case 11:
            case 12:
                break;
            case 13:
                UIFactory.FindUI<UI_Bottom>().Init(2, () =>
                {
                    UI_MapSearch.Create(() =>
                    {
                        UIFactory.FindUI<UI_MapSearch>().setobjbyindex(5);
                    });
                });
                hasaction = true;
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                UIFactory.FindUI<UI_Bottom>().Init(2, () =>
                {
                    UI_MapSearch.Create(() =>
                    {
                        UIFactory.FindUI<UI_MapSearch>().setobjbyindex(0);
                    });
                });
                hasaction = true;
                break;
            case 17:
            case 18:
            case 19:
                UIFactory.FindUI<UI_Bottom>().Init(18, null);
                hasaction = true;
                break;
        }
        // callback runs only for a handled target, so a caller's follow-up, such as SetTaskObj's
        // AddLastUI, is skipped when the hint is shown.
        if (hasaction)
        {
            callback();
        }
        else
        {
            UI_Tips.MessageHint(null, GameLocalData.GetLocalText("RenWuTongYong"));
        }

    }

    /// <summary>
    /// Day number from elapsed milliseconds, rounded up. For example, 1.5 days after s_BeginTime
    /// gives 2, exactly zero elapsed gives 0, and one millisecond later gives 1. The value keeps
    /// growing past 7, so callers clamp it or compare it themselves.
    /// </summary>
    public static int GetCurDay()
    {
        // The difference becomes a float before dividing by 86,400,000 ms so that CeilToInt sees
        // the fraction; integer division would already have rounded down.
        int days = (int)Mathf.CeilToInt((ServerData.SystemTime - s_BeginTime) * 1.0f / (1000 * 60 * 60 * 24));
        return days;
    }

    public static bool canOverTask()
    {
        // 604800000 ms is seven days, the same deadline RefreshTime counts down in jieshu1. Tasks
        // can be started only before it.
        return s_BeginTime + 604800000 > ServerData.SystemTime;
    }

    public static bool canGetReward()
    {
        // 864000000 ms is ten days, matching the jieshu4 countdown. Rewards stay claimable until
        // then, three days after the task deadline.
        return s_BeginTime + 864000000 > ServerData.SystemTime;
    }

    /// <summary>
    /// Loads the screen's resource bundle in a coroutine on the shared host. After the load it
    /// creates the UI, runs Init and then the optional callback, so the callback sees a filled
    /// screen.
    /// </summary>
    public static void OpenUISevenDayActivty(System.Action callback = null)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();

        List<string> resList = new List<string>();
        resList.Add(UIFactory.GetResPath<UI_SevenDayActivty>());
        ch.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate ()
        {
            UI_SevenDayActivty msgUI = UIFactory.CreateGetUI<UI_SevenDayActivty>();
            msgUI.Init();
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// Enables day button i + 1 only once GetCurDay has reached it; on day 3, buttons 1 to 3 are
    /// enabled and 4 to 7 disabled. It runs from Init and again every frame from Update, so buttons
    /// unlock when the day turns.
    /// </summary>
    void CheckDayOpen()
    {
        //检查天数以及领取状态
        int day = GetCurDay();
        for (int i = 0; i < m_DayBtnGroups.Count; i++)
        {
            if (day < i + 1)
            {
                //未开启
                m_DayBtnGroups[i].transform.Find("anniu" + (i + 1)).GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                //已开启
                m_DayBtnGroups[i].transform.Find("anniu" + (i + 1)).GetComponent<UIButton>().isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Detects the day rollover while the screen stays open. When the computed day differs from
    /// m_CurDay, the new day is stored. Up to day 10 the activity data is fetched again through
    /// UI_GameStart.getSevenDayAct on the network host; past day 10 the end hint is shown and the
    /// screen is left.
    /// </summary>
    void CheckTodayIsOver()
    {
        if (m_CurDay!=0)
        {
            if (m_CurDay != GetCurDay())
            {
                m_CurDay = GetCurDay();
                if (m_CurDay <= 10)
                {
                    CoroutineHost.GetNetCoroutineHost().StartCoroutine(UI_GameStart.getSevenDayAct());
                }
                else
                {
                    UI_Tips.MessageHint(null, GameLocalData.GetLocalText("7ri_jieshu"));
                    UITool.ReturnLastUI();
                }
            }
        }
    }

    /// <summary>
    /// Order matters here. m_CurDay must be set first, and SetDaysBtn then cascades through
    /// SetTabName, SetTabBtn and SetTaskList to fill the rows.
    /// </summary>
    void Init()
    {
        m_CurDay = GetCurDay();
        CheckDayOpen();
        SetDaysBtn(m_CurDay);
        RefreshTopInfo();
    }

    // Use this for initialization
    void Awake()
    {

        // Only the top bar is re-anchored to the screen size.
        List<UIAnchor> uiAnchors = new List<UIAnchor>();
        uiAnchors.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(uiAnchors, gameObject);

        iAction.AddAction(transform.Find("youce/bxdi").gameObject, new ActionForever(new ActionRotateBySimple(0.5f, new Vector3(0, 0, 90))));

        // cankao1 and cankao2 serve only as position references (SetTaskList reads cankao1 for row
        // spacing), so their colliders are switched off.
        transform.Find("sc/ScrollView/cankao1").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc/ScrollView/cankao2").GetComponent<BoxCollider>().enabled = false;
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = delegate (GameObject btn)
        {
            UITool.ReturnLastUI();
        };
        UITool.AddBoxCollider(transform.Find("youce/baoxiang"));
        UIEventListener.Get(transform.Find("youce/baoxiang").gameObject).onClick = delegate (GameObject btn)
        {
            // The chest opens bottom panel 37 and passes UITool.AddLastUI for this screen as the
            // follow-up.
            UIFactory.FindUI<UI_Bottom>().Init(37, () =>
            {
                UITool.AddLastUI<UI_SevenDayActivty>(null);
            });
        };
        UIEventListener.Get(transform.Find("top/zuan/jia").gameObject).onClick = delegate (GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init(40, null);
        };
        // These loops run from 1 to 7 and from 1 to 3, so the prefab must contain 7ri/1ri to
        // 7ri/7ri and bottom/anniu/1 to 3. Otherwise Find returns null and .gameObject throws.
        for (int i = 1; i < 8; i++)
        {
            m_DayBtnGroups.Add(transform.Find("7ri/" + i + "ri").gameObject);

        }
        for (int i = 1; i < 4; i++)
        {
            m_TabBtnObjs.Add(transform.Find("bottom/anniu/" + i).gameObject);
        }

        for (int i = 0; i < m_TabBtnObjs.Count; i++)
        {
            // The handler reads the tab's name at click time, so it picks up the type id that
            // SetTabName wrote last rather than the original 1 to 3.
            UIEventListener.Get(m_TabBtnObjs[i].transform.Find("yeqian2").gameObject).onClick = delegate (GameObject btn)
            {
                SetTabBtn(int.Parse(btn.transform.parent.gameObject.name));
            };
        }
        for (int i = 0; i < m_DayBtnGroups.Count; i++)
        {
            // Renamed to "1" to "7" so the day can be parsed from the button's parent. The
            // 7ri/7/wenhao path below exists only after this rename.
            m_DayBtnGroups[i].gameObject.name = (i + 1).ToString();
            UIEventListener.Get(m_DayBtnGroups[i].transform.Find("anniu" + (i + 1)).gameObject).onClick = delegate (GameObject btn)
            {
                int day = int.Parse(btn.transform.parent.gameObject.name);
                SetDaysBtn(day);
            };
        }

        // Takes the first day 7, type 1 entry whose GetType is 2 and parses its reward string the
        // same way SetTaskObj does. It then opens the reward preview in mode 1 for that entry's
        // Index. Unlike SetTaskObj, this handler gives hero and unit rewards type 2.
        UIEventListener.Get(transform.Find("7ri/7/wenhao").gameObject).onClick = delegate (GameObject btn)
        {
            List<SevenDaysDB> list = GameLocalData.GetSevenDaysDBbyDayandType(7, 1);
            SevenDaysDB sdb = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].GetType == 2)
                {
                    sdb = list[i];
                    break;
                }
            }
            List<RewardData> reward = new List<RewardData>();
            // An empty Reward string gives an empty list. Each comma-separated entry has the form
            // kind|id|count, and kinds other than 1, 2, 4 and 5 are skipped.
            if (sdb != null && sdb.Reward != string.Empty)
            {
                string[] strreward = sdb.Reward.Split(',');
                foreach (string s in strreward)
                {
                    string[] strarr = s.Split('|');
                    switch (int.Parse(strarr[0]))
                    {
                        case 1:
                            TypedefDB tdb = GameLocalData.GetTypedefDBByID(int.Parse(strarr[1]));
                            reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                                tdb.icon, 1, GameLocalData.GetLocalText(tdb.Name)));
                            break;
                        case 2:
                            ItemDB itemdb = GameLocalData.GetItemDBByID(int.Parse(strarr[1]));
                            reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                                itemdb.Icon1, 2, GameLocalData.GetLocalText(itemdb.Name)));
                            break;
                        case 4:
                            HerosDB hdb = GameLocalData.GetHerosDBByID(int.Parse(strarr[1]));
                            reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                                hdb.Icon, 2, GameLocalData.GetLocalText(hdb.Name)));
                            break;
                        case 5:
                            UnitsDB udb = GameLocalData.GetUnitsDBByID(int.Parse(strarr[1]));
                            reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                                udb.Icon, 2, GameLocalData.GetLocalText(udb.Name)));
                            break;

                    }

                }
            }

            UI_SevenDayReward.OpenUISevenDayReward(1, reward, sdb.Index);
        };
    }

    /// <summary>
    /// Clamps the day to 7, so on day 9 the day 7 button stays selected. Only the matching
    /// xuanzhong child is shown. m_Day is stored before SetTabName so that the rebuilt list and the
    /// red dots use the new day.
    /// </summary>
    void SetDaysBtn(int day)
    {

        if (day >= 7)
        {
            day = 7;
        }
        for (int i = 0; i < m_DayBtnGroups.Count; i++)
        {
            if (day == i + 1)
            {
                m_DayBtnGroups[i].transform.Find("xuanzhong" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                m_DayBtnGroups[i].transform.Find("xuanzhong" + (i + 1)).gameObject.SetActive(false);
            }
        }
        m_Day = day;

        SetTabName(day);
    }

    /// <summary>
    /// Relabels the three tabs with the day's type names and renames each tab to its type id, so
    /// both lists need at least three entries. The first type is then selected.
    /// </summary>
    void SetTabName(int day)
    {
        List<string> names = GameLocalData.GetSevenDaysTypeNamesbyday(day);
        List<int> types = GameLocalData.GetSevenDaysTypebyday(day);

        for (int i = 0; i < m_TabBtnObjs.Count; i++)
        {
            m_TabBtnObjs[i].name = types[i].ToString();
            m_TabBtnObjs[i].transform.Find("fuli" + (i + 1)).GetComponent<UILabel>().text = names[i];
        }

        SetTabBtn(types[0]);
    }

    /// <summary>
    /// Shows yeqian1 only on the tab whose name equals type, stores type and rebuilds the task list
    /// for it.
    /// </summary>
    void SetTabBtn(int type)
    {
        for (int i = 0; i < m_TabBtnObjs.Count; i++)
        {
            if (type == int.Parse(m_TabBtnObjs[i].name))
            {
                 m_TabBtnObjs[i].transform.Find("yeqian1").gameObject.SetActive(true);
            }
            else
            {
                 m_TabBtnObjs[i].transform.Find("yeqian1").gameObject.SetActive(false);
            }
        }

        m_Type = type;
        SetTaskList();
    }

    /// <summary>
    /// A tab gets a red dot when any of the selected day's tasks of its type has status 1. A day
    /// button gets one when any task of that day, across all its types, has status 1. Update calls
    /// this every frame.
    /// </summary>
    void setRedPoint()
    {
        for (int t = 0; t < m_TabBtnObjs.Count; t++)
        {
            bool isActive = false;
            int type = int.Parse(m_TabBtnObjs[t].name);
            List<SevenDaysDB> tlist = GameLocalData.GetSevenDaysDBbyDayandType(m_Day, type);
            for (int k = 0; k < tlist.Count; k++)
            {
                ServenDayRewardInfo t_info = PlayerData.GetSevenDayInfoByID(tlist[k].Index);
                if (t_info != null && t_info.status == 1)
                {
                    isActive = true;
                    break;
                }
            }
            m_TabBtnObjs[t].transform.Find("hong").gameObject.SetActive(isActive);
        }

        for (int i = 0; i < m_DayBtnGroups.Count; i++)
        {
            bool isActtive=false;
            int day = i + 1;
            List<int> types = GameLocalData.GetSevenDaysTypebyday(day);
            for (int a = 0; a < types.Count; a++)
            {
                int type = types[a];
                List<SevenDaysDB> list = GameLocalData.GetSevenDaysDBbyDayandType(day, type);
                for (int j = 0; j < list.Count; j++)
                {
                    ServenDayRewardInfo info = PlayerData.GetSevenDayInfoByID(list[j].Index);
                    if (info != null && info.status == 1)
                    {
                        isActtive = true;
                        break;
                    }
                }
            }
            m_DayBtnGroups[i].transform.Find("hong").gameObject.SetActive(isActtive);
        }
    }

    /// <summary>
    /// Runs the same day-wide scan as setRedPoint over days 1 to 7, without touching any UI. It
    /// returns true as soon as any task has status 1, so it works while the screen is closed.
    /// </summary>
    public static bool checkredpoint()
    {
        bool isActive = false;
        for (int i = 0; i < 7; i++)
        {
            int day = i + 1;
            List<int> types = GameLocalData.GetSevenDaysTypebyday(day);
            for (int a = 0; a < types.Count; a++)
            {
                int type = types[a];
                List<SevenDaysDB> list = GameLocalData.GetSevenDaysDBbyDayandType(day, type);
                for (int j = 0; j < list.Count; j++)
                {
                    ServenDayRewardInfo info = PlayerData.GetSevenDayInfoByID(list[j].Index);
                    if (info != null && info.status == 1)
                    {
                        isActive = true;
                        break;
                    }
                }
            }
            if (isActive)
            {
                break;
            }
        }
        return isActive;
    }

    /// <summary>
    /// Comparison for List.Sort. Status 1 ranks 1, missing info or status 0 ranks 0, and status 2
    /// ranks -1; the higher rank comes first and ties sort by ascending Index. For example, A
    /// (Index 5, status 2), B (Index 8, status 1) and C (Index 3, no info) sort as B, C, A.
    /// </summary>
    int sortlist(SevenDaysDB a,SevenDaysDB b)
    {
        ServenDayRewardInfo aInfo = PlayerData.GetSevenDayInfoByID(a.Index);
        ServenDayRewardInfo bInfo = PlayerData.GetSevenDayInfoByID(b.Index);
        int a1 = (aInfo == null || aInfo.status == 0) ? 0 : (aInfo.status == 2 ? -1 : 1);
        int b1 = (bInfo == null || bInfo.status == 0) ? 0 : (bInfo.status == 2 ? -1 : 1);
        if (a1>b1)
        {
            return -1;
        }else if(a1<b1)
        {
            return 1;
        }
        return a.Index - b.Index;
    }

    /// <summary>
    /// Rebuilds the rows for m_Day and m_Type. The template diyi is hidden and used only for
    /// cloning. Row spacing is cankao1's y minus diyi's y, so row i sits diff * i from the
    /// template.
    /// </summary>
    void SetTaskList()
    {
        List<SevenDaysDB> list = GameLocalData.GetSevenDaysDBbyDayandType(m_Day, m_Type);
        transform.Find("sc/ScrollView").GetComponent<UIScrollView>().ResetPosition();
        list.Sort(sortlist);
        GameObject obj = transform.Find("sc/ScrollView/diyi").gameObject;
        obj.SetActive(false);
        float diff = transform.Find("sc/ScrollView/cankao1").localPosition.y - obj.transform.localPosition.y;

        // Hides pooled rows past the new list length; with 6 pooled rows and 4 tasks, rows 4 and 5
        // are hidden.
        for (int j = 0; j < m_TaskList.Count; j++)
        {
            if (j > list.Count - 1)
            {
                m_TaskList[j].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < list.Count; i++)
        {
            GameObject taskObj;
            // Rows are reused before any are cloned, so reused rows keep their earlier position
            // and only new rows are placed.
            if (i < m_TaskList.Count)
            {
                taskObj = m_TaskList[i];
            }
            else
            {
                taskObj = Instantiate(obj) as GameObject;
                taskObj.transform.parent = obj.transform.parent;
                taskObj.transform.localScale = new Vector3(1, 1, 1);
                taskObj.transform.localPosition = obj.transform.localPosition + new Vector3(0, diff * i, 0);
                m_TaskList.Add(taskObj);
            }
            taskObj.SetActive(true);

            SetTaskObj(taskObj, list[i], i);
        }
    }

    /// <summary>
    /// Fills one row with progress text, up to four reward icons and the action buttons, and names
    /// the row by index. info is null when the player has no record for the task, which counts as
    /// zero progress and not claimed.
    /// </summary>
    void SetTaskObj(GameObject obj, SevenDaysDB data,int index)
    {
        obj.name = index.ToString();
        ServenDayRewardInfo info = PlayerData.GetSevenDayInfoByID(data.Index);
        string desc = string.Empty;
        // An empty TargetType leaves desc empty, so only the localized Desc is shown.
        if (data.TargetType != string.Empty)
        {
            string[] targets = data.TargetType.Split('|');
            if (targets.Length>0)
            {
                // Progress is the count over the last TargetType field; "4|101|5" with count 2
                // shows "(2/5)". A single-field target such as "6" always shows "(1/6)".
                long myval = (info == null ? 0 : info.count);
                if (targets.Length <= 1)
                {
                    myval = 1;
                }
                desc = "(" + myval + "/" + targets[targets.Length - 1] + ")";
            }
        }
        obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(data.Desc)+desc;

        List<RewardData> reward = new List<RewardData>();
        if (data.Reward != string.Empty)
        {
            string[] str1 = data.Reward.Split(',');
            foreach (string s in str1)
            {
                string[] strarr = s.Split('|');
                switch (int.Parse(strarr[0]))
                {
                    case 1:
                        TypedefDB td = GameLocalData.GetTypedefDBByID(int.Parse(strarr[1]));
                        reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                            td.icon, 1, GameLocalData.GetLocalText(td.Name)));
                        break;
                    case 2:
                        ItemDB idb = GameLocalData.GetItemDBByID(int.Parse(strarr[1]));
                        reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                            idb.Icon1, 2, GameLocalData.GetLocalText(idb.Name)));
                        break;
                    case 4:
                        HerosDB hdb = GameLocalData.GetHerosDBByID(int.Parse(strarr[1]));
                        reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                            hdb.Icon, 4, GameLocalData.GetLocalText(hdb.Name)));
                        break;
                    case 5:
                        UnitsDB udb = GameLocalData.GetUnitsDBByID(int.Parse(strarr[1]));
                        reward.Add(RewardData.CreateData(int.Parse(strarr[1]), int.Parse(strarr[2]),
                            udb.Icon, 5, GameLocalData.GetLocalText(udb.Name)));
                        break;
                }
            }
        }

        // icon1 is a hidden template. Slots named "0" to "3" are found again on reuse or cloned
        // beside the template, diff apart on x, where diff is ckao1's x minus icon1's x. There are
        // only four slots, so rewards past the fourth are not shown, and slots beyond the reward
        // count are hidden.
        GameObject rewardObj = obj.transform.Find("icon1").gameObject;
        rewardObj.SetActive(false);
        float diff = obj.transform.Find("ckao1").localPosition.x - rewardObj.transform.localPosition.x;

        for (int j = 0; j < 4; j++)
        {
            GameObject taskObj;
            if (obj.transform.Find(j.ToString()) != null)
            {
                taskObj = obj.transform.Find(j.ToString()).gameObject;
            }
            else
            {
                taskObj = Instantiate(rewardObj) as GameObject;
                taskObj.name = j.ToString();
                taskObj.transform.parent = rewardObj.transform.parent;
                taskObj.transform.localScale = new Vector3(1, 1, 1);
                taskObj.transform.localPosition = rewardObj.transform.localPosition + new Vector3(diff * j, 0, 0);
                taskObj.SetActive(true);
            }
            if (j <= reward.Count - 1)
            {
                taskObj.SetActive(true);
            }
            else
            {
                taskObj.SetActive(false);
                continue;
            }
            UITool.ChangeSprIcon(taskObj.transform.Find("tu").GetComponent<UISprite>(), reward[j].icon);
            taskObj.transform.Find("cnt").GetComponent<UILabel>().text = "x" + reward[j].cnt;
            UITool.AddBoxCollider(taskObj.transform.Find("tu"));
            // The reward is copied into locals so each click closure keeps this slot's reward,
            // because the loop variable j is shared across iterations. For ItemTips the kind is
            // remapped: 5 to 2, 1 to 0, 2 to 1, 3 to 4, and 4 stays 4.
            RewardData rdata = reward[j];
            int _Type = rdata.type;
            if(rdata.type == 5)
            {
                _Type = 2;
            }
            else if(rdata.type == 1)
            {
                _Type = 0;
            }
            else if(rdata.type == 2)
            {
                _Type = 1;
            }
            else if(rdata.type == 3)
            {
                _Type = 4;
            }
            UIEventListener.Get(taskObj.transform.Find("tu").gameObject).onClick = delegate (GameObject btn)
            {
                UI_ItemTips.Create(ItemTips.createData(_Type, rdata.id, rdata.cnt));
            };

        }
        // Status 2 means claimed, so anniu1 shows and anniu hides. Otherwise status 1 shows anniu
        // as a claim button, IsGo > 0 shows it as a goto button, and anything else hides it.
        bool isGo = false;
        if (info == null || info.status != 2)
        {

            obj.transform.Find("anniu1").gameObject.SetActive(false);
            if (info !=null && info.status==1)
            {
                obj.transform.Find("anniu/anniu11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GetReward");
                obj.transform.Find("anniu").gameObject.SetActive(true);
            }
            
            else if (data.IsGo > 0)
            {
                isGo = true;
                obj.transform.Find("anniu/anniu11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
                obj.transform.Find("anniu").gameObject.SetActive(true);
            }
            else
            {
                obj.transform.Find("anniu").gameObject.SetActive(false);
            }
        }
        else
        {
            obj.transform.Find("anniu1").gameObject.SetActive(true);
            obj.transform.Find("anniu").gameObject.SetActive(false);
        }

        SevenDaysDB tdata = data;
        // isGo decides which child of anniu is live: anniu22 runs GotoTask and aniu33 claims.
        if (isGo)
        {
            obj.transform.Find("anniu/anniu22").gameObject.SetActive(true);
            obj.transform.Find("anniu/aniu33").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("anniu/anniu22").gameObject.SetActive(false);
            obj.transform.Find("anniu/aniu33").gameObject.SetActive(true);
        }
        // Handlers are assigned with = rather than added, so refilling a reused row replaces the
        // previous task's handlers instead of stacking them.
        UIEventListener.Get(obj.transform.Find("anniu/anniu22").gameObject).onClick = delegate (GameObject btn) {
            // Going to a task is blocked once seven days have passed since s_BeginTime.
            if (!canOverTask())
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("SevenDaysOver"));
                return;
            }
            GotoTask(tdata, () =>
            {
                UITool.AddLastUI<UI_SevenDayActivty>(null);
            });
        };
        UIEventListener.Get(obj.transform.Find("anniu/aniu33").gameObject).onClick = delegate (GameObject btn) {
            if (!canGetReward())
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("7ri_wflj"));
                return;
            }
            // GetType 1 claims directly through NetCmd.GetServenDayReward; its callback marks the
            // task claimed, swaps the buttons on the row (btn's grandparent) and shows the reward.
            // Other types open UI_SevenDayReward in mode 0 with the parsed reward list, and its
            // callback updates the row the same way.
            if (tdata.GetType == 1)
            {
                StartCoroutine(NetCmd.GetServenDayReward(tdata.Index, 0, 0, delegate ()
                {
                    // Updates the local record so that sorting and red dots treat the task as
                    // claimed without a refetch. This expects the record to exist.
                    PlayerData.GetSevenDayInfoByID(tdata.Index).status = 2;
                    btn.transform.parent.parent.Find("anniu1").gameObject.SetActive(true);
                    btn.transform.parent.parent.Find("anniu").gameObject.SetActive(false);
                    CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(GameLocalData.GetSevenDaysDBbyID(tdata.Index).Reward));
                }));
            }
            else
            {
                UI_SevenDayReward.OpenUISevenDayReward(0, reward, tdata.Index, delegate ()
                {
                    PlayerData.GetSevenDayInfoByID(tdata.Index).status = 2;
                    btn.transform.parent.parent.Find("anniu1").gameObject.SetActive(true);
                    btn.transform.parent.parent.Find("anniu").gameObject.SetActive(false);
                });
            }
        };
    }

	// Start is called before the first frame update
	void Start () {
		
	}

    /// <summary>
    /// Shows the main island's ore, gas, oil and cash, each with a bar scaled to value/max and
    /// capped at 1; 1,500 of 1,000 ore draws a full bar. The left pivot makes each bar shrink
    /// toward its left edge. The diamond count comes from RoleInfo.
    /// </summary>
    private void RefreshTopInfo()
    {
        long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        long ore = PlayerData.GetIslandOre(islandId);
        long gas = PlayerData.GetIslandGas(islandId);
        long oil = PlayerData.GetIslandOil(islandId);
        long cash = PlayerData.GetIslandCash(islandId);
        transform.Find("top/kuang/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(ore);
        transform.Find("top/kuang/di11_jindutiao1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        float rate = (float)ore / PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        rate = rate > 1 ? 1 : rate;
        transform.Find("top/kuang/di11_jindutiao1").localScale = new Vector3(rate, 1, 1);

        transform.Find("top/qi/ziyuan2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(gas);
        transform.Find("top/qi/di11_jindutiao2").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        rate = (float)gas / PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        rate = rate > 1 ? 1 : rate;
        transform.Find("top/qi/di11_jindutiao2").localScale = new Vector3(rate, 1, 1);

        transform.Find("top/qiyou/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oil);
        transform.Find("top/qiyou/di11_jindutiao3").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        rate = (float)oil / PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        rate = rate > 1 ? 1 : rate;
        transform.Find("top/qiyou/di11_jindutiao3").localScale = new Vector3(rate, 1, 1);

        transform.Find("top/zijing/ziyuan4").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
        transform.Find("top/zijing/di11_jindutiao4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        rate = (float)cash / PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        rate = rate > 1 ? 1 : rate;
        transform.Find("top/zijing/di11_jindutiao4").localScale = new Vector3(rate, 1, 1);
        transform.Find("top/zuan/ziyuan5").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
    }

    /// <summary>
    /// Counts down to the two deadlines that canOverTask (7 days) and canGetReward (10 days) test,
    /// and shows the end text once a span is no longer positive.
    /// </summary>
    void RefreshTime()
    {
        int span = TimeTools.GetSpanTime(s_BeginTime + 7 * 24 * 60 * 60 * 1000);
        int span2 = TimeTools.GetSpanTime(s_BeginTime + 10 * 24 * 60 * 60 * 1000);
        if (span > 0)
        {
            transform.Find("youce/jieshu1").GetComponent<UILabel>().text = UITool.ChangeSecToTime(span / 10);
        }
        else
        {
            transform.Find("youce/jieshu1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("7ri_jieshu");
        }

        if (span2 > 0)
        {
            transform.Find("youce/jieshu4").GetComponent<UILabel>().text = UITool.ChangeSecToTime(span2 / 10);
        }
        else
        {
            transform.Find("youce/jieshu4").GetComponent<UILabel>().text = GameLocalData.GetLocalText("7ri_jieshu");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Resources are refreshed only when PlayerData.DataChange is set. The other calls run
        // every frame so countdowns, unlocks, the rollover and red dots follow the clock and the
        // player data.
        if (PlayerData.DataChange)
        {
            RefreshTopInfo();
        }

        RefreshTime();
        CheckDayOpen();
        CheckTodayIsOver();
        setRedPoint();
    }
}
