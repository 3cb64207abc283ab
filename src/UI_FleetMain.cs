/*
 * Builds and runs a two-page fleet overview for the player's main island. The static CreateData
 * takes a snapshot of PlayerData and the local game tables as a FleetMainData. Init passes that
 * snapshot to four set*Block methods, and each one fills a scroll view with clones of a hidden
 * template row, up to a fixed pool size. Update polls every fifth frame: it rebuilds m_Data after
 * a data change when no list is being dragged, and it refreshes the fleet countdowns. Every frame
 * it also recycles pooled rows that scroll past a window edge, moving each to the next or previous
 * data index and rebinding it. A row's GameObject name holds its current data index, and every
 * click handler parses that name to index into m_Data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// Every transform.Find path below is relative to the object this component sits on. Transform.Find
/// returns null for a missing child, so renaming a child in the hierarchy makes the matching lookup
/// throw a NullReferenceException the first time that line runs.
/// </summary>
public class UI_FleetMain : MonoBehaviour {
    /// <summary>
    /// Static, so it can run before any instance exists. refreshFrame, the
    /// setUnuseShipBlock/setFleetBlock overloads and the Update poll also call it. It reads only
    /// the island at IslandList[MainLandIndex], and each call allocates fresh lists instead of
    /// reusing earlier snapshots.
    /// </summary>
    public static FleetMainData CreateData()
    {
        // One UnuseFleetData per SpaceShipDic entry of the island, kept in dictionary-list order.
        // The unit row is looked up separately for the icon, the localized name and the type icon.
        List<UnuseFleetData> alluseFleetList = new List<UnuseFleetData>();
        List<SpaceShipInfo> spaceShipList = PlayerData.SpaceShipDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
        for(int i = 0;i<spaceShipList.Count;i++)
        {
            alluseFleetList.Add(UnuseFleetData.CreateData(spaceShipList[i].feichuanId,
                                GameLocalData.GetUnitsDBByID(spaceShipList[i].templateId).Icon,
                                GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(spaceShipList[i].templateId).Name),
                                spaceShipList[i].count,
                                 GameLocalData.GetUnitsDBByID(spaceShipList[i].templateId).UnitTypeIcon,
                                spaceShipList[i].templateId));
        }
        long islandid = PlayerData.IslandList[PlayerData.MainLandIndex].id;

        List<MainFleetData> mainFleetList = new List<MainFleetData>();
        List<HelperFleetData> mySideHelpFleetList = new List<HelperFleetData>();
        // Every team of the island becomes a main-fleet row. Some of them also become my-side
        // helper rows, so the two lists can share teams.
        List<TeamInfo> teamInfoList = PlayerData.TeamDic[islandid];
        // Counts the teams whose status is anything but 1. The total is passed to
        // FleetMainData.CreateData as the fleets-out figure.
        int flycnt = 0;
        for (int i = 0; i < teamInfoList.Count; i++)
        {
            // Total ship count of the team across all ship types. For example, info counts 5 and 3
            // give fleetnum 8.
            int fleetnum = 0;
            for (int j = 0; j < teamInfoList[i].info.Count; j++)
            {
                fleetnum += teamInfoList[i].info[j].count;
            }
            Vector2 pos1 = new Vector2(0f, 0f);
            Vector2 pos2 = new Vector2(0f, 0f);
            int maxtime = 0;
            bool findteam = false;
            long longtime = 0;
            // The span between startTime and endTime from TimeTools.GetSpanTime, divided by 10. It
            // goes to MainFleetData.CreateData next to endTime, which the speed-up popup reads
            // back later.
            maxtime = TimeTools.GetSpanTime(teamInfoList[i].startTime, teamInfoList[i].endTime) / 10;
            longtime = teamInfoList[i].endTime;
            // Default start and end positions come from the first LineInfo whose teamId matches
            // this team. Finding one also sets findteam, which decides jijietype below. With no
            // match, both positions stay at (0, 0).
            for (int n = 0; n < PlayerData.LineInfoList.Count; n++)
            {
                if (PlayerData.LineInfoList[n].teamId == teamInfoList[i].id)
                {
                    pos1 = new Vector2(PlayerData.LineInfoList[n].departX, PlayerData.LineInfoList[n].departY);
                    pos2 = new Vector2(PlayerData.LineInfoList[n].arriveX, PlayerData.LineInfoList[n].arriveY);
                    findteam = true;
                    break;
                }
            }
            // Fallback icon id, used whenever the team has no captain (leaderId not above 0).
            int icon = 51000;
            // A team with action 4 and status 3 is added to the my-side helper list here. It is
            // still added to mainFleetList further down, because that Add sits outside this
            // if/else chain. Its positions keep the LineInfo values.
            if (teamInfoList[i].action == 4 && teamInfoList[i].status == 3)
            {
                int tmpID = 0;
                int captainPinzhi = 0;
                int captainlevel = 0;
                // Without a leader, the helper row keeps icon 51000 and zero template id, quality
                // and level. With a leader, each field makes its own GetCaptain call with the same
                // leaderId.
                if (teamInfoList[i].leaderId > 0)
                {
                    icon = GameLocalData.GetHerosDBByID(PlayerData.GetCaptain(teamInfoList[i].leaderId).tmpId).Icon;
                    tmpID = PlayerData.GetCaptain(teamInfoList[i].leaderId).tmpId;
                    captainPinzhi = PlayerData.GetCaptain(teamInfoList[i].leaderId).quality;
                    captainlevel = PlayerData.GetCaptain(teamInfoList[i].leaderId).lv;
                }
                mySideHelpFleetList.Add(HelperFleetData.CreateData(teamInfoList[i].id,
                                                                    icon,
                                                                    teamInfoList[i].name,
                                                                    fleetnum,
                                                                    teamInfoList[i].xiefangName,
                                                                    new Vector2(teamInfoList[i].x, teamInfoList[i].y),
                                                                    tmpID,
                                                                    captainPinzhi,
                                                                    captainlevel
                                                                  ));

            }
            else if (teamInfoList[i].status == 3)
            {
                // For status 3 with action 13, the team's own depart/arrive coordinates replace
                // any LineInfo positions. Any other status-3 action sets only pos2, to the team's
                // x/y, and pos1 keeps its LineInfo or zero value.
                if (teamInfoList[i].action == 13)
                {
                    pos1 = new Vector2(teamInfoList[i].departX, teamInfoList[i].departY);
                    pos2 = new Vector2(teamInfoList[i].arrX, teamInfoList[i].arrY);
                }
                else
                {
                    pos2 = new Vector2(teamInfoList[i].x, teamInfoList[i].y);

                }
            }
            else if (teamInfoList[i].arrX > 0)
            {
                // Teams not in status 3 take their coordinates from TeamInfo only when arrX is
                // positive. Otherwise they keep the LineInfo or zero positions.
                pos1 = new Vector2(teamInfoList[i].departX, teamInfoList[i].departY);
                pos2 = new Vector2(teamInfoList[i].arrX, teamInfoList[i].arrY);
            }
            // jijietype is 0 unless the team has action 13 or a positive arrX. In that case it is
            // 1 when a LineInfo matched and 2 when none did. For example, action 13 with no
            // matching line gives 2. The speed-up handler treats any value above 0 as a request to
            // search LineInfoList by coordinates.
            int jijietype = 0;
            if (teamInfoList[i].action == 13 || teamInfoList[i].arrX > 0)
            {
                if (findteam)
                {
                    jijietype = 1;
                }
                else
                {
                    jijietype = 2;
                }
            }
            if (teamInfoList[i].status != 1)
            {
                flycnt++;
            }
            // The icon and quality are rebuilt from PlayerData.GetTeamInfo(id), not from the list
            // entry. Quality stays -1 without a captain, and refreshMainFleet hides the quality
            // frame because its test is quality > 0.
            TeamInfo caex = PlayerData.GetTeamInfo(teamInfoList[i].id);
            icon = 51000;
            int quality = -1;
            if (caex.leaderId > 0)
            {
                Captain cap = PlayerData.GetCaptain(caex.leaderId);
                HerosDB herodb = GameLocalData.GetHerosDBByID(cap.tmpId);
                icon = herodb.Icon;
                quality = cap.quality;
            }
            mainFleetList.Add(MainFleetData.CreateData(teamInfoList[i].id,
                                                                    icon,
                                                                    teamInfoList[i].name,
                                                                    fleetnum,
                                                                    teamInfoList[i].status,
                                                                    teamInfoList[i].action,
                                                                    pos1,
                                                                    pos2,
                                                                    longtime,
                                                                    maxtime,
                                                                    jijietype,
                                                                    quality,
                                                                    teamInfoList[i].lineid
                                                                 ));

        }
        // Entries in XiefangTeamDic for the island become the second helper list. Their player
        // name comes from roleName rather than xiefangName.
        List<HelperFleetData> otherSideHelpFleetList = new List<HelperFleetData>();
        for (int i = 0; i < PlayerData.XiefangTeamDic[islandid].Count;i++ )
        {
            int fleetnum = 0;
            int icon = 51000;
            for (int j = 0; j < PlayerData.XiefangTeamDic[islandid][i].info.Count; j++)
            {
                fleetnum += PlayerData.XiefangTeamDic[islandid][i].info[j].count;
            }
            int tmpID = 0;
            int captainPinzhi = 0;
            int captainlevel = 0;
            // Here leaderId is passed straight to GetHerosDBByID and stored as the template id.
            // Quality and level come from the entry's own pinzhi and lv fields, not from a Captain
            // lookup.
            if (PlayerData.XiefangTeamDic[islandid][i].leaderId > 0)
            {
                
                icon = GameLocalData.GetHerosDBByID(PlayerData.XiefangTeamDic[islandid][i].leaderId).Icon;
                tmpID = PlayerData.XiefangTeamDic[islandid][i].leaderId;
                captainPinzhi = PlayerData.XiefangTeamDic[islandid][i].pinzhi;
                captainlevel = PlayerData.XiefangTeamDic[islandid][i].lv;
            }
            Vector2 vec = new Vector2(PlayerData.XiefangTeamDic[islandid][i].x, PlayerData.XiefangTeamDic[islandid][i].y);
            otherSideHelpFleetList.Add(HelperFleetData.CreateData(PlayerData.XiefangTeamDic[islandid][i].id,
                                                                  icon, PlayerData.XiefangTeamDic[islandid][i].teamName,
                                                                  fleetnum, PlayerData.XiefangTeamDic[islandid][i].roleName, 
                                                                  vec,tmpID, captainPinzhi, captainlevel));
        }
        // Dockyard usage, dockyard capacity, flycnt and the expedition maximum for the island go
        // in with the four lists. refreshNum later reads them back as space/spaceAll and
        // expidNum/expidMax.
        return FleetMainData.CreateData(PlayerData.GetDockyard(PlayerData.IslandList[PlayerData.MainLandIndex].id), 
                                        PlayerData.GetPlayerDockyardAll(PlayerData.IslandList[PlayerData.MainLandIndex].id),
                                        flycnt, PlayerData.GetExpeditionMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id),
                                        alluseFleetList,
                                        mainFleetList,
                                        mySideHelpFleetList,
                                        otherSideHelpFleetList);
    }

    /// <summary>
    /// Static entry point that opens the screen. It has no instance yet, so it borrows
    /// CoroutineHost to run the bundle load. Once the bundle for UI_FleetMain's resource path is
    /// loaded, callback2 runs before UIFactory.CreateGetUI creates the UI, and callback runs after.
    /// Either callback may be null.
    /// </summary>
    public static void CreateFleetMain(Action callback = null,Action callback2 = null)
    {
        
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();

        List<string> path = new List<string>();
        path.Add(UIFactory.GetResPath<UI_FleetMain>());
        ch.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate
        {
            if (callback2 != null)
            {
                callback2();
            }
            UIFactory.CreateGetUI<UI_FleetMain>();
            if (callback != null)
            {
                callback();
            }


        }));
        

    }
	// Use this for initialization
	void Awake () {
        // Awake only wires handlers, hides the spacing markers and records scroll origins. It
        // builds no rows, so Init must run with data before any list shows content.
        UIEventListener.Get(this.transform.Find("anniu/fanhui").gameObject, "m_bookmark").onClick = delegate
        {

            // The return button goes back through UITool's last-UI stack.
            UITool.ReturnLastUI();


        };
        // The tab buttons only call switchPage. Page 1 shows the dockyard ships and the main
        // fleets, and page 2 shows the wo1fang and wo1fang2 helper lists.
        UIEventListener.Get(this.transform.Find("anniu/wofang/anniu2").gameObject, "m_bookmark").onClick = delegate
        {
            switchPage(1);
            
        };
        UIEventListener.Get(this.transform.Find("anniu/xiefang/anniu2").gameObject, "m_bookmark").onClick = delegate
        {
            switchPage(2);
            
        };




        
        // Switches the bottom bar to index 6. Its callback initialises UI_Factory01 with that
        // panel's own stored scroll and clip values. UI_FleetMain is then added via AddLastUI so
        // the other UI can return here.
        UIEventListener.Get(this.transform.Find("xianzhifeichuan/anniu/gotobuild").gameObject).onClick = delegate
        {
            UIFactory.FindUI<UI_Bottom>().Init(6, delegate
            {
                UI_Factory01 uif = UIFactory.FindUI<UI_Factory01>();
                uif.Init(UI_Factory01.CreateData(), 1,1,1,0, uif.m_ScY1, uif.m_ScY2, uif.m_ClipY1, uif.m_ClipY2,0,0);
                

            });
            UITool.AddLastUI<UI_FleetMain>();
        };


        UIEventListener.Get(this.transform.Find("chuandui/anniu/gotobuild").gameObject).onClick = delegate
        {

            // Blocks creating another team once the island's team count reaches the MaxTeamNumber
            // setting. For example, 5 teams against a setting of 5 shows the hint and returns.
            // int.Parse throws if the setting value is not an integer.
            if (PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id].Count >= int.Parse(GameLocalData.GetSettingDBByParam("MaxTeamNumber").Value))
            {
                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("MaxTeamNumber"));
                return;
            }
            // Player flag 1 decides the second argument to the team-creation popup: an empty
            // string when the flag is set, "AERO" when it is not.
            if (PlayerData.GetFlagValue(1))
            {
                UI_FleetPopup3.CreateFleetPopup3(-1, "");
            }
            else
            {
                UI_FleetPopup3.CreateFleetPopup3(-1, "AERO");
            }
            
            
        };

        // The two labels get colliders so NGUI can deliver clicks to them. Each one opens
        // UI_CaptainQuality with a different localized title.
        UITool.AddBoxCollider(this.transform.Find("xianzhifeichuan/tongshichuaz"));
        UIEventListener.Get(this.transform.Find("xianzhifeichuan/tongshichuaz").gameObject).onClick = delegate
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Expeditionfleet"));

        };

        UITool.AddBoxCollider(this.transform.Find("xianzhifeichuan/xianzhifeichuandi3"));
        UIEventListener.Get(this.transform.Find("xianzhifeichuan/xianzhifeichuandi3").gameObject).onClick = delegate
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Dockspace"));
        };

        // The colour is set first and then cached in m_LblCol. refreshNum restores this cached
        // colour whenever the dockyard is not full, so the two lines must stay in this order.
        this.transform.Find("xianzhifeichuan/kongjian1").GetComponent<UILabel>().color = new Color(0x63 / 255f, 0x4e / 255f, 0x3c / 255f);
        m_LblCol = this.transform.Find("xianzhifeichuan/kongjian1").GetComponent<UILabel>().color;
        // leirong2 and leirong3 serve only as position markers. setUnuseShipBlock measures column
        // and row spacing from them, so they are hidden, while leirong4 stays visible with its
        // collider off.
        this.transform.Find("xianzhifeichuan/sc/ScrollView/leirong2").gameObject.SetActive(false);
        this.transform.Find("xianzhifeichuan/sc/ScrollView/leirong3").gameObject.SetActive(false);
        this.transform.Find("xianzhifeichuan/sc/ScrollView/leirong4").GetComponent<BoxCollider>().enabled = false;

        // di2 is the row-spacing marker for the main-fleet list, read in setMainFleetBlock.
        this.transform.Find("chuandui/sc/ScrollView/di2").gameObject.SetActive(false);
        this.transform.Find("chuandui/sc/ScrollView/di4").GetComponent<BoxCollider>().enabled = false;

        // Each helper list's leirong2 marker gives its row spacing to the matching set*Block
        // method.
        this.transform.Find("wo1fang/sc/ScrollView/leirong2").gameObject.SetActive(false);
        this.transform.Find("wo1fang/sc/ScrollView/leirong3").GetComponent<BoxCollider>().enabled = false;

        this.transform.Find("wo1fang2/sc/ScrollView/leirong2").gameObject.SetActive(false);
        this.transform.Find("wo1fang2/sc/ScrollView/leirong3").GetComponent<BoxCollider>().enabled = false;
        // Each scroll view's starting local y is stored as m_*ScY. The recycling tests in Update
        // add it to their thresholds, so the thresholds stay relative to the view's start.
        this.transform.Find("xianzhifeichuan/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        m_UnuseScY = this.transform.Find("xianzhifeichuan/sc/ScrollView").localPosition.y;

        this.transform.Find("chuandui/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        m_FleetMainScY = this.transform.Find("chuandui/sc/ScrollView").localPosition.y;

        this.transform.Find("wo1fang/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        m_MyHelperFleetScY = this.transform.Find("wo1fang/sc/ScrollView").localPosition.y;

        this.transform.Find("wo1fang2/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        m_OtherHelperFleetScY = this.transform.Find("wo1fang2/sc/ScrollView").localPosition.y;

    }
    /// <summary>
    /// Runs as a coroutine because the page change spans two frames.
    /// </summary>
    void switchPage(int type)
    {

        StartCoroutine(_switchPage(type));
    }

    /// <summary>
    /// Stores the type for refreshFrame, activates the new page's panels and tab states, waits one
    /// frame, then deactivates the old ones. Any type other than 1 or 2 only updates m_Type. When
    /// called through StartCoroutine, everything up to the yield runs immediately.
    /// </summary>
    IEnumerator _switchPage(int type)
    {
        Debug.LogError("_switchPage");
        m_Type = type;
        switch (type)
        {
            case 1:
                this.transform.Find("xianzhifeichuan").gameObject.SetActive(true);
                this.transform.Find("chuandui").gameObject.SetActive(true);
                // On page 1 the wofang tab shows its anniu1 state, and the xiefang tab shows its
                // clickable anniu2.
                this.transform.Find("anniu/wofang/anniu1").gameObject.SetActive(true);
                
                this.transform.Find("anniu/xiefang/anniu2").gameObject.SetActive(true);
               
                // After this frame the old page's panels are hidden and the tab states are
                // swapped.
                yield return null;
                this.transform.Find("wo1fang").gameObject.SetActive(false);
                this.transform.Find("wo1fang2").gameObject.SetActive(false);
                this.transform.Find("anniu/wofang/anniu2").gameObject.SetActive(false);
                this.transform.Find("anniu/xiefang/anniu1").gameObject.SetActive(false);
                break;
            case 2:
                this.transform.Find("wo1fang").gameObject.SetActive(true);
                this.transform.Find("wo1fang2").gameObject.SetActive(true);
                // Page 2 mirrors page 1: the wofang tab becomes clickable and xiefang shows its
                // anniu1 state.
                this.transform.Find("anniu/wofang/anniu2").gameObject.SetActive(true);
               
                this.transform.Find("anniu/xiefang/anniu1").gameObject.SetActive(true);
               
                yield return null;
                this.transform.Find("xianzhifeichuan").gameObject.SetActive(false);
                this.transform.Find("chuandui").gameObject.SetActive(false);
                this.transform.Find("anniu/wofang/anniu1").gameObject.SetActive(false);
                
                
                this.transform.Find("anniu/xiefang/anniu2").gameObject.SetActive(false);
                
                
                
                
                break;
            default:
                break;

        }
    }

    
	// Update is called once per frame

    void Update()
    {

        // Polls on frames 0, 5, 10 and so on of this component's own counter.
        if (m_ticks % 5 == 0)
        {
            // The rebuild is skipped while any of the four lists is being dragged. DataHasRefresh
            // is then not called, so a later fifth frame tries again while DataChange still reads
            // true.
            if (PlayerData.DataChange && !this.transform.Find("wo1fang2/sc/ScrollView").GetComponent<UIScrollView>().isDragging && !this.transform.Find("wo1fang/sc/ScrollView").GetComponent<UIScrollView>().isDragging
                && !this.transform.Find("chuandui/sc/ScrollView").GetComponent<UIScrollView>().isDragging && !this.transform.Find("xianzhifeichuan/sc/ScrollView").GetComponent<UIScrollView>().isDragging)
            {
                // Only m_Data and the counters are refreshed here; no rows are rebuilt. Existing
                // rows show new data only when recycled, clicked, or updated by refreshFleetTime.
                m_Data = CreateData();
                refreshNum(m_Data);
                PlayerData.DataHasRefresh();
            }
            // The countdowns are rewritten every fifth frame, whether or not the data changed.
            refreshFleetTime();
        }
        m_ticks++;

        // Recycles the 20-row pool of the two-column dockyard grid. A row that has scrolled more
        // than one row spacing past the first slot, against the row direction, jumps to the slot
        // after the current window. A row past the tenth row's slot jumps to the slot before it.
        // Each jump moves the window [m_UnuseIndexMin, m_UnuseIndexMax] by one index and keeps its
        // width.
        for (int i = 0; i < m_UnuseObjList.Count; i++)
        {
            Vector3 vec = m_UnuseObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("xianzhifeichuan/sc/ScrollView").localPosition.y > m_UnuseMinY+ m_UnuseScY)
            {
                // Stops at the end of the data. Because m_UnuseIndexMax starts at 19 even with
                // fewer items, short lists never recycle forward.
                if (m_UnuseIndexMax >= m_Data.unuseFleetList.Count - 1)
                    continue;
                m_UnuseIndexMin++;
                m_UnuseIndexMax++;
                // Grid position from the index: the column is index % 2 and the row is index / 2.
                // For example, index 20 lands at column 0, row 10, which is FirstPos plus (0, 10 ×
                // DeltaY).
                m_UnuseObjList[i].transform.localPosition = m_UnuseFirstPos + new Vector3(m_UnuseIndexMax % 2 * m_UnuseDeltaX, m_UnuseIndexMax / 2 * m_UnuseDeltaY, 0);
                refreshUnuseObj(m_UnuseObjList[i], m_Data.unuseFleetList[m_UnuseIndexMax],m_UnuseIndexMax);
                continue;
            }
            vec = m_UnuseObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("xianzhifeichuan/sc/ScrollView").localPosition.y < m_UnuseMaxY + m_UnuseScY)
            {
                // Stops at the start of the data, so the window never goes below index 0.
                if (m_UnuseIndexMin <= 0)
                    continue;
                m_UnuseIndexMin--;
                m_UnuseIndexMax--;
                m_UnuseObjList[i].transform.localPosition = m_UnuseFirstPos + new Vector3(m_UnuseIndexMin % 2 * m_UnuseDeltaX, m_UnuseIndexMin / 2 * m_UnuseDeltaY, 0);
                refreshUnuseObj(m_UnuseObjList[i], m_Data.unuseFleetList[m_UnuseIndexMin],m_UnuseIndexMin);
                continue;
            }
        }
        //fleet main
        for (int i = 0; i < m_FleetMainObjList.Count; i++)
        {
            Vector3 vec = m_FleetMainObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("chuandui/sc/ScrollView").localPosition.y > m_FleetMainMinY + m_FleetMainScY)
            {
                if (m_FleetMainIndexMax >= m_Data.mainFleetList.Count - 1)
                    continue;
                m_FleetMainIndexMin++;
                m_FleetMainIndexMax++;
                // For example, the window moving from 0..5 to 1..6 places the row at FirstPos plus
                // 6 × DeltaY and binds mainFleetList[6].
                m_FleetMainObjList[i].transform.localPosition = m_FleetMainFirstPos + new Vector3(0, m_FleetMainIndexMax * m_FleetMainDeltaY, 0);
                refreshMainFleet(m_FleetMainObjList[i], m_Data.mainFleetList[m_FleetMainIndexMax], m_FleetMainIndexMax);
                continue;
            }
            vec = m_FleetMainObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("chuandui/sc/ScrollView").localPosition.y < m_FleetMainMaxY + m_FleetMainScY)
            {
                if (m_FleetMainIndexMin <= 0)
                    continue;
                m_FleetMainIndexMin--;
                m_FleetMainIndexMax--;
                m_FleetMainObjList[i].transform.localPosition = m_FleetMainFirstPos + new Vector3(0, m_FleetMainIndexMin * m_FleetMainDeltaY, 0);
                refreshMainFleet(m_FleetMainObjList[i], m_Data.mainFleetList[m_FleetMainIndexMin], m_FleetMainIndexMin);
                continue;
            }
        }

        //my side help
        for (int i = 0; i < m_MyHelperFleetObjList.Count; i++)
        {
            Vector3 vec = m_MyHelperFleetObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("wo1fang/sc/ScrollView").localPosition.y > m_MyHelperFleetMinY + m_MyHelperFleetScY)
            {
                if (m_MyHelperFleetIndexMax >= m_Data.mySideHelpFleetList.Count - 1)
                    continue;
                m_MyHelperFleetIndexMin++;
                m_MyHelperFleetIndexMax++;
                m_MyHelperFleetObjList[i].transform.localPosition = m_MyHelperFleetFirstPos + new Vector3(0, m_MyHelperFleetIndexMax * m_MyHelperFleetDeltaY, 0);
                refreshHelperFleetObj(m_MyHelperFleetObjList[i], m_Data.mySideHelpFleetList[m_MyHelperFleetIndexMax], m_MyHelperFleetIndexMax);
                continue;
            }
            vec = m_MyHelperFleetObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("wo1fang/sc/ScrollView").localPosition.y < m_MyHelperFleetMaxY + m_MyHelperFleetScY)
            {
                if (m_MyHelperFleetIndexMin <= 0)
                    continue;
                m_MyHelperFleetIndexMin--;
                m_MyHelperFleetIndexMax--;
                m_MyHelperFleetObjList[i].transform.localPosition = m_MyHelperFleetFirstPos + new Vector3(0, m_MyHelperFleetIndexMin * m_MyHelperFleetDeltaY, 0);
                refreshHelperFleetObj(m_MyHelperFleetObjList[i], m_Data.mySideHelpFleetList[m_MyHelperFleetIndexMin], m_MyHelperFleetIndexMin);
                continue;
            }
        }
        //other side help
        for (int i = 0; i < m_OtherHelperFleetObjList.Count; i++)
        {
            Vector3 vec = m_OtherHelperFleetObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("wo1fang2/sc/ScrollView").localPosition.y > m_OtherHelperFleetMinY + m_OtherHelperFleetScY)
            {
                if (m_OtherHelperFleetIndexMax >= m_Data.otherSideHelpFleetList.Count - 1)
                    continue;
                m_OtherHelperFleetIndexMin++;
                m_OtherHelperFleetIndexMax++;
                m_OtherHelperFleetObjList[i].transform.localPosition = m_OtherHelperFleetFirstPos + new Vector3(0, m_OtherHelperFleetIndexMax * m_OtherHelperFleetDeltaY, 0);
                refreshHelperFleetObj(m_OtherHelperFleetObjList[i], m_Data.otherSideHelpFleetList[m_OtherHelperFleetIndexMax], m_OtherHelperFleetIndexMax);
                continue;
            }
            vec = m_OtherHelperFleetObjList[i].transform.localPosition;
            if (vec.y + this.transform.Find("wo1fang2/sc/ScrollView").localPosition.y < m_OtherHelperFleetMaxY + m_OtherHelperFleetScY)
            {
                if (m_OtherHelperFleetIndexMin <= 0)
                    continue;
                m_OtherHelperFleetIndexMin--;
                m_OtherHelperFleetIndexMax--;
                m_OtherHelperFleetObjList[i].transform.localPosition = m_OtherHelperFleetFirstPos + new Vector3(0, m_OtherHelperFleetIndexMin * m_OtherHelperFleetDeltaY, 0);
                refreshHelperFleetObj(m_OtherHelperFleetObjList[i], m_Data.otherSideHelpFleetList[m_OtherHelperFleetIndexMin], m_OtherHelperFleetIndexMin);
                continue;
            }
        }
    }

    /// <summary>
    /// The caller supplies the data, so it can be built before the screen opens. The chosen page
    /// becomes active before the blocks are built, because _switchPage runs synchronously up to its
    /// yield. m_Data is assigned last, but the block builders use the passed lists, and handlers
    /// read m_Data only when clicked.
    /// </summary>
    public void Init(int type, FleetMainData data)
    {
        switchPage(type);
        refreshNum(data);
        setUnuseShipBlock(data.unuseFleetList);
        setMainFleetBlock(data.mainFleetList);
        setMySideHelpFleetBlock(data.mySideHelpFleetList);
        setOtherSideHelpFleetBlock(data.otherSideHelpFleetList);
        m_Data = data;
    }

    /// <summary>
    /// Rebuilds the snapshot and only the dockyard grid. The counters and fleet lists keep their
    /// current rows.
    /// </summary>
    public void setUnuseShipBlock()
    {
        m_Data = CreateData();
        setUnuseShipBlock(m_Data.unuseFleetList);
    }

    /// <summary>
    /// Rebuilds the snapshot and the three fleet lists, but not the dockyard grid or the counters.
    /// </summary>
    public void setFleetBlock()
    {
        m_Data = CreateData();
        setMainFleetBlock(m_Data.mainFleetList);
        setMySideHelpFleetBlock(m_Data.mySideHelpFleetList);
        setOtherSideHelpFleetBlock(m_Data.otherSideHelpFleetList);
    }


    /// <summary>
    /// Label colour cached in Awake and restored by refreshNum.
    /// </summary>
    private Color m_LblCol;
    /// <summary>
    /// Last page passed to _switchPage, reused by refreshFrame.
    /// </summary>
    private int m_Type;
    /// <summary>
    /// Frame counter for the fifth-frame poll in Update. It counts up from 0 and is never reset.
    /// </summary>
    private long m_ticks;
    #region Unused ships
    /// <summary>
    /// Current snapshot. The Update recycling and every row click handler index into its lists by
    /// the row's parsed name.
    /// </summary>
    private FleetMainData m_Data;
    /// <summary>
    /// Live clones of the dockyard template. They are emptied and refilled by setUnuseShipBlock.
    /// </summary>
    private List<GameObject> m_UnuseObjList = new List<GameObject>();
    /// <summary>
    /// Lowest data index currently bound to a pooled row. Recycling moves it together with
    /// m_UnuseIndexMax.
    /// </summary>
    private int m_UnuseIndexMin = 0;
    /// <summary>
    /// Highest data index the pool is taken to cover. It is set to 19 on rebuild whatever the list
    /// length.
    /// </summary>
    private int m_UnuseIndexMax;
    /// <summary>
    /// Template row's local position, the origin for every grid slot.
    /// </summary>
    private Vector3 m_UnuseFirstPos;
    /// <summary>
    /// Upper recycle threshold: the template's y minus one row spacing.
    /// </summary>
    private float m_UnuseMinY;
    /// <summary>
    /// Lower recycle threshold: the template's y plus nine row spacings, the tenth row of a 20-row,
    /// two-column pool.
    /// </summary>
    private float m_UnuseMaxY;
    /// <summary>
    /// Column spacing, measured from the leirong2 marker to the template.
    /// </summary>
    private float m_UnuseDeltaX;
    /// <summary>
    /// Row spacing, measured from the leirong3 marker to the template. Its sign follows the layout.
    /// </summary>
    private float m_UnuseDeltaY;
    /// <summary>
    /// Scroll view's starting local y, recorded in Awake.
    /// </summary>
    private float m_UnuseScY;
    #endregion
    #region Main fleets
    /// <summary>
    /// Main-fleet pool and window. It matches the dockyard fields, but with one column, six rows
    /// and the maximum index set to 5.
    /// </summary>
    private List<GameObject> m_FleetMainObjList = new List<GameObject>();
    private int m_FleetMainIndexMin = 0;
    private int m_FleetMainIndexMax;
    private Vector3 m_FleetMainFirstPos;
    private float m_FleetMainMinY;
    private float m_FleetMainMaxY;
    private float m_FleetMainDeltaY;
    private float m_FleetMainScY;
    #endregion

    #region My side helper fleets
    /// <summary>
    /// My-side helper pool and window, with six rows.
    /// </summary>
    private List<GameObject> m_MyHelperFleetObjList = new List<GameObject>();
    private int m_MyHelperFleetIndexMin = 0;
    private int m_MyHelperFleetIndexMax;
    private Vector3 m_MyHelperFleetFirstPos;
    private float m_MyHelperFleetMinY;
    private float m_MyHelperFleetMaxY;
    private float m_MyHelperFleetDeltaY;
    private float m_MyHelperFleetScY;
    #endregion
    #region Other side helper fleets
    /// <summary>
    /// Other-side helper pool and window, with six rows.
    /// </summary>
    private List<GameObject> m_OtherHelperFleetObjList = new List<GameObject>();
    private int m_OtherHelperFleetIndexMin = 0;
    private int m_OtherHelperFleetIndexMax;
    private Vector3 m_OtherHelperFleetFirstPos;
    private float m_OtherHelperFleetMinY;
    private float m_OtherHelperFleetMaxY;
    private float m_OtherHelperFleetDeltaY;
    private float m_OtherHelperFleetScY;
    #endregion
    #region Unused ship block
    /// <summary>
    /// Shows dockyard usage as space/spaceAll, in red once usage reaches capacity. For example, 12
    /// of 12 shows "12/12" in red, and 11 of 12 uses the cached colour. It also shows
    /// expidNum/expidMax.
    /// </summary>
    private void refreshNum(FleetMainData data)
    {
        if (data.space >= data.spaceAll)
        {
            this.transform.Find("xianzhifeichuan/kongjian1").GetComponent<UILabel>().color = new Color(1, 0, 0);
        }
        else
        {
            this.transform.Find("xianzhifeichuan/kongjian1").GetComponent<UILabel>().color = m_LblCol;
        }
        this.transform.Find("xianzhifeichuan/kongjian1").GetComponent<UILabel>().text = data.space + "/" + data.spaceAll;
        this.transform.Find("xianzhifeichuan/tongshichuaz1").GetComponent<UILabel>().text = data.expidNum + "/" + data.expidMax;
    }
    /// <summary>
    /// Moves the row under a sibling container named del_obj, creating that container on first use
    /// and then reusing it. The row therefore leaves the list's direct children at once. It is
    /// deactivated and destroyed one frame later.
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
        GameObject.Destroy(obj);
    }

    /// <summary>
    /// Rebuilds the grid from scratch. Old clones go to desObj, and up to 20 new clones are placed,
    /// which resets the window to the top.
    /// </summary>
    void setUnuseShipBlock(List<UnuseFleetData> unuseFleetList)
    {
        for (int i = 0; i < m_UnuseObjList.Count; i++)
        {
            StartCoroutine(desObj(m_UnuseObjList[i]));
        }
        m_UnuseObjList.Clear();
        // The pivot is set on the template before cloning so every clone inherits a left-pivoted
        // name label.
        this.transform.Find("xianzhifeichuan/sc/ScrollView/item/feiji").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        GameObject templeteObj = this.transform.Find("xianzhifeichuan/sc/ScrollView/item").gameObject;
        // The spacings come from the hidden marker objects, so moving leirong2 or leirong3 changes
        // the grid layout.
        float deltaX = this.transform.Find("xianzhifeichuan/sc/ScrollView/leirong2").localPosition.x - templeteObj.transform.localPosition.x;
        float deltaY = this.transform.Find("xianzhifeichuan/sc/ScrollView/leirong3").localPosition.y - templeteObj.transform.localPosition.y;
        templeteObj.SetActive(false);
        // The pool is capped at 20 rows, and larger lists rely on recycling. For example, i = 5
        // lands at column 1, row 2: the template position plus (DeltaX, 2 × DeltaY).
        for (int i = 0; i < unuseFleetList.Count && i < 20; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(templeteObj);
            obj.transform.parent = templeteObj.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = templeteObj.transform.localPosition + new Vector3(i % 2 * deltaX, i / 2 * deltaY, 0);
            obj.SetActive(true);
            m_UnuseObjList.Add(obj);
            refreshUnuseObj(obj, unuseFleetList[i], i);
        }

        m_UnuseIndexMin = 0;
        m_UnuseIndexMax = 19;
        m_UnuseFirstPos = templeteObj.transform.localPosition;
        // The thresholds are fixed relative to the template. The minimum lies one row before the
        // first row, and the maximum lies nine rows after it.
        m_UnuseMinY = templeteObj.transform.localPosition.y - deltaY;
        m_UnuseMaxY = templeteObj.transform.localPosition.y + 9 * deltaY;
        m_UnuseDeltaY = deltaY;
        m_UnuseDeltaX = deltaX;


    }
    /// <summary>
    /// Called both on creation and on every recycle. Assigning onClick replaces the previous
    /// delegate, so a reused row opens UI_GiveupShip for its newly bound data, not the old one.
    /// </summary>
    void refreshUnuseObj(GameObject obj, UnuseFleetData data, int index)
    {
        UIEventListener.Get(obj).onClick = delegate(GameObject btn){
            UI_GiveupShip.OpenUIGiveupShip(data);
        };
        // The name is the data index; recycling and handlers read it back.
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        UITool.ChangeSprIcon(obj.transform.Find("jiaobiao1").GetComponent<UISprite>(), data.typeicon);
        obj.transform.Find("cnt").GetComponent<UILabel>().text = data.cnt.ToString();
        obj.transform.Find("feiji").GetComponent<UILabel>().text = data.name;
    }

    #endregion
    #region Main fleet block
    /// <summary>
    /// Same rebuild pattern as the dockyard grid, with one column and a pool of six. Each clone
    /// gets its row handler and three button handlers once, at creation. Those handlers read the
    /// index from the row's name when clicked, so they stay valid after recycling renames the row.
    /// </summary>
    void setMainFleetBlock(List<MainFleetData> mainFleetList)
    {
        for (int i = 0; i < m_FleetMainObjList.Count; i++)
        {
            StartCoroutine(desObj(m_FleetMainObjList[i]));
        }
        m_FleetMainObjList.Clear();
        // Shows the team count against the raw MaxTeamNumber setting text.
        this.transform.Find("chuandui/anniu/chuanjian1").GetComponent<UILabel>().text = mainFleetList.Count + "/" + GameLocalData.GetSettingDBByParam("MaxTeamNumber").Value;
        GameObject templeteObj = this.transform.Find("chuandui/sc/ScrollView/item1").gameObject;
        float deltaY = this.transform.Find("chuandui/sc/ScrollView/di2").localPosition.y - templeteObj.transform.localPosition.y;
        templeteObj.SetActive(false);
        for (int i = 0; i < mainFleetList.Count && i < 6; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(templeteObj);
            obj.transform.parent = templeteObj.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = templeteObj.transform.localPosition + new Vector3(0f, i * deltaY, 0);
            obj.SetActive(true);
            m_FleetMainObjList.Add(obj);
            refreshMainFleet(obj, mainFleetList[i], i);

            // Row click: lists the team's ships next to the combined totals and opens
            // UI_FleetPopup1.
            UIEventListener.Get(obj, "", false).onClick = delegate(GameObject __obj)
            {
                // Current data index, kept up to date by refreshMainFleet whenever the row is
                // recycled.
                int index = int.Parse(__obj.name);
                Dictionary<int, string> dic = new Dictionary<int, string>();
                List<SpaceShipData> data = new List<SpaceShipData>();

                List<SpaceShipInfo> spaceShipList = PlayerData.SpaceShipDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
                TeamInfo teaminfo = PlayerData.GetTeamInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mainFleetList[index].id);
                
                
                // Each entry maps a ship template to "inTeam|total". It starts as "count|count"
                // for the team's own ships, and dockyard counts are then added to the total. For
                // example, 5 of A in the team plus dock ships A = 3 and B = 4 gives A "5|8" and B
                // "0|4". Dictionary.Add throws if a template appears twice in the team's info.
                for (int k = 0; k < teaminfo.info.Count; k++)
                {
                    dic.Add(teaminfo.info[k].tempId, teaminfo.info[k].count + "|" + teaminfo.info[k].count);
                }
                for (int k = 0; k < spaceShipList.Count; k++)
                {
                    // Units with the SpyUnitID template are left out of the dockyard totals.
                    if (spaceShipList[k].templateId == GameLocalData.SpyUnitID)
                        continue;
                    if (dic.ContainsKey(spaceShipList[k].templateId))
                    {
                        string[] strs = dic[spaceShipList[k].templateId].Split('|');
                        dic[spaceShipList[k].templateId] = strs[0] + "|" + (int.Parse(strs[1]) + spaceShipList[k].count);
                    }
                    else
                    {
                        dic.Add(spaceShipList[k].templateId, "0" + "|" + spaceShipList[k].count);
                    }
                }


                foreach (KeyValuePair<int, string> kvp in dic)
                {
                    string[] strs = kvp.Value.Split('|');
                    data.Add(SpaceShipData.CreateData(kvp.Key,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Icon,
                                                      GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(kvp.Key).Name),
                                                      int.Parse(strs[0]),
                                                      int.Parse(strs[1]),
                                                      GameLocalData.GetPartRecipeDBByTID(kvp.Key).Sequence,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Carry,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).MarchSpeed
                        ));

                }
                TeamInfo teamInfo = PlayerData.GetTeamInfo(m_Data.mainFleetList[index].id);
                CaptainData captainData = null;
                // Captain data is built only when the team has a leader; otherwise null is passed
                // on. CommanderNumber has the form "a|b", giving a + b × level. For example,
                // "10|2" at level 5 gives 20.
                if (teamInfo.leaderId > 0)
                {
                    Captain capinfo = PlayerData.GetCaptain(teamInfo.leaderId);
                    HerosDB db = GameLocalData.GetHerosDBByID(capinfo.tmpId, capinfo.quality);
                    int fleetadd = 0;
                    if (db.CommanderNumber != string.Empty)
                    {
                        string[] strs = db.CommanderNumber.Split('|');
                        fleetadd = int.Parse(strs[0]) + int.Parse(strs[1]) * capinfo.lv;
                    }
                    float carry = 0f;
                    
                    captainData = CaptainData.CreateData(teamInfo.leaderId, capinfo.tmpId, capinfo.star, capinfo.quality, GameLocalData.GetLocalText(db.Name), capinfo.lv, db.Icon, fleetadd, carry, 0, 0, 0, 0, 0);
                }
                // Teams with action 0 get the FleetPopup1Data form, which carries the team id, the
                // TeamUnitNumber setting and the row state. Any other action gets FleetPopup1Data2
                // with just the name, captain and ships.
                if (teamInfo.action == 0)
                {
                    UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data.CreateData(m_Data.mainFleetList[index].id,
                    m_Data.mainFleetList[index].name,
                    captainData,
                    int.Parse(GameLocalData.GetSettingDBByParam("TeamUnitNumber").Value),
                    data,
                    m_Data.mainFleetList[index].state
                    ));
                }
                else
                {
                    
                    UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data2.CreateData(m_Data.mainFleetList[index].name,captainData, data));
                }


                
            };

            //出征按钮
            UIEventListener.Get(obj.transform.Find("chuzheng/chuzhenganniu").gameObject).onClick = delegate(GameObject __obj)
            {
                // The button sits two levels under the row, so the data index is read from its
                // grandparent's name.
                int index = int.Parse(__obj.transform.parent.parent.name);
                List<int> recent = new List<int>();
                List<TransportData> data = new List<TransportData>();

                List<StorageInfo> storageList = PlayerData.StorageInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];

                // The transport list starts with the island's three resource amounts under typedef
                // ids 5, 6 and 7, each with space 1. Every storage item follows with its template
                // id offset by 1000 and the item table's space value. For example, template 200
                // becomes id 1200.
                data.Add(TransportData.CreateData(
                    5,
                    GameLocalData.GetTypedefDBByID(5).icon,
                    GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(5).Name),
                    (int)PlayerData.IslandList[PlayerData.MainLandIndex].kuangshi,
                    0,
                    1
                    ));
                data.Add(TransportData.CreateData(
                    6,
                    GameLocalData.GetTypedefDBByID(6).icon,
                    GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(6).Name),
                    PlayerData.IslandList[PlayerData.MainLandIndex].qiti,
                    0,
                    1
                    ));
                data.Add(TransportData.CreateData(
                    7,
                    GameLocalData.GetTypedefDBByID(7).icon,
                    GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(7).Name),
                    PlayerData.IslandList[PlayerData.MainLandIndex].shiyou,
                    0,
                    1
                    ));
                for (int k = 0; k < storageList.Count; k++)
                {
                    ItemDB itDB = GameLocalData.GetItemDBByID(storageList[k].templateId);
                    data.Add(TransportData.CreateData(
                        storageList[k].templateId + 1000,
                        itDB.Icon1,
                        GameLocalData.GetLocalText(itDB.Name),
                        storageList[k].count,
                        0,
                        itDB.Space
                        ));
                }
                // Finds this team's ships and sums carry × count. It also keeps the lowest march
                // speed after the two speed buffs, so the fleet moves at its slowest ship. For
                // example, buffed speeds 120 and 90 give 90. A team with no ships leaves minSpeed
                // at Int32.MaxValue.
                List<TeamInfo> teamInfoList = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
                int minSpeed = Int32.MaxValue;
                int totalcarry = 0;
                for (int k = 0; k < teamInfoList.Count; k++)
                {
                    if (teamInfoList[k].id == m_Data.mainFleetList[index].id)
                    {
                        for (int j = 0; j < teamInfoList[k].info.Count; j++)
                        {
                            UnitsDB unitdb = GameLocalData.GetUnitsDBByID(teamInfoList[k].info[j].tempId);
                            totalcarry += unitdb.Carry * teamInfoList[k].info[j].count;
                            long speed = unitdb.MarchSpeed;
                            List<GameLocalData.BUFFTYPE> buffList = new List<GameLocalData.BUFFTYPE>();
                            buffList.Add(GameLocalData.BUFFTYPE.AddShipSpe);
                            buffList.Add(GameLocalData.BUFFTYPE.AlShipSpeed);
                            float per = (int)PlayerData.GetTrueNumByBuff(speed, buffList, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
                            if ((int)per < minSpeed)
                                minSpeed = (int)per;
                        }
                        break;
                    }
                }
                TeamInfo teamInfo = PlayerData.GetTeamInfo(m_Data.mainFleetList[index].id);
                if (teamInfo.leaderId > 0)
                {
                    Captain capinfo = PlayerData.GetCaptain(teamInfo.leaderId);
                    HerosDB db = GameLocalData.GetHerosDBByID(capinfo.tmpId, capinfo.quality);

                }
                // Capacity is buffed with AddCarryPer against the mother island, not against the
                // main island used above.
                UI_FleetPopup4.CreateFleetPopup4(FleetPopup4Data.CreateData(m_Data.mainFleetList[index].id,
                m_Data.mainFleetList[index].name,
                null,
                "",
                recent,
                0,
                0,0,
                minSpeed,
                0,
                (int)PlayerData.GetTrueNumByBuff(totalcarry, GameLocalData.BUFFTYPE.AddCarryPer,PlayerData.GetMotherIslandID(),true,0,false),
                "",
                data
                ));
            };
            //召回按钮
            UIEventListener.Get(obj.transform.Find("zhaohui/zhaohuianniu").gameObject).onClick = delegate(GameObject __obj)
            {
                // Recall button handler, reading the index from the grandparent row name like the
                // departure button.
                int _index = int.Parse(__obj.transform.parent.parent.name);
                // Rows with action 13 and state 3 show the CheckUp label (see refreshMainFleet).
                // Here they open UI_Assemble2 with the row's spos/apos truncated to int instead of
                // recalling.
                if (m_Data.mainFleetList[_index].action == 13 && m_Data.mainFleetList[_index].state == 3)
                {
                    UI_Assemble2.Create((int)m_Data.mainFleetList[_index].spos.x, (int)m_Data.mainFleetList[_index].spos.y, (int)m_Data.mainFleetList[_index].apos.x, (int)m_Data.mainFleetList[_index].apos.y);
                }
                else
                {
                    // Other state-3 rows recall after a plain confirmation, with no item cost
                    // shown.
                    if (m_Data.mainFleetList[_index].state == 3)
                    {
                        UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("confirmCallbackFleet"), "", delegate
                        {
                            StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mainFleetList[_index].id, delegate()
                            {
                                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                            }));
                        }));
                    }
                    else
                    {
                        // Other states show a prompt with the item name, owned count and shop
                        // price from the item table. Action 13 uses item id 500020, and anything
                        // else uses 500019.
                        string str = string.Empty;
                        if (m_Data.mainFleetList[_index].action == 13)
                        {
                            ItemDB itemDB = GameLocalData.GetItemDBByID(500020);
                            ShopDB shopDB = GameLocalData.GetShopDBByID(itemDB.Shop);
                            str = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(itemDB.Name), PlayerData.GetItemInfoCnt(500020), shopDB.Price);
                        }
                        else
                        {
                            ItemDB itemDB = GameLocalData.GetItemDBByID(500019);
                            ShopDB shopDB = GameLocalData.GetShopDBByID(itemDB.Shop);
                            str = string.Format(GameLocalData.GetLocalText("zhaohuitips"), GameLocalData.GetLocalText(itemDB.Name), PlayerData.GetItemInfoCnt(500019), shopDB.Price);
                        }

                        if (str!= string.Empty)
                        {
                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, str, "", delegate {
                                StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mainFleetList[_index].id, delegate()
                                {
                                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                                }));
                            }));
                        }
                        else
                        {
                            // If the prompt text is empty, the recall is sent without a prompt.
                            // The button's collider stays off until the success callback turns it
                            // back on, which blocks repeated taps.
                            __obj.GetComponent<BoxCollider>().enabled = false;
                            StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mainFleetList[_index].id, delegate()
                            {
                                __obj.GetComponent<BoxCollider>().enabled = true;
                                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                            }));
                        }

                    }
                }



            };
            // Opens the speed-up popup with the team id, its end time and the seconds value built
            // from the time span. The callback receives the team id, the chosen item and its
            // diamond cost.
            UIEventListener.Get(obj.transform.Find("jiasu/aniu").gameObject).onClick = delegate(GameObject __obj)
            {
                int _index = int.Parse(__obj.transform.parent.parent.name);
                UI_SpeedUpPopup.CreateSpeedUpPopup(m_Data.mainFleetList[_index].id,
                    m_Data.mainFleetList[_index].endtime,
                    m_Data.mainFleetList[_index].seconds,
                    6,
                    6,
                    delegate(long id, int itemid, int cost)
                    {
                        // With none of the item in stock, the player first confirms buying it with
                        // diamonds. The confirmation stops with a Lack message if the diamond
                        // balance is below the cost.
                        if (PlayerData.GetItemInfoCnt(itemid) <= 0)
                        {
                            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("useDiamondBuyItem"),GameLocalData.GetItemDBByID(itemid).Name1,cost), "", delegate
                            {
                                if (PlayerData.RoleInfo.diamond < cost)
                                {
                                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), "", null));
                                    return;
                                }
                                // For rows with jijietype above 0, every LineInfo whose depart and
                                // arrive coordinates equal the row's spos/apos exactly gets its
                                // own JiasuTeam request, using that line's island and team. If
                                // none match, no request is sent.
                                if (m_Data.mainFleetList[_index].jijietype > 0)
                                {
                                    for (int n = 0; n < PlayerData.LineInfoList.Count; n++)
                                    {
                                        if (PlayerData.LineInfoList[n].departX == m_Data.mainFleetList[_index].spos.x &&
                                            PlayerData.LineInfoList[n].departY == m_Data.mainFleetList[_index].spos.y &&
                                            PlayerData.LineInfoList[n].arriveX == m_Data.mainFleetList[_index].apos.x &&
                                            PlayerData.LineInfoList[n].arriveY == m_Data.mainFleetList[_index].apos.y)
                                        {
                                            StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[n].islandid, PlayerData.LineInfoList[n].teamId, itemid, delegate()
                                            {
                                            }));
                                        }
                                    }
                                }
                                else
                                {
                                    // Otherwise a single request goes to the island PlayerData
                                    // reports for the team.
                                    StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                                    {
                                    }));
                                }
                                    
                            }));
                        }
                        else
                        {
                            // Same dispatch when the item is already owned, without the purchase
                            // prompt.
                            if (m_Data.mainFleetList[_index].jijietype > 0)
                            {
                                for (int n = 0; n < PlayerData.LineInfoList.Count; n++)
                                {
                                    if (PlayerData.LineInfoList[n].departX == m_Data.mainFleetList[_index].spos.x &&
                                        PlayerData.LineInfoList[n].departY == m_Data.mainFleetList[_index].spos.y &&
                                        PlayerData.LineInfoList[n].arriveX == m_Data.mainFleetList[_index].apos.x &&
                                        PlayerData.LineInfoList[n].arriveY == m_Data.mainFleetList[_index].apos.y)
                                    {
                                        StartCoroutine(NetCmd.JiasuTeam(PlayerData.LineInfoList[n].islandid, PlayerData.LineInfoList[n].teamId, itemid, delegate()
                                        {
                                        }));
                                    }
                                }
                            }
                            else
                            {
                                StartCoroutine(NetCmd.JiasuTeam(PlayerData.GetTeamIsland(id), id, itemid, delegate()
                                {
                                }));
                            }
                        }

                    }
                    );
            };
        }
        // Resets the window to indices 0..5, matching the first six rows just placed. The
        // thresholds lie one row before the template and five rows after it.
        m_FleetMainIndexMin = 0;
        m_FleetMainIndexMax = 5;
        m_FleetMainFirstPos = templeteObj.transform.localPosition;
        m_FleetMainMinY = templeteObj.transform.localPosition.y - deltaY;
        m_FleetMainMaxY = templeteObj.transform.localPosition.y + 5 * deltaY;
        m_FleetMainDeltaY = deltaY;
    }

    /// <summary>
    /// Binds one main-fleet row and renames it to its data index. A quality of -1, which means no
    /// captain, hides the quality frame.
    /// </summary>
    void refreshMainFleet(GameObject obj, MainFleetData data, int index)
    {
        obj.name = index.ToString();
        if (data.quality > 0)
        {
            UITool.ChangeSmallKuang(obj.transform.Find("iconkuang").GetComponent<UISprite>(), data.quality);
            obj.transform.Find("iconkuang").gameObject.SetActive(true);
        }
        else
        {
            obj.transform.Find("iconkuang").gameObject.SetActive(false);
        }
        
        UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("diyifendui").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("100").GetComponent<UILabel>().text = data.cnt.ToString();


        // The CheckUp text is written only for action 13 with state 3. Nothing resets it for other
        // data, so a reused row keeps whatever it last showed.
        if (data.action == 13 && data.state == 3)
        {
            obj.transform.Find("zhaohui/zhaohui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("CheckUp");
        }
        // State 1 shows kongxian and the departure button and hides the coordinates, status text,
        // speed-up and recall groups.
        if (data.state == 1)
        {
            obj.transform.Find("zuobiao").gameObject.SetActive(false);
            obj.transform.Find("xief").gameObject.SetActive(false);
            obj.transform.Find("kongxian").gameObject.SetActive(true);
            obj.transform.Find("jiasu").gameObject.SetActive(false);
            obj.transform.Find("zhaohui").gameObject.SetActive(false);
            obj.transform.Find("chuzheng").gameObject.SetActive(true);
            
        }
        else
        {
            obj.transform.Find("zuobiao").gameObject.SetActive(true);
            obj.transform.Find("xief").gameObject.SetActive(true);
            obj.transform.Find("kongxian").gameObject.SetActive(false);
            obj.transform.Find("chuzheng").gameObject.SetActive(false);
            // Every state other than 1 shows coordinates and status text. The recall group is
            // hidden only in state 4.
            if(data.state == 4)
            {
                obj.transform.Find("zhaohui").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.Find("zhaohui").gameObject.SetActive(true);
            }
            
            // The target-type name is element 1 of the list GameLocalData returns for the action.
            List<string> ls = GameLocalData.GetstrListByTarType(data.action);
            string targetTypeName = ls[1];
            // State 3 hides the speed-up group and shows the arrival coordinates as "[x, y]".
            // refreshFleetTime writes its countdown into the same zuobiao label for every pooled
            // row.
            if (data.state == 3)
            {
                obj.transform.Find("jiasu").gameObject.SetActive(false);
                obj.transform.Find("zuobiao").GetComponent<UILabel>().text = "[" + data.apos.x + ", " + data.apos.y + "]";
                obj.transform.Find("xief").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("During"), targetTypeName);
                
            }
            else
            {
                //jiasu
                (obj.transform.Find("jiasu") as Transform).localPosition = this.transform.Find("chuandui/sc/ScrollView/item1/jiasu").localPosition;
                // Before each bind, the speed-up group is reset to the template's own jiasu
                // position. A reused row that was shifted for state 4 therefore returns to the
                // normal slot.
                obj.transform.Find("jiasu").gameObject.SetActive(true);
                if (data.state == 2)
                {
                    obj.transform.Find("xief").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Go"), targetTypeName);
                }
                else if (data.state == 4)
                {
                    (obj.transform.Find("jiasu") as Transform).localPosition = this.transform.Find("chuandui/sc/ScrollView/item1/zhaohui").localPosition;
                    // For state 4 the speed-up group has just been moved to the template's zhaohui
                    // position, taking the place of the hidden recall group.
                    obj.transform.Find("xief").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Back"), targetTypeName);
                }
            }
        }
    }
    /// <summary>
    /// Writes each pooled row's remaining time, taken from its current data index, as a countdown.
    /// Values above 3600 use hh:mm:ss and lower values use mm:ss. For example, 3725 gives
    /// "01:02:05", and 3600 gives "60:00".
    /// </summary>
    void refreshFleetTime()
    { 
        for (int i = 0; i < m_FleetMainObjList.Count; i++)
        {
            int index = int.Parse(m_FleetMainObjList[i].name);

            int sec = TimeTools.GetSpanTime(m_Data.mainFleetList[index].endtime) / 10;
            if (sec > 3600)
            {
                m_FleetMainObjList[i].transform.Find("zuobiao").GetComponent<UILabel>().text = (sec / 3600).ToString("00") + ":" + ((sec / 60) % 60).ToString("00") + ":" + (sec % 60).ToString("00");
            }
            else
            {
                m_FleetMainObjList[i].transform.Find("zuobiao").GetComponent<UILabel>().text = (sec / 60).ToString("00") + ":" + (sec % 60).ToString("00");
            }
            
            
        }
    }
    #endregion
    #region My side help fleet block
    /// <summary>
    /// Same rebuild pattern for the helper fleets taken from the player's own teams, with a pool of
    /// six. Each clone gets a row handler and a recall handler.
    /// </summary>
    void setMySideHelpFleetBlock(List<HelperFleetData> mySideHelpFleetList)
    {
        for (int i = 0; i < m_MyHelperFleetObjList.Count; i++)
        {
            StartCoroutine(desObj(m_MyHelperFleetObjList[i]));
        }
        m_MyHelperFleetObjList.Clear();
        GameObject templeteObj = this.transform.Find("wo1fang/sc/ScrollView/item").gameObject;
        float deltaY = this.transform.Find("wo1fang/sc/ScrollView/leirong2").localPosition.y - templeteObj.transform.localPosition.y;
        templeteObj.SetActive(false);
        for (int i = 0; i < mySideHelpFleetList.Count && i < 6; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(templeteObj);
            obj.transform.parent = templeteObj.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = templeteObj.transform.localPosition + new Vector3(0f, i * deltaY, 0);
            obj.SetActive(true);
            m_MyHelperFleetObjList.Add(obj);
            refreshHelperFleetObj(obj, mySideHelpFleetList[i], i);
            // Row click builds a ship list shaped like the main-fleet one. Each entry is stored as
            // "count|0" because no dockyard totals are merged in. Dictionary.Add throws on a
            // repeated template.
            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int index = int.Parse(__obj.name);
                Dictionary<int, string> dic = new Dictionary<int, string>();
                List<SpaceShipData> data = new List<SpaceShipData>();

                TeamInfo teaminfo = PlayerData.GetTeamInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mySideHelpFleetList[index].id);

                for (int k = 0; k < teaminfo.info.Count; k++)
                {
                    dic.Add(teaminfo.info[k].tempId, teaminfo.info[k].count + "|0");
                }

                foreach (KeyValuePair<int, string> kvp in dic)
                {
                    string[] strs = kvp.Value.Split('|');
                    data.Add(SpaceShipData.CreateData(kvp.Key,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Icon,
                                                      GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(kvp.Key).Name),
                                                      int.Parse(strs[0]),
                                                      int.Parse(strs[1]),
                                                      GameLocalData.GetPartRecipeDBByTID(kvp.Key).Sequence,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Carry,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).MarchSpeed
                        ));

                }
                // CaptainData is always created here, so the popup gets an empty object even
                // without a captain. Its fields are filled only when captainTid is above 0.
                CaptainData captainData = new CaptainData();
                if (m_Data.mySideHelpFleetList[index].captainTid > 0)
                {
                    HerosDB db = GameLocalData.GetHerosDBByID(m_Data.mySideHelpFleetList[index].captainTid, m_Data.mySideHelpFleetList[index].captainPinzhi);
                    captainData.icon = db.Icon;
                    captainData.name = GameLocalData.GetLocalText(db.Name);
                    captainData.quality = m_Data.mySideHelpFleetList[index].captainPinzhi;
                    captainData.starNum = db.Star;
                    captainData.tmpid = m_Data.mySideHelpFleetList[index].captainTid;
                    captainData.lv = m_Data.mySideHelpFleetList[index].captainLv;
                }
                UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data2.CreateData(m_Data.mySideHelpFleetList[index].name, captainData, data));
                

            };
            //召回按钮
            UIEventListener.Get(obj.transform.Find("aniu").gameObject).onClick = delegate(GameObject clickobj)
            {
                // The aniu button is a direct child of the row, so the index comes from its
                // parent's name.
                int index = int.Parse(clickobj.transform.parent.name);
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("confirmCallbackFleet"), "", delegate
                {
                    StartCoroutine(NetCmd.TeamReturn(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.mySideHelpFleetList[index].id, delegate()
                    {
                        UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("ReturnTeamSuc"));
                    }));
                }));


            };
        }
        // Resets the window to 0..5 with thresholds one row before the template and five rows
        // after it.
        m_MyHelperFleetIndexMin = 0;
        m_MyHelperFleetIndexMax = 5;
        m_MyHelperFleetFirstPos = templeteObj.transform.localPosition;
        m_MyHelperFleetMinY = templeteObj.transform.localPosition.y - deltaY;
        m_MyHelperFleetMaxY = templeteObj.transform.localPosition.y + 5 * deltaY;
        m_MyHelperFleetDeltaY = deltaY;
    }

    /// <summary>
    /// Shared by both helper lists. It renames the row to its index and shows icon, name, ship
    /// count, player name and "[x, y]" position.
    /// </summary>
    void refreshHelperFleetObj(GameObject obj, HelperFleetData data, int index)
    {
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("diyifendui").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("100").GetComponent<UILabel>().text = data.cnt.ToString();
        obj.transform.Find("wanjia").GetComponent<UILabel>().text = data.otherPlayerName;
        obj.transform.Find("zuobiao").GetComponent<UILabel>().text = "[" +data.pos.x+", "+ data.pos.y + "]";
    }
    #endregion
    #region Other side help fleet block
    /// <summary>
    /// Same rebuild pattern for the XiefangTeamDic fleets. The counter beside the list shows the
    /// entry count against PlayerData.GetTrueNumByBuff applied to a base of 0 with the
    /// AllianceFleet buff.
    /// </summary>
    void setOtherSideHelpFleetBlock(List<HelperFleetData> otherSideHelpFleetList)
    {
        for (int i = 0; i < m_OtherHelperFleetObjList.Count; i++)
        {
            StartCoroutine(desObj(m_OtherHelperFleetObjList[i]));
        }
        m_OtherHelperFleetObjList.Clear();
        this.transform.Find("wo1fang2/di/kexiefanshu").GetComponent<UILabel>().text = otherSideHelpFleetList.Count + "/" + PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.AllianceFleet,PlayerData.IslandList[PlayerData.MainLandIndex].id,true,0,false); 
        GameObject templeteObj = this.transform.Find("wo1fang2/sc/ScrollView/item").gameObject;
        float deltaY = this.transform.Find("wo1fang2/sc/ScrollView/leirong2").localPosition.y - templeteObj.transform.localPosition.y;
        templeteObj.SetActive(false);
        for (int i = 0; i < otherSideHelpFleetList.Count && i < 6; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(templeteObj);
            obj.transform.parent = templeteObj.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = templeteObj.transform.localPosition + new Vector3(0f, i * deltaY, 0);
            obj.SetActive(true);
            m_OtherHelperFleetObjList.Add(obj);
            refreshHelperFleetObj(obj, otherSideHelpFleetList[i], i);

            // Row click lists the fleet's ships as "count|0" and opens the shared popup with the
            // Data2 form.
            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int index = int.Parse(__obj.name);
                Dictionary<int, string> dic = new Dictionary<int, string>();
                List<SpaceShipData> data = new List<SpaceShipData>();

                XiefangInfo xiefanginfo = PlayerData.GetXiefangTeam(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.otherSideHelpFleetList[index].id);

                for (int k = 0; k < xiefanginfo.info.Count; k++)
                {
                    dic.Add(xiefanginfo.info[k].tempId, xiefanginfo.info[k].count + "|0");
                }

                foreach (KeyValuePair<int, string> kvp in dic)
                {
                    string[] strs = kvp.Value.Split('|');
                    data.Add(SpaceShipData.CreateData(kvp.Key,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Icon,
                                                      GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(kvp.Key).Name),
                                                      int.Parse(strs[0]),
                                                      int.Parse(strs[1]),
                                                      GameLocalData.GetPartRecipeDBByTID(kvp.Key).Sequence,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).Carry,
                                                      GameLocalData.GetUnitsDBByID(kvp.Key).MarchSpeed
                                                      ));

                }
                // Unlike the my-side list, the captain is null when there is none. When present,
                // addFleetNum uses the "a|b" CommanderNumber rule: for example, "10|2" at level 3
                // gives 16.
                CaptainData captainData = null;
                if (m_Data.otherSideHelpFleetList[index].captainTid > 0)
                {
                    captainData = new CaptainData();
                    HerosDB db = GameLocalData.GetHerosDBByID(m_Data.otherSideHelpFleetList[index].captainTid, m_Data.otherSideHelpFleetList[index].captainPinzhi);
                    captainData.tmpid = m_Data.otherSideHelpFleetList[index].captainTid;
                    captainData.icon = db.Icon;
                    captainData.name = GameLocalData.GetLocalText(db.Name);
                    captainData.quality = m_Data.otherSideHelpFleetList[index].captainPinzhi;
                    captainData.starNum = db.Star;
                    captainData.lv = m_Data.otherSideHelpFleetList[index].captainLv;
                    captainData.addFleetNum = 0;
                    if (db.CommanderNumber != string.Empty)
                    {
                        string[] strs = db.CommanderNumber.Split('|');
                        captainData.addFleetNum = int.Parse(strs[0]) + int.Parse(strs[1]) * captainData.lv;
                    }
                    captainData.addCarry = 0;
                }
                UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data2.CreateData(m_Data.otherSideHelpFleetList[index].name,captainData, data));
                


            };
            //召回按钮
            UIEventListener.Get(obj.transform.Find("aniu").gameObject).onClick = delegate(GameObject clickobj)
            {
                // Handler for the row's aniu button: the index comes from the parent row. After
                // confirmation, NetCmd.Qianfan is sent with the island id, the fleet id and 0.
                int index = int.Parse(clickobj.transform.parent.name);
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("confirmqianfanFleet"), "", delegate
                {
                    StartCoroutine(NetCmd.Qianfan(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.otherSideHelpFleetList[index].id, 0, delegate()
                    {
                        UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("qianfanTeamSuc"));
                    }));
                }));

            };
        }
        // Resets the window to 0..5 with the same thresholds as the other six-row lists.
        m_OtherHelperFleetIndexMin = 0;
        m_OtherHelperFleetIndexMax = 5;
        m_OtherHelperFleetFirstPos = templeteObj.transform.localPosition;
        m_OtherHelperFleetMinY = templeteObj.transform.localPosition.y - deltaY;
        m_OtherHelperFleetMaxY = templeteObj.transform.localPosition.y + 5 * deltaY;
        m_OtherHelperFleetDeltaY = deltaY;
    }


    #endregion



    /// <summary>
    /// Rebuilds everything: a fresh snapshot passed to Init with the last page type. Every row is
    /// recreated and the page-switch coroutine runs again.
    /// </summary>
    public void refreshFrame()
    {
        Debug.LogError("refreshFrame");
        Init(m_Type, UI_FleetMain.CreateData());

    }
}
