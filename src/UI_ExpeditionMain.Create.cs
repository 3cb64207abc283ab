/*
 * Builds the data for the expedition map screen from the global PlayerData state and opens that
 * screen once its resource bundle has loaded. CreateData gathers the main island's idle fleets,
 * the sailing lines, the latest chat line and the island's resources into one ExpeditionMainData.
 * CreateExpeditionMain and CreateExpeditionMainCourse each load the bundle in a coroutine, create
 * the screen and a UI_MapSky, pass CreateData's result and PlayerData.MapInfoList to Init, and
 * then move both objects to the render-texture layer. In both, callback2 runs before the screen
 * exists and callback runs after Init. SendGetMapList starts the map-list request and calls its
 * callback when the response arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class UI_ExpeditionMain : MonoBehaviour
{
    public enum emChuzhengType { chuzheng = 1 }
    public enum emActionType { collect = 1, station = 2, raid = 3, halt = 4, move = 5, recycle = 6, reconnaissance = 7, jijie = 13 }
    public enum jijietype_ { bloodRaid = 2 }
    /// <summary>
    /// Set to true only by CreateExpeditionMainCourse, right after Init has run.
    /// </summary>
    bool m_CourseMode = false;
    bool m_IsSend = false;
    bool m_IsRefreshMap = false;

    long m_Ticks = 0;
    public static bool s_IsShowTeam = true;
    UISprite m_FootSpr1;
    UISprite m_FootSpr2;
    UISprite m_FootSpr3;

    int m_CutSelectIndex = -1;
    ExpeditionMainData m_Data = null;

    float m_SX = 0;
    float m_SY = 0;

    float m_OffSetX = 0;
    float m_OffSetY = 0;
    Vector3 m_DragDeltaPos = new Vector3(0, 0, 0);
    Vector3 m_Accelerated = new Vector3(0, 0, 0);
    GameObject m_DragObj;
    GameObject m_PathObj;
    GameObject m_LightChoosen;
    GameObject m_ObjDetail;
    List<GameObject> m_TeamList = new List<GameObject>();

    Dictionary<int, GameObject> m_MapObjList = new Dictionary<int, GameObject>();
    List<MapInfo> m_MapInfoList = new List<MapInfo>();
    Dictionary<long, GameObject> m_LineDic = new Dictionary<long, GameObject>();
    Dictionary<GameObject, GameObject> m_LineshipDic = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// Five direction names, from up through the left side to down.
    /// </summary>
    List<string> m_ShipSprName = new List<string> { "up", "leftup", "left", "leftdown", "down" };
    List<MapAreaDB> m_MapSpec = new List<MapAreaDB>();
    List<int> m_AddPosList = new List<int>();

    long m_SelectShipID = 0;

    float m_DragStartFrame = -1;

    float m_SpringFrame = 0;
    bool m_IsMove = false;
    bool m_IsDrag = false;

    int m_MaxX = 0;
    int m_MaxY = 0;

    bool m_IsDisable = false;

    #region Generate Data

    /// <summary>
    /// Reads every value from the static PlayerData, so PlayerData must already hold the main
    /// island, its team list, the line list and the chat state. The x and y values are passed
    /// straight through to ExpeditionMainData.
    /// </summary>
    public static ExpeditionMainData CreateData(int x, int y)
    {
        List<MainFleetData> fleetList = new List<MainFleetData>();
        // Only teams of the island at MainLandIndex are shown; a missing key in TeamDic throws
        // rather than giving an empty list.
        List<TeamInfo> teamList = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];

        List<LineInfo> haveLineList = new List<LineInfo>();

        for (int i = 0; i < teamList.Count; i++)
        {
            // Teams with status 1 and teams that have a task are left out of the fleet list.
            if (teamList[i].status == 1)
                continue;

            if (teamList[i].taskID > 0)
                continue;

            // The ship count is the sum of the team's info counts, unless a matching line replaces
            // it with that line's cnt.
            int num = 0;
            for (int j = 0; j < teamList[i].info.Count; j++)
            {
                num += teamList[i].info[j].count;
            }

            Vector2 startPos = new Vector2(0, 0);
            Vector2 endPos = new Vector2(0, 0);
            int total = 0;
            bool isFindLine = false;
            long endTime = 0;

            // This is integer division, so a span of 125 gives a total of 12. A matching line
            // later replaces it with the line's seconds.
            total = TimeTools.GetSpanTime(teamList[i].startTime, teamList[i].endTime) / 10;
            endTime = teamList[i].endTime;

            // Only the first line whose teamId matches is used, and that line is also recorded in
            // haveLineList.
            for (int j = 0; j < PlayerData.LineInfoList.Count; j++)
            {
                if (PlayerData.LineInfoList[j].teamId == teamList[i].id)
                {
                    total = (int)PlayerData.LineInfoList[j].seconds;
                    startPos = new Vector2((float)PlayerData.LineInfoList[j].departX, (float)PlayerData.LineInfoList[j].departY);
                    endPos = new Vector2((float)PlayerData.LineInfoList[j].arriveX, (float)PlayerData.LineInfoList[j].arriveY);
                    haveLineList.Add(PlayerData.LineInfoList[j]);
                    isFindLine = true;
                    num = PlayerData.LineInfoList[j].cnt;
                    break;
                }
            }

            // For status 3, a team that is not gathering (action 13, jijie) gets its current x and
            // y as the end point, and keeps any start point taken from a line. A gathering team,
            // or any team with arrX above zero, takes both points from its own depart and arrive
            // fields, which overrides the line's positions.
            if (teamList[i].action != 13 && teamList[i].status == 3)
                endPos = new Vector2((float)teamList[i].x, (float)teamList[i].y);
            else
            {
                if (teamList[i].action == 13 && teamList[i].status == 3)
                {
                    startPos = new Vector2((float)teamList[i].departX, (float)teamList[i].departY);
                    endPos = new Vector2((float)teamList[i].arrX, (float)teamList[i].arrY);
                }
                else if (teamList[i].arrX > 0)
                {
                    startPos = new Vector2((float)teamList[i].departX, (float)teamList[i].departY);
                    endPos = new Vector2((float)teamList[i].arrX, (float)teamList[i].arrY);
                }
            }

            // sailType is 0 for gathering teams or when arrX is not positive. Otherwise it is 1 if
            // a line matched and 2 if none did.
            int sailType = 0;

            if (teamList[i].action != 13 && (teamList[i].arrX > 0))
            {
                if (isFindLine)
                    sailType = 1;
                else
                    sailType = 2;
            }

            // Looked up again by id. If the team has a leader, the icon and quality come from the
            // captain's hero template; otherwise they stay at their defaults.
            TeamInfo info = PlayerData.GetTeamInfo(teamList[i].id);
            int icon = 51000;
            int quality = -1;

            if (info.leaderId > 0)
            {
                Captain captain = PlayerData.GetCaptain(info.leaderId);
                HerosDB db = GameLocalData.GetHerosDBByID(captain.tmpId);
                icon = db.Icon;
                quality = captain.quality;
            }

            fleetList.Add(MainFleetData.CreateData(teamList[i].id, icon, teamList[i].name, num, teamList[i].status, teamList[i].action, startPos, endPos, endTime, total, sailType, quality, teamList[i].lineid));
        }

        // Every line becomes map line data, including lines of other players' fleets. The only
        // ones skipped are gathering lines with chuzhengType 3.
        List<MapLineData> mapLineList = new List<MapLineData>();
        for (int i = 0; i < PlayerData.LineInfoList.Count; i++)
        {
            bool isMyFleet = false;

            if (PlayerData.LineInfoList[i].action == 13 && PlayerData.LineInfoList[i].chuzhengType == 3)
                continue;

            mapLineList.Add(MapLineData.CreateData(null,
                PlayerData.LineInfoList[i].teamId, 
                new Vector2((float)PlayerData.LineInfoList[i].departX, (float)PlayerData.LineInfoList[i].departY), 
                new Vector2((float)PlayerData.LineInfoList[i].arriveX, (float)PlayerData.LineInfoList[i].arriveY)
                , PlayerData.LineInfoList[i].speed, PlayerData.LineInfoList[i].time, PlayerData.LineInfoList[i].cnt, (int)PlayerData.LineInfoList[i].seconds, PlayerData.LineInfoList[i].chuzhengType));
        }

        // The tip is "name: content" taken from either the alliance chat or the world chat, chosen
        // by the chat page. It stays empty for any other page.
        string tips = string.Empty;

        if (UI_MainChat.CurPage == -1) // 代表第一次进来聊天框
        {
            // On first entry, alliance chat is preferred whenever the player has an alliance with
            // info. World chat is used only without one, and in both cases only when a sender name
            // is present.
            if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
            {
                if (PlayerData.MyAlliance.chatinfo.lastContentroleName != null && PlayerData.MyAlliance.chatinfo.lastContentroleName != string.Empty)
                {
                    tips = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": " + PlayerData.MyAlliance.chatinfo.lastContent;
                }
            }
            else
            {
                if (PlayerData.WorldChat.lastContentroleName != null && PlayerData.WorldChat.lastContentroleName != string.Empty)
                {
                    tips = PlayerData.WorldChat.lastContentroleName + ": " + PlayerData.WorldChat.lastContent;
                }
            }
        }
        else if (UI_MainChat.CurPage == 2)
        {
            // Pages 2 and 3 do not check the sender name, so the tip is built even when that name
            // is null or empty.
            if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
                tips = PlayerData.MyAlliance.chatinfo.lastContentroleName + ": " + PlayerData.MyAlliance.chatinfo.lastContent;
        }
        else if (UI_MainChat.CurPage == 3)
        {
            tips = PlayerData.WorldChat.lastContentroleName + ": " + PlayerData.WorldChat.lastContent;
        }

        return ExpeditionMainData.CreateData(x, y, PlayerData.Name, PlayerData.Icon, PlayerData.Viplv, PlayerData.Power, 
            PlayerData.GetIslandOre(PlayerData.IslandList[PlayerData.MainLandIndex].id), 
            PlayerData.GetIslandGas(PlayerData.IslandList[PlayerData.MainLandIndex].id), 
            PlayerData.GetIslandOil(PlayerData.IslandList[PlayerData.MainLandIndex].id),
            PlayerData.GetIslandCash(PlayerData.IslandList[PlayerData.MainLandIndex].id), 
            PlayerData.RoleInfo.diamond, PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime, tips, fleetList, mapLineList);
    }

    /// <summary>
    /// Shows the same screen as CreateExpeditionMain, but with fixed map points around the centre
    /// 450,450 and with the course flag set. It shows no waiting indicator.
    /// </summary>
    public static void CreateExpeditionMainCourse(Action callback = null, Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> pathList = new List<string>();

        pathList.Add(UIFactory.GetResPath<UI_ExpeditionMain>());

        host.StartCoroutine(ResourceMgr.LoadResBundle(pathList, () =>
        {
            if (null != callback2)
                callback2();

            UI_ExpeditionMain expeditionMain = UIFactory.CreateGetUI<UI_ExpeditionMain>();
            UI_MapSky sky = UIFactory.CreateGetUI<UI_MapSky>();
            // The sky panel depth here is 0, while CreateExpeditionMain sets it to 1.
            sky.GetComponent<UIPanel>().depth = 0;

            // Each call appends these five entries to the shared PlayerData.MapInfoList, so the
            // points are added to whatever it already holds. Init then receives the whole list.
            MapInfo info = new MapInfo();
            info.templateId = 2001;
            info.x = 451;
            info.y = 452;
            PlayerData.MapInfoList.Add(info);

            info = new MapInfo();
            info.templateId = 5002;
            info.x = 448;
            info.y = 449;
            PlayerData.MapInfoList.Add(info);

            info = new MapInfo();
            info.templateId = 2002;
            info.x = 449;
            info.y = 453;
            PlayerData.MapInfoList.Add(info);

            info = new MapInfo();
            info.templateId = 5011;
            info.x = 450;
            info.y = 448;
            PlayerData.MapInfoList.Add(info);

            // This entry stands for the player's own island, with its name and role id taken from
            // PlayerData.
            info = new MapInfo();
            info.templateId = 1;
            info.x = 450;
            info.y = 450;
            info.iInfo = new IslandPointInfo();
            info.iInfo.name = PlayerData.RoleInfo.name;
            info.iInfo.roleId = PlayerData.Roleid;
            info.iInfo.type = 1;
            info.iInfo.guildID = 0;
            info.iInfo.guildName = string.Empty;
            info.iInfo.guildIcon = -1;
            info.iInfo.hudunType = 1;
            info.iInfo.createTime = 0;
            info.iInfo.level = 1;
            PlayerData.MapInfoList.Add(info);

            // The course flag is set after Init, so Init runs with m_CourseMode still false.
            expeditionMain.Init(CreateData(450, 450), 0, 0, PlayerData.MapInfoList);
            expeditionMain.m_CourseMode = true;

            if (null != callback)
                callback();

            // Switching the layer after callback means that objects created by callback under
            // these roots are moved as well.
            UICommon.SetLayerWithChild(expeditionMain.gameObject, MASK_TYPE.RENDERTEXTURE);
            UICommon.SetLayerWithChild(sky.gameObject, MASK_TYPE.RENDERTEXTURE);
        }));
    }

    /// <summary>
    /// Shows a waiting indicator for the time the bundle takes to load and removes it when the
    /// screen is ready. The map list used is whatever PlayerData.MapInfoList holds at that moment.
    /// </summary>
    public static void CreateExpeditionMain(int x, int y, Action callback = null, Action callback2 = null)
    {
        UI_Waiting.ShowWaiting();

        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> pathList = new List<string>();

        pathList.Add(UIFactory.GetResPath<UI_ExpeditionMain>());

        host.StartCoroutine(ResourceMgr.LoadResBundle(pathList, () =>
        {
            if (null != callback2)
                callback2();

            UI_ExpeditionMain expeditionMain = UIFactory.CreateGetUI<UI_ExpeditionMain>();

            // Init runs before the sky is created, which is the opposite order to the course
            // variant.
            expeditionMain.Init(CreateData(x, y), 0, 0, PlayerData.MapInfoList);

            UI_MapSky sky = UIFactory.CreateGetUI<UI_MapSky>();
            sky.GetComponent<UIPanel>().depth = 1;

            if (null != callback)
                callback();

            UICommon.SetLayerWithChild(expeditionMain.gameObject, MASK_TYPE.RENDERTEXTURE);
            UICommon.SetLayerWithChild(sky.gameObject, MASK_TYPE.RENDERTEXTURE);
            UI_Waiting.DestroyWaiting(false);
        }));
    }

    /// <summary>
    /// The received list is not used here; callback runs only when the response arrives and is
    /// skipped when it is null.
    /// </summary>
    public static void SendGetMapList(int x, int y, Action callback)
    {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetMapList(x, y, (List<MapInfo> obj) =>
        {
            if (null != callback)
                callback();
        }));
    }
    #endregion
}
