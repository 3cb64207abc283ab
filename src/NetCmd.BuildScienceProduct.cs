/*
 * Wraps the server requests for an island's buildings, research, storage, spaceships, teams,
 * production queues and march lines as Unity coroutines on the shared NetCmd class. Each method
 * fills a protobuf request, sends it through TcpConnector.SendMsg, then yields on a CmdResponse
 * coroutine started on the CoroutineHost that waits for the reply under the same TKMsgTypeCL
 * value. The reply handler either copies the protobuf data into client model objects or updates
 * PlayerData in place, then calls the caller's callback. Most handlers then call
 * PlayerData.DataHasChanged, so listeners see the new state only after the callback has run.
 * Because the methods are iterators, nothing is sent until the returned IEnumerator is started or
 * enumerated, so callers must run them as coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.protobuf.bean;
#pragma warning disable 642

public partial class NetCmd
{
    /// <summary>
    /// Requests the research list of one island and turns each entry into a new ScienceInfo,
    /// keeping the server's order. An empty reply list still reaches the callback as an empty list,
    /// not null.
    /// </summary>
    public static System.Collections.IEnumerator GetScienceList(long islandID, Action<long,List<ScienceInfo>> callback)
    {
        CS_Get_KejiList msg = new CS_Get_KejiList();
        msg.isLandId = islandID;
        // The request goes out before the yield, so it is sent as soon as the enumerator first
        // advances, even if the caller stops iterating early.
        TcpConnector.SendMsg<CS_Get_KejiList>(TKMsgTypeCL.CS_Get_KejiList,msg,true);
        // Yielding the started coroutine suspends this method until CmdResponse completes; the
        // lambda runs inside that coroutine when the matching reply arrives, not on this frame.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Get_KejiList>(TKMsgTypeCL.CS_Get_KejiList, (SC_Get_KejiList obj) => {
            List<ScienceInfo> lstInfo = new List<ScienceInfo>();
            for(int i = 0; i < obj.info.Count; i++)
            {
                ScienceInfo info = new ScienceInfo();
                info.id = obj.info[i].id;
                info.tmpId = obj.info[i].tmpId;
                info.endTime = obj.info[i].endTime;
                info.level = obj.info[i].level;
                info.status = obj.info[i].status;
                info.guildHelp = obj.info[i].guildHelp;
                lstInfo.Add(info);
            }
            // The callback receives the island id echoed by the server rather than the islandID
            // argument, so a caller tracking several islands should key on the callback value.
            callback(obj.isLandId, lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Same request and reply flow as GetScienceList, copying the item id, template id and count of
    /// every storage entry into StorageInfo objects for the reply's island.
    /// </summary>
    public static System.Collections.IEnumerator GetStorageInfo(long islandID, Action<long, List<StorageInfo>> callback)
    {
        CS_GetCangkuInfo msg = new CS_GetCangkuInfo();
        msg.isLandId = islandID;
        TcpConnector.SendMsg<CS_GetCangkuInfo>(TKMsgTypeCL.CS_GetCangkuInfo, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetCangkuInfo>(TKMsgTypeCL.CS_GetCangkuInfo, (SC_GetCangkuInfo obj) => {
            List<StorageInfo> lstInfo = new List<StorageInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                StorageInfo info = new StorageInfo();
                info.itemId = obj.info[i].itemId;
                info.templateId = obj.info[i].templateId;
                info.count = obj.info[i].count;
                lstInfo.Add(info);
            }
            callback(obj.isLandId, lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Fetches the spaceship stock of an island; each reply entry becomes one SpaceShipInfo holding
    /// its template id, count and spaceship id.
    /// </summary>
    public static System.Collections.IEnumerator GetSpaceShipList(long islandID, Action<long,List<SpaceShipInfo>> callback)
    {
        CS_GetFeichuanList msg = new CS_GetFeichuanList();
        msg.isLandId = islandID;
        TcpConnector.SendMsg<CS_GetFeichuanList>(TKMsgTypeCL.CS_Get_FeichuanList, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetFeichuanList>(TKMsgTypeCL.CS_Get_FeichuanList, (SC_GetFeichuanList obj) => {
            List<SpaceShipInfo> lstInfo = new List<SpaceShipInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                SpaceShipInfo info = new SpaceShipInfo();
                info.templateId = obj.info[i].templateId;
                info.count = obj.info[i].count;
                info.feichuanId = obj.info[i].feichuanId;
                
                lstInfo.Add(info);
            }
            callback(obj.isLandId, lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    
    /// <summary>
    /// Fetches the island's own teams plus a second list of XiefangInfo entries from the same
    /// reply, and passes both to the callback together. Each team and each XiefangInfo gets its own
    /// newly built ZhanjianInfo list, so no inner list is shared between entries.
    /// </summary>
    public static System.Collections.IEnumerator GetTeamList(long islandID, Action<long,List<TeamInfo>,List<XiefangInfo>> callback)
    {
        CS_GetTeamList msg = new CS_GetTeamList();
        msg.islandId = islandID;
        TcpConnector.SendMsg<CS_GetTeamList>(TKMsgTypeCL.CS_GetTeamList,msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetTeamList>(TKMsgTypeCL.CS_GetTeamList, (SC_GetTeamList obj) => {
            List<TeamInfo> lstInfo = new List<TeamInfo>();
            for(int i = 0; i < obj.info.Count; i++)
            {
                TeamInfo info = new TeamInfo();
                info.id = obj.info[i].id;
                info.name = obj.info[i].name;
                info.status = obj.info[i].status;
                info.action = obj.info[i].action;
                info.leaderId = obj.info[i].leaderId;
                info.type = obj.info[i].type;
                // The server field beginTime is stored as startTime on the client model.
                info.startTime = obj.info[i].beginTime;
                info.endTime = obj.info[i].endTime;
                info.x = obj.info[i].x;
                info.y = obj.info[i].y;
                // Arrival coordinates are filled only when the server sent a target; without one,
                // arrX, arrY, departX and departY keep their defaults and only x and y are set.
                // With a target, the team's current x and y are copied into departX and departY as
                // well.
                if (obj.info[i].target != null)
                {
                    info.arrX = obj.info[i].target.x;
                    info.arrY = obj.info[i].target.y;
                    info.departX = obj.info[i].x;
                    info.departY = obj.info[i].y;
                }
                info.taskID = obj.info[i].taskId;
                info.lineid = obj.info[i].lineId;
                // The xiefang role id and name are copied only when xiefangData is present;
                // otherwise those fields keep their defaults.
                if (obj.info[i].xiefangData != null)
                {
                    info.xiefangid = obj.info[i].xiefangData.roleId;
                    info.xiefangName = obj.info[i].xiefangData.roleName;
                }
                info.info = new List<ZhanjianInfo>();
                // For example, a team with two ZhanjianInfo entries (tempId 5, count 10) and
                // (tempId 7, count 3) gets a list of two new ZhanjianInfo objects with the same
                // values in the same order.
                for(int j = 0; j < obj.info[i].info.Count; j++)
                {
                    ZhanjianInfo jianInfo = new ZhanjianInfo();
                    jianInfo.tempId = obj.info[i].info[j].tempId;
                    jianInfo.count = obj.info[i].info[j].count;
                    info.info.Add(jianInfo);
                }
                lstInfo.Add(info);
            }
            // This second list is built from obj.xiefangInfo and is independent of the teams
            // above; an empty server list still yields an empty list for the callback.
            List<XiefangInfo> xiefangInfos = new List<XiefangInfo>();
            for (int i = 0; i < obj.xiefangInfo.Count; i++)
            {
                XiefangInfo info = new XiefangInfo();
                info.id = obj.xiefangInfo[i].id;
                info.teamName = obj.xiefangInfo[i].teamName;
                info.roleName = obj.xiefangInfo[i].roleName;
                info.leaderId = obj.xiefangInfo[i].leaderId;
                info.lv = obj.xiefangInfo[i].lv;
                info.x = obj.xiefangInfo[i].x;
                info.y = obj.xiefangInfo[i].y;
                info.pinzhi = obj.xiefangInfo[i].pinzhi;
                info.info = new List<ZhanjianInfo>();
                for (int j = 0; j < obj.xiefangInfo[i].info.Count; j++)
                {
                    ZhanjianInfo jianInfo = new ZhanjianInfo();
                    jianInfo.tempId = obj.xiefangInfo[i].info[j].tempId;
                    jianInfo.count = obj.xiefangInfo[i].info[j].count;
                    info.info.Add(jianInfo);
                }
                xiefangInfos.Add(info);
            }

            // This reply type names its island field islandId, unlike the isLandId used by most
            // other replies here.
            callback(obj.islandId, lstInfo, xiefangInfos);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Requests the production queue of one queue type on an island and wraps it in a single
    /// ProductList. Only islandID and type go into the request.
    /// </summary>
    public static System.Collections.IEnumerator GetProductLst(long islandID,int index,int type, Action<long,ProductList> callback)
    {
        CS_GetProductList msg = new CS_GetProductList();
        msg.isLandId = islandID;
        msg.type = type;
        TcpConnector.SendMsg<CS_GetProductList>(TKMsgTypeCL.CS_GetProductList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetProductList>(TKMsgTypeCL.CS_GetProductList, (SC_GetProductList obj) => {
            ProductList lstInfo = new ProductList();
            // The result's index is always set to 0, regardless of the index argument.
            lstInfo.index = 0;
            lstInfo.isLandId = obj.isLandId;
            lstInfo.type = obj.type;
            // The server's start time for the queue is stored as given, and each queued item
            // becomes a ProductInfo holding only its template id and count.
            lstInfo.startTime = obj.startTime;

            for (int i = 0; i < obj.info.Count; i++)
            {
                ProductInfo info = new ProductInfo();
                info.templateId = obj.info[i].templateId;
                info.count = obj.info[i].count;
                lstInfo.info.Add(info);
            }
            callback(obj.isLandId,lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Requests every march line known to the client; the request carries no island id, and the
    /// callback gets only the list.
    /// </summary>
    public static System.Collections.IEnumerator GetLineLst(Action<List<LineInfo>> callback)
    {
        CS_GetLineList msg = new CS_GetLineList();
        TcpConnector.SendMsg<CS_GetLineList>(TKMsgTypeCL.CS_GetLineList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetLineList>(TKMsgTypeCL.CS_GetLineList, (SC_GetLineList obj) => {
            List<LineInfo> lstInfo = new List<LineInfo>();
            for(int i = 0; i < obj.info.Count; i++)
            {
                LineInfo info = new LineInfo();
                info.departX = obj.info[i].departX;
                info.departY = obj.info[i].departY;
                info.arriveX = obj.info[i].arriveX;
                info.arriveY = obj.info[i].arriveY;
                info.time = obj.info[i].time;
                info.teamId = obj.info[i].teamId;
                info.chuzhengType = obj.info[i].chuzhengType;
                info.seconds = obj.info[i].seconds;
                info.action = obj.info[i].action;
                info.jijieType = obj.info[i].jijieType;
                // The server field count is stored under the client field cnt.
                info.cnt = obj.info[i].count;
                info.atkerId = obj.info[i].atkerId;
                info.definerId = obj.info[i].definerId;
                lstInfo.Add(info);
            }
            callback(lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Requests the building list of an island and copies each entry's id, count, end time, level,
    /// status, template id and guildHelp value into a new BuildingInfo.
    /// </summary>
    public static System.Collections.IEnumerator GetBuildingList(long islandID, Action<long,List<BuildingInfo>> callback)
    {
        CS_GetBuildingList msg = new CS_GetBuildingList();
        msg.isLandId = islandID;
        TcpConnector.SendMsg<CS_GetBuildingList>(TKMsgTypeCL.CS_Get_BuildingList, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetBuildingList>(TKMsgTypeCL.CS_Get_BuildingList, (SC_GetBuildingList obj) => {
            List<BuildingInfo> lstInfo = new List<BuildingInfo>();
            for(int i = 0; i < obj.info.Count; i++)
            {
                BuildingInfo info = new BuildingInfo();
                info.id = obj.info[i].id;
                info.count = obj.info[i].count;
                info.endTime = obj.info[i].endTime;
                info.level = obj.info[i].level;
                info.status = obj.info[i].status;
                info.tmpId = obj.info[i].tmpId;
                info.guildHelp = obj.info[i].guildHelp;

                lstInfo.Add(info);
            }
            callback(obj.isLandId,lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Asks the server to create a building from a template id on an island, with a type flag, and
    /// on success builds a BuildingInfo for the new instance. Before the callback it plays the
    /// m_build sound and resets the guild help count for the new building.
    /// </summary>
    public static System.Collections.IEnumerator CreateBuilding(long islandID,int buildingID,int type,Action<long,BuildingInfo> callback)
    {
        CS_CreateBuilding msg = new CS_CreateBuilding();
        msg.isLandId = islandID;
        msg.tmpId = buildingID;
        msg.type = type;
        TcpConnector.SendMsg<CS_CreateBuilding>(TKMsgTypeCL.CS_Create_RoleBuilding, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CreateBuilding>(TKMsgTypeCL.CS_Create_RoleBuilding, (SC_CreateBuilding obj) => {
            // An errorCode of 1 is the only success value; any other code goes to DealErr and the
            // handler returns, so the callback and DataHasChanged are skipped.
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_build", 0f);
            BuildingInfo info = new BuildingInfo();
            info.id = obj.id;
            info.count = 1;
            // The branch uses the type echoed in the reply. Type 0 yields a building at level 0
            // with status 1 and the server's endTime; any other value, say 1, yields level 1 with
            // status 3 and endTime left at its default.
            if (obj.type == 0)
            {
                info.endTime = obj.endTime;
                info.level = 0;
                info.status = 1;
            }
            else
            {
                info.level = 1;
                info.status = 3;
            }
            info.tmpId = obj.tmpId;
            // The help count is reset with the template id here, while the end, upgrade and
            // research handlers pass the instance id.
            PlayerData.SetBuildGuildHelpTimes(obj.tmpId, 0);
            // The first callback argument is the new building's id, not the island id, unlike the
            // list requests.
            callback(obj.id,info);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Tells the server a building's construction or upgrade is over; on success it resets that
    /// building's guild help count and passes the echoed island id and building id to the callback.
    /// </summary>
    public static System.Collections.IEnumerator EndBuilding(long iid,long id,Action<long,long> callback)
    {
        CS_OverBuilding msg = new CS_OverBuilding();
        msg.id = id;
        msg.isLandId = iid;
        // This request and its CmdResponse pass false as the last argument, unlike most requests
        // here that pass true; EndScience, OverUnit and GMCOMMAND also pass false.
        TcpConnector.SendMsg<CS_OverBuilding>(TKMsgTypeCL.CS_OverBuilding, msg,false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OverBuilding>(TKMsgTypeCL.CS_OverBuilding, (SC_OverBuilding obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            PlayerData.SetBuildGuildHelpTimes(obj.id, 0);
            callback(obj.isLandId,obj.id);
            PlayerData.DataHasChanged();
        }, false));
    }
    /// <summary>
    /// Finishes a research item the same way EndBuilding finishes a building, resetting the
    /// research guild help count through SetTechGuildHelpTimes instead.
    /// </summary>
    public static System.Collections.IEnumerator EndScience(long iid,long id,Action<long,long> callback)
    {
        CS_OverKeji msg = new CS_OverKeji();
        msg.id = id;
        msg.isLandId = iid;
        TcpConnector.SendMsg<CS_OverKeji>(TKMsgTypeCL.CS_OverKeji, msg,false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OverKeji>(TKMsgTypeCL.CS_OverKeji, (SC_OverKeji obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            PlayerData.SetTechGuildHelpTimes(obj.id, 0);
            // The island id is read from the reply's islandId field.
            callback(obj.islandId,obj.id);
            PlayerData.DataHasChanged();
        }, false));
    }    
    /// <summary>
    /// Spends count of item itemid to speed up one building; on success the callback receives the
    /// building id and the new end time returned by the server.
    /// </summary>
    public static System.Collections.IEnumerator BuildSpeUp(long iid,long id,int itemid,int count,Action<long,long> callback)
    {
        CS_JiasuBuilding msg = new CS_JiasuBuilding();
        msg.isLandId = iid;
        msg.buildingId = id;
        msg.itemId = itemid;
        msg.count = count;
        TcpConnector.SendMsg<CS_JiasuBuilding>(TKMsgTypeCL.CS_JiasuBuilding, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiasuBuilding>(TKMsgTypeCL.CS_JiasuBuilding, (SC_JiasuBuilding obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback(obj.buildingId,obj.endTime);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Cancels a building's construction or upgrade; on success it plays m_cancel and passes only
    /// the building id to the callback.
    /// </summary>
    public static System.Collections.IEnumerator BuildCancel(long iid,long bid,Action<long> callback)
    {
        CS_CancelBuilding msg = new CS_CancelBuilding();
        msg.isLandId = iid;
        msg.buildingId = bid;
        TcpConnector.SendMsg<CS_CancelBuilding>(TKMsgTypeCL.CS_CancelBuilding, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CancelBuilding>(TKMsgTypeCL.CS_CancelBuilding, (SC_CancelBuilding obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_cancel", 0f);
            callback(obj.buildingId);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Asks the server to lower a building's level; the success path matches BuildCancel, including
    /// the m_cancel sound and a callback with only the building id.
    /// </summary>
    public static System.Collections.IEnumerator BuildLevelDown(long iid, long id, Action<long> callback)
    {
        CS_LevelDownBuilding msg = new CS_LevelDownBuilding();
        msg.isLandId = iid;
        msg.buildingId = id;
        TcpConnector.SendMsg<CS_LevelDownBuilding>(TKMsgTypeCL.CS_LevelDownBuilding, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_LevelDownBuilding>(TKMsgTypeCL.CS_LevelDownBuilding, (SC_LevelDownBuilding obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_cancel", 0f);
            callback(obj.buildingId);
            PlayerData.DataHasChanged();
        }, true));
    }

    /// <summary>
    /// Starts an upgrade of an existing building with a type flag. On success it plays m_build,
    /// resets the building's guild help count, and passes id, end time, type and level from the
    /// reply to the callback.
    /// </summary>
    public static System.Collections.IEnumerator BuildUpgrade(long iid, long id, int type, Action<long, long, int, int> callback)
    {
        CS_UpgradeBuilding msg = new CS_UpgradeBuilding();
        msg.isLandId = iid;
        msg.id = id;
        msg.type = type;
        TcpConnector.SendMsg<CS_UpgradeBuilding>(TKMsgTypeCL.CS_UpgradeBuilding, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_UpgradeBuilding>(TKMsgTypeCL.CS_UpgradeBuilding, (SC_UpgradeBuilding obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_build", 0f);
            PlayerData.SetBuildGuildHelpTimes(obj.id, 0);
            callback(obj.id,obj.endTime,obj.type,obj.lv);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Requests one more production queue of the given type; the request holds only the type.
    /// </summary>
    public static System.Collections.IEnumerator AddFactoryList(long iid,int type,Action callback)
    {
        CS_AddDuilie msg = new CS_AddDuilie();
        msg.type = type;
        TcpConnector.SendMsg<CS_AddDuilie>(TKMsgTypeCL.CS_AddDuilie, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_AddDuilie>(TKMsgTypeCL.CS_AddDuilie, (SC_AddDuilie obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // On success, the local count for this queue type is raised by exactly 1, and the
            // callback takes no arguments.
            PlayerData.AddFactoryProductDic(obj.type, 1);
            callback();
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Starts a research item from a template id; the reply is turned into a ScienceInfo by the
    /// same rule as CreateBuilding.
    /// </summary>
    public static System.Collections.IEnumerator CreateTechnology(long iid,int tid,int type, Action<long,ScienceInfo> callback)
    {
        CS_CreateKeji msg = new CS_CreateKeji();
        msg.isLandId = iid;
        msg.tmpId = tid;
        msg.type = type;
        TcpConnector.SendMsg<CS_CreateKeji>(TKMsgTypeCL.CS_CreateKeji, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CreateKeji>(TKMsgTypeCL.CS_CreateKeji, (SC_CreateKeji obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            ScienceInfo info = new ScienceInfo();
            info.id = obj.id;
            // Type 0 gives a research item at level 0 with status 1 and the server's end time; any
            // other type gives level 1 with status 3 and no end time.
            if (obj.type == 0)
            {
                info.endTime = obj.endTime;
                info.level = 0;
                info.status = 1;
            }
            else
            {
                info.level = 1;
                info.status = 3;
            }
            // The m_tech sound plays only on success, after the error check.
            UITool.PlaySound("m_tech", 0f);
            info.tmpId = obj.tmpId;
            PlayerData.SetTechGuildHelpTimes(obj.id, 0);
            callback(obj.id, info);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Upgrades an existing research item; the flow mirrors BuildUpgrade but plays m_tech and
    /// resets the research guild help count.
    /// </summary>
    public static System.Collections.IEnumerator UpgradeTechnology(long iid,long id,int type, Action<long,long,int,int> callback)
    {
        CS_UpgradeKeji msg = new CS_UpgradeKeji();
        msg.isLandId = iid;
        msg.id = id;
        msg.type = type;
        TcpConnector.SendMsg<CS_UpgradeKeji>(TKMsgTypeCL.CS_UpgradeKeji, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_UpgradeKeji>(TKMsgTypeCL.CS_UpgradeKeji, (SC_UpgradeKeji obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_tech", 0f);
            PlayerData.SetTechGuildHelpTimes(obj.id, 0);
            callback(obj.id,obj.endTime,obj.type,obj.lv);            
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Uses items to speed up one research item; the callback receives the research id and its new
    /// end time from the reply.
    /// </summary>
    public static System.Collections.IEnumerator SpeUpTechnology(long iid,long id,int itemid,int count,Action<long,long> callback)
    {
        CS_JiasuKeji msg = new CS_JiasuKeji();
        msg.isLandId = iid;
        msg.kejiId = id;
        msg.itemId = itemid;
        msg.count = count;
        TcpConnector.SendMsg<CS_JiasuKeji>(TKMsgTypeCL.CS_JiasuKeji, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiasuKeji>(TKMsgTypeCL.CS_JiasuKeji, (SC_JiasuKeji obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback(obj.kejiId,obj.endTime);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Cancels a research item and, on success, passes its id to the callback after playing
    /// m_cancel.
    /// </summary>
    public static System.Collections.IEnumerator CancelTechnology(long iid,long id,Action<long> callback)
    {
        CS_CancelKeji msg = new CS_CancelKeji();
        msg.isLandId = iid;
        msg.kejiId = id;
        TcpConnector.SendMsg<CS_CancelKeji>(TKMsgTypeCL.CS_CancelKeji, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CancelKeji>(TKMsgTypeCL.CS_CancelKeji, (SC_CancelKeji obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            UITool.PlaySound("m_cancel", 0f);
            callback(obj.kejiId);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Uses items to speed up a production queue of the given type, then rebuilds the whole queue
    /// from the reply as a new ProductList, as GetProductLst does.
    /// </summary>
    public static System.Collections.IEnumerator SpeUpProductList(long iid,int type,int itemid,int count,int index,Action<long,ProductList> callback)
    {
        CS_JiasuUnit msg = new CS_JiasuUnit();
        msg.isLandId = iid;
        msg.itemId = itemid;
        msg.type = type;
        msg.count = count;
        TcpConnector.SendMsg<CS_JiasuUnit>(TKMsgTypeCL.CS_JiasuUnit, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiasuUnit>(TKMsgTypeCL.CS_JiasuUnit, (SC_JiasuUnit obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // The result is a new object, not the instance cached in PlayerData, so the caller
            // decides whether to replace the stored queue.
            ProductList lstInfo = new ProductList();
            lstInfo.index = 0;
            lstInfo.isLandId = obj.isLandId;
            lstInfo.type = obj.type;
            lstInfo.startTime = obj.startTime;

            for (int i = 0; i < obj.info.Count; i++)
            {
                ProductInfo info = new ProductInfo();
                info.templateId = obj.info[i].templateId;
                info.count = obj.info[i].count;
                lstInfo.info.Add(info);
            }
            callback(obj.isLandId,lstInfo);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Adds units to a production queue and applies the reply directly to the ProductList cached in
    /// PlayerData. It also refreshes resources and storage from the reply before the callback runs.
    /// </summary>
    public static System.Collections.IEnumerator AddUnit(long isLandId, int type,int tid,int index,int addCnt,Action<long,int,int> callback)
    {
        CS_AddUnit msg = new CS_AddUnit();
        msg.isLandId = isLandId;
        msg.type = type;
        msg.templateId = tid;
        msg.count = addCnt;
        TcpConnector.SendMsg<CS_AddUnit>(TKMsgTypeCL.CS_AddUnit, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_AddUnit>(TKMsgTypeCL.CS_AddUnit, (SC_AddUnit obj) => {
            // On any error code this handler returns without calling DealErr, so neither the cache
            // nor the callback is touched.
            if (obj.errorCode != 1)
            {
                return;
            }

            // GetProductInfo's result is changed in place, so the new start time and counts appear
            // in PlayerData without being stored back.
            ProductList productlst = PlayerData.GetProductInfo(obj.isLandId, obj.type);
            productlst.startTime = obj.startTime;
            bool isAdd = false;
            // The loop does not stop at the first hit, so every entry with the reply's templateId
            // gets the server's count. For example, with entries (A, 3) and (B, 2) and a reply for
            // B with count 5, B becomes 5; a reply for C with count 4 matches nothing.
            for (int i = 0; i < productlst.info.Count; i++)
            {
                if (productlst.info[i].templateId ==obj.templateId)
                {
                    productlst.info[i].count = obj.count;
                    isAdd = true;
                }
            }
            // When nothing matched, a new ProductInfo is appended, so the C case above ends as (A,
            // 3), (B, 2), (C, 4).
            if (!isAdd)
            {
                ProductInfo info = new ProductInfo();
                info.count = obj.count;
                info.templateId = obj.templateId;
                productlst.info.Add(info);
            }

            // Each returned currency is refreshed from its current total, passing 0 as the last
            // argument; a null res list skips the step.
            if (obj.res != null)
            {
                for (int i = 0; i < obj.res.Count; i++)
                {
                    RefreshRes(obj.isLandId, obj.res[i].moneyType, obj.res[i].current, 0);
                }
            }
            // Storage changes come as separate insert, update and delete lists and are applied
            // together in a single RefreshStorage call.
            if (obj.items != null)
            {
                RefreshStorage(obj.isLandId,obj.items.insert, obj.items.update, obj.items.delete);
            }
            // The callback receives the queue's start time, the template id and the unit's new
            // total count, not the amount added.
            callback(obj.startTime, obj.templateId, obj.count);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Removes units from a production queue; the template id goes into the request's id field. On
    /// success it updates the cached queue, then resources and storage, as AddUnit does.
    /// </summary>
    public static System.Collections.IEnumerator MinsUnit(long iid,int index1,int tid,int type,int cnt,Action<long,int,int,int> callback)
    {
        CS_ReduceUnit msg = new CS_ReduceUnit();
        msg.isLandId = iid;
        msg.id = tid;
        msg.type = type;
        msg.count = cnt;
        TcpConnector.SendMsg<CS_ReduceUnit>(TKMsgTypeCL.CS_ReduceUnit, msg,true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ReduceUnit>(TKMsgTypeCL.CS_ReduceUnit, (SC_ReduceUnit obj) => {
            if (obj.errorCode != 1){
                DealErr(obj.errorCode);
                return;
            }

            ProductList productlst = PlayerData.GetProductInfo(obj.isLandId, obj.type);
            // Only the first entry whose templateId equals the reply's id is updated; for example,
            // (A, 5) with a reply count of 2 becomes (A, 2), and a reply count of 0 removes A.
            for (int i = 0; i < productlst.info.Count; i++)
            {
                if (productlst.info[i].templateId == obj.id)
                {
                    productlst.info[i].count = obj.count;

                    if (productlst.info[i].count <= 0)
                    {
                        // Removing inside the loop is followed at once by break, so the shifted
                        // indices are never visited again.
                        productlst.info.RemoveAt(i);
                    }
                    break;
                }
            }
            if (obj.res != null)
            {
                for (int i = 0; i < obj.res.Count; i++)
                {
                    RefreshRes(obj.isLandId, obj.res[i].moneyType, obj.res[i].current, 0);
                }
            }
            if (obj.items != null)
            {
                RefreshStorage(obj.isLandId,obj.items.insert, obj.items.update, obj.items.delete);
            }
            // The second callback argument is always 0, followed by the template id and the
            // remaining count.
            callback(obj.startTime,0,obj.id,obj.count);
            PlayerData.DataHasChanged();
        }, true));
    }
    /// <summary>
    /// Tells the server a production queue of the given type has finished. On success the callback
    /// receives the island id, 0, the queue type and the reply's start time.
    /// </summary>
    public static System.Collections.IEnumerator OverUnit(long iid,int type,int index,Action<long,int,int,long> callback)
    {
        CS_OverUnit msg = new CS_OverUnit();
        msg.isLandId = iid;
        msg.type = type;
        TcpConnector.SendMsg<CS_OverUnit>(TKMsgTypeCL.CS_OverUnit, msg,false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OverUnit>(TKMsgTypeCL.CS_OverUnit, (SC_OverUnit obj) => {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback(obj.isLandId,0,obj.type,obj.startTime);
            PlayerData.DataHasChanged();
        }, false));
    }
    /// <summary>
    /// Sends a GM command string and does not wait for any reply; the single yield return null ends
    /// the coroutine on the next frame.
    /// </summary>
    public static System.Collections.IEnumerator GMCOMMAND(string c)
    {
        CS_GMCommand msg = new CS_GMCommand();
        msg.commond = c;
        TcpConnector.SendMsg<CS_GMCommand>(TKMsgTypeCL.GMCOMMAND_MSG, msg,false);   
        yield return null;
    }
}
