/*
 * Registers the client's handlers for messages the server pushes without a request.
 * RegisterBroadcast starts TcpConnector's broadcast coroutine on the network coroutine host. It
 * then queues one lambda per message type with TcpConnector.AddBroadcastCallback, and each lambda
 * pairs a TKMsgTypeCL constant with a handler for the typed protobuf message through
 * CmdResponseBroadcastSingle. The handlers copy message fields into the client's own model objects
 * held in static PlayerData state, usually call PlayerData.DataHasChanged, and refresh whichever
 * windows UIFactory.FindUI reports as open. Some handlers also queue reward beans, start follow-up
 * coroutines, or show tips and popups.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using com.protobuf.bean;

public partial class NetCmd
{
    /// <summary>
    /// Nothing in this method reads a message itself. It only hands message-type and handler pairs
    /// to TcpConnector, so every handler below runs only when TcpConnector invokes the matching
    /// registration and delivers a message of that type.
    /// </summary>
    public static void RegisterBroadcast()
	{
		// The broadcast coroutine runs on the network coroutine host. The guild and reward
		// coroutines started by the handlers further down use the general
		// CoroutineHost.GetCoroutineHost instead.
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(TcpConnector.CmdResponseBroadcastCallback());
        // Each AddBroadcastCallback receives a parameterless lambda. Its body, which calls
        // CmdResponseBroadcastSingle, runs only when TcpConnector invokes it, not while
        // RegisterBroadcast is executing.
        TcpConnector.AddBroadcastCallback(() =>
        {
            // This handler, DINGHAO_MSG and SC_StopServer share one shape. Each sets isDinghao,
            // removes the waiting overlay, and shows a type-2 popup whose only callback quits the
            // application.
            TcpConnector.CmdResponseBroadcastSingle<SC_Fenghao_Broadcast>(TKMsgTypeCL.SC_Fenghao_Broadcast, (obj) =>
            {
                Debug.LogError("SC_Fenghao_Broadcast");
                // isDinghao is set to true by all three session-ending handlers. Nothing in this
                // method sets it back to false.
                isDinghao = true;
                // The waiting overlay is destroyed and IsShow is cleared before the popup appears.
                // The popup's quit callback sets IsShow back to true just before Application.Quit.
                UI_Waiting.DestroyWaiting(true);
                UI_Waiting.IsShow = false;

                // Every popup built in this method passes 2 as its CommonPopup type. The button
                // text is left empty.
                int type = 2;
                string desInfo = GameLocalData.GetLocalText("FenghaoMsg");
                string buttonDes = string.Empty;
                // The curtain variant of the popup is used for this message and for DINGHAO_MSG.
                // SC_StopServer uses plain CreateCommonPopup.
                UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(type, desInfo, buttonDes,
                    () =>
                    {
                        UI_Waiting.IsShow = true;
                        // Application.Quit does nothing inside the Unity editor. When testing
                        // there, the popup closes but the app keeps running with IsShow set to
                        // true.
                        Application.Quit();
                    }));
            });
        });
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Identical to the SC_Fenghao_Broadcast handler except for the message type and the
            // localisation key, DinghaoMsg.
            TcpConnector.CmdResponseBroadcastSingle<SC_Dinghao>(TKMsgTypeCL.DINGHAO_MSG, (obj) =>
            {
                Debug.LogError("DINGHAO_MSG");
                isDinghao = true;
                UI_Waiting.DestroyWaiting(true);
                UI_Waiting.IsShow = false;

                int type = 2;
                string desInfo = GameLocalData.GetLocalText("DinghaoMsg");
                string buttonDes = string.Empty;
                UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(type, desInfo, buttonDes,
                    () =>
                    {
                        UI_Waiting.IsShow = true;
                        Application.Quit();
                    }));
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Same steps as the two handlers above, with the stopServer text, but shown with
            // CreateCommonPopup rather than the curtain popup.
            TcpConnector.CmdResponseBroadcastSingle<SC_StopServer>(TKMsgTypeCL.SC_StopServer, (obj) =>
            {
                Debug.LogError("StopServer");
                isDinghao = true;
                UI_Waiting.DestroyWaiting(true);
                UI_Waiting.IsShow = false;

                int type = 2;
                string desInfo = GameLocalData.GetLocalText("stopServer");
                string buttonDes = string.Empty;
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(type, desInfo, buttonDes,
                    () =>
                    {
                        UI_Waiting.IsShow = true;
                        Application.Quit();
                    }));
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Handles buff changes. obj.type decides whether the buff list itself changes or only
            // the warning data is checked; DataHasChanged runs in both cases.
            TcpConnector.CmdResponseBroadcastSingle<SC_BufBroadcast>(TKMsgTypeCL.SC_BufBroadcast, (obj) =>
            {
                Debug.Log("SC_BufBroadcast");
                Debug.Log("type: " + obj.type + " isLandId: " + obj.isLandId);

                // With type 1, the entry whose bufId equals removebufId is dropped and addbufInfo,
                // if present, is appended. Any other type leaves BufList untouched.
                if (obj.type == 1)
                {
                    // The scan compares every entry with removebufId. If no entry matches, nothing
                    // is removed.
                    for (int i = 0; i < PlayerData.BufList.Count; i++)
                    {
                        if (PlayerData.BufList[i].bufId == obj.removebufId)
                        {
                            PlayerData.BufList.Remove(PlayerData.BufList[i]);
                        }
                    }

                    // addbufInfo may be absent, for example when a type-1 message only removes a
                    // buff. Then nothing is appended and the table lookup is skipped.
                    if (obj.addbufInfo != null)
                    {
                        // The message's buff is copied field by field into the client's
                        // BufferInfo. subType maps to subtype and beginTime maps to begintime.
                        BufferInfo bufferInfo = new BufferInfo();
                        bufferInfo.bufId = obj.addbufInfo.bufId;
                        bufferInfo.expiredTime = obj.addbufInfo.expiredTime;
                        bufferInfo.subtype = obj.addbufInfo.subType;
                        bufferInfo.begintime = obj.addbufInfo.beginTime;

                        PlayerData.BufList.Add(bufferInfo);
                        // The buff's table row is looked up by id. Only rows whose Type is 16
                        // cause RefreshWarningDict to run; other buff types change only the list.
                        BuffDB bufferDB = GameLocalData.GetBuffDBByID(bufferInfo.bufId);
                        if (bufferDB.Type == 16)
                        {
                            PlayerData.RefreshWarningDict();
                        }
                    }
                }
                else
                {
                    // For any type other than 1, a BufferInfo is still built from addbufInfo, but
                    // only its bufId is used, to look up the table Type. The object is never
                    // stored.
                    if (obj.addbufInfo != null)
                    {
                        BufferInfo bufferInfo = new BufferInfo();
                        bufferInfo.bufId = obj.addbufInfo.bufId;
                        bufferInfo.expiredTime = obj.addbufInfo.expiredTime;
                        bufferInfo.subtype = obj.addbufInfo.subType;
                        bufferInfo.begintime = obj.addbufInfo.beginTime;

                        BuffDB bufferDB = GameLocalData.GetBuffDBByID(bufferInfo.bufId);
                        if (bufferDB.Type == 16)
                        {
                            PlayerData.RefreshWarningDict();
                        }
                    }
                }
                // Reached by both branches, so every buff broadcast ends with DataHasChanged.
                PlayerData.DataHasChanged();
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_Resource_Broadcast>(TKMsgTypeCL.SC_Resource_Broadcast, (obj) =>
            {
                Debug.Log("SC_Resource_Broadcast");
                // RefreshRes receives the island id, the money type, and both the current and
                // moneyValue fields of the message. How those two values combine is decided inside
                // RefreshRes.
                RefreshRes(obj.islandId, obj.moneyType, obj.current, obj.moneyValue);

                PlayerData.DataHasChanged();
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // The insert, update and delete lists are handled independently, each converted to
            // ItemInfo and passed to the matching PlayerData bag method. A null list is simply
            // skipped, so one message can carry any combination.
            TcpConnector.CmdResponseBroadcastSingle<SC_ItemUpdate_Broadcast>(TKMsgTypeCL.SC_Item_Update_Broadcast, (obj) =>
            {
                Debug.Log("SC_Item_Update_Broadcast");

                if (obj.insert != null)
                {
                    List<ItemInfo> tempList = new List<ItemInfo>();
                    for (int i = 0; i < obj.insert.Count; i++)
                    {
                        int cnt = 0;
                        ItemInfo tempInfo = new ItemInfo();
                        tempInfo.itemId = obj.insert[i].itemId;
                        tempInfo.templateId = obj.insert[i].templateId;
                        tempInfo.endTime = obj.insert[i].endTime;
                        // cnt subtracts tempInfo.count before that field is assigned, so it
                        // subtracts whatever count a new ItemInfo starts with. If that is the int
                        // default 0, inserting 5 items gives cnt 5.
                        cnt = obj.insert[i].count - tempInfo.count;
                        tempInfo.count = obj.insert[i].count;
                        tempInfo.attr = obj.insert[i].attr;
                        tempList.Add(tempInfo);

                        // Only a positive gain becomes a type-1 RewardBean in PlayerData.AddItem.
                        // A zero or negative difference queues nothing.
                        if (cnt > 0)
                        {
                            RewardBean bean = new RewardBean();
                            bean.id = tempInfo.templateId;
                            bean.c = cnt;
                            bean.type = 1;
                            PlayerData.AddItem.Add(bean);
                        }
                    }

                    // The whole batch of inserted items is added in one call after the loop.
                    PlayerData.AddBagInfoList(tempList);
                }

                if (obj.update != null)
                {
                    List<ItemInfo> tempList = new List<ItemInfo>();
                    for (int i = 0; i < obj.update.Count; i++)
                    {
                        int cnt = 0;
                        ItemInfo tempInfo = new ItemInfo();
                        tempInfo.itemId = obj.update[i].itemId;
                        tempInfo.templateId = obj.update[i].templateId;
                        tempInfo.endTime = obj.update[i].endTime;
                        // For updates, the gain is measured against the total held for this
                        // templateId. For example, holding 3 and receiving count 8 queues a reward
                        // of 5.
                        cnt = obj.update[i].count - PlayerData.GetItemInfoCnt(obj.update[i].templateId);
                        tempInfo.count = obj.update[i].count;
                        tempInfo.attr = obj.update[i].attr;
                        tempList.Add(tempInfo);

                        if (cnt > 0)
                        {
                            RewardBean bean = new RewardBean();
                            bean.id = tempInfo.templateId;
                            bean.c = cnt;
                            bean.type = 1;
                            PlayerData.AddItem.Add(bean);
                        }
                    }

                    // The bag is updated only after the loop, so every GetItemInfoCnt call above
                    // sees counts from before this broadcast.
                    PlayerData.UpdateBagInfoList(tempList);
                }

                if (obj.delete != null)
                {
                    List<ItemInfo> tempList = new List<ItemInfo>();
                    // Deleted items are rebuilt with all their fields but never produce reward
                    // beans.
                    for (int i = 0; i < obj.delete.Count; i++)
                    {
                        ItemInfo tempInfo = new ItemInfo();
                        tempInfo.itemId = obj.delete[i].itemId;
                        tempInfo.templateId = obj.delete[i].templateId;
                        tempInfo.endTime = obj.delete[i].endTime;
                        tempInfo.count = obj.delete[i].count;
                        tempInfo.attr = obj.delete[i].attr;
                        tempList.Add(tempInfo);
                    }

                    PlayerData.DelBagInfoList(tempList);
                }

                // Runs once after all three lists are applied, not once per list.
                PlayerData.DataHasChanged();
            });  
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_CangkuUpdate_Broadcast>(TKMsgTypeCL.SC_CangkuUpdate_Broadcast, (obj) =>
            {
                Debug.Log("SC_Item_Update_Broadcast");

                // Storage changes are forwarded unchanged to RefreshStorage with the island id. No
                // conversion happens here, unlike the bag handler above.
                RefreshStorage(obj.isLandId, obj.insert, obj.update, obj.delete);

                PlayerData.DataHasChanged();
            });
        });

        //邮件新邮件推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_NewMail_Broadcast>(TKMsgTypeCL.SC_NewMail_Broadcast, (obj) =>
            {
                MailInfo mailInfo = new MailInfo();
                mailInfo.id = obj.mailId;
                mailInfo.sendTime = obj.sendTime;
                mailInfo.type = obj.type;
                // A pushed mail always starts with status 0 and hasChange true, whatever the
                // server's state for it.
                mailInfo.status = 0;
                mailInfo.param = obj.param;
                mailInfo.attch = obj.attch;
                mailInfo.hasChange = true;
                // subType 1 goes to the mail list and 2 to the alliance list. Any other subType
                // stores nothing, but the mail window refresh and DataHasChanged still run.
                if (obj.subType == 1)
                {
                    PlayerData.AddMail(mailInfo);
                }
                else if (obj.subType == 2)
                {
                    PlayerData.AddAlliance(mailInfo);
                }
                // FindUI returns null when the mail window is not open, and then only the data is
                // updated.
                UI_MailMain mailMainUi = UIFactory.FindUI<UI_MailMain>();
                if (mailMainUi != null)
                {
                    mailMainUi.RefreshFrame();
                }

                PlayerData.DataHasChanged();
            });
        });


        //新战报推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_NewFightReportBroadcast>(TKMsgTypeCL.SC_NewFightReportBroadcast, (obj) =>
            {
                SimpleFightReportInfo report = new SimpleFightReportInfo();
                report.reportId = obj.reportid;
                report.type = obj.type;
                report.subType = obj.subType;
                report.status = 0;
                report.param = obj.param;
                report.sendTime = obj.sendTime;
                
                // A zero sendTime shows a popup with a fixed literal text and a null action.
                // Processing continues, and the report is still stored with time 0.
                if (report.sendTime == 0)
                {
                    UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, "发信 时间 为 0", string.Empty, null));
                }

                // kind is 1 for types 2, 3, 7, 10 and 11, and for type 1 only when subType is 2;
                // every other type leaves it at 0. For example, type 1 with subType 1 gives 0, and
                // type 7 gives 1.
                int kind = 0;
                switch (obj.type)
                {
                    case 1:
                        if (obj.subType == 2)
                        {
                            kind = 1;
                        }
                        break;
                    case 2:
                        kind = 1;
                        break;
                    case 3:
                        kind = 1;
                        break;
                    case 7:
                        kind = 1;
                        break;
                    case 10:
                        kind = 1;
                        break;
                    case 11:
                        kind = 1;
                        break;
                }

                // The id index and the report object are stored by separate calls. The index also
                // receives kind and sendTime.
                PlayerData.AddFightReportIdList(report.reportId, kind,report.sendTime);
                PlayerData.AddFightReport(report);
                // This handler refreshes the mail window but does not call DataHasChanged.
                UI_MailMain mailMainUi = UIFactory.FindUI<UI_MailMain>();
                if (mailMainUi != null)
                {
                    mailMainUi.RefreshFrame();
                }
            });
        });

        //行军改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Logs the line's fields, copies them into a LineInfo, stores it, and then refreshes
            // the warning, alliance-war, assemble and fleet views that depend on lines.
            TcpConnector.CmdResponseBroadcastSingle<SC_LineChangeBroadcast>(TKMsgTypeCL.SC_LineChangeBroadcast, (obj) =>
            {
                Debug.Log("SC_LineChangeBroadcast");
                Debug.LogWarning("teamId: " + obj.info.teamId);
                Debug.LogWarning("departX: " + obj.info.departX);
                Debug.LogWarning("departY: " + obj.info.departY);
                Debug.LogWarning("arriveX: " + obj.info.arriveX);
                Debug.LogWarning("arriveY: " + obj.info.arriveY);
                Debug.LogWarning("action: " + obj.info.action);
                Debug.LogWarning("time: " + obj.info.time);
                Debug.LogWarning("secs: " + obj.info.seconds);
                // secs2 is only logged. It is GetSpanTime(time) divided by 10 with integer or
                // floating division depending on that method's return type, and it is not stored.
                Debug.LogWarning("secs2: " + (TimeTools.GetSpanTime(obj.info.time) / (10)));

                Debug.LogWarning("jijieType: " + (obj.info.jijieType));
                Debug.LogWarning("chuzhengType: " + (obj.info.chuzhengType));
                // The message and model names differ in two places: islandId becomes islandid and
                // count becomes cnt.
                LineInfo lineInfo = new LineInfo();
                lineInfo.chuzhengType = obj.info.chuzhengType;
                lineInfo.departX = obj.info.departX;
                lineInfo.departY = obj.info.departY;
                lineInfo.arriveX = obj.info.arriveX;
                lineInfo.arriveY = obj.info.arriveY;
                lineInfo.time = obj.info.time;
                lineInfo.teamId = obj.info.teamId;
                lineInfo.seconds = obj.info.seconds;
                lineInfo.action = obj.info.action;//状态
                lineInfo.jijieType = obj.info.jijieType;
                lineInfo.islandid = obj.info.islandId;
                lineInfo.atkerId = obj.info.atkerId;
                lineInfo.definerId = obj.info.definerId;
                lineInfo.cnt = obj.info.count;

                // The line is stored first. Only then is the warning data for its teamId
                // refreshed, so the refresh works on the updated line list.
                PlayerData.AddLineList(lineInfo);
                PlayerData.RefreshWarningDict(lineInfo.teamId);

                // The open warning window is refreshed for the same teamId as the warning data.
                UI_Warning warningUI = UIFactory.FindUI<UI_Warning>();
                if (warningUI != null)
                {
                    warningUI.RefreshData(obj.info.teamId);
                }

                // Only lines with a positive jijieType refresh the alliance-war and assemble
                // windows. A jijieType of 0 or below skips both.
                if (lineInfo.jijieType > 0)
                {
                    UI_AllianceWar allianceWarUi = UIFactory.FindUI<UI_AllianceWar>();
                    if (allianceWarUi != null)
                    {
                        allianceWarUi.refreshFrame();
                    }
                    UI_Assemble2 assembleUi = UIFactory.FindUI<UI_Assemble2>();
                    if (assembleUi != null)
                    {
                        assembleUi.Refresh();
                    }
                }

                // The fleet window is refreshed for every line change, whatever the jijieType.
                UI_FleetMain fleetMainUi = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUi != null)
                {
                    fleetMainUi.refreshFrame();
                }

                PlayerData.DataHasChanged();
            });
        });

        //新增星球推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // CreateMapInfo builds the cell from the message's coordinates and info, and the cell
            // is stored in PlayerData before any view is touched.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddPointBroadcast>(TKMsgTypeCL.SC_AddPointBroadcast, (obj) =>
            {
                MapInfo mapInfo = CreateMapInfo(obj.info.x, obj.info.y, obj.info);
                // Storing first matters because refreshMapPoint below reads the cell back through
                // PlayerData.GetMapInfo instead of using mapInfo directly.
                PlayerData.SetMapInfo(obj.info.x, obj.info.y, mapInfo);

                UI_ExpeditionMain expeditionUi = UIFactory.FindUI<UI_ExpeditionMain>();
                if (expeditionUi != null)
                {
                    // AddPos registers the position with the expedition view before
                    // refreshMapPoint redraws it.
                    expeditionUi.AddPos(obj.info.x, obj.info.y, mapInfo);
                    expeditionUi.refreshMapPoint(PlayerData.GetMapInfo(obj.info.x, obj.info.y));
                }

                PlayerData.DataHasChanged();
            });
        });

        //删除行军推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Removes the line for this team and refreshes its warning entry. Team data is kept,
            // unlike SC_TeamDelBroadcast, which deletes both the line and the team.
            TcpConnector.CmdResponseBroadcastSingle<SC_DelLineBroadcast>(TKMsgTypeCL.SC_DelLineBroadcast, (obj) =>
            {
                PlayerData.DelLine(obj.teamId);

                UI_Warning warningUI = UIFactory.FindUI<UI_Warning>();
                if (warningUI != null)
                {
                    warningUI.RefreshData(obj.teamId);
                }

                PlayerData.DataHasChanged();
            });
        });

        //消失推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Finds the first MapInfoList entry at (x, y) and replaces it with an empty MapInfo
            // that keeps only the coordinates. The cell stays addressable but loses its content.
            // Without a match, nothing changes and nothing is logged beyond the entry message.
            TcpConnector.CmdResponseBroadcastSingle<SC_PointDisapperBroadcast>(TKMsgTypeCL.SC_PointDisapperBroadcast, (obj) =>
            {
                Debug.Log("PointDisapperBroadcast");
                for (int i = 0; i < PlayerData.MapInfoList.Count; i++)
                {
                    if (obj.x == PlayerData.MapInfoList[i].x
                        && obj.y == PlayerData.MapInfoList[i].y)
                    {
                        // DelPos runs before the replacement, while the old cell is still in the
                        // list.
                        UI_ExpeditionMain expeditionUi = UIFactory.FindUI<UI_ExpeditionMain>();
                        if (expeditionUi != null)
                        {
                            expeditionUi.DelPos(obj.x, obj.y);
                        }
                        // The slot is reassigned rather than cleared field by field, so any other
                        // reference to the old MapInfo keeps its old data.
                        PlayerData.MapInfoList[i] = new MapInfo();
                        PlayerData.MapInfoList[i].x = obj.x;
                        PlayerData.MapInfoList[i].y = obj.y;
                        // The redraw requires the window to be active, not merely found. It reuses
                        // the expeditionUi reference fetched above.
                        if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                        {
                            expeditionUi.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                        }
                        // Coordinates are treated as unique, so the scan stops at the first match.
                        // No DataHasChanged follows this handler.
                        break;
                    }
                }
            });
        });

        //人口改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // SetIslandPop stores the pushed population for the island, followed by the usual
            // change notification.
            TcpConnector.CmdResponseBroadcastSingle<SC_PopBroadcast>(TKMsgTypeCL.SC_PopBroadcast, (obj) =>
            {
                Debug.Log("SC_PopBroadcast");
                PlayerData.SetIslandPop(obj.isLandId, obj.pop);

                PlayerData.DataHasChanged();
            });
        });

        //删除好友推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_DelFriend_Broadcast>(TKMsgTypeCL.SC_DelFriend_Broadcast, (obj) =>
            {
            });
        });

        //建筑改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // For each building in the message, finds the entry in FangyuBuildingInfoDic[isLandId]
            // with the same tmpId and overwrites its count. Ids with no match are ignored.
            TcpConnector.CmdResponseBroadcastSingle<SC_UpdateBuildingBroadcast>(TKMsgTypeCL.SC_UpdateBuildingBroadcast, (obj) =>
            {
                Debug.Log("SC_UpdateBuildingBroadcast");
                for (int i = 0; i < obj.info.Count; i++)
                {
                    // The dictionary is indexed directly by isLandId, so the island key has to be
                    // present before this message arrives.
                    for (int j = 0; j < PlayerData.FangyuBuildingInfoDic[obj.isLandId].Count; j++)
                    {
                        if (PlayerData.FangyuBuildingInfoDic[obj.isLandId][j].tmpId == obj.info[i].id)
                        {
                            PlayerData.FangyuBuildingInfoDic[obj.isLandId][j].count = obj.info[i].count;
                            break;
                        }
                    }
                }
                PlayerData.DataHasChanged();
            });
        });

        //防御工事改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Unlike the update handler above, this builds a new FangyuBuildingInfo from
            // templateId and count and leaves merging into the island's list to
            // UpdateFyBuildingList.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddFangyuBuild_Broadcast>(TKMsgTypeCL.SC_AddFangyuBuild_Broadcast, (obj) =>
            {
                Debug.Log("SC_AddFangyuBuild_Broadcast");

                FangyuBuildingInfo fyBuilding = new FangyuBuildingInfo();
                fyBuilding.tmpId = obj.templateId;
                fyBuilding.count = obj.count;
                PlayerData.UpdateFyBuildingList(obj.isLandId, fyBuilding);
                PlayerData.DataHasChanged();
            });
        });

        //兵数量改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adjusts only the head of a production queue. There is no DataHasChanged and no
            // window refresh afterwards.
            TcpConnector.CmdResponseBroadcastSingle<SC_RestartUnit_Broadcast>(TKMsgTypeCL.CS_RestartUnit_Broadcast, (obj) =>
            {
                Debug.Log("CS_RestartUnit_Broadcast");

                // The queue is looked up by island and type. A null result means there is no such
                // queue, and the message is ignored.
                ProductList product = PlayerData.GetProductInfo(obj.isLandId, obj.type);
                if (product != null)
                {
                    product.startTime = obj.startTime;
                    // startTime is always replaced. The count is set only when the first entry's
                    // templateId equals obj.id, and that entry is removed when its count reaches
                    // 0. For example, a head of 10 units reported with count 0 is dropped, while a
                    // head with another templateId is left unchanged.
                    if (product.info.Count > 0 && product.info[0].templateId == obj.id)
                    {
                        product.info[0].count = obj.count;

                        if (product.info[0].count == 0)
                        {
                            product.info.RemoveAt(0);
                        }
                    }
                }
            });
        });

        //飞船改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Follows the same pattern as the item broadcast, but keyed by island and with reward
            // type 2. The fleet window and DataHasChanged run once at the end.
            TcpConnector.CmdResponseBroadcastSingle<SC_FeichuanUpdate_Broadcast>(TKMsgTypeCL.SC_FeichuanUpdate_Broadcast, (obj) =>
            {
                Debug.Log("SC_FeichuanUpdate_Broadcast");

                // Every inserted ship is queued as a reward for its full count, with no difference
                // taken.
                if (obj.insert != null)
                {
                    List<SpaceShipInfo> tempList = new List<SpaceShipInfo>();
                    for (int i = 0; i < obj.insert.Count; i++)
                    {
                        SpaceShipInfo tempSpace = new SpaceShipInfo();
                        tempSpace.templateId = obj.insert[i].templateId;
                        tempSpace.count = obj.insert[i].count;
                        tempSpace.feichuanId = obj.insert[i].feichuanId;
                        tempList.Add(tempSpace);

                        // A separate RewardBean is queued for each inserted entry, so two entries
                        // of the same template produce two beans.
                        RewardBean bean = new RewardBean();
                        bean.id = tempSpace.templateId;
                        bean.c = tempSpace.count;
                        bean.type = 2;
                        PlayerData.AddItem.Add(bean);
                    }

                    PlayerData.AddSpaceShipInfoDic(obj.isLandId, tempList);
                }

                if (obj.update != null)
                {
                    List<SpaceShipInfo> tempList = new List<SpaceShipInfo>();
                    for (int i = 0; i < obj.update.Count; i++)
                    {
                        // An existing SpaceShipInfo is modified in place, so cnt is taken before
                        // count is overwritten. For example, holding 4 and receiving 10 queues a
                        // reward of 6.
                        SpaceShipInfo tempSpace = PlayerData.GetSpaceShipInfo(obj.isLandId, obj.update[i].templateId);
                        if (tempSpace != null)
                        {
                            tempSpace.templateId = obj.update[i].templateId;
                            // A drop in count, such as 10 to 7, gives a negative cnt and queues no
                            // reward.
                            int cnt = obj.update[i].count - tempSpace.count;
                            tempSpace.count = obj.update[i].count;
                            tempSpace.feichuanId = obj.update[i].feichuanId;
                            tempList.Add(tempSpace);

                            if (cnt > 0)
                            {
                                RewardBean bean = new RewardBean();
                                bean.id = tempSpace.templateId;
                                bean.c = cnt;
                                bean.type = 2;
                                PlayerData.AddItem.Add(bean);
                            }
                        }
                        else
                        {
                            // A ship not held yet is created, and its whole count is queued as a
                            // reward.
                            tempSpace = new SpaceShipInfo();
                            tempSpace.templateId = obj.update[i].templateId;
                            tempSpace.count = obj.update[i].count;
                            tempSpace.feichuanId = obj.update[i].feichuanId;
                            tempList.Add(tempSpace);

                            RewardBean bean = new RewardBean();
                            bean.id = tempSpace.templateId;
                            bean.c = tempSpace.count;
                            bean.type = 2;
                            PlayerData.AddItem.Add(bean);
                        }
                    }

                    // Both the in-place objects and the new ones are passed to
                    // UpdateSpaceShipInfoDic.
                    PlayerData.UpdateSpaceShipInfoDic(obj.isLandId, tempList);
                }

                if (obj.delete != null)
                {
                    List<SpaceShipInfo> tempList = new List<SpaceShipInfo>();
                    for (int i = 0; i < obj.delete.Count; i++)
                    {
                        // Deleted ships carry full records but never queue a reward.
                        SpaceShipInfo tempSpace = new SpaceShipInfo();
                        tempSpace.templateId = obj.delete[i].templateId;
                        tempSpace.count = obj.delete[i].count;
                        tempSpace.feichuanId = obj.delete[i].feichuanId;
                        tempList.Add(tempSpace);
                    }

                    PlayerData.DelSpaceShipInfoDic(obj.isLandId, tempList);
                }

                // Refreshed after all three lists are applied, so the fleet window sees the final
                // state.
                UI_FleetMain fleetMainUi = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUi != null)
                {
                    fleetMainUi.refreshFrame();
                }
                PlayerData.DataHasChanged();
            });
        });

        //队伍状态改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Builds one ChangeTeamStatus call from the message, choosing where the coordinates go
            // depending on whether a target is present.
            TcpConnector.CmdResponseBroadcastSingle<SC_TeamStatusBroadcast>(TKMsgTypeCL.SC_TeamStatusBroadcast, (obj) =>
            {
                Debug.Log("SC_TeamStatusBroadcast");
                Debug.Log("obj.time: " + obj.time);
                string sendname = string.Empty;
                // sendname is the xiefang roleName when xiefangData is present, and an empty
                // string otherwise.
                if (obj.xiefangData != null)
                {
                    sendname =  obj.xiefangData.roleName;
                }    
                // With a target, the first coordinate pair is -1, the second holds target.x and
                // target.y, and the third holds obj.x and obj.y. Here -1 marks an unused pair.
                if (obj.target != null)
                {
                    PlayerData.ChangeTeamStatus(
                        obj.islandId,
                        obj.teamId,
                        obj.status,
                        obj.action,
                        obj.beginTime, obj.time, -1, -1, obj.target.x, obj.target.y, obj.x, obj.y, sendname, obj.taskId, obj.lineId);
                }
                else
                {
                    // Without a target, obj.x and obj.y fill the first coordinate pair, and the
                    // other two pairs are -1.
                    PlayerData.ChangeTeamStatus(
                        obj.islandId,
                        obj.teamId,
                        obj.status,
                        obj.action,
                        obj.beginTime, obj.time, obj.x, obj.y, -1, -1, -1, -1, sendname, obj.taskId, obj.lineId);
                }

                // DataHasChanged is called before the fleet window is refreshed.
                PlayerData.DataHasChanged();

                UI_FleetMain fleetMainUi = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUi != null)
                {
                    fleetMainUi.refreshFrame();
                }
            });
        });

        //队伍删除
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Removes both the team's line and the team. The same teamId is used for the line and,
            // together with the island id, for the team.
            TcpConnector.CmdResponseBroadcastSingle<SC_TeamDelBroadcast>(TKMsgTypeCL.SC_TeamDelBroadcast, (obj) =>
            {
                Debug.Log("SC_TeamDelBroadcast");
                // The line is deleted before the team, so line cleanup does not depend on the team
                // still being present.
                PlayerData.DelLine(obj.teamId);
                PlayerData.DelTeam(obj.islandId,obj.teamId);
                PlayerData.DataHasChanged();

                UI_FleetMain fleetMainUI = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUI != null)
                {
                    fleetMainUI.refreshFrame();
                }
            });
        });

        //战绩发生改变
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Overwrites the role's battle counters with absolute values from the message. This
            // handler does not call DataHasChanged.
            TcpConnector.CmdResponseBroadcastSingle<SC_RoleFightData_Changed_Broadcast>(TKMsgTypeCL.SC_RoleFightData_Changed_Broadcast, (obj) =>
            {
                Debug.Log("SC_RoleFightData_Changed_Broadcast");
                for (int i = 0; i < obj.info.Count; i++)
                {
                    // type selects the counter: 1 win, 2 failed, 3 attwin, 4 attfailed, 5 defwin,
                    // 6 recce. Any other type is ignored. value is cast to int, which loses
                    // anything outside int range if the wire type is wider.
                    switch (obj.info[i].type)
                    {
                        case 1:
                            PlayerData.RoleInfo.winTimes = (int)obj.info[i].value;
                            break;
                        case 2:
                            PlayerData.RoleInfo.failedTimes = (int)obj.info[i].value;
                            break;
                        case 3:
                            PlayerData.RoleInfo.attwinTimes = (int)obj.info[i].value;
                            break;
                        case 4:
                            PlayerData.RoleInfo.attfailedTimes = (int)obj.info[i].value;
                            break;
                        case 5:
                            PlayerData.RoleInfo.defwinTimes = (int)obj.info[i].value;
                            break;
                        case 6:
                            PlayerData.RoleInfo.recceTimes = (int)obj.info[i].value;
                            break;
                    }
                }
            });


        });

        //队伍移动
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_TeamChangeBroadcast>(TKMsgTypeCL.SC_TeamChangeBroadcast, (obj) =>
            {
                // ChangeTeamID receives the old and new island ids and the old and new team ids
                // together. The fleet window is then refreshed, through a local named warningUI.
                PlayerData.ChangeTeamID(obj.oldIslandId,obj.newIslandId,obj.oldTeamId, obj.newTeamId);
                PlayerData.DataHasChanged();

                UI_FleetMain warningUI = UIFactory.FindUI<UI_FleetMain>();
                if (warningUI != null)
                {
                    warningUI.refreshFrame();
                }
            });
        });

        //队伍改变推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Applies unit losses to one team, then refreshes the fleet window and calls
            // DataHasChanged.
            TcpConnector.CmdResponseBroadcastSingle<SC_Zhansun_Broadcast>(TKMsgTypeCL.SC_Zhansun_Broadcast, (obj) =>
            {
                Debug.Log("SC_Zhansun_Broadcast");
                // The player's own teams are searched first. If none has this id, the xiefang
                // teams on the same island are searched.
                TeamInfo team = PlayerData.GetTeamInfo(obj.isLandId,obj.teamId);

                if (team != null)
                {
                    // Each update entry sets the count of the first unit with the same tempId.
                    // Entries with unknown templates are ignored.
                    for (int i = 0; i < obj.update.Count; i++)
                    {
                        for (int j = 0; j < team.info.Count; j++)
                        {
                            if (obj.update[i].templateId == team.info[j].tempId)
                            {
                                team.info[j].count = obj.update[i].count;
                                break;
                            }
                        }
                    }

                    // Deletion scans the team's units by index and calls RemoveAt on units whose
                    // tempId matches the delete entry.
                    for (int i = 0; i < obj.delete.Count; i++)
                    {
                        for (int j = 0; j < team.info.Count; j++)
                        {
                            if (obj.delete[i].templateId == team.info[j].tempId)
                            {
                                team.info.RemoveAt(j);
                            }
                        }
                    }
                }
                else
                {
                    // When the team is in neither place, the handler returns early and skips the
                    // fleet refresh and DataHasChanged.
                    XiefangInfo xiefang = PlayerData.GetXiefangTeam(obj.isLandId, obj.teamId);
                    if (xiefang == null)
                    {
                        return;
                    }
                    for (int i = 0; i < obj.update.Count; i++)
                    {
                        for (int j = 0; j < xiefang.info.Count; j++)
                        {
                            if (obj.update[i].templateId == xiefang.info[j].tempId)
                            {
                                xiefang.info[j].count = obj.update[i].count;
                                break;
                            }
                        }
                    }

                    for (int i = 0; i < obj.delete.Count; i++)
                    {
                        for (int j = 0; j < xiefang.info.Count; j++)
                        {
                            if (obj.delete[i].templateId == xiefang.info[j].tempId)
                            {
                                xiefang.info.RemoveAt(j);
                            }
                        }
                    }
                }
                // Reached only when an own team or a xiefang team was found and updated.
                UI_FleetMain fleetMainUi = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUi != null)
                {
                    fleetMainUi.refreshFrame();
                }
                PlayerData.DataHasChanged();
            });
        });

        //本土改变
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Only the x and y of IslandList[MainLandIndex] change. The map cell, the views and
            // DataHasChanged are not touched here.
            TcpConnector.CmdResponseBroadcastSingle<SC_IslandChangedBroadcast>(TKMsgTypeCL.SC_IslandChangedBroadcast, (obj) =>
            {
                Debug.Log("SC_IslandChangedBroadcast");
                PlayerData.IslandList[PlayerData.MainLandIndex].x = obj.x;
                PlayerData.IslandList[PlayerData.MainLandIndex].y = obj.y;
                return;
            });
        });

        //武将删除推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Each id in delWujiangIds is removed through DelCaptain, one call per id.
            TcpConnector.CmdResponseBroadcastSingle<SC_WujiangDelBroadcast>(TKMsgTypeCL.SC_WujiangDelBroadcast, (obj) =>
            {
                Debug.Log("SC_WujiangDelBroadcast");
                for (int i = 0; i < obj.delWujiangIds.Count; i++)
                {
                    PlayerData.DelCaptain(obj.delWujiangIds[i]);
                }

                // Only the enhance window's captain bar is refreshed. An open captain list is not
                // refreshed by this handler.
                UI_CaptainEnhance enhanceUi = UIFactory.FindUI<UI_CaptainEnhance>();
                if (enhanceUi != null)
                {
                    enhanceUi.RefreshCaptainBar();
                }

                PlayerData.DataHasChanged();
            });
        });

        //新武将推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Builds a Captain from the message, with pinzhi mapped to quality. It is added before
            // either window refreshes, so both windows see it.
            TcpConnector.CmdResponseBroadcastSingle<SC_GetWujiangAddBroadcast>(TKMsgTypeCL.SC_GetWujiangAddBroadcast, (obj) =>
            {
                Debug.Log("SC_GetWujiangAddBroadcast");
                Captain tempCaptain = new Captain();
                tempCaptain.id = obj.addWujiangInfo.id;
                tempCaptain.islandId = obj.addWujiangInfo.islandId;
                tempCaptain.exp = obj.addWujiangInfo.exp;
                tempCaptain.lv = obj.addWujiangInfo.lv;
                tempCaptain.star = obj.addWujiangInfo.star;
                tempCaptain.tmpId = obj.addWujiangInfo.tmpId;
                tempCaptain.teamId = obj.addWujiangInfo.teamId;
                // pinzhi is the message's name for the value stored in Captain.quality.
                tempCaptain.quality = obj.addWujiangInfo.pinzhi;
                PlayerData.AddCaptain(tempCaptain);

                UI_CaptainList captainListUi = UIFactory.FindUI<UI_CaptainList>();
                if (captainListUi != null)
                {
                    captainListUi.RefreshCdList();
                }

                UI_CaptainEnhance enhanceUi = UIFactory.FindUI<UI_CaptainEnhance>();
                if (enhanceUi != null)
                {
                    enhanceUi.RefreshCaptainBar();
                }

                // One type-3 bean with count 1 goes to PlayerData.AddHero. This queue is separate
                // from AddItem, which the item and ship handlers use.
                RewardBean bean = new RewardBean();
                bean.id = tempCaptain.tmpId;
                bean.c = 1;
                bean.type = 3;
                PlayerData.AddHero.Add(bean);

                PlayerData.DataHasChanged();
            });
        });

        //武将增加经验推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_AddWujiangExp_Broadcast>(TKMsgTypeCL.SC_AddWujiangExp_Broadcast, (obj) =>
            {
                // Overwrites exp and level with the pushed values. An unknown wujiangId is
                // ignored, and then DataHasChanged does not run.
                Captain ca = PlayerData.GetCaptain(obj.wujiangId);
                if (ca != null)
                {
                    ca.exp = obj.exp;
                    ca.lv = obj.level;
                    PlayerData.DataHasChanged();
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adds or replaces tasks in TaskList and updates the task tips. Each task in the
            // message is handled completely, including UI work, before the next one.
            TcpConnector.CmdResponseBroadcastSingle<SC_RefreshTask_Broadcast>(TKMsgTypeCL.SC_RefreshTask_Broadcast, (obj) =>
            {
                for (int i = 0; i < obj.taskInfo.Count; i++)
                {
                    TaskInfo info = new TaskInfo();
                    info.id = obj.taskInfo[i].id;
                    info.status = obj.taskInfo[i].status;
                    info.count = obj.taskInfo[i].count;
                    info.type = obj.taskInfo[i].type;

                    // A type-1 task replaces the first type-1 entry already in TaskList. Other
                    // types are appended without removing anything, so an id that is already
                    // present appears twice.
                    if (info.type == 1)//主线任务
                    {
                        for (int j = 0; j < PlayerData.TaskList.Count; j++)
                        {
                            if (PlayerData.TaskList[j].type == 1)
                            {
                                PlayerData.TaskList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                
                    // The new task goes to the end of TaskList, whether or not an older type-1
                    // entry was removed.
                    PlayerData.TaskList.Add(info);

                    // DataHasChanged and the UI updates run inside the loop, once per task in the
                    // message.
                    PlayerData.DataHasChanged();
                    // Before PlayerData.IsLogin becomes true, only TaskList changes and no window
                    // is touched.
                    if (PlayerData.IsLogin)
                    {
                        UI_Main_New mainNewUi = UIFactory.FindUI<UI_Main_New>();
                        if (info.type == 1)
                        {
                            // A standalone UI_Tasktips is created only when the main view is
                            // inactive, no tips or task window exists, and no GameCourse is in
                            // progress. Otherwise an existing UI_Main_New shows the tip inline. If
                            // only the course check fails, no tip is shown at all.
                            if (!UIFactory.CheckUIActived<UI_Main_New>() && UIFactory.FindUI<UI_Tasktips>() == null && UIFactory.FindUI<UI_Task>() == null)
                            {
                                if (GameCourse.GetCourseObj() == null || !GameCourse.GetCourseObj().IsDoingCourse())
                                {
                                    UI_Tasktips.Create(info.id);
                                }
                            }
                            else if (mainNewUi != null)
                            {
                                mainNewUi.RefreshTaskTip(info.id);
                            }
                        }

                        if (UIFactory.FindUI<UI_Bottom>() != null)
                        {
                            UIFactory.FindUI<UI_Bottom>().RefreshTaskTip2();
                        }
                    }
                }
            });
        });
        //新的提示 type 任务状态改变
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Updates the count and status of the first task with taskId. Unknown ids change
            // nothing and skip DataHasChanged.
            TcpConnector.CmdResponseBroadcastSingle<SC_RefreshTaskStatus_Broadcast>(TKMsgTypeCL.SC_RefreshTaskStatus_Broadcast, (obj) =>
            {
                Debug.LogError("SC_RefreshTaskStatus_Broadcast");
                // The loop ends with break after the first match.
                for (int i = 0; i < PlayerData.TaskList.Count;i++)
                {
                    if(PlayerData.TaskList[i].id == obj.taskId)
                    {
                        PlayerData.TaskList[i].count = obj.count;
                        PlayerData.TaskList[i].status = obj.status;
                        // The Taskover setting is parsed on every match, and int.Parse throws if
                        // its value is not an integer. When this task has that id and is now
                        // COMPLETE, the TASK4EACH flag is set.
                        int taskoverid = int.Parse(GameLocalData.GetSettingDBByParam("Taskover").Value);
                        if(PlayerData.TaskList[i].id==taskoverid&& PlayerData.TaskList[i].status==(int)TaskBean.TaskStatus.COMPLETE)
                        {//最后一个任务标记
                            PlayerData.SetFlagValue((int)PlayerData.FLAG.TASK4EACH, true, true);
                        }
                        if (PlayerData.IsLogin)
                        {
                            UI_Main_New mainNewUi = UIFactory.FindUI<UI_Main_New>();
                            
                            // On COMPLETE, a type-1 task gets the same popup-or-inline choice as
                            // the refresh handler, but without the GameCourse check.
                            if (obj.status == (int)TaskBean.TaskStatus.COMPLETE)
                            {
                                if (PlayerData.TaskList[i].type == 1)
                                {
                                    if (!UIFactory.CheckUIActived<UI_Main_New>() && UIFactory.FindUI<UI_Tasktips>() == null && UIFactory.FindUI<UI_Task>() == null)
                                    {
                                        UI_Tasktips.Create(obj.taskId);
                                    }
                                    else if (mainNewUi != null)
                                    {
                                        mainNewUi.RefreshTaskTip(obj.taskId);
                                    }
                                }
                            }
                            else
                            {
                                // Any other status refreshes only the inline tip of an existing
                                // main view.
                                if(PlayerData.TaskList[i].type == 1)
                                {
                                    if (mainNewUi != null)
                                    {
                                        mainNewUi.RefreshTaskTip(obj.taskId);
                                    }
                                }
                            }

                            if (UIFactory.FindUI<UI_Bottom>() != null)
                            {
                                UIFactory.FindUI<UI_Bottom>().RefreshTaskTip2();
                            }

                        }
                        PlayerData.DataHasChanged();
                        break;
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adds a chat group preview the first time a group is announced.
            TcpConnector.CmdResponseBroadcastSingle<SC_NewGroup_Broadcast>(TKMsgTypeCL.SC_NewGroup_Broadcast, (obj) =>
            {
                // A groupId already in ChatIDList is ignored entirely, so repeated announcements
                // do not duplicate the group.
                if (!PlayerData.ChatIDList.Contains(obj.info.groupId))
                {
                    ChatInfo info = new ChatInfo();
                    info.chatID = obj.info.groupId;
                    // This is the preview trim used throughout chat. Text longer than 15
                    // characters loses its newlines, and if it is still longer than 15 it is cut
                    // to 15 characters plus "...". For example, 20 characters containing 2
                    // newlines become 18 and then 15 plus "..."; 16 characters containing 2
                    // newlines become 14 and stay whole.
                    if (obj.info.content.Length > 15)
                    {
                        obj.info.content = obj.info.content.Replace("\n", string.Empty);
                        if (obj.info.content.Length > 15)
                        {
                            obj.info.content = obj.info.content.Substring(0, 15) + "...";
                        }
                    }
                    info.lastContent = obj.info.content;
                    info.lastContentroleName = obj.info.name;
                    info.status = obj.info.status;
                    info.roleName = obj.info.name;
                    info.icon = obj.info.icon;
                    info.contentTime = obj.info.lastTime;
                    info.playerID = obj.info.roleId;
                    info.guildName = obj.info.guildName;

                    // When the chat window is open, the new group's status is forced to 1 instead
                    // of the server's value.
                    UI_MailChat chatUI = UIFactory.FindUI<UI_MailChat>();
                    if (chatUI != null)
                    {
                        info.status = 1;
                    }
                    PlayerData.AddChatInfo(info);
                    PlayerData.DataHasChanged();

                    UI_MailMain mailui = UIFactory.FindUI<UI_MailMain>();
                    if (mailui != null)
                    {
                        mailui.RefreshFrame();
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Routes a chat message by channel: CHAT, GUILD or WORLD. Any other type changes no
            // data but still refreshes the mail window below.
            TcpConnector.CmdResponseBroadcastSingle<SC_NewChat_Broadcast>(TKMsgTypeCL.SC_NewChat_Broadcast, (obj) =>
            {
                switch (obj.type)
                {
                    case ChatInfo.CHAT:
                        UI_MailChat chatUI = UIFactory.FindUI<UI_MailChat>();
                        ChatContentInfo info;
                        // The message is shown live only if the chat window is on this group or on
                        // group 0.
                        if (chatUI != null && (chatUI.GetCurGroupId() == obj.groupId || chatUI.GetCurGroupId() == 0))
                        {
                            info = new ChatContentInfo();
                            info.icon = obj.info.icon;
                            info.time = obj.info.time;
                            info.roleid = obj.info.roleId;
                            info.attachmentId = obj.info.attachmentId;
                            info.attachmentTime = obj.info.attachmentTime;
                            info.name = obj.info.roleName;

                            // attachmentId above 0 makes the entry type 1, otherwise type 0. The
                            // guild and world branches use the same rule.
                            if (obj.info.attachmentId > 0)
                            {
                                info.type = 1;
                            }
                            else
                            {
                                info.type = 0;
                            }

                            info.content = obj.info.content;
                            chatUI.AddMes(info);
                            // The trim runs after AddMes, so the window gets the full text and
                            // ChatDic gets the preview. When the window is not showing this group,
                            // lastContent below keeps the untrimmed text.
                            if (obj.info.content.Length > 15)
                            {
                                obj.info.content = obj.info.content.Replace("\n", string.Empty);
                                if (obj.info.content.Length > 15)
                                {
                                    obj.info.content = obj.info.content.Substring(0, 15) + "...";
                                }
                            }
                        }
                        // This branch handles a group already known in ChatDic.
                        if (PlayerData.ChatDic.ContainsKey(obj.groupId))
                        {
                            // The unread count at MailType.REPORT rises only when the group was
                            // READED and is not being viewed. A second message to a group that is
                            // already UNREAD does not raise it again.
                            if (PlayerData.ChatDic[obj.groupId].status == ChatInfo.READED && (chatUI == null || chatUI.GetCurGroupId() != obj.groupId))
                            {
                                PlayerData.UnreadMailCnt[(int)MailType.REPORT] += 1;
                            }
                            // The group becomes UNREAD unless the open chat window is showing it.
                            if (chatUI == null || chatUI.GetCurGroupId() != obj.groupId)
                            {
                                PlayerData.ChatDic[obj.groupId].status = ChatInfo.UNREAD;
                            }
                            PlayerData.ChatDic[obj.groupId].lastContent = obj.info.content;
                            PlayerData.ChatDic[obj.groupId].lastContentroleName = obj.info.roleName;
                        }
                        else
                        {
                            // An unknown group is fetched with GetChatInfoList on the network
                            // host, passing a list that holds just this groupId.
                            CoroutineHost.GetNetCoroutineHost().StartCoroutine(
                                GetChatInfoList(new List<long>() { obj.groupId}, (ChatInfoList) => 
                                {
                                    
                                }));
                        }
                        PlayerData.DataHasChanged();
                        break;
                    // The guild branch does nothing at all when MyAlliance is null, not even
                    // DataHasChanged.
                    case ChatInfo.GUILD:
                        if (PlayerData.MyAlliance != null)
                        {
                            UI_MainChat chatui = UIFactory.FindUI<UI_MainChat>();
                            if (chatui != null)
                            {
                                // GetType here is UI_MainChat's own method returning a MainChat
                                // value. It is not object.GetType, which returns a System.Type.
                                if (chatui.GetType() == MainChat.GUILDCHAT)
                                {
                                    info = new ChatContentInfo();
                                    info.icon = obj.info.icon;
                                    info.time = obj.info.time;
                                    info.roleid = obj.info.roleId;
                                    info.attachmentId = obj.info.attachmentId;
                                    info.attachmentTime = obj.info.attachmentTime;
                                    if (obj.info.attachmentId > 0)
                                    {
                                        info.type = 1;
                                    }
                                    else
                                    {
                                        info.type = 0;
                                    }
                                    info.name = obj.info.roleName;
                                    info.content = obj.info.content;
                                    info.contentType = obj.info.type;
                                    // Content types 2 and 5 carry jijieInfo, and their content is
                                    // a localisation key used as a format string. Type 2 inserts
                                    // param as it is, while type 5 localises param first.
                                    if (obj.info.type == 2)
                                    {
                                        info.jijieinfo = new JijieChatInfo();
                                        info.jijieinfo.beginX = obj.info.jijieInfo.beginX;
                                        info.jijieinfo.beginY = obj.info.jijieInfo.beginY;
                                        info.jijieinfo.endX = obj.info.jijieInfo.endX;
                                        info.jijieinfo.endY = obj.info.jijieInfo.endY;
                                        info.jijieinfo.param = obj.info.jijieInfo.param;
                                        // string.Format throws if the localised text has
                                        // placeholders beyond {0}, since only one argument is
                                        // supplied.
                                        info.content = string.Format(GameLocalData.GetLocalText(info.content), info.jijieinfo.param);
                                    }
                                    else if (obj.info.type == 5)
                                    {
                                        info.jijieinfo = new JijieChatInfo();
                                        info.jijieinfo.beginX = obj.info.jijieInfo.beginX;
                                        info.jijieinfo.beginY = obj.info.jijieInfo.beginY;
                                        info.jijieinfo.endX = obj.info.jijieInfo.endX;
                                        info.jijieinfo.endY = obj.info.jijieInfo.endY;
                                        info.jijieinfo.param = obj.info.jijieInfo.param;
                                        info.content = string.Format(GameLocalData.GetLocalText(info.content), GameLocalData.GetLocalText(info.jijieinfo.param));
                                    }
                                    chatui.AddMes(info);
                                }
                            }
                            // lastContent is formatted the same way for types 2 and 5, but built
                            // from obj.info directly, because the live entry above exists only
                            // when the guild chat page is open.
                            PlayerData.MyAlliance.chatinfo.lastContentroleName = obj.info.roleName;
                            if (obj.info.type == 2)
                            {
                                PlayerData.MyAlliance.chatinfo.lastContent = string.Format(GameLocalData.GetLocalText(obj.info.content), obj.info.jijieInfo.param);
                            }
                            else if (obj.info.type == 5)
                            {
                                PlayerData.MyAlliance.chatinfo.lastContent = string.Format(GameLocalData.GetLocalText(obj.info.content),
                                    GameLocalData.GetLocalText(obj.info.jijieInfo.param));
                            }
                            else
                            {
                                PlayerData.MyAlliance.chatinfo.lastContent = obj.info.content;
                            }
                            // The stored guild preview gets the same 15-character trim.
                            if (PlayerData.MyAlliance.chatinfo.lastContent.Length > 15)
                            {
                                PlayerData.MyAlliance.chatinfo.lastContent =
                                    PlayerData.MyAlliance.chatinfo.lastContent.Replace("\n", string.Empty);
                                if (PlayerData.MyAlliance.chatinfo.lastContent.Length > 15)
                                {
                                    PlayerData.MyAlliance.chatinfo.lastContent =
                                        PlayerData.MyAlliance.chatinfo.lastContent.Substring(0, 15) + "...";
                                }
                            }

                            PlayerData.MyAlliance.chatinfo.contentTime = obj.info.time;
                            UI_Main_New mainnew = UIFactory.FindUI<UI_Main_New>();
                            // The main view's chat line updates only when the view is active and
                            // the chat page is None or GUILDCHAT.
                            if (UIFactory.CheckUIActived<UI_Main_New>())
                            {
                                if (UI_MainChat.CurPage == MainChat.None
                                    || UI_MainChat.CurPage == MainChat.GUILDCHAT)
                                {
                                    mainnew.RefreshChatInfo(PlayerData.MyAlliance.chatinfo.lastContentroleName + ":" + PlayerData.MyAlliance.chatinfo.lastContent);
                                }
                            }
                            UI_ExpeditionMain expeditionmain = UIFactory.FindUI<UI_ExpeditionMain>();
                            // The expedition view is given the world chat preview, and only when
                            // MyAlliance.info is null.
                            if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                            {
                                if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null)
                                {
                                    expeditionmain.RefreshChatInfo(PlayerData.WorldChat.lastContentroleName + ":" + PlayerData.WorldChat.lastContent);
                                }
                            }

                            PlayerData.DataHasChanged();
                        }
                        break;
                    // Handles world chat, showing it live on a WORLD or VIPWORLD page and updating
                    // the WorldChat preview.
                    case ChatInfo.WORLD:
                        UI_MainChat chatuii = UIFactory.FindUI<UI_MainChat>();
                        if (chatuii != null)
                        {
                            if (chatuii.GetType() == MainChat.WORLD
                                || chatuii.GetType() == MainChat.VIPWORLD)
                            {
                                info = new ChatContentInfo();
                                info.icon = obj.info.icon;
                                info.time = obj.info.time;
                                info.roleid = obj.info.roleId;
                                info.attachmentId = obj.info.attachmentId;
                                info.attachmentTime = obj.info.attachmentTime;
                                if (obj.info.attachmentId > 0)
                                {
                                    info.type = 1;
                                }
                                else
                                {
                                    info.type = 0;
                                }
                                // Entries shown on the VIPWORLD page get contentType 3. Other
                                // pages leave contentType unset.
                                if (chatuii.GetType() == MainChat.VIPWORLD)
                                {
                                    info.contentType = 3;
                                }
                                info.name = obj.info.roleName;
                                info.content = obj.info.content;
                                info.guildname = obj.info.guildName;
                                chatuii.AddMes(info);
                                if (obj.info.content.Length > 15)
                                {
                                    obj.info.content = obj.info.content.Replace("\n", string.Empty);
                                    if (obj.info.content.Length > 15)
                                    {
                                        obj.info.content = obj.info.content.Substring(0, 15) + "...";
                                    }
                                }
                            }
                        }
                        // WorldChat stores content that was trimmed only if the world chat window
                        // was showing, because the trim sits inside that branch.
                        PlayerData.WorldChat.lastContentroleName = obj.info.roleName;
                        PlayerData.WorldChat.lastContent = obj.info.content;
                        PlayerData.WorldChat.contentTime = obj.info.time;
                        UI_Main_New main = UIFactory.FindUI<UI_Main_New>();
                        if (UIFactory.CheckUIActived<UI_Main_New>())
                        {
                            // The main view shows the world line on the WORLD page, or on the None
                            // page when the player has no alliance info. With an alliance, the
                            // None page is left to guild chat.
                            if (UI_MainChat.CurPage == MainChat.WORLD
                                || (UI_MainChat.CurPage == MainChat.None &&
                                (PlayerData.MyAlliance == null ||
                                PlayerData.MyAlliance.info == null)))
                            {
                                main.RefreshChatInfo(PlayerData.WorldChat.lastContentroleName + ":"
                                    + PlayerData.WorldChat.lastContent);
                            }
                        }

                        // The expedition view also shows the world line only for players without
                        // alliance info.
                        UI_ExpeditionMain worldExpeditionMain = UIFactory.FindUI<UI_ExpeditionMain>();
                        if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                        {
                            if (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null)
                            {
                                worldExpeditionMain.RefreshChatInfo(PlayerData.WorldChat.lastContentroleName + ":" + PlayerData.WorldChat.lastContent);
                            }
                        }

                        PlayerData.DataHasChanged();
                        break;
                }

                // The mail window refreshes for every chat broadcast, whatever its type, and even
                // when the guild branch returned no data.
                UI_MailMain mailui = UIFactory.FindUI<UI_MailMain>();
                if (mailui != null)
                {
                    mailui.RefreshFrame();
                }
            });
        });

        //推送新朋友
        TcpConnector.AddBroadcastCallback(() =>
        {
            // The applicant's fightScore is stored as fightP.
            TcpConnector.CmdResponseBroadcastSingle<SC_NewFriend_Broadcast>(TKMsgTypeCL.SC_New_Friend_Broadcast, (obj) =>
            {
                FriendApply apply = new FriendApply();
                apply.roleId = obj.info.roleId;
                apply.vipLv = obj.info.vipLv;
                apply.name = obj.info.name;
                apply.icon = obj.info.icon;
                apply.guildName = obj.info.guildName;
                apply.countryId = obj.info.countryId;
                apply.fightP = obj.info.fightScore;
                // Applications are appended without checking for an existing entry with the same
                // roleId.
                PlayerData.FriendApplyList.Add(apply);

                PlayerData.DataHasChanged();
            });
        });

        //通过好友申请推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // The new friend is copied into a Friend and appended, and fightScore again becomes
            // fightP. There is no duplicate check.
            TcpConnector.CmdResponseBroadcastSingle<SC_NewFriendSuccess_Broadcast>(TKMsgTypeCL.SC_NewFriendSuccess_Broadcast, (obj) =>
            {
                Friend friend = new Friend();
                friend.roleId = obj.info.roleId;
                friend.name = obj.info.name;
                friend.guildName = obj.info.guildName;
                friend.guildId = obj.info.guildId;

                friend.vipLevel = obj.info.vipLevel;
                friend.star = obj.info.star;
                friend.beizhu = obj.info.beizhu;
                friend.fightP = obj.info.fightScore;
                PlayerData.FriendList.Add(friend);
                PlayerData.DataHasChanged();
            });
        });

        //加入军团推送(只有增加成功才推送给发送人)
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Sets up the player's guild on joining: builds the member list, then starts the
            // loading coroutines.
            TcpConnector.CmdResponseBroadcastSingle<SC_JoinGuild_SINGLE_Broadcast>(TKMsgTypeCL.SC_JoinGuild_SINGLE_Broadcast, (obj) =>
            {
                Debug.Log("SC_JoinGuild_SINGLE_Broadcast");
                // MyAlliance is replaced by a fresh MyGuildInfo, so fields not set below, such as
                // applyList or canEnterTime, take MyGuildInfo's defaults.
                PlayerData.MyAlliance = new MyGuildInfo();
                GuildInfo guild = InitGuildInfo(obj.guildInfo);
                List<GuildMemberInfo> memberList = new List<GuildMemberInfo>();
                for (int i = 0; i < obj.member.Count; i++)
                {
                    GuildMemberInfo member = new GuildMemberInfo();
                    member.icon = obj.member[i].icon;
                    member.name = obj.member[i].name;
                    member.post = obj.member[i].post;
                    member.roleId = obj.member[i].roleId;
                    member.vipLv = obj.member[i].vipLv;
                    member.fightP = obj.member[i].fightScore;
                    member.lastLogoutDate = obj.member[i].lastLogoutDate;
                    member.x = obj.member[i].x;
                    member.y = obj.member[i].y;
                    // The player's own post is taken from the member entry whose roleId matches
                    // RoleInfo.roleId.
                    if (member.roleId == PlayerData.RoleInfo.roleId)
                    {
                        PlayerData.MyAlliance.post = member.post;
                    }
                    memberList.Add(member);
                }
                PlayerData.MyAlliance.info = guild;
                PlayerData.MyAlliance.memberList = memberList;
                // sortmem is the comparison applied whenever the member list changes in this
                // method.
                PlayerData.MyAlliance.memberList.Sort(sortmem);

                // getGuildHelp and getPubContact(ChatInfo.GUILD) run on the general coroutine host
                // after MyAlliance is fully filled in, so both can read it.
                CoroutineHost.GetCoroutineHost().StartCoroutine(UI_GameStart.getGuildHelp());

                UI_AllianceRank allianceRank = UIFactory.FindUI<UI_AllianceRank>();
                // The bottom bar is switched to the ALLIANCE preset only when the alliance rank
                // window is open. UI_Bottom is dereferenced directly, so it has to exist at that
                // point.
                if (allianceRank != null)
                {
                    UIFactory.FindUI<UI_Bottom>().Init(BottomButtonPreset.ALLIANCE);
                }

                CoroutineHost.GetCoroutineHost().StartCoroutine(UI_GameStart.getPubContact(ChatInfo.GUILD));
            });
        });

        //新成员（推送给其他成员） 
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adds one member to the current guild. MyAlliance, its info and its memberList all
            // have to be set already.
            TcpConnector.CmdResponseBroadcastSingle<SC_JoinGuild_ALL_Broadcast>(TKMsgTypeCL.SC_JoinGuild_ALL_Broadcast, (obj) =>
            {
                Debug.Log("SC_JoinGuild_ALL_Broadcast");
                GuildMemberInfo member = new GuildMemberInfo();
                member.icon = obj.member.icon;
                member.name = obj.member.name;
                member.post = obj.member.post;
                member.roleId = obj.member.roleId;
                member.vipLv = obj.member.vipLv;
                member.fightP = obj.member.fightScore;
                member.lastLogoutDate = obj.member.lastLogoutDate;
                member.x = obj.member.x;
                member.y = obj.member.y;
                // If the pushed member is the player, MyAlliance.post is updated as well.
                if (member.roleId == PlayerData.RoleInfo.roleId)
                {
                    PlayerData.MyAlliance.post = member.post;
                }
                // info.count rises by one alongside the list, so the two stay in step only while
                // every join arrives through this message.
                PlayerData.MyAlliance.info.count++;
                PlayerData.MyAlliance.memberList.Add(member);
                PlayerData.MyAlliance.memberList.Sort(sortmem);

                UI_AllianceMember allimenber = UIFactory.FindUI<UI_AllianceMember>();
                if (allimenber!=null)
                {
                    allimenber.RefreshItem();
                }
            });
        });

        //退出军团推送(只有离开成功才会推送给发起人，其他人不推送)
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Leaving clears guild chat, the apply list, info, the member list and gifts, and
            // records nextAddTime as canEnterTime.
            TcpConnector.CmdResponseBroadcastSingle<SC_LeaveGuild_SINGLE_Broadcast>(TKMsgTypeCL.SC_LeaveGuild_SINGLE_Broadcast, (obj) =>
            {
                Debug.Log("SC_LeaveGuild_SINGLE_Broadcast");
                PlayerData.DelGuildChat();
                PlayerData.MyAlliance.applyList = new List<long>();
                // MyAlliance itself is kept. Code elsewhere in this method tests MyAlliance.info
                // == null to mean the player has no guild.
                PlayerData.MyAlliance.info = null;
                PlayerData.MyAlliance.memberList = null;
                PlayerData.MyAlliance.canEnterTime = obj.nextAddTime;
                PlayerData.GuildGifts.Clear();

                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("QuitAlliance2"));
            });
        });

        //退出军团(给所有成员推送)
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Removes the departing member from the list and lowers info.count by one.
            TcpConnector.CmdResponseBroadcastSingle<SC_LeaveGuild_ALL_Broadcast>(TKMsgTypeCL.SC_LeaveGuild_ALL_Broadcast, (obj) =>
            {
                Debug.Log("SC_LeaveGuild_ALL_Broadcast");
                int pos = -1;
                // The loop does not stop at a match, so with duplicate roleIds the last matching
                // position is removed.
                for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
                {
                    if (obj.roleId == PlayerData.MyAlliance.memberList[i].roleId)
                    {
                        pos = i;
                    }
                }
                if (pos > -1)
                {
                    PlayerData.MyAlliance.memberList.RemoveAt(pos);
                }
                PlayerData.MyAlliance.info.count--;

                UI_AllianceMember alliamenber = UIFactory.FindUI<UI_AllianceMember>();
                if (alliamenber != null)
                {
                    alliamenber.RefreshItem();
                }
            });
        });

        //解散军团(给所有成员推送)
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Disbanding applies the same reset as leaving, but without setting canEnterTime and
            // without a tip.
            TcpConnector.CmdResponseBroadcastSingle<SC_Jiesan_ALL_Broadcast>(TKMsgTypeCL.SC_Jiesan_ALL_Broadcast, (obj) =>
            {
                Debug.Log("SC_Jiesan_ALL_Broadcast");
                PlayerData.DelGuildChat();
                PlayerData.MyAlliance.applyList = new List<long>();
                PlayerData.MyAlliance.info = null;
                PlayerData.MyAlliance.memberList = null;
                PlayerData.GuildGifts.Clear();
            });
        });

        //改变职位推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Every member with this roleId gets the new post, and MyAlliance.post follows when
            // the roleId is PlayerData.Roleid.
            TcpConnector.CmdResponseBroadcastSingle<SC_ChangePos_ALL_Broadcast>(TKMsgTypeCL.SC_ChangePos_ALL_Broadcast, (obj) =>
            {
                Debug.Log("SC_Jiesan_ALL_Broadcast");
                for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
                {
                    if (PlayerData.MyAlliance.memberList[i].roleId == obj.roleId)
                    {
                        PlayerData.MyAlliance.memberList[i].post = obj.post;

                        if (obj.roleId == PlayerData.Roleid)
                        {
                            PlayerData.MyAlliance.post = obj.post;
                        }
                    }
                }
            });
        });

        //战力推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Power is overwritten with the pushed score. Nothing is refreshed.
            TcpConnector.CmdResponseBroadcastSingle<SC_FightScore_Broadcast>(TKMsgTypeCL.SC_FightScore_Broadcast, (obj) =>
            {
                PlayerData.Power = obj.score;
            });
        });

        //协防队伍推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Copies the xiefang team into a new XiefangInfo, including a new list of new
            // ZhanjianInfo units.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddXiefangTeamBroadcast>(TKMsgTypeCL.SC_AddXiefangTeamBroadcast, (obj) =>
            {
                XiefangInfo xiefangInfo = new XiefangInfo();
                xiefangInfo.id = obj.xiefangInfo.id;
                xiefangInfo.teamName = obj.xiefangInfo.teamName;
                xiefangInfo.roleName = obj.xiefangInfo.roleName;
                xiefangInfo.leaderId = obj.xiefangInfo.leaderId;
                xiefangInfo.pinzhi = obj.xiefangInfo.pinzhi;
                xiefangInfo.lv = obj.xiefangInfo.lv;
                xiefangInfo.x = obj.xiefangInfo.x;
                xiefangInfo.y = obj.xiefangInfo.y;
                // Building a new list means the stored team does not hold the message's own unit
                // list.
                xiefangInfo.info = new List<ZhanjianInfo>();
                for (int i = 0; i < obj.xiefangInfo.info.Count; i++)
                {
                    ZhanjianInfo info = new ZhanjianInfo();
                    info.tempId = obj.xiefangInfo.info[i].tempId;
                    info.count = obj.xiefangInfo.info[i].count;
                    xiefangInfo.info.Add(info);
                }

                PlayerData.AddXiefangTeam(obj.islandId,xiefangInfo);
                PlayerData.DataHasChanged();

                UI_FleetMain fleetMainUi = UIFactory.FindUI<UI_FleetMain>();
                if (fleetMainUi != null)
                {
                    fleetMainUi.refreshFrame();
                }
               
            });
        });

        //取消协防
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Removes the xiefang team by island and team id, then calls DataHasChanged without
            // refreshing any window.
            TcpConnector.CmdResponseBroadcastSingle<SC_RemoveXiefangTeamBroadcast>(TKMsgTypeCL.SC_RemoveXiefangTeamBroadcast, (obj) =>
            {
                PlayerData.DelXiefangTeam(obj.islandId,obj.teamId);
                PlayerData.DataHasChanged();
            });
        });

        //伤兵改变
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Applies wounded-ship changes and refreshes the hospital window, with no
            // DataHasChanged.
            TcpConnector.CmdResponseBroadcastSingle<SC_ShangbingUpdate_Broadcast>(TKMsgTypeCL.SC_ShangbingUpdate_Broadcast, (obj) =>
            {
                if (obj.insert != null)
                {
                    for (int i = 0; i < obj.insert.Count; i++)
                    {
                        // Inserts and updates both go through UpdateInjureShipList with
                        // templateId, count and id, so the two lists are handled identically.
                        PlayerData.UpdateInjureShipList(obj.isLandId, obj.insert[i].templateId, obj.insert[i].count, obj.insert[i].id);
                    }
                }

                if (obj.update != null)
                {
                    for (int i = 0; i < obj.update.Count; i++)
                    {
                        PlayerData.UpdateInjureShipList(obj.isLandId, obj.update[i].templateId, obj.update[i].count, obj.update[i].id);
                    }
                }

                if (obj.delete != null)
                {
                    for (int i = 0; i < obj.delete.Count; i++)
                    {
                        // Deletions are identified by island, templateId and id. Counts play no
                        // part.
                        PlayerData.DelInjureShip(obj.isLandId, obj.delete[i].templateId, obj.delete[i].id);
                    }
                }
                // Only the hospital window is refreshed, and only if it is open.
                UI_Hospital hosp = UIFactory.FindUI<UI_Hospital>();
                if(hosp!=null)
                {
                    hosp.Refreshframe();
                }

            });
        });

        //推送星球护盾解除
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Clears hudunType on the map cell when the cell has island info. A missing cell or a
            // cell without iInfo is skipped.
            TcpConnector.CmdResponseBroadcastSingle<SC_RemoveHudunToAll_Broadcast>(TKMsgTypeCL.SC_RemoveHudunToAll_Broadcast, (obj) =>
            {
                MapInfo info = PlayerData.GetMapInfo(obj.x,obj.y);
                if (info != null && info.iInfo != null)
                {
                    info.iInfo.hudunType = 0;
                }

                // For the player's island at the same coordinates, protectendtime becomes 0 and
                // xinshouHudun becomes EXHaust. Only the first such island is changed.
                for (int i = 0; i < PlayerData.IslandList.Count;i++)
                {
                    if (PlayerData.IslandList[i].x == obj.x && PlayerData.IslandList[i].y == obj.y)
                    {
                        PlayerData.IslandList[i].protectendtime = 0;
                        PlayerData.IslandList[i].xinshouHudun = (int)PlayerData.XinShouHuDun.EXHaust;

                        break;
                    }
                }
                // The redraw requires an active expedition view and uses the freshly read cell.
                UI_ExpeditionMain expUi = UIFactory.FindUI<UI_ExpeditionMain>();
                if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                {
                    expUi.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                }
                
            });
        });

        //玩家上线推送护盾
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Matches the player's island by id, not by coordinates, and sets its protection times
            // and xinshouHudun.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddHudunToOne_Broadcast>(TKMsgTypeCL.SC_AddHudunToOne_Broadcast, (obj) =>
            {
                for (int i = 0; i < PlayerData.IslandList.Count;i++)
                {
                    // Only the matching island gets new times and hudunType 1.
                    if (PlayerData.IslandList[i].id == obj.islandId)
                    {
                        PlayerData.IslandList[i].protectendtime = obj.endTime;
                        PlayerData.IslandList[i].protectbegintime= obj.beginTime;
                        PlayerData.IslandList[i].xinshouHudun = (int)PlayerData.XinShouHuDun.EXHaust;
                        MapInfo info = PlayerData.GetMapInfo(PlayerData.IslandList[i].x, PlayerData.IslandList[i].y);
                        if (info != null && info.iInfo != null)
                        {
                            info.iInfo.hudunType = 1;
                        }
                    }
                    // The redraw sits inside the loop but outside the id check, so every island in
                    // IslandList is redrawn whenever the expedition view exists.
                    UI_ExpeditionMain expUi = UIFactory.FindUI<UI_ExpeditionMain>();
                    if (expUi != null)
                    {
                        expUi.refreshMapPoint(PlayerData.GetMapInfo(PlayerData.IslandList[i].x, PlayerData.IslandList[i].y));
                    }
                }
            });
        });

        //推送护盾增加
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Sets hudunType to 1 on the cell, then redraws the expedition view.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddHudunToAll_Broadcast>(TKMsgTypeCL.SC_AddHudunToAll_Broadcast, (obj) =>
            {
                MapInfo info = PlayerData.GetMapInfo(obj.x, obj.y);
                if (info != null && info.iInfo != null)
                {
                    info.iInfo.hudunType = 1;
                }

                // If one of the player's islands is at (x, y) and the view is active, the cell is
                // redrawn here. It is redrawn again below whenever the view exists, so an own
                // island can be redrawn twice.
                for (int i = 0; i < PlayerData.IslandList.Count;i++)
                {
                    if (PlayerData.IslandList[i].x == obj.x && PlayerData.IslandList[i].y == obj.y)
                    {
                        UI_ExpeditionMain expUi = UIFactory.FindUI<UI_ExpeditionMain>();
                        if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                        {
                            expUi.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                        }
                        break;
                    }
                }
                
                // This redraw runs for any coordinates, owned or not, as long as the view was
                // found.
                UI_ExpeditionMain expeditionui = UIFactory.FindUI<UI_ExpeditionMain>();
                if (expeditionui != null)
                {
                    expeditionui.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Updates the defender's icons on a jijie, then refreshes the views that show jijie
            // data.
            TcpConnector.CmdResponseBroadcastSingle<SC_UpdateDefinerGeneralInfo_Broadcast>(TKMsgTypeCL.SC_UpdateDefinerGeneralInfo_Broadcast, (obj) =>
            {
                // Jijie entries are keyed by joining beginX, beginY, endX and endY as decimal text
                // with no separators. For example, (3, 14, 5, 9) gives "31459". The atker and
                // DelJijie handlers build the same key.
                string key = obj.beginX.ToString() + obj.beginY.ToString() + obj.endX.ToString() + obj.endY.ToString();
                JijieInfo jijie = PlayerData.GetJijieInfo(key);
                if (jijie != null)
                {
                    jijie.info.definerGeInfo.mainIcon = obj.definerGeInfo.mainIcon;
                    // icons is copied into a new List, so later changes to the message list do not
                    // reach the stored info.
                    jijie.info.definerGeInfo.icons = new List<int>(obj.definerGeInfo.icons);
                }
                UI_AllianceWar allainWarUi = UIFactory.FindUI<UI_AllianceWar>();
                if (allainWarUi != null)
                {
                    allainWarUi.refreshFrame();
                }
                UI_Assemble2 assembleUi = UIFactory.FindUI<UI_Assemble2>();
                if (assembleUi != null)
                {
                    assembleUi.Refresh();
                }
                // The warning window refreshes the team in teamInfo whose roleid equals the
                // jijie's roleid, first match only. Both the alliance-war and assemble windows
                // refresh even when the jijie was not found.
                UI_Warning warningui = UIFactory.FindUI<UI_Warning>();
                if (warningui != null && jijie != null)
                {
                    for (int i = 0; i < jijie.info.teamInfo.Count;i++)
                    {
                        if (jijie.info.teamInfo[i].roleid == jijie.roleid)
                        {
                            warningui.RefreshData(jijie.info.teamInfo[i].teamid);
                            break;
                        }
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Applies up to three changes to one jijie's team list, in a fixed order: add, then
            // remove, then update.
            TcpConnector.CmdResponseBroadcastSingle<SC_UpdateAtkerInfo_Broadcast>(TKMsgTypeCL.SC_UpdateAtkerInfo_Broadcast, (obj) =>
            {
                string key = obj.beginX.ToString() + obj.beginY.ToString() + obj.endX.ToString() + obj.endY.ToString();
                JijieInfo jijie = PlayerData.GetJijieInfo(key);
                if (jijie != null)
                {
                    // addTeamInfo is converted with createjijieteamInfo and appended.
                    if (obj.addTeamInfo != null)
                    {
                        jijie.info.teamInfo.Add(createjijieteamInfo(obj.addTeamInfo));
                    }
                    // A delRoleId of 0 or below means nothing is removed. Otherwise the first team
                    // with that roleid is removed.
                    if (obj.delRoleId > 0)
                    {
                        for (int i = 0; i < jijie.info.teamInfo.Count; i++)
                        {
                            if (jijie.info.teamInfo[i].roleid == obj.delRoleId)
                            {
                                jijie.info.teamInfo.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    // The update sets begin and end times on the first team with
                    // updateTeamInfo.roleId. Because it runs after the add, a team added in the
                    // same message can be updated too.
                    if (obj.updateTeamInfo != null)
                    {
                        for (int i = 0; i < jijie.info.teamInfo.Count; i++)
                        {
                            if (jijie.info.teamInfo[i].roleid == obj.updateTeamInfo.roleId)
                            {
                                jijie.info.teamInfo[i].endTime = obj.updateTeamInfo.endTime;
                                jijie.info.teamInfo[i].beginTime = obj.updateTeamInfo.beginTime;
                                break;
                            }
                        }
                    }
                }
                // The same three refreshes as in the defender handler follow, with the warning
                // refresh again limited to the jijie owner's team.
                UI_AllianceWar allainWarUi = UIFactory.FindUI<UI_AllianceWar>();
                if (allainWarUi != null)
                {
                    allainWarUi.refreshFrame();
                }
                UI_Assemble2 assembleUi = UIFactory.FindUI<UI_Assemble2>();
                if (assembleUi != null)
                {
                    assembleUi.Refresh();
                }
                UI_Warning warningui = UIFactory.FindUI<UI_Warning>();
                if (warningui != null && jijie != null)
                {
                    for (int i = 0; i < jijie.info.teamInfo.Count; i++)
                    {
                        if (jijie.info.teamInfo[i].roleid == jijie.roleid)
                        {
                            warningui.RefreshData(jijie.info.teamInfo[i].teamid);
                            break;
                        }
                    }
                }
            });
        });
        //文字推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Turns a server notice code into localised text, shown as a tip or a popup.
            TcpConnector.CmdResponseBroadcastSingle<SC_Notice_Broadcast>(TKMsgTypeCL.SC_Notice_Broadcast, (obj) =>
            {
                // NORMAL notices are ignored entirely.
                if (obj.code != (int)NoticeType.NORMAL)
                {
                    string msg = string.Empty;
                    List<string> replaceStrArray = new List<string>();
                    // Each param becomes one format argument, in order. Type 1 is a number of
                    // seconds formatted by ChangeSecToTime, and any other type is a localisation
                    // key.
                    if (obj.param.Count > 0)
                    {
                        for (int i = 0; i < obj.param.Count; i++)
                        {
                            if (obj.param[i].type == 1)
                            {
                                // int.Parse throws on a type-1 param that is not an integer.
                                replaceStrArray.Add(UITool.ChangeSecToTime(int.Parse(obj.param[i].param)));
                            }
                            else
                            {
                                replaceStrArray.Add(GameLocalData.GetLocalText(obj.param[i].param));
                            }
                        }
                    }
                    // With no params, the error text is used as it is, and any braces in it are
                    // left alone. With params, string.Format fills {0}, {1} and so on in order.
                    if (replaceStrArray.Count == 0)
                    {
                        msg = GameLocalData.GetErrDes(obj.code);

                    }
                    else
                    {
                        msg = string.Format(GameLocalData.GetErrDes(obj.code), replaceStrArray.ToArray());
                    }
                    Debug.LogError("errorcode: " + msg);
                    // tankuangType 0 shows a transient tip. Any other value shows a curtain popup
                    // with a null action.
                    if (obj.tankuangType == 0)
                    {
                        UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, msg);
                    }
                    else
                    {
                        UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, msg, string.Empty, null));
                    }         
                }
            });
        });
        ///【集结】
        //集结清除推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Deletes a jijie and closes its assemble window if that window is showing it.
            TcpConnector.CmdResponseBroadcastSingle<SC_DelJijie_Broadcast>(TKMsgTypeCL.SC_DelJijie_Broadcast, (obj) =>
            {
                int beginx = obj.beginX;
                // This is the same separator-free key as the jijie update handlers, here built
                // from the message's beginX, beginy, endX and endY fields.
                string key = beginx.ToString()+obj.beginy.ToString() + obj.endX.ToString() + obj.endY.ToString();
                PlayerData.DelJijie(key);
                UI_Assemble2 assembleui = UIFactory.FindUI<UI_Assemble2>();
                if (assembleui != null)
                {
                    // The assemble window is destroyed only when CheckPos matches all four
                    // coordinates of this jijie.
                    if (assembleui.CheckPos(obj.beginX, obj.beginy, obj.endX, obj.endY))
                    {
                        UIFactory.DestroyUI<UI_Assemble2>();
                    }
                }
            });
        });

        ///【喇叭】
        TcpConnector.AddBroadcastCallback(()=> {
            // The horn notice plays name + ":" + content, and nothing is stored.
            TcpConnector.CmdResponseBroadcastSingle<SC_Laba_Brocast>(TKMsgTypeCL.SC_Laba_Brocast,(obj)=> {
                UI_GlobalNotice.PlayHornNotice(obj.name + ":" + obj.content);

            });

        });


        TcpConnector.AddBroadcastCallback(() =>
        {
            // Copies the notice into a NoticeBean and appends it to SysNotice.SyNotice, with no
            // duplicate check by id.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddNotice_Brocast>(TKMsgTypeCL.SC_AddNotice_Brocast, (obj) =>
            {
                NoticeBean bean = new NoticeBean();
                bean.beginTime = obj.bean.beginTime;
                bean.code = obj.bean.code;
                bean.endTime = obj.bean.endTime;
                bean.id = obj.bean.id;
                bean.param = obj.bean.param;
                // The message's jiange field is stored as space.
                bean.space = obj.bean.jiange;

                PlayerData.SysNotice.SyNotice.Add(bean);
            });

        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_DelNotice_Brocast>(TKMsgTypeCL.SC_DelNotice_Brocast, (obj) =>
            {

            });

        });

        //召唤享用
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Records a new zhaohuoEndTime on a map cell and redraws it.
            TcpConnector.CmdResponseBroadcastSingle<SC_Zhaohuo_Broadcast>(TKMsgTypeCL.SC_Zhaohuo_Broadcast, (obj) =>
            {
                // Only the first cell at (x, y) is changed, and its iInfo is written to directly.
                for (int i = 0; i < PlayerData.MapInfoList.Count;i++)
                {
                    if (PlayerData.MapInfoList[i].x == obj.x &&
                        PlayerData.MapInfoList[i].y == obj.y)
                    {
                        PlayerData.MapInfoList[i].iInfo.zhaohuoEndTime = obj.zhaohuoEndTime;
                        break;
                    }
                }

                UI_ExpeditionMain expd = UIFactory.FindUI<UI_ExpeditionMain>();
                if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                {
                    expd.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                }
            });
        });

        //采集享用
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Records which role is gathering on a map cell and redraws it.
            TcpConnector.CmdResponseBroadcastSingle<SC_GatherInfoBroadcast>(TKMsgTypeCL.SC_GatherInfoBroadcast, (obj) =>
            {
                MapInfo info = PlayerData.GetMapInfo(obj.x, obj.y);
                if (info != null)
                {
                    // Only roleId on the cell's rInfo changes, and an unknown cell is ignored.
                    info.rInfo.roleId = obj.roleId;
                    UI_ExpeditionMain expd = UIFactory.FindUI<UI_ExpeditionMain>();
                    if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                    {
                        expd.refreshMapPoint(info);
                    }
                }
            });
        });

        //杀怪解锁章节
        TcpConnector.AddBroadcastCallback(() =>
        {
            TcpConnector.CmdResponseBroadcastSingle<SC_Monster_Broadcast>(TKMsgTypeCL.SC_Monster_Broadcast, (obj) =>
            {
                PlayerData.CurLv = obj.lv;
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Skipped when the player has no guild info. Otherwise every member with this roleId
            // gets the new x and y, with no redraw.
            TcpConnector.CmdResponseBroadcastSingle<SC_ChangePoint_Broadcast>(TKMsgTypeCL.SC_ChangePoint_Broadcast, (obj) =>
            {
                if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
                {
                    for (int i = 0; i < PlayerData.MyAlliance.memberList.Count;i++)
                    {
                        if (PlayerData.MyAlliance.memberList[i].roleId == obj.roleId)
                        {
                            PlayerData.MyAlliance.memberList[i].x = obj.x;
                            PlayerData.MyAlliance.memberList[i].y = obj.y;
                        }
                    }
                }
            });
        });

        //求助GUI
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adds a guild help request to the static help list shown by UI_AllianceHelp.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddGuild_Help_Broadcast>(TKMsgTypeCL.SC_AddGuild_Help_Broadcast, (obj) =>
            {
                GuildHelpBean bean = new GuildHelpBean();
                bean.id = obj.id;
                bean.islandId = obj.islandId;
                bean.lv = obj.lv;
                bean.maxCount = obj.maxCount;
                bean.roleId = obj.roleId;
                bean.type = obj.type;
                bean.curCount = 0;
                // New requests go to the front of the list with curCount 0, so the newest shows
                // first. If the list has not been built yet, it is created holding just this
                // entry.
                if (UI_AllianceHelp.s_GuildAllHelpList != null)
                {
                    UI_AllianceHelp.s_GuildAllHelpList.Insert(0, bean);
                }
                else
                {
                    UI_AllianceHelp.s_GuildAllHelpList = new List<GuildHelpBean>();
                    UI_AllianceHelp.s_GuildAllHelpList.Add(bean);
                }
                UI_AllianceHelp.RefreshAllItem();
            });
        });

        //删除GUI求助
        TcpConnector.AddBroadcastCallback(() =>
        {
            // A help request is identified by id, islandId and type together.
            TcpConnector.CmdResponseBroadcastSingle<SC_DelGuild_Help_Broadcast>(TKMsgTypeCL.SC_DelGuild_Help_Broadcast, (obj) =>
            {
                Debug.LogError("SC_DelGuild_Help_Broadcasttype:" + obj.type);
                if (UI_AllianceHelp.s_GuildAllHelpList != null)
                {
                    for (int i = 0; i < UI_AllianceHelp.s_GuildAllHelpList.Count; i++)
                    {
                        // The first match is removed and the whole list view refreshed. Without a
                        // match, nothing happens.
                        if (UI_AllianceHelp.s_GuildAllHelpList[i].id == obj.id && 
                            UI_AllianceHelp.s_GuildAllHelpList[i].islandId == obj.islandId &&
                            UI_AllianceHelp.s_GuildAllHelpList[i].type == obj.type)
                        {
                            UI_AllianceHelp.s_GuildAllHelpList.Remove(UI_AllianceHelp.s_GuildAllHelpList[i]);
                            UI_AllianceHelp.RefreshAllItem();
                            break;
                        }
                    }
                }
            });
        });

        //更新GUI求助
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Updates the help count of one request in the static list.
            TcpConnector.CmdResponseBroadcastSingle<SC_UpdateGuild_Help_Broadcast>(TKMsgTypeCL.SC_UpdateGuild_Help_Broadcast, (obj) =>
            {
                // A missing list means the help view was never built, so there is nothing to
                // update.
                if (UI_AllianceHelp.s_GuildAllHelpList == null)
                {
                    return;
                }
                for (int i = 0; i < UI_AllianceHelp.s_GuildAllHelpList.Count; i++)
                {
                    if (UI_AllianceHelp.s_GuildAllHelpList[i].id == obj.id && 
                        UI_AllianceHelp.s_GuildAllHelpList[i].islandId == obj.islandId &&
                        UI_AllianceHelp.s_GuildAllHelpList[i].type == obj.type)
                    {
                        UI_AllianceHelp.s_GuildAllHelpList[i].curCount = obj.count;
                        UI_AllianceHelp.RefreshItem(i);
                        break;
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // A helper shortened a build or research timer. The new endTime is stored, the
            // matching windows are updated, and a tip names the helper.
            TcpConnector.CmdResponseBroadcastSingle<SC_ReduceTime_Broadcast>(TKMsgTypeCL.SC_ReduceTime_Broadcast, (obj) =>
            {
                string bdName = string.Empty;
                // Type 2 is a building and type 1 a technology. Any other type changes nothing,
                // and the tip then shows an empty name.
                if (obj.type == 2)
                {
                    if (PlayerData.GetBuildingInfoByTid(obj.islandId, obj.id) != null)
                    {
                        PlayerData.GetBuildingInfoByTid(obj.islandId, obj.id).endTime = obj.endTime;
                        UI_Building1.UpdateendTime(obj.id, obj.endTime);
                    }
                    if (PlayerData.GetFyBuilding(obj.islandId, obj.id) != null)
                    {
                        PlayerData.GetFyBuilding(obj.islandId, obj.id).endTime = obj.endTime;
                    }
                    // For a building, both the normal and the fangyu entry with this id get the
                    // new endTime, whichever exist. The name comes from the building table.
                    bdName = GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(obj.id).name);
                }
                else if (obj.type == 1)
                {
                    // The science entry for this island and id has to exist, because its endTime
                    // is set directly.
                    PlayerData.GetScienceInfoByTid(obj.islandId, obj.id).endTime = obj.endTime;
                    // All five technology windows that may be open get the same UpdateendTime
                    // call, so whichever one is showing this id updates.
                    UI_Tech_New uitechn = UIFactory.FindUI<UI_Tech_New>();
                    if (uitechn != null)
                    {
                        uitechn.UpdateendTime(obj.id, obj.endTime);
                    }
                    UI_FYKeji fyk = UIFactory.FindUI<UI_FYKeji>();
                    if (fyk != null)
                    {
                        fyk.UpdateendTime(obj.id, obj.endTime);
                    }
                    UI_jingjikeji jjk = UIFactory.FindUI<UI_jingjikeji>();
                    if (jjk != null)
                    {
                        jjk.UpdateendTime(obj.id, obj.endTime);
                    }
                    UI_WarkEJI wkj = UIFactory.FindUI<UI_WarkEJI>();
                    if (wkj != null)
                    {
                        wkj.UpdateendTime(obj.id, obj.endTime);
                    }
                    UI_GONGYEKEji gyk = UIFactory.FindUI<UI_GONGYEKEji>();
                    if (gyk != null)
                    {
                        gyk.UpdateendTime(obj.id, obj.endTime);
                    }
                    bdName = GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(obj.id).name);
                }
                // The "helpyou" text is formatted with the helper's name as {0} and the localised
                // building or technology name as {1}.
                UI_Tips.MessageHint(null, string.Format(GameLocalData.GetLocalText("helpyou"), obj.name, bdName));

                // Both the main view's build list and the building popup are refreshed, whatever
                // the type.
                UI_Main_New uimainnew = UIFactory.FindUI<UI_Main_New>();
                if (uimainnew != null)
                {
                    uimainnew.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
                }
                UI_BuildingPopup2 uibdpopup2 = UIFactory.FindUI<UI_BuildingPopup2>();
                if (uibdpopup2 != null)
                {
                    uibdpopup2.refreshObj();
                }
            });
        });

        //新七天赏发生变化
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Stores the pushed status and count for one ServenDay task, with no UI refresh.
            TcpConnector.CmdResponseBroadcastSingle<SC_ServenDayTaskStatusBroadcast>(TKMsgTypeCL.SC_ServenDayTaskStatusBroadcast, (obj) =>
            {
                ServenDayRewardInfo info = new ServenDayRewardInfo();
                info.id = obj.id;
                info.status = obj.status;
                info.count = obj.count;
                // An existing entry is replaced by the new object rather than edited, so
                // references to the old one keep stale values.
                if (PlayerData.SevenDayInfoDict.ContainsKey(obj.id))
                {
                    PlayerData.SevenDayInfoDict[obj.id] = info;
                }
                else
                {
                    PlayerData.SevenDayInfoDict.Add(obj.id, info);
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Records a Yiji occupation on a map cell and updates the views showing that point.
            TcpConnector.CmdResponseBroadcastSingle<SC_Yiji_Zhanling_Broadcast>(TKMsgTypeCL.SC_Yiji_Zhanling_Broadcast, (obj) =>
            {
                MapInfo info = PlayerData.GetMapInfo(obj.x, obj.y);
                if (info != null)
                {
                    // A fresh YiPointInfo replaces any previous one on the cell. An unknown cell
                    // is skipped, but the views below still refresh.
                    info.yInfo = new YiPointInfo();
                    info.yInfo.guildId = obj.yiji.guildId;
                    info.yInfo.roleId = obj.yiji.roleId;
                    info.yInfo.guildName = obj.yiji.guildName;
                    info.yInfo.status = obj.yiji.status;
                    info.yInfo.endTime = obj.yiji.endTime;


                }

                UI_ExpeditionMain expeditionUi = UIFactory.FindUI<UI_ExpeditionMain>();
                if (expeditionUi != null)
                {
                    expeditionUi.refreshMapPoint(PlayerData.GetMapInfo(obj.x, obj.y));
                }
                // The relic window updates only when its m_x and m_y match this point.
                UI_RelicMain guide = UIFactory.FindUI<UI_RelicMain>();
                if (guide != null)
                {
                    if (guide.m_x == obj.x && guide.m_y == obj.y)
                    {
                        guide.updateInfo();
                    }
                }

                // An open UI_Yiji showing the same point is closed.
                UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                if (yiji != null)
                {
                    if (yiji.CheckXY(obj.x, obj.y))
                    {
                        UIFactory.DestroyUI<UI_Yiji>();
                    }
                }
                PlayerData.DataHasChanged();
            });
        });

        //增加驿吉参战队伍
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Adds a team to an open UI_Yiji window.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddZengyuanTeam_Broadcast>(TKMsgTypeCL.SC_AddZengyuanTeam_Broadcast, (obj) =>
            {
                UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                if (yiji != null)
                {
                    if (yiji.CheckXY(obj.x, obj.y))
                    {
                        YijiTeamInfo team = new YijiTeamInfo();
                        team.beginTime = obj.teamInfo.beginTime;
                        team.endTime = obj.teamInfo.endTime;
                        team.icon = obj.teamInfo.icon;
                        team.islandId = obj.teamInfo.islandId;
                        team.name = obj.teamInfo.name;
                        team.roleId = obj.teamInfo.roleId;
                        team.teamId = obj.teamInfo.teamId;
                        team.teamName = obj.teamInfo.teamName;
                        team.units = new List<YijiUnitInfo>();
                        for (int i = 0; i < obj.teamInfo.units.Count;i++)
                        {
                            YijiUnitInfo info = new YijiUnitInfo();
                            info.id = obj.teamInfo.units[i].id;
                            info.count = obj.teamInfo.units[i].count;
                            team.units.Add(info);
                        }

                        // The team is built only when UI_Yiji is open on this point. Otherwise the
                        // broadcast is dropped and nothing is stored.
                        yiji.AddTeam(YijiPosData.createData(team));
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Tells an open UI_Yiji on this point that a team has arrived. Nothing is stored.
            TcpConnector.CmdResponseBroadcastSingle<SC_Team_Daoda_Broadcast>(TKMsgTypeCL.SC_Team_Daoda_Broadcast, (obj) =>
            {
                UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                if (yiji != null)
                {
                    if (yiji.CheckXY(obj.x, obj.y))
                    {
                        yiji.SetTeamArr(obj.teamId);
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Removes the team from an open UI_Yiji on this point. Without that window, the
            // message has no effect.
            TcpConnector.CmdResponseBroadcastSingle<SC_Remove_Team_Broadcast>(TKMsgTypeCL.SC_Remove_Team_Broadcast, (obj) =>
            {
                UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                if (yiji != null)
                {
                    if (yiji.CheckXY(obj.x, obj.y))
                    {
                        yiji.RemoveTeam(obj.teamId);
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Updates the relic window and closes UI_Yiji when the Yiji at this point is
            // disbanded. Both steps need the window to show the same coordinates.
            TcpConnector.CmdResponseBroadcastSingle<SC_Jiesan_Yiji_Broadcast>(TKMsgTypeCL.SC_Jiesan_Yiji_Broadcast, (obj) =>
            {
                if (obj != null)
                {
                    UI_RelicMain guide = UIFactory.FindUI<UI_RelicMain>();
                    if (guide != null)
                    {
                        if (guide.m_x == obj.x && guide.m_y == obj.y)
                        {
                            guide.updateInfo();
                        }
                    }

                    UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                    if (yiji != null)
                    {
                        if (yiji.CheckXY(obj.x, obj.y))
                        {
                            UIFactory.DestroyUI<UI_Yiji>();
                        }
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Triggers RefreshZhansun on an open UI_Yiji for this point. No losses are stored
            // here.
            TcpConnector.CmdResponseBroadcastSingle<SC_YijiZhansun_Broadcast>(TKMsgTypeCL.SC_YijiZhansun_Broadcast, (obj) =>
            {
                if (obj != null)
                {
                    UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                    if (yiji != null)
                    {
                        if (yiji.CheckXY(obj.x, obj.y))
                        {
                            yiji.RefreshZhansun();
                        }
                    }
                }
            });
        });

        TcpConnector.AddBroadcastCallback(() =>
        {
            // Passes the team's new begin and end times to an open UI_Yiji on this point.
            TcpConnector.CmdResponseBroadcastSingle<SC_YIJI_Team_Status_Broadcast>(TKMsgTypeCL.SC_YIJI_Team_Status_Broadcast, (obj) =>
            {
                if (obj != null)
                {
                    UI_Yiji yiji = UIFactory.FindUI<UI_Yiji>();
                    if (yiji != null)
                    {
                        if (yiji.CheckXY(obj.x, obj.y))
                        {
                            yiji.RefreshTeamTime(obj.teamId, obj.beginTime, obj.endTime);
                        }
                    }
                }
            });
        });

        //月卡推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // A tip naming the message is shown before obj is checked. On a non-null message, a
            // MonthCardInfo is added and the month card window refreshed.
            TcpConnector.CmdResponseBroadcastSingle<SC_YuekaInfoBuy_Broadcast>(TKMsgTypeCL.SC_YuekaInfoBuy_Broadcast, (obj) =>
            {
                UI_Tips.MessageHint(null, "SC_YuekaInfoBuy_Broadcast");
                if (obj != null)
                {
                    Debug.LogError("SC_YuekaInfoBuy_Broadcast succ");
                    UI_Tips.MessageHint(null, "buy monthcard succ");
                    MonthCardInfo infor = new MonthCardInfo();
                    infor.id = obj.info.id;
                    infor.endtime = obj.info.endTime;
                    infor.lastrewardtime = obj.info.lastGetRewardTime;
                    // Cards are appended, so a second purchase with the same id adds a second
                    // entry rather than extending the first.
                    PlayerData.MonthCardInfos.Add(infor);
                    UI_MonthCard monthcard = UIFactory.FindUI<UI_MonthCard>();
                    if (monthcard != null)
                    {
                        monthcard.Refresh();
                    }
                }
                else
                {
                    Debug.LogError("SC_YuekaInfoBuy_Broadcast obj is null");
                }
            });
        });

        //首冲推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Any non-null message sets firstRechargeReward to 1.
            TcpConnector.CmdResponseBroadcastSingle<SC_ShouchongBroadcast>(TKMsgTypeCL.SC_ShouchongBroadcast, (obj) =>
            {
                if (obj != null)
                {
                    PlayerData.RoleInfo.firstRechargeReward = 1;
                    Debug.LogError("set firstRechargeRewardFlag 1");
                }
            });
        });

        //军团经验推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Tracks the guild's experience total and reports the gain to the gifts window.
            TcpConnector.CmdResponseBroadcastSingle<SC_AddExp_Broadcast>(TKMsgTypeCL.SC_AddExp_Broadcast, (obj) =>
            {
                // The gain is the pushed total minus the stored total. For example, stored 1200
                // and pushed 1500 give 300, cast to int. MyAlliance.info has to be set.
                int addGuildexp = (int)(obj.exp - PlayerData.MyAlliance.info.exp);
                Debug.Log("addGuildexp=" + addGuildexp);
                PlayerData.MyAlliance.info.exp = obj.exp;
                UI_AllianceGifts uiAllianceGifts = UIFactory.FindUI<UI_AllianceGifts>();
                if (uiAllianceGifts != null)
                {
                    uiAllianceGifts.addexp(PlayerData.MyAlliance.info.exp,addGuildexp, GameLocalData.GetAllianceExpMax());
                }
            });
        });


        //单个军团礼包推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Keeps PlayerData.GuildGifts within the AllianceGiftNum setting.
            TcpConnector.CmdResponseBroadcastSingle<SC_GuildGift_Broadcast>(TKMsgTypeCL.SC_GuildGift_Broadcast, (obj) =>
            {
                if (obj != null)
                {
                    // The limit is read and parsed on every message, and int.Parse throws if the
                    // setting is not an integer.
                    int guildGiftMaxNum = int.Parse(GameLocalData.GetSettingDBByParam("AllianceGiftNum").Value);
                    if (PlayerData.GuildGifts.Count < guildGiftMaxNum)
                    {
                        GuildGiftInfo info1 = new GuildGiftInfo();
                        info1.endtime = obj.info.endTime;
                        info1.id = obj.info.itemId;
                        info1.status = obj.info.status;
                        info1.rewardid = obj.info.rewardItemId;
                        info1.index = PlayerData.GuildGifts.Count;//位置从0开始
                        PlayerData.GuildGifts.Add(info1);
                        Debug.LogError("add GuildGifts id:"+ obj.info.itemId);
                    }
                    else
                    {
                        // At the limit, the oldest gift at position 0 is dropped, the rest are
                        // renumbered from 0, and the new gift takes the last index. For example,
                        // with a limit of 3 and indices 0, 1, 2: drop 0, renumber to 0, 1, then
                        // add the new gift at 2.
                        PlayerData.GuildGifts.Remove(PlayerData.GuildGifts[0]);
                        for (int j = 0; j < PlayerData.GuildGifts.Count; j++)
                        {
                            PlayerData.GuildGifts[j].index = j;
                        }
                        GuildGiftInfo info1 = new GuildGiftInfo();
                        info1.endtime = obj.info.endTime;
                        info1.id = obj.info.itemId;
                        info1.status = obj.info.status;
                        info1.rewardid = obj.info.rewardItemId;
                        info1.index = PlayerData.GuildGifts.Count;//位置从0开始
                        PlayerData.GuildGifts.Add(info1);
                    }

                }
            });
        });

        //礼包推送
        TcpConnector.AddBroadcastCallback(() =>
        {
            // Records a gift purchase and updates the gifts window. A tip naming the message is
            // shown before obj is checked.
            TcpConnector.CmdResponseBroadcastSingle<SC_GiftsInfo_Broadcast>(TKMsgTypeCL.SC_GiftsInfo_Broadcast, (obj) =>
            {
                UI_Tips.MessageHint(null, " SC_GiftsInfo_Broadcast ");
                if (obj != null)
                {
                    Debug.Log("SC_GiftsInfo_Broadcast");
                    UI_Tips.MessageHint(null, "buy Gifts succ");
                    // An entry with the same index has its subid and version overwritten. If none
                    // matches, a new GiftsInfo is appended.
                    bool add = true;
                    for (int i = 0; i < PlayerData.GiftsInfos.Count; i++)
                    {
                        if (PlayerData.GiftsInfos[i].index == obj.info.index)
                        {
                            PlayerData.GiftsInfos[i].subid = obj.info.subId;
                            PlayerData.GiftsInfos[i].version = obj.info.version;
                            add = false;
                            break;
                        }
                    }
                    if (add)
                    {
                        GiftsInfo info = new GiftsInfo();
                        info.index = obj.info.index;
                        info.subid = obj.info.subId;
                        info.version = obj.info.version;
                        PlayerData.GiftsInfos.Add(info);
                    }
                    //刷新界面

                    UI_Gifts ginfos = UIFactory.FindUI<UI_Gifts>();
                    if (ginfos != null)
                    {
                        // The reward display starts from GetRewardsStr before Init rebuilds the
                        // window, so it uses the rewards read before the rebuild.
                        CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(ginfos.GetRewardsStr()));
                        ginfos.Init();
                    }
                }
            });
        });
    }
}
