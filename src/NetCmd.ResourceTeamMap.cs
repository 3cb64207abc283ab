/*
 * Client-side request wrappers on the partial NetCmd class. Each coroutine builds a protobuf
 * request and sends it with TcpConnector.SendMsg, then yields on a CmdResponse coroutine started
 * on the coroutine host. That response handler writes the reply into PlayerData, refreshes any
 * open screen found through UIFactory, and calls the caller's callback. RefreshStorage and
 * RefreshRes are synchronous helpers that apply server values to PlayerData and queue any gains
 * into PlayerData.AddItem and PlayerData.AddRes. After success, team creation, deletion, editing
 * and spying start a GetSpaceShipList request, so ship data reloads before their callback runs.
 * The request is always sent before the response is awaited, and callers must drive these
 * enumerators, for example with StartCoroutine.
 */
using com.protobuf.bean;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class NetCmd
{
    /// <summary>
    /// Sends the island id, then overwrites the island's four resource values with the server's
    /// current totals. These are absolute values, not deltas. DataHasChanged runs only after all
    /// four are set, so listeners never see a half-updated island.
    /// </summary>
    public static IEnumerator RefreshResource(long iid)
    {
        CS_GeneteZiyuan msg = new CS_GeneteZiyuan { isLandId = iid };
        TcpConnector.SendMsg<CS_GeneteZiyuan>(TKMsgTypeCL.CS_GeneteZiyuan, msg, false);
        // The handler uses obj.isLandId from the reply, not the iid argument, so the values land
        // on the island the server names.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GeneteZiyuan>(TKMsgTypeCL.CS_GeneteZiyuan, obj => {
            PlayerData.SetIslandCash(obj.isLandId, obj.currentCoin);
            PlayerData.SetIslandGas(obj.isLandId, obj.currentQiti);
            PlayerData.SetIslandOil(obj.isLandId, obj.currentShiyou);
            PlayerData.SetIslandOre(obj.isLandId, obj.currentKuangshi);
            PlayerData.DataHasChanged();
        }, false));
    }

    /// <summary>
    /// Stores nothing from the reply itself. It signals a data change and then hands islandId,
    /// endTime and count to the callback, which may be null.
    /// </summary>
    public static IEnumerator Refresh(long iid, int type, Action<long, long, long> callback)
    {
        CS_Refresh msg = new CS_Refresh {
            islandId = iid,
            type = type
        };
        TcpConnector.SendMsg<CS_Refresh>(TKMsgTypeCL.CS_Refresh, msg, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Refresh>(TKMsgTypeCL.CS_Refresh, delegate (SC_Refresh obj)
        {
            PlayerData.DataHasChanged();
            if (callback != null)
            {
                callback(obj.islandId, obj.endTime, obj.count);
            }
        }, false));
    }

    /// <summary>
    /// Applies a server storage diff for one island in three passes: insert, update, then delete.
    /// Any list may be null to skip that pass. Inserted items and positive count increases are also
    /// appended to PlayerData.AddItem as ITEM rewards, so gains accumulate there; deletions and
    /// decreases add nothing.
    /// </summary>
    public static void RefreshStorage(long isLandId, List<CangkuInfo> insert, List<CangkuInfo> update, List<CangkuInfo> delete)
    {
        if (insert != null)
        {
            // The whole inserted count counts as a gain. Example: inserting templateId 5 with
            // count 3 adds a storage entry with count 3 and a reward with c = 3.
            List<StorageInfo> infolist = new List<StorageInfo>();
            for (int i = 0; i < insert.Count; i++)
            {
                StorageInfo info = new StorageInfo();
                info.itemId = insert[i].itemId;
                info.templateId = insert[i].templateId;
                info.count = insert[i].count;
                infolist.Add(info);
                RewardBean reward = new RewardBean();
                reward.id = insert[i].templateId;
                reward.c = insert[i].count;
                reward.type = RewardType.ITEM;
                PlayerData.AddItem.Add(reward);
            }
            PlayerData.AddStorageInfo(isLandId, infolist);
        }
        if (update != null)
        {
            List<StorageInfo> uinfolist = new List<StorageInfo>();
            for (int i = 0; i < update.Count; i++)
            {
                // The stored entry is found by templateId, not itemId, and is modified in place
                // before UpdateStorageInfo receives it. Because of this, its old count must be
                // read before it is overwritten.
                StorageInfo uinfo = PlayerData.GetStorageInfo(isLandId, update[i].templateId);
                uinfo.itemId = update[i].itemId;
                uinfo.templateId = update[i].templateId;
                // The difference is taken before the overwrite. Example: stored 4 and server 10
                // gives num = 6 and a reward with c = 6; stored 4 and server 2 gives num = -2 and
                // no reward.
                int num = update[i].count - uinfo.count;
                uinfo.count = update[i].count;
                uinfolist.Add(uinfo);
                if (num > 0)
                {
                    RewardBean ureward = new RewardBean();
                    ureward.id = update[i].templateId;
                    ureward.c = num;
                    ureward.type = RewardType.ITEM;
                    PlayerData.AddItem.Add(ureward);
                }
            }
            PlayerData.UpdateStorageInfo(isLandId, uinfolist);
        }
        if (delete != null)
        {
            List<StorageInfo> dinfolist = new List<StorageInfo>();
            for (int i = 0; i < delete.Count; i++)
            {
                // Delete entries are built fresh from the server data; matching them to stored
                // entries is left to DelStorageInfo.
                StorageInfo dinfo = new StorageInfo();
                dinfo.itemId = delete[i].itemId;
                dinfo.templateId = delete[i].templateId;
                dinfo.count = delete[i].count;
                dinfolist.Add(dinfo);
            }
            PlayerData.DelStorageInfo(isLandId, dinfolist);
        }
    }

    /// <summary>
    /// Sets one resource, chosen by casting type to ResourceType, to the server's current value.
    /// value is read only for GuildCoin. Only the ZuanShi, ZiJin, KeJiDian, KuangShi, QiTi and
    /// ShiYou cases compute a delta before storing.
    /// </summary>
    public static void RefreshRes(long iid, int type, long current, long value = 0)
    {
        // num2 stays 0 for every case that computes no delta, and for any type that matches no
        // case, so those never add an AddRes entry.
        long num2 = 0L;
        switch (((ResourceType) type))
        {
            case ResourceType.ZuanShi:
                // The delta is computed before the stored value is replaced. Example: stored 100
                // and current 150 gives num2 = 50.
                num2 = current - PlayerData.RoleInfo.diamond;
                PlayerData.RoleInfo.diamond = current;
                break;

            case ResourceType.ZiJin:
                num2 = current - PlayerData.GetIslandCash(iid);
                PlayerData.SetIslandCash(iid, current);
                break;

            // LianMengZiJin matches a case but changes nothing and leaves num2 at 0.
            case ResourceType.LianMengZiJin:
                break;

            case ResourceType.KeJiDian:
                num2 = current - PlayerData.GetIslandSciencePoint(iid);
                PlayerData.SetIslandSciencePoint(iid, current);
                break;

            case ResourceType.KuangShi:
                num2 = current - PlayerData.GetIslandOre(iid);
                PlayerData.SetIslandOre(iid, current);
                break;

            case ResourceType.QiTi:
                num2 = current - PlayerData.GetIslandGas(iid);
                PlayerData.SetIslandGas(iid, current);
                break;

            case ResourceType.ShiYou:
                num2 = current - PlayerData.GetIslandOil(iid);
                PlayerData.SetIslandOil(iid, current);
                break;

            case ResourceType.Activity:
                // The long current is narrowed to int here, and no gain is recorded.
                PlayerData.HonorPoint = (int) current;
                break;

            case ResourceType.goumai:
                PlayerData.SetGoumai(iid, (int) current);
                break;

            case ResourceType.GuildCoin:
                // The optional value (default 0) feeds the daily count, and current feeds the
                // running total.
                PlayerData.todayGuildCoin = (int) value;
                PlayerData.totalGuildCoin = current;
                break;

            case ResourceType.tili:
            {
                // After the value is stored, the monster detail screen is refreshed if it is open,
                // so it shows the new value.
                PlayerData.SetTili((int) current);
                UI_MonsterDetail detail = UIFactory.FindUI<UI_MonsterDetail>();
                if (detail != null)
                {
                    detail.RefreshTili();
                }
                break;
            }
            case ResourceType.ActivityWeek:
                PlayerData.HonorPointWeek = (int) current;
                break;

            case ResourceType.VipExp:
            {
                // The level is read before and after exp is written. The level-up popup opens only
                // when the second reading is higher, for example 3 then 4. Both screens are
                // re-initialised either way.
                int lv = PlayerData.VipInfo.lv;
                PlayerData.VipInfo.exp = (int) current;
                int num3 = PlayerData.VipInfo.lv;
                UI_Vip vip = UIFactory.FindUI<UI_Vip>();
                if (vip != null)
                {
                    vip.Init();
                }
                UI_Recharge recharge = UIFactory.FindUI<UI_Recharge>();
                if (recharge != null)
                {
                    recharge.Init();
                }
                if (num3 > lv)
                {
                    UI_LoginTips.OpenVipLvUp();
                }
                break;
            }
            case ResourceType.GongXun:
                PlayerData.RoleInfo.gongxun = current;
                break;
        }
        // Only positive deltas are queued; losses and zero changes are dropped. The value is
        // stored as text, for example num2 = 50 becomes "50".
        if (num2 > 0)
        {
            ResBean item = new ResBean {
                type = type,
                value = num2.ToString()
            };
            PlayerData.AddRes.Add(item);
        }
    }

    /// <summary>
    /// info must be non-null because its Count is read directly. Each entry is copied into the
    /// request; on success the team is stored from the reply, and the ship list is then reloaded
    /// before callback runs.
    /// </summary>
    public static IEnumerator CreateTeam(string name, long leaderid, long islandid, List<ZhanjianInfo> info, Action callback)
    {
        CS_CreateTeam msg = new CS_CreateTeam();
        msg.name = name;
        msg.isLandId = islandid;
        msg.leaderId = leaderid;
        int i = 0;
        while (i < info.Count)
        {
            // The qualified name picks the protobuf message type. The unqualified ZhanjianInfo in
            // this file is the type held in TeamInfo.info and in the info parameter.
            com.protobuf.bean.ZhanjianInfo item = new com.protobuf.bean.ZhanjianInfo();
            item.tempId = info[i].tempId;
            item.count = info[i].count;
            msg.info.Add(item);
            i++;
        }
        TcpConnector.SendMsg<CS_CreateTeam>(TKMsgTypeCL.CS_CreateTeam, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CreateTeam>(TKMsgTypeCL.CS_CreateTeam, delegate (SC_CreateTeam rcv)
        {
            // Any errorCode other than 1 goes to DealErr; no local state changes and callback is
            // not invoked.
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else
            {
                // The local team record is built entirely from the reply, not from the request
                // arguments.
                TeamInfo item = new TeamInfo();
                item.id = rcv.info.id;
                item.name = rcv.info.name;
                item.status = (int) rcv.info.status;
                item.action = rcv.info.action;
                item.leaderId = rcv.info.leaderId;
                item.type = (int) rcv.info.type;
                item.endTime = rcv.info.endTime;
                // A leaderId above 0 means a captain was assigned, and that captain's teamId is
                // pointed at the new team.
                if (rcv.info.leaderId > 0L)
                {
                    Captain captain = PlayerData.GetCaptain(rcv.info.leaderId);
                    captain.teamId = item.id;
                }
                item.info = new List<ZhanjianInfo>();
                for (int j = 0; j < rcv.info.info.Count; j++)
                {
                    ZhanjianInfo zji = new ZhanjianInfo();
                    zji.tempId = rcv.info.info[j].tempId;
                    zji.count = rcv.info.info[j].count;
                    item.info.Add(zji);
                }
                PlayerData.AddTeam(rcv.isLandId, item);
                // The fleet screen is refreshed here and again after the ship list arrives, so it
                // updates at once and then again with the reloaded ship data.
                UI_FleetMain ui = UIFactory.FindUI<UI_FleetMain>();
                if (ui != null)
                {
                    ui.refreshFrame();
                }
                // The nested request is started, not yielded. CreateTeam's enumerator therefore
                // finishes once the team is stored, and callback fires later, when the ship list
                // reply arrives.
                CoroutineHost.GetCoroutineHost().StartCoroutine(GetSpaceShipList(rcv.isLandId, delegate (long arg1, List<SpaceShipInfo> arg2)
                {
                    Debug.Log("getSpaceShipList success");
                    PlayerData.InitSpaceShipInfoDic(arg1, arg2);
                    PlayerData.DataHasChanged();
                    if (callback != null)
                    {
                        callback();
                    }
                    UI_FleetMain fleetmain = UIFactory.FindUI<UI_FleetMain>();
                    if (fleetmain != null)
                    {
                        fleetmain.refreshFrame();
                    }
                }));
            }
        }, true));
    }

    /// <summary>
    /// On success, removes the team from the island named in the reply and refreshes the fleet
    /// screen. It then reloads the ship list and calls callback, the same way CreateTeam does. No
    /// captain's teamId is changed here.
    /// </summary>
    public static IEnumerator DeleteTeam(long islandid, long teamid, Action callback)
    {
        CS_JiesanTeam msg = new CS_JiesanTeam();
        msg.isLandId = islandid;
        msg.teamId = teamid;
        TcpConnector.SendMsg<CS_JiesanTeam>(TKMsgTypeCL.CS_JiesanTeam, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiesanTeam>(TKMsgTypeCL.CS_JiesanTeam, delegate (SC_JiesanTeam rcv)
        {
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else
            {
                PlayerData.DelTeam(rcv.isLandId, rcv.teamId);
                UI_FleetMain fleetmain = UIFactory.FindUI<UI_FleetMain>();
                if (fleetmain != null)
                {
                    fleetmain.refreshFrame();
                }
                CoroutineHost.GetCoroutineHost().StartCoroutine(GetSpaceShipList(rcv.isLandId, delegate (long arg1, List<SpaceShipInfo> arg2)
                {
                    Debug.Log("getSpaceShipList success");
                    PlayerData.InitSpaceShipInfoDic(arg1, arg2);
                    PlayerData.DataHasChanged();
                    if (callback != null)
                    {
                        callback();
                    }
                    UI_FleetMain ui = UIFactory.FindUI<UI_FleetMain>();
                    if (ui != null)
                    {
                        ui.refreshFrame();
                    }
                }));
            }
        }, true));
    }

    /// <summary>
    /// Replaces the name, leader and ship list of an existing team. info must be non-null, and the
    /// copy into the request mirrors CreateTeam.
    /// </summary>
    public static IEnumerator EditTeam(long teamid, string name, long leaderid, long islandid, List<ZhanjianInfo> info, Action callback)
    {
        CS_EditTeam msg = new CS_EditTeam();
        msg.teamId = teamid;
        msg.isLandId = islandid;
        msg.leaderId = leaderid;
        msg.name = name;
        int i = 0;
        while (i < info.Count)
        {
            com.protobuf.bean.ZhanjianInfo item = new com.protobuf.bean.ZhanjianInfo();
            item.tempId = info[i].tempId;
            item.count = info[i].count;
            msg.info.Add(item);
            i++;
        }
        TcpConnector.SendMsg<CS_EditTeam>(TKMsgTypeCL.CS_EditTeam, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_EditTeam>(TKMsgTypeCL.CS_EditTeam, delegate (SC_EditTeam rcv)
        {
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else
            {
                // The team is looked up by the reply's island and team ids and mutated in place,
                // so other holders of the same TeamInfo see the change.
                TeamInfo team = PlayerData.GetTeamInfo(rcv.isLandId, rcv.teamId);
                // name comes from the method argument captured by the closure, while the leader
                // and ships come from the reply.
                team.name = name;
                // The old leader is detached before the new one is attached. When the same captain
                // stays leader, for example captain 9, his teamId goes to 0 and then back to
                // rcv.teamId; the reverse order would leave it at 0.
                if (team.leaderId > 0L)
                {
                    Captain captain = PlayerData.GetCaptain(team.leaderId);
                    if (captain != null)
                    {
                        captain.teamId = 0L;
                    }
                }
                team.leaderId = rcv.leaderId;
                if (rcv.leaderId > 0L)
                {
                    Captain captain2 = PlayerData.GetCaptain(rcv.leaderId);
                    if (captain2 != null)
                    {
                        captain2.teamId = rcv.teamId;
                    }
                }
                // The ship list is replaced wholesale, not merged with the old entries.
                team.info = new List<ZhanjianInfo>();
                for (int j = 0; j < rcv.info.Count; j++)
                {
                    ZhanjianInfo zji = new ZhanjianInfo();
                    zji.tempId = rcv.info[j].tempId;
                    zji.count = rcv.info[j].count;
                    team.info.Add(zji);
                }
                // Unlike CreateTeam there is no immediate refresh; the fleet screen updates only
                // after the ship list reload.
                CoroutineHost.GetCoroutineHost().StartCoroutine(GetSpaceShipList(rcv.isLandId, delegate (long arg1, List<SpaceShipInfo> arg2)
                {
                    Debug.Log("getSpaceShipList success");
                    PlayerData.InitSpaceShipInfoDic(arg1, arg2);
                    PlayerData.DataHasChanged();
                    if (callback != null)
                    {
                        callback();
                    }
                    UI_FleetMain ui = UIFactory.FindUI<UI_FleetMain>();
                    if (ui != null)
                    {
                        ui.refreshFrame();
                    }
                }));
            }
        }, true));
    }

    /// <summary>
    /// Fetches one map point using GetNetCoroutineHost instead of GetCoroutineHost. A null reply or
    /// a missing info stores nothing and skips the callback.
    /// </summary>
    public static IEnumerator GetSimpleMap(int x, int y, Action<MapInfo> callback)
    {
        CS_GetSimpleMapPoint msg = new CS_GetSimpleMapPoint();
        msg.x = x;
        msg.y = y;
        TcpConnector.SendMsg<CS_GetSimpleMapPoint>(TKMsgTypeCL.CS_GetSimpleMapPoint, msg, true);
        yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetSimpleMapPoint>(TKMsgTypeCL.CS_GetSimpleMapPoint, delegate (SC_GetSimpleMapPoint obj)
        {
            if (obj != null && obj.info != null)
            {
                // The position comes from the reply's info, not from the requested x and y, and
                // the point is cached through SetMapInfo.
                MapInfo item = CreateMapInfo(obj.info.x, obj.info.y, obj.info);
                PlayerData.SetMapInfo(item.x, item.y, item);
                if (callback != null)
                {
                    callback(item);
                }
                // The FindUI result is used only when CheckUIActived reports the expedition screen
                // active. The redraw uses the whole PlayerData.MapInfoList, not just this point.
                UI_ExpeditionMain expeditionMain = UIFactory.FindUI<UI_ExpeditionMain>();
                if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                {
                    expeditionMain.StartCoroutine(expeditionMain.refreshMap(PlayerData.MapInfoList));
                }
            }
        }, true));
    }
    /// <summary>
    /// Vector2 coordinates are truncated toward zero by the int cast, for example (3.7, -1.2)
    /// becomes (3, -1). Results are not cached, and callback is invoked without a null check.
    /// </summary>
    public static IEnumerator GetSimpleMapPointList(List<Vector2> vecList, Action<List<MapInfo>> callback)
    {
        CS_GetSimpleMapPointList msg = new CS_GetSimpleMapPointList();
        int i = 0;
        while (i < vecList.Count)
        {
            com.protobuf.bean.Pos pos = new com.protobuf.bean.Pos();
            pos.x = (int)vecList[i].x;
            pos.y = (int)vecList[i].y;
            msg.pos.Add(pos);
            i++;
        }
        TcpConnector.SendMsg<CS_GetSimpleMapPointList>(TKMsgTypeCL.CS_GetSimpleMapPointList, msg, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetSimpleMapPointList>(TKMsgTypeCL.CS_GetSimpleMapPointList, delegate (SC_GetSimpleMapPointList obj)
        {
            List<MapInfo> list = new List<MapInfo>();
            for (int j = 0; j < obj.info.Count; j++)
            {
                list.Add(CreateMapInfo(obj.info[j].x, obj.info[j].y, obj.info[j]));
            }
            callback(list);
        }, true));
    }
    /// <summary>
    /// Requests a rectangle of x ± 4 by y ± 6, which is 9 columns by 13 rows, 117 cells. Example: x
    /// = 10 and y = 20 give X 6..14 and Y 14..26.
    /// </summary>
    public static IEnumerator GetMapList(int x, int y, Action<List<MapInfo>> callback)
    {
        CS_GetMapPointList msg = new CS_GetMapPointList {
            beingX = x - 4,
            beingY = y - 6,
            endX = x + 4,
            endY = y + 6
        };
        TcpConnector.SendMsg<CS_GetMapPointList>(TKMsgTypeCL.Get_MapList, msg, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetMapPointList>(TKMsgTypeCL.Get_MapList, delegate (SC_GetMapPointList obj) {
            List<MapInfo> item = new List<MapInfo>();
            // Rows are the outer loop, so the list is row-major: index = (y - beingY) * 9 + (x -
            // beingX). The bounds are read back from the captured msg.
            for (int i = msg.beingY; i <= msg.endY; i++)
            {
                for (int j = msg.beingX; j <= msg.endX; j++)
                {
                    bool flag = false;
                    // Every cell scans the whole reply, so the cost is 117 times the reply count.
                    // If two reply entries share a cell, the first one wins.
                    for (int k = 0; k < obj.info.Count; k++)
                    {
                        if ((obj.info[k].x == j) && (obj.info[k].y == i))
                        {
                            item.Add(CreateMapInfo(j, i, obj.info[k]));
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        // A cell absent from the reply becomes a MapInfo holding only its
                        // coordinates, so the list always has all 117 entries.
                        item.Add(new MapInfo { x = j, y = i });
                    }
                }
            }
            // Replaces the whole cached map list. GetSimpleMap later redraws the expedition screen
            // from this list.
            PlayerData.MapInfoList = item;
            if (callback != null)
            {
                callback(item);
            }
        }, false));
    }

    /// <summary>
    /// Sends the departure order. On success it only calls the optional callback; PlayerData is not
    /// touched here.
    /// </summary>
    public static IEnumerator TeamDepart(long islandId, long teamid, int endX, int endY, int action, Action callback)
    {
        CS_Depart msg = new CS_Depart();
        msg.departIslandId = islandId;
        msg.teamId = teamid;
        msg.endX = endX;
        msg.endY = endY;
        msg.action = action;
        TcpConnector.SendMsg<CS_Depart>(TKMsgTypeCL.CS_Depart, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Depart>(TKMsgTypeCL.CS_Depart, delegate (SC_Depart rcv)
        {
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }

    /// <summary>
    /// Same shape as TeamDepart: errors go to DealErr, and success only calls the optional
    /// callback.
    /// </summary>
    public static IEnumerator TeamReturn(long islandID, long teamid, Action callback)
    {
        CS_Return msg = new CS_Return();
        msg.islandId = islandID;
        msg.teamId = teamid;
        TcpConnector.SendMsg<CS_Return>(TKMsgTypeCL.CS_Return, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Return>(TKMsgTypeCL.CS_Return, delegate (SC_Return rcv)
        {
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else if (callback != null)
            {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// On success, creates a local TeamInfo from fixed field values plus the reply's teamId, time
    /// and count. It is added to the departing island, and the ship list is then reloaded.
    /// </summary>
    public static IEnumerator SpyIsland(long islandID, long unitID, int cnt, int endx, int endy, Action callback)
    {
        CS_Zhencha msg = new CS_Zhencha();
        msg.departIslandId = islandID;
        msg.count = cnt;
        msg.endX = endx;
        msg.endY = endy;
        msg.unitId = unitID;
        TcpConnector.SendMsg<CS_Zhencha>(TKMsgTypeCL.CS_Zhencha, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Zhencha>(TKMsgTypeCL.CS_Zhencha, delegate (SC_Zhencha rcv)
        {
            if (rcv.errorCode != 1)
            {
                DealErr(rcv.errorCode);
            }
            else
            {
                TeamInfo item = new TeamInfo();
                item.id = rcv.teamId;
                // The name is the localized Name of units database entry 1.
                item.name = GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(1).Name);
                item.status = 2;
                item.action = 7;
                // A leaderId of -1 fails the leaderId > 0 checks used elsewhere in this file, so
                // no captain is linked.
                item.leaderId = -1L;
                item.type = 2;
                item.endTime = rcv.time;
                item.info = new List<ZhanjianInfo>();
                ZhanjianInfo info2 = new ZhanjianInfo();
                info2.tempId = 20;
                info2.count = rcv.count;
                item.info.Add(info2);
                PlayerData.AddTeam(rcv.departIslandId, item);
                UI_FleetMain ui = UIFactory.FindUI<UI_FleetMain>();
                if (ui != null)
                {
                    ui.refreshFrame();
                }
                // The fleet screen is refreshed only once, before this reload; the nested callback
                // does not refresh it again.
                CoroutineHost.GetCoroutineHost().StartCoroutine(GetSpaceShipList(rcv.departIslandId, delegate (long arg1, List<SpaceShipInfo> arg2)
                {
                    Debug.Log("getSpaceShipList success");
                    PlayerData.InitSpaceShipInfoDic(arg1, arg2);
                    PlayerData.DataHasChanged();
                    if (callback != null)
                    {
                        callback();
                    }
                }));
            }
        }, true));
    }

    /// <summary>
    /// Converts the reply's id and time pairs into MailIDInfo. callback is invoked unconditionally,
    /// so it must be non-null.
    /// </summary>
    public static IEnumerator GetAllianceIDList(long time, Action<List<MailIDInfo>> callback)
    {
        CS_GetGuildMailIdList msg = new CS_GetGuildMailIdList();
        msg.time = time;
        TcpConnector.SendMsg<CS_GetGuildMailIdList>(TKMsgTypeCL.CS_GetGuildMailIdList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildMailIdList>(TKMsgTypeCL.CS_GetGuildMailIdList, delegate (SC_GetGuildMailIdList obj)
        {
            List<MailIDInfo> data = new List<MailIDInfo>();
            for (int i = 0; i < obj.id.Count; i++)
            {
                MailIDInfo info = new MailIDInfo();
                info.id = obj.id[i].id;
                info.time = obj.id[i].time;
                data.Add(info);
            }
            callback(data);
        }, true));
    }

    /// <summary>
    /// Same conversion as GetAllianceIDList but for a different message type; callback must also be
    /// non-null here.
    /// </summary>
    public static IEnumerator GetMailIDList(long time, Action<List<MailIDInfo>> callback)
    {
        CS_GetMailIdList msg = new CS_GetMailIdList();
        msg.time = time;
        TcpConnector.SendMsg<CS_GetMailIdList>(TKMsgTypeCL.CS_GetMailIdList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetMailIdList>(TKMsgTypeCL.CS_GetMailIdList, delegate (SC_GetMailIdList obj)
        {
            List<MailIDInfo> data = new List<MailIDInfo>();
            for (int i = 0; i < obj.id.Count; i++)
            {
                MailIDInfo info = new MailIDInfo();
                info.id = obj.id[i].id;
                info.time = obj.id[i].time;
                data.Add(info);
            }
            callback(data);
        }, true));
    }

    /// <summary>
    /// Requests the mails in idlist, whose entries are copied in order. Each reply entry's mailId
    /// becomes MailInfo.id.
    /// </summary>
    public static IEnumerator GetMailList(List<long> idlist, Action<List<MailInfo>> callback)
    {
        CS_GetMailList msg = new CS_GetMailList();
        for (int i = 0; i < idlist.Count; i++)
        {
            msg.id.Add(idlist[i]);
        }
        TcpConnector.SendMsg<CS_GetMailList>(TKMsgTypeCL.CS_Mail_GetMailList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetMailList>(TKMsgTypeCL.CS_Mail_GetMailList, delegate (SC_GetMailList obj)
        {
            List<MailInfo> data = new List<MailInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                MailInfo info = new MailInfo();
                info.id = obj.info[i].mailId;
                info.type = obj.info[i].type;
                info.status = obj.info[i].status;
                info.sendTime = obj.info[i].sendTime;
                info.param = obj.info[i].param;
                info.attch = obj.info[i].attch;
                data.Add(info);
            }
            if (callback != null)
            {
                callback(data);
            }
            // DataHasChanged runs after the optional callback, so listeners fire after the caller
            // has handled the list.
            PlayerData.DataHasChanged();
        }, true));
    }

    public static IEnumerator GetMailStatus(Action callback)
    {
        CS_GetMaiStatus msg = new CS_GetMaiStatus();
        TcpConnector.SendMsg<CS_GetMaiStatus>(TKMsgTypeCL.CS_GetMaiStatus, msg, true);
        // The four counts go into slots 0 to 3 of UnreadMailCnt, so that array needs at least four
        // slots.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetMaiStatus>(TKMsgTypeCL.CS_GetMaiStatus, delegate (SC_GetMaiStatus obj)
        {
            PlayerData.UnreadMailCnt[0] = obj.fightReportCount;
            PlayerData.UnreadMailCnt[1] = obj.sysmailCount;
            PlayerData.UnreadMailCnt[2] = obj.guildmailCount;
            PlayerData.UnreadMailCnt[3] = obj.chatCount;
        }, true));
    }

    /// <summary>
    /// Builds one ChatDetailInfo from the reply and passes it, along with the reply's time, to
    /// callback, which is invoked without a null check.
    /// </summary>
    public static IEnumerator OpenChatInfo(long id, long time, int type, Action<ChatDetailInfo, long> callback)
    {
        CS_GetChatInfo msg = new CS_GetChatInfo();
        msg.groupId = id;
        msg.time = time;
        msg.type = type;
        TcpConnector.SendMsg<CS_GetChatInfo>(TKMsgTypeCL.CS_GetChatInfo, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetChatInfo>(TKMsgTypeCL.CS_GetChatInfo, delegate (SC_GetChatInfo obj)
        {
            ChatDetailInfo item = new ChatDetailInfo();
            item.chatID = obj.groupId;
            item.playerID = obj.roleId;
            // roleName is looked up in ChatDic by the requested id, not the reply's groupId, and
            // stays unset when that id is not cached.
            if (PlayerData.ChatDic.ContainsKey(id))
            {
                item.roleName = PlayerData.ChatDic[id].roleName;
            }
            item.chatContentList = new List<ChatContentInfo>();
            for (int i = 0; i < obj.chatInfo.Count; i++)
            {
                ChatContentInfo info = new ChatContentInfo();
                info.icon = obj.chatInfo[i].icon;
                info.time = obj.chatInfo[i].time;
                info.roleid = obj.chatInfo[i].roleId;
                info.attachmentId = obj.chatInfo[i].attachmentId;
                info.attachmentTime = obj.chatInfo[i].attachmentTime;
                // An attachmentId above 0 sets type 1; zero or below sets type 0.
                if (obj.chatInfo[i].attachmentId > 0)
                {
                    info.type = 1;
                }
                else
                {
                    info.type = 0;
                }
                info.content = obj.chatInfo[i].content;
                info.name = obj.chatInfo[i].roleName;
                info.guildname = obj.chatInfo[i].guildName;
                info.contentType = obj.chatInfo[i].type;
                // Both bill types copy the jijieInfo coordinates and treat content as a
                // localization key whose text is a format string. With one {0} placeholder,
                // JIJIEBILL inserts param as received, while MASSBILL inserts GetLocalText(param).
                if (obj.chatInfo[i].type == ChatContentType.JIJIEBILL)
                {
                    info.jijieinfo = new JijieChatInfo();
                    info.jijieinfo.beginX = obj.chatInfo[i].jijieInfo.beginX;
                    info.jijieinfo.beginY = obj.chatInfo[i].jijieInfo.beginY;
                    info.jijieinfo.endX = obj.chatInfo[i].jijieInfo.endX;
                    info.jijieinfo.endY = obj.chatInfo[i].jijieInfo.endY;
                    info.jijieinfo.param = obj.chatInfo[i].jijieInfo.param;
                    info.content = string.Format(GameLocalData.GetLocalText(info.content), info.jijieinfo.param);
                }
                else if (obj.chatInfo[i].type == ChatContentType.MASSBILL)
                {
                    info.jijieinfo = new JijieChatInfo();
                    info.jijieinfo.beginX = obj.chatInfo[i].jijieInfo.beginX;
                    info.jijieinfo.beginY = obj.chatInfo[i].jijieInfo.beginY;
                    info.jijieinfo.endX = obj.chatInfo[i].jijieInfo.endX;
                    info.jijieinfo.endY = obj.chatInfo[i].jijieInfo.endY;
                    info.jijieinfo.param = obj.chatInfo[i].jijieInfo.param;
                    info.content = string.Format(GameLocalData.GetLocalText(info.content), GameLocalData.GetLocalText(info.jijieinfo.param));
                }
                item.chatContentList.Add(info);
            }
            callback(item, obj.time);
        }, true));
    }
}
