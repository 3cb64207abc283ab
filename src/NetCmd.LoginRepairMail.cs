/*
 * Wraps client-server exchanges over TcpConnector as Unity coroutines. Each method builds a
 * protobuf request and sends it, then yields on a coroutine started on the CoroutineHost that
 * waits for the matching response and runs a lambda on it. The lambdas copy protobuf fields into
 * client model objects, update shared static state in PlayerData or ServerData, and then invoke
 * the caller's callback. Any errorCode other than 1 goes to DealErr and the callback is skipped.
 * Because these are iterator methods, nothing is sent until the returned IEnumerator is
 * enumerated, normally through StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class NetCmd
{
    /// <summary>
    /// Builds a client MapInfo from a protobuf map point. The x and y arguments survive only when
    /// pointInfo is null, because a non-null pointInfo overwrites them with its own coordinates.
    /// Each sub-object (iInfo, rInfo, yInfo) is created only when the matching protobuf field is
    /// non-null, so consumers must null-check all three. Example: CreateMapInfo(3, 4, null) returns
    /// x=3 and y=4, with id and templateId left at their defaults and all three sub-objects null.
    /// </summary>
    public static MapInfo CreateMapInfo(int x,int y,com.protobuf.bean.PointInfo pointInfo)
    {
        MapInfo r = new MapInfo();
        r.x = x;
        r.y = y;
        if(pointInfo!=null)
        {
            r.id = pointInfo.id;
            r.templateId = pointInfo.templateId;
            // Coordinates carried by the point replace the x and y arguments assigned just above.
            r.x = pointInfo.x;
            r.y = pointInfo.y;
            if(pointInfo.islandId!=null)
            {
                r.iInfo = new IslandPointInfo();
                r.iInfo.name = pointInfo.islandId.name;
                r.iInfo.icon = pointInfo.islandId.icon;
                r.iInfo.roleId = pointInfo.islandId.roleId;
                r.iInfo.type = pointInfo.islandId.type;
                r.iInfo.guildID = pointInfo.islandId.guildId;
                r.iInfo.guildName = pointInfo.islandId.guildName;
                r.iInfo.guildIcon = pointInfo.islandId.guildIcon;
                r.iInfo.hudunType = pointInfo.islandId.hudunType;
                r.iInfo.createTime = pointInfo.islandId.createTime;
                r.iInfo.level = pointInfo.islandId.level;
                r.iInfo.zhaohuoEndTime = pointInfo.islandId.zhaohuoEndTime;
                // Field names change in transfer here: zhandouli becomes fightP and gongxun
                // becomes honorP. The other island fields keep matching names.
                r.iInfo.fightP = pointInfo.islandId.zhandouli;
                r.iInfo.honorP = pointInfo.islandId.gongxun;
            }
            if(pointInfo.resource!=null)
            {
                r.rInfo = new ResourcePointInfo();
                r.rInfo.roleId = pointInfo.resource.roleId;
            }
            if(pointInfo.yiji!=null)
            {
                r.yInfo = new YiPointInfo();
                r.yInfo.roleId = pointInfo.yiji.roleId;
                r.yInfo.guildId = pointInfo.yiji.guildId;
                r.yInfo.guildName = pointInfo.yiji.guildName;
                r.yInfo.status =  pointInfo.yiji.status;
                r.yInfo.endTime = pointInfo.yiji.endTime;
            }
        }
        return r;
    }
    /// <summary>
    /// Runs InitSimpleEncrypt synchronously before the response coroutine starts, then finishes
    /// only when that nested coroutine does. The callback is handed unchanged to
    /// CmdResSimpleEncrypt, which decides when it runs.
    /// </summary>
    public static IEnumerator GetSimpleEncrypt(Action callback)
    {
        TcpConnector.InitSimpleEncrypt();
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResSimpleEncrypt(callback));
    }
    /// <summary>
    /// An err of -1 is ignored silently. Any other code is turned into text by
    /// GameLocalData.GetErrDes and shown as a hint attached to the CoroutineHost's GameObject.
    /// Every caller in this file calls it only when errorCode is not 1, so 1 is the success code
    /// throughout.
    /// </summary>
    public static void DealErr(int err)
    {
        if(err == -1)
        {
            return;
        }
        UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject,GameLocalData.GetErrDes(err));
    }

    /// <summary>
    /// Sends a platform login with userId, platformId and serverId, then waits for an SC_Login. An
    /// empty userid only logs and ends, so the callback never runs. A null userid is not equal to
    /// string.Empty and is still sent. On success the method stores serverOpenTime in ServerData
    /// and maps roleInfo into a RoleInfo. It then passes userId, roleId, name and that RoleInfo to
    /// the callback.
    /// </summary>
    public static IEnumerator Login_Platform(string userid,string platformId,int serverId, Action<string,long,string,RoleInfo> callback)
    {
        if (userid != string.Empty)
        {
            com.protobuf.bean.CS_Login_Platform sdata = new com.protobuf.bean.CS_Login_Platform();
            sdata.userId = userid;
            sdata.platformId = platformId;
            sdata.serverId = serverId;
            TcpConnector.SendMsg(TKMsgTypeCL.CS_Login_Platform, sdata, true);
            // The response is awaited under the same message type used for sending. The payload
            // type is SC_Login, the same type LoginCmd receives.
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_Login>(TKMsgTypeCL.CS_Login_Platform, (obj) =>
             {
                 // On failure the callback is never invoked, so callers must not wait on it to
                 // continue a login flow.
                 if (obj.errorCode != 1)
                 {
                     DealErr(obj.errorCode);
                     return;
                 }
                 ServerData.ServerOpenTime = obj.serverOpenTime;
                 RoleInfo info = new RoleInfo();
                 info.name = obj.roleInfo.name;
                 info.diamond = obj.roleInfo.diamond;
                 info.firstJoinGuild = obj.roleInfo.firstJoinGuild;
                 info.roleId = obj.roleInfo.roleId;
                 info.userId = obj.roleInfo.userId;
                 // Several fields are renamed in transfer: keji becomes techPoint, shengwang
                 // becomes reputation, xinshouValue becomes courseFlag1, shouchongGiftStatus
                 // becomes firstRechargeReward, and xinshouEndTime becomes endGameCourseTime.
                 // LoginCmd repeats this mapping in a different order, so a RoleInfo change must
                 // be made in both lambdas.
                 info.techPoint = obj.roleInfo.keji;
                 info.needModiName = obj.roleInfo.needModiName;
                 info.reputation = obj.roleInfo.shengwang;
                 info.countryID = obj.roleInfo.countryId;
                 info.fightP = obj.roleInfo.fightScore;
                 info.icon = obj.roleInfo.icon;
                 info.createtime = obj.roleInfo.createTime;
                 info.curLv = obj.roleInfo.lv;
                 info.courseFlag1 = obj.roleInfo.xinshouValue;
                 info.outSide = obj.roleInfo.outside;
                 info.todayGuildCoin = obj.roleInfo.todayGuildCoin;
                 info.totalGuildCoin = obj.roleInfo.totalGuildCoin;
                 info.tili = obj.roleInfo.tili;
                 info.tiliRefresh = obj.roleInfo.tiliRefreshTime;
                 info.searchcount = obj.roleInfo.searchCount;
                 info.tiliusercount = obj.roleInfo.tiliUseCount;
                 info.gongxun = obj.roleInfo.gongxun;
                 info.firstRechargeReward = obj.roleInfo.shouchongGiftStatus;
                 info.loginDays = obj.roleInfo.loginDays;
                info.endGameCourseTime = obj.roleInfo.xinshouEndTime;
                 callback(obj.roleInfo.userId, obj.roleInfo.roleId, obj.roleInfo.name, info);
             }));
        }
        else
        {
            Debug.Log("empty userid");
        }
    }
    /// <summary>
    /// Follows the same flow as Login_Platform but sends CS_Login carrying only userId. The success
    /// lambda copies the same roleInfo fields and also records serverOpenTime before calling back.
    /// </summary>
    public static IEnumerator LoginCmd(string userid, Action<string, long, string,RoleInfo> callback)
    {
        // An empty userid only logs, and no request is sent or callback invoked. A null userid
        // passes this test.
        if (userid != string.Empty)
        {
            com.protobuf.bean.CS_Login sdata = new com.protobuf.bean.CS_Login();
            sdata.userId = userid;
            TcpConnector.SendMsg(TKMsgTypeCL.CS_Login, sdata, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_Login>(TKMsgTypeCL.CS_Login, (obj) =>
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                    return;
                }
                ServerData.ServerOpenTime = obj.serverOpenTime;
                RoleInfo info = new RoleInfo();
                info.name = obj.roleInfo.name;
                info.diamond = obj.roleInfo.diamond;
                info.firstJoinGuild = obj.roleInfo.firstJoinGuild;
                info.roleId = obj.roleInfo.roleId;
                info.userId = obj.roleInfo.userId;
                info.techPoint = obj.roleInfo.keji;
                info.needModiName = obj.roleInfo.needModiName;
                info.reputation = obj.roleInfo.shengwang;
                info.countryID = obj.roleInfo.countryId;
                info.fightP = obj.roleInfo.fightScore;
                info.icon = obj.roleInfo.icon;
                info.createtime = obj.roleInfo.createTime;
                info.curLv = obj.roleInfo.lv;
                info.courseFlag1 = obj.roleInfo.xinshouValue;
                info.outSide = obj.roleInfo.outside;
                info.todayGuildCoin = obj.roleInfo.todayGuildCoin;
                info.totalGuildCoin = obj.roleInfo.totalGuildCoin;
                info.tili = obj.roleInfo.tili;
                info.tiliRefresh = obj.roleInfo.tiliRefreshTime;
                info.searchcount = obj.roleInfo.searchCount;
                info.tiliusercount = obj.roleInfo.tiliUseCount;
                info.firstRechargeReward = obj.roleInfo.shouchongGiftStatus;
                info.loginDays = obj.roleInfo.loginDays;
                info.endGameCourseTime = obj.roleInfo.xinshouEndTime;
                info.gongxun = obj.roleInfo.gongxun;
                callback(obj.roleInfo.userId, obj.roleInfo.roleId, obj.roleInfo.name,info); 
            }));
        }
        else
        {
            Debug.Log("empty userid");
        }
    }
    /// <summary>
    /// Requests the server time without checking any error code, so the callback always receives
    /// obj.time once a reply arrives. This method passes false both to SendMsg and as the extra
    /// CmdResponse argument, where most requests here pass true to SendMsg and omit the extra
    /// argument.
    /// </summary>
    public static IEnumerator GetServerTime(Action<long> callback)
    {
        com.protobuf.bean.CS_GetTime sdata = new com.protobuf.bean.CS_GetTime();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetTime, sdata, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetTime>(TKMsgTypeCL.CS_GetTime, (obj) =>
        {
            ServerData.ServerTime = obj.time;
            // Pairs the server time with the local tick count at the moment the reply is handled.
            // DateTime.Now.Ticks counts 100-nanosecond units of local time, which need not share a
            // unit or epoch with obj.time.
            ServerData.LoginTime = DateTime.Now.Ticks;
            callback(obj.time);
        },false));
    }

    /// <summary>
    /// 同步到服务器端数据
    /// </summary>
    /// <param name="action">Action.</param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GameAction(int action, Action callback)
    {
        // Sends the role action without waiting for any reply. The coroutine yields a single
        // frame, and the callback parameter is never invoked.
        com.protobuf.bean.CS_RoleAction msg = new com.protobuf.bean.CS_RoleAction();
        msg.type = action;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_RoleAction, msg, false);
        yield return null;
    }

    /// <summary>
    /// 获取岛或城市的BUFF信息
    /// </summary>
    /// <param name="islandID">Island I.</param>
    /// <param name="type">Type. 0 岛  1 城市</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator GetBufferList(long islandID,int type, Action<List<BufferInfo>> callback)
    {
        // Builds one BufferInfo per response entry, in response order. An empty bufInfo gives an
        // empty list, not null. The response has no error check here.
        com.protobuf.bean.CS_GetBufList buffMsg = new com.protobuf.bean.CS_GetBufList();
        buffMsg.isLandId = islandID;
        buffMsg.type = type;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetBufList, buffMsg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetBufList>(TKMsgTypeCL.CS_GetBufList, (obj) =>
        {
            List<BufferInfo> bufInfoArray = new List<BufferInfo>();
            for (int i = 0; i < obj.bufInfo.Count; i++)
            {
                BufferInfo bufInfo = new BufferInfo();
                bufInfo.bufId = obj.bufInfo[i].bufId;
                bufInfo.expiredTime = obj.bufInfo[i].expiredTime;
                bufInfo.subtype = obj.bufInfo[i].subType;
                bufInfo.begintime = obj.bufInfo[i].beginTime;
                bufInfoArray.Add(bufInfo);
            }
            callback(bufInfoArray);
            // DataHasChanged runs after the callback, so the callback sees the new list before the
            // change is signalled.
            PlayerData.DataHasChanged();
        }));
    }

    /// <summary>
    /// 获取维修厂的状态
    /// </summary>
    /// <param name="iid"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GetWeixiuchang(long iid, Action callback)
    {
        // Stores the damaged ship list and the repair end time in PlayerData. Both are keyed by
        // the isLandId echoed in the response, not by the iid argument. The callback is optional
        // and null-checked.
        com.protobuf.bean.CS_GetWeixiuchang msg = new com.protobuf.bean.CS_GetWeixiuchang();
        msg.isLandId = iid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetWeixiuchang, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetWeixiuchang>(TKMsgTypeCL.CS_GetWeixiuchang, (obj) =>
        {
            List<ZhansunFeichuanInfo> shipArray = new List<ZhansunFeichuanInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                ZhansunFeichuanInfo ship = new ZhansunFeichuanInfo();
                ship.templateId = obj.info[i].templateId;
                ship.count = obj.info[i].count;
                // count2 is copied separately from count. Weixiu and EndWeixiu later rewrite
                // count2 on the PlayerData.RepairList entries matched by island and templateId.
                ship.count2 = obj.info[i].count2;
				ship.id = obj.info[i].id;
                shipArray.Add(ship);
            }
            PlayerData.AddInjureShipList(obj.isLandId, shipArray);
            RepairShipInfo repairInfo = new RepairShipInfo();
            repairInfo.endTime = obj.endTime;
            PlayerData.AddInjureInfo(obj.isLandId, repairInfo);
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// 请求维修战船
    /// </summary>
    /// <param name="iid">Iid.</param>
    /// <param name="type">Type. 0 开始维修  1 修改维修单</param>
    /// <param name="weixiulist">Weixiulist. 维修战船列表</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator Weixiu(long iid, int type, List<ZhansunFeichuanInfo> weixiulist, Action callback)
    {
        // Sends templateId and count for every ship in weixiulist. count2 and id are not sent.
        // weixiulist is dereferenced before anything is sent, so it must not be null.
        com.protobuf.bean.CS_Weixiu msg = new com.protobuf.bean.CS_Weixiu();
        msg.islandId = iid;
        msg.type = type;
        for (int i = 0; i < weixiulist.Count; i++)
        {
            com.protobuf.bean.ZhansunFeichuanInfo info = new com.protobuf.bean.ZhansunFeichuanInfo();
            info.templateId = weixiulist[i].templateId;
            info.count = weixiulist[i].count;
            msg.weixiu.Add(info);
        }
        TcpConnector.SendMsg(TKMsgTypeCL.CS_Weixiu, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_Weixiu>(TKMsgTypeCL.CS_Weixiu, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            RepairShipInfo repairInfo = new RepairShipInfo();
            repairInfo.endTime = obj.endTime;
            // An endTime of 0 clears count2 for every ship the server echoes, and a non-zero
            // endTime copies each echoed count into count2. Example: the server echoes templateId
            // 7 with count 3 and endTime 500, so the first RepairList entry with template 7 gets
            // count2 = 3. With endTime 0 it gets 0 instead.
            if (repairInfo.endTime == 0)
            {
                for (int i = 0; i < obj.weixiu.Count; i++)
                {
                    // RepairList is indexed directly by obj.islandId, so that island must already
                    // have a list. The break stops at the first matching templateId, so later
                    // duplicate entries for the same template are left unchanged.
                    for (int j = 0; j < PlayerData.RepairList[obj.islandId].Count; j++)
                    {
                        if (obj.weixiu[i].templateId == PlayerData.RepairList[obj.islandId][j].templateId)
                        {
                            PlayerData.RepairList[obj.islandId][j].count2 = 0;
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < obj.weixiu.Count; i++)
                {
                    for (int j = 0; j < PlayerData.RepairList[obj.islandId].Count; j++)
                    {
                        if (obj.weixiu[i].templateId == PlayerData.RepairList[obj.islandId][j].templateId)
                        {
                            PlayerData.RepairList[obj.islandId][j].count2 = obj.weixiu[i].count;
                            break;
                        }
                    }
                }
            }
            // The new repair info, including an endTime of 0, is stored after the count2 updates
            // in either branch.
            PlayerData.AddInjureInfo(obj.islandId, repairInfo);
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// 撤回维修单
    /// </summary>
    /// <param name="iid">Iid.</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator EndWeixiu(long iid, Action callback)
    {
        // On success it stores a fresh RepairShipInfo for the island, whose endTime keeps its
        // default, and zeros count2 on every RepairList entry for that island. Like GetServerTime,
        // it passes false to both SendMsg and CmdResponse.
        com.protobuf.bean.CS_EndWeixiu msg = new com.protobuf.bean.CS_EndWeixiu();
        msg.islandId = iid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_EndWeixiu, msg, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_EndWeixiu>(TKMsgTypeCL.CS_EndWeixiu, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            RepairShipInfo repairInfo = new RepairShipInfo();
            PlayerData.AddInjureInfo(obj.islandId, repairInfo);
            // Unlike Weixiu, this loop does not match templates: every entry of the island's list
            // is cleared.
            for (int i = 0; i < PlayerData.RepairList[obj.islandId].Count; i++)
            {
                PlayerData.RepairList[obj.islandId][i].count2 = 0;
            }
            if (callback != null)
            {
                callback();
            }
        },false));
    }

    /// <summary>
    /// 加速维修
    /// </summary>
    /// <param name="iid">Iid.</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator Jiasu_Weixiu(long iid, Action callback)
    {
        // On success it replaces the island's repair info with a fresh RepairShipInfo, as
        // EndWeixiu does, but leaves count2 in RepairList untouched.
        com.protobuf.bean.CS_Jiasu_Weixiu msg = new com.protobuf.bean.CS_Jiasu_Weixiu();
        msg.islandId = iid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_Jiasu_Weixiu, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_Jiasu_Weixiu>(TKMsgTypeCL.CS_Jiasu_Weixiu, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            RepairShipInfo repairInfo = new RepairShipInfo();            
            PlayerData.AddInjureInfo(obj.islandId, repairInfo);
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// 放弃飞船
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="count">Count.</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator FangqiFeichuan(long id, int count, Action callback)
    {
        // Sends the id and count. On success no local state is changed here, and only the optional
        // callback runs, so callers must refresh any affected data themselves.
        com.protobuf.bean.CS_FangqiFeichuan msg = new com.protobuf.bean.CS_FangqiFeichuan();
        msg.id = id;
        msg.count = count;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_FangqiFeichuan, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_FangqiFeichuan>(TKMsgTypeCL.CS_FangqiFeichuan, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// 用户请求丢弃物品
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="count">Count.</param>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator DropItem(long id, int count, Action callback)
    {
        // Has the same shape as FangqiFeichuan: the item id and count are sent, errors go to
        // DealErr, and success only runs the optional callback with no local inventory change.
        com.protobuf.bean.CS_DropItem msg = new com.protobuf.bean.CS_DropItem();
        msg.itemId = id;
        msg.count = count;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_DropItem, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_DropItem>(TKMsgTypeCL.CS_DropItem, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// 获取背包的物品
    /// </summary>
    /// <param name="callback">Callback.</param>
    /// <returns></returns>
    public static IEnumerator GetBagInfoList(Action<List<ItemInfo>> callback)
    {
        com.protobuf.bean.CS_GetBagInfo msg = new com.protobuf.bean.CS_GetBagInfo();
        // The bag type is fixed at 1, so this method never requests any other bag.
        msg.bagType = 1;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_Get_BagInfo, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetBagInfo>(TKMsgTypeCL.CS_Get_BagInfo, (obj) =>
        {
            List<ItemInfo> itemInfoList = new List<ItemInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                ItemInfo itemInfo = new ItemInfo();
                itemInfo.itemId = obj.info[i].itemId;
                itemInfo.templateId = obj.info[i].templateId;
                itemInfo.endTime = obj.info[i].endTime;
                itemInfo.count = obj.info[i].count;
                itemInfo.attr = obj.info[i].attr;
                itemInfoList.Add(itemInfo);
            }
            // The callback receives a new list each time and is not null-checked. DataHasChanged
            // follows it.
            callback(itemInfoList);
            PlayerData.DataHasChanged();
        }));
    }

    /// <summary>
    /// 获取角色所有的岛屿信息
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GetIslandInfo(Action<List<IslandInfo>> callback)
    {
        // Requests every island of the role and maps each mapInfo entry into an IslandInfo in
        // response order, with no error check. An empty response gives an empty list.
        com.protobuf.bean.CS_GetIsLandInfoList msg = new com.protobuf.bean.CS_GetIsLandInfoList();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetIsLandList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetIsLandInfoList>(TKMsgTypeCL.CS_GetIsLandList, (obj) =>
        {
            List<IslandInfo> infoList = new List<IslandInfo>();
            for (int i = 0; i < obj.mapInfo.Count; i++)
            {
                IslandInfo info = new IslandInfo();
                info.x = obj.mapInfo[i].x;
                info.y = obj.mapInfo[i].y;
                info.type = obj.mapInfo[i].type;
                info.area = obj.mapInfo[i].area;
                info.pre = obj.mapInfo[i].pre;
                info.pop = obj.mapInfo[i].pop;
                info.id = obj.mapInfo[i].id;
                info.tpId = obj.mapInfo[i].tpId;
                info.shiyou = obj.mapInfo[i].shiyou;
                info.kuangshi = obj.mapInfo[i].kuangshi;
                info.qiti = obj.mapInfo[i].qiti;
                info.coin = obj.mapInfo[i].coin;
                info.popRefreshDate = obj.mapInfo[i].popRefreshDate;
                info.goumailiRefreshDate = obj.mapInfo[i].goumailiRefreshDate;
                info.goumailiCount = obj.mapInfo[i].goumailiCount;
                // The shield fields are renamed here: hudunEnd becomes protectendtime and
                // hudunBegin becomes protectbegintime. xinshouHudun keeps its name.
                info.protectendtime = obj.mapInfo[i].hudunEnd;
                info.protectbegintime = obj.mapInfo[i].hudunBegin;
                info.xinshouHudun = obj.mapInfo[i].xinshouHudun;
                infoList.Add(info);
            }
            callback(infoList);
            PlayerData.DataHasChanged();
        }));
    }

    /// <summary>
    /// 获取战报信息列表
    /// </summary>
    /// <param name="idlist"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GetFightReportList(List<long> idlist, Action<List<SimpleFightReportInfo>> callback)
    {
        // Asks the server only for report ids that are neither in SimpleFightReportDic nor
        // loadable through ReadSimpleReport4Local. The && short-circuits, so the local read is
        // tried only for ids missing from the dictionary. The callback list holds only newly
        // fetched reports. Example: for idlist [5, 6] with 5 cached, only 6 is requested, and the
        // callback gets at most report 6.
        com.protobuf.bean.CS_GetFightReportList msg = new com.protobuf.bean.CS_GetFightReportList();
        for (int i = 0; i < idlist.Count; i++)
        {
            if(!PlayerData.SimpleFightReportDic.ContainsKey(idlist[i])
                &&!PlayerData.ReadSimpleReport4Local(idlist[i]))
            {
                msg.reportId.Add(idlist[i]);
            }            
        }
        if (msg.reportId.Count > 0)
        {
            TcpConnector.SendMsg(TKMsgTypeCL.CS_GetFightReportList, msg, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetFightReportList>(TKMsgTypeCL.CS_GetFightReportList, (obj) =>
            {
                List<SimpleFightReportInfo> reportList = new List<SimpleFightReportInfo>();
                for (int i = 0; i < obj.info.Count; i++)
                {
                    SimpleFightReportInfo report = new SimpleFightReportInfo();
                    report.reportId = obj.info[i].reportId;
                    report.type = obj.info[i].type;
                    report.subType = obj.info[i].subType;
                    report.sendTime = obj.info[i].sendTime;
                    report.status = obj.info[i].status;
                    report.param = obj.info[i].param;
                    // Each fetched report is added to PlayerData, so a later call with the same id
                    // skips it.
                    PlayerData.AddFightReport(report);
                    reportList.Add(report);
                }
                callback(reportList);
                PlayerData.DataHasChanged();
            }));
        }else
        {
            // When every id is already cached, the callback runs at once with null rather than an
            // empty list, without sending or yielding. Callers must handle both null and a list.
            callback(null);
        }
        
    }

    /// <summary>
    /// 获取聊天信息列表
    /// </summary>
    /// <param name="idlist"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GetChatInfoList(List<long> idlist,Action<List<ChatInfo>> callback)
    {
        // Filters ids only against ChatDic. There is no local-storage lookup, unlike the report
        // and mail fetchers. When nothing is missing, the callback receives null.
        com.protobuf.bean.CS_GetLastContactList msg = new com.protobuf.bean.CS_GetLastContactList();
        for (int i = 0; i < idlist.Count; i++)
        {
            if (!PlayerData.ChatDic.ContainsKey(idlist[i]))
            {
                msg.ids.Add(idlist[i]);
            }
        }
        if (msg.ids.Count > 0)
        {
            TcpConnector.SendMsg(TKMsgTypeCL.CS_GetLastContactList, msg, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetLastContactList>(TKMsgTypeCL.CS_GetLastContactList, (obj) =>
            {
                List<ChatInfo> chatList = new List<ChatInfo>();
                for (int i = 0; i < obj.info.Count; i++)
                {
                    ChatInfo info = new ChatInfo();
                    info.chatID = obj.info[i].groupId;
                    // Shortens the preview. Only content longer than 15 characters has its
                    // newlines removed, and if it is still longer than 15 it is cut to 15 plus
                    // "...". Example: "ab\ncd" keeps its newline, while an 18-character text with
                    // two newlines drops to 16 and becomes its first 15 characters plus "...". The
                    // response object itself is modified.
                    if (obj.info[i].content.Length > 15)
                    {
                        obj.info[i].content = obj.info[i].content.Replace("\n", string.Empty);
                        if (obj.info[i].content.Length > 15)
                        {
                            obj.info[i].content = obj.info[i].content.Substring(0, 15) + "...";
                        }
                    }
                    info.lastContent = obj.info[i].content;
                    info.status = obj.info[i].status;
                    info.lastContentroleName = obj.info[i].name;
                    info.icon = obj.info[i].icon;
                    info.contentTime = obj.info[i].lastTime;
                    info.playerID = obj.info[i].roleId;
                    // roleName comes from the nested info object, while lastContentroleName comes
                    // from the entry's top-level name.
                    info.roleName = obj.info[i].info.name;
                    info.guildName = obj.info[i].guildName;
                    PlayerData.AddChatInfo(info);
                    chatList.Add(info);
                }
                // Here DataHasChanged runs before the callback, the reverse of the other fetchers
                // in this file.
                PlayerData.DataHasChanged();
                callback(chatList);
            }));
        }
        else
        {
            callback(null);
        }
    }

    /// <summary>
    /// Sends every given id with no cache filtering. On success it removes the mail ids returned by
    /// the server from both the mail store and the alliance store, then calls the callback
    /// directly.
    /// </summary>
    public static IEnumerator DelMail( List<long> idlist, Action callback)
    {
        com.protobuf.bean.CS_DelMail msg = new com.protobuf.bean.CS_DelMail();
        for (int i = 0; i < idlist.Count;i++ )
        {
            msg.mailId.Add(idlist[i]);
        }
        TcpConnector.SendMsg(TKMsgTypeCL.CS_Mail_DelMail, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_DelMail>(TKMsgTypeCL.CS_Mail_DelMail, (obj) =>
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            PlayerData.DelMail(obj.mailId);
            PlayerData.DelAlliance(obj.mailId);
            callback();
        }));
    }
    /// <summary>
    /// Requests only mail ids that are neither in MailDic nor loadable through ReadMail4Local, and
    /// passes null to the callback when none remain. Each fetched mail is flagged hasChange and
    /// stored through AddMail. DataHasChanged is not called here.
    /// </summary>
    public static IEnumerator GetMailInfoList(List<long> idlist, Action<List<MailInfo>> callback)
    {
        com.protobuf.bean.CS_GetMailList msg = new com.protobuf.bean.CS_GetMailList();
        for (int i = 0; i < idlist.Count; i++)
        {
            if (!PlayerData.MailDic.ContainsKey(idlist[i])
                && !PlayerData.ReadMail4Local(idlist[i]))
            {
                msg.id.Add(idlist[i]);
            }
        }
        if (msg.id.Count > 0)
        {
            TcpConnector.SendMsg(TKMsgTypeCL.CS_Mail_GetMailList, msg, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetMailList>(TKMsgTypeCL.CS_Mail_GetMailList, (obj) =>
            {
                List<MailInfo> mailInfoList = new List<MailInfo>();
                for (int i = 0; i < obj.info.Count; i++)
                {
                    MailInfo info = new MailInfo();
                    info.id = obj.info[i].mailId;
                    info.sendTime = obj.info[i].sendTime;
                    info.type = obj.info[i].type;
                    info.status = obj.info[i].status;
                    info.param = obj.info[i].param;
                    info.hasChange = true;
                    info.attch = obj.info[i].attch;
                    PlayerData.AddMail(info);
                    mailInfoList.Add(info);
                }
                callback(mailInfoList);
            }));
        }
        else
        {
            callback(null);
        }
    }

    /// <summary>
    /// Mirrors GetMailInfoList for guild mail. Filtering uses AllianceDic and ReadAlliance4Local,
    /// and results are stored through AddAlliance. It passes null to the callback when every id is
    /// already known.
    /// </summary>
    public static IEnumerator GetAllianceMailList(List<long> idlist,Action<List<MailInfo>> callback)
    {
        com.protobuf.bean.CS_GetGuildMailList msg = new com.protobuf.bean.CS_GetGuildMailList();
        for (int i = 0; i < idlist.Count; i++)
        {
            if (!PlayerData.AllianceDic.ContainsKey(idlist[i])
                && !PlayerData.ReadAlliance4Local(idlist[i]))
            {
                msg.id.Add(idlist[i]);
            }
        }
        if (msg.id.Count > 0)
        {
            TcpConnector.SendMsg(TKMsgTypeCL.CS_GetGuildMailList, msg, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetGuildMailList>(TKMsgTypeCL.CS_GetGuildMailList, (obj) =>
            {
                List<MailInfo> mailInfoList = new List<MailInfo>();
                for (int i = 0; i < obj.info.Count; i++)
                {
                    MailInfo info = new MailInfo();
                    info.id = obj.info[i].mailId;
                    info.sendTime = obj.info[i].sendTime;
                    info.type = obj.info[i].type;
                    info.status = obj.info[i].status;
                    info.param = obj.info[i].param;
                    info.hasChange = true;
                    info.attch = obj.info[i].attch;
                    PlayerData.AddAlliance(info);
                    mailInfoList.Add(info);
                }
                callback(mailInfoList);
            }));
        }
        else
        {
            callback(null);
        }
    }

    /// <summary>
    /// 获取对列列表
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator GetDuiLieList(Action<List<DuiLieInfo>> callback)
    {
        // Maps each queue entry's type and count in response order with no error check, then calls
        // back before DataHasChanged.
        com.protobuf.bean.CS_GetDuilie msg = new com.protobuf.bean.CS_GetDuilie();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetDuilie, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<com.protobuf.bean.SC_GetDuilie>(TKMsgTypeCL.CS_GetDuilie, (obj) =>
        {
            List<DuiLieInfo> dlList = new List<DuiLieInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                DuiLieInfo info = new DuiLieInfo();
                info.type = obj.info[i].type;
                info.count = obj.info[i].count;
                dlList.Add(info);
            }
            callback(dlList);
            PlayerData.DataHasChanged();
        }));
    }
}
