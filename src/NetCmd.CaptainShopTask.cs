/*
 * Each method here is a client-side request wrapper that fills a request message, sends it with
 * TcpConnector.SendMsg, and then yields on a coroutine, started on the shared CoroutineHost, that
 * waits for the matching response through TcpConnector.CmdResponse. The response handler writes
 * the result into the static PlayerData caches (captains, islands, shop stock and buy counts,
 * tasks, honor rewards, chat previews) and then runs the caller's callback. Most handlers treat an
 * errorCode of 1 as success and anything else as failure. GetBuyCount, GetShenmiShop,
 * RefreshShenmiShop, GetTaskList, GetHuoyueInfo and GetPubContact apply the payload without
 * consulting an error code. Nothing is sent until the caller runs the returned IEnumerator as a
 * coroutine, because the send sits inside the iterator body.
 */
using System;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using System.Text;
using com.protobuf.bean;

//服务器通讯结构
public partial class NetCmd {
 
    /// <summary>
    /// Requests a quality upgrade for the captain template id. On success, the new quality from the
    /// response is copied onto the cached captain, and the callback receives the template id echoed
    /// by the server rather than the argument.
    /// </summary>
    public static IEnumerator UpPinzhi(int id, Action<int> callback) {

        CS_UpPinzhi msg = new CS_UpPinzhi();
        msg.tpId = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_UpPinzhi, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_UpPinzhi, delegate(SC_UpPinzhi obj) {
            // Any errorCode other than 1 goes to DealErr and the handler returns at once, so on
            // failure neither PlayerData nor the callback is touched.
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            // Captains are matched on tmpId, the template id, not on the long instance id. Only
            // the first match is updated because of the break. If no captain matches, the callback
            // still runs.
            for (int i = 0; i < PlayerData.CaptainList.Count; ++i) {
                if (PlayerData.CaptainList[i].tmpId == obj.tpId) {
                    PlayerData.CaptainList[i].quality = obj.pinzhi;
                    break;
                }
            }

            if (callback != null) {
                callback(obj.tpId);
            }
        }, true));
    }

    /// <summary>
    /// Spends count of item itemid to add experience to the captain whose instance id is id. The
    /// client does no level math: the exp and level returned by the server overwrite the cached
    /// values.
    /// </summary>
    public static IEnumerator AddWujiangExp(long id, int itemid, int count, Action callback) {

        CS_AddWujiangExp msg = new CS_AddWujiangExp();
        msg.wujiangId = id;
        msg.itemId = itemid;
        msg.count = count;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_AddWujiangExp, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_AddWujiangExp, delegate(SC_AddWujiangExp obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            for (int i = 0; i < PlayerData.CaptainList.Count; ++i) {
                if (PlayerData.CaptainList[i].id == obj.wujiangId) {
                    PlayerData.CaptainList[i].exp = obj.exp;
                    PlayerData.CaptainList[i].lv = obj.level;
                    break;
                }
            }

            if (callback != null) {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// This overload takes (long, int) and the one further down takes (int, long), so a call with
    /// two int arguments is ambiguous and will not compile; one argument must be a long. This one
    /// sends the same CS_UseSkill message but updates no cached data on success.
    /// </summary>
    public static IEnumerator UseSkill(long id, int skillid, Action callback) {
        CS_UseSkill msg = new CS_UseSkill();
        msg.id = skillid;
        msg.wujiangId = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_UseSkill, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_UseSkill, delegate(SC_UseSkill obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            if (callback != null) {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Upgrades one skill of one captain; type is forwarded to the server unchanged. On success,
    /// only the skill's lv is replaced with the server's value.
    /// </summary>
    public static IEnumerator UpSkill(long id, int skillid, int type, Action callback) {
        CS_UpSkill msg = new CS_UpSkill();
        msg.wujiangId = id;
        msg.skillId = skillid;
        msg.type = type;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_UpSkill, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_UpSkill, delegate(SC_UpSkill obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            for (int i = 0; i < PlayerData.CaptainList.Count; ++i) {
                if (PlayerData.CaptainList[i].id == obj.wujiangId) {
                    // The search is two levels deep: first the captain by instance id, then the
                    // skill by id inside that captain's skillInfo.
                    for (int j = 0; j < PlayerData.CaptainList[i].skillInfo.Count; ++j) {
                        if (PlayerData.CaptainList[i].skillInfo[j].id == obj.skillId) {
                            PlayerData.CaptainList[i].skillInfo[j].lv = obj.lv;
                            break;
                        }
                    }
                    // The outer loop stops at the first matching captain even when none of its
                    // skills matched, so a missing skill id leaves everything unchanged.
                    break;
                }
            }

            if (callback != null) {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Exchanges for the hero template id. On success, nothing is deducted locally; the only local
    /// effect is a reward entry appended to PlayerData.AddHero.
    /// </summary>
    public static IEnumerator DuihuanHero(int id, Action callback) {
        CS_DuihuanHero msg = new CS_DuihuanHero();
        msg.tpId = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_DuihuanHero, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_DuihuanHero, delegate(SC_DuihuanHero obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }
            // The bean's count is fixed at 1 and its type at 3. This method only appends to
            // AddHero and never clears it, unlike GetTaskReward and GetHuoyueReward, which empty
            // it before sending.
            RewardBean bean = new RewardBean();
            bean.id = obj.tpId;
            bean.c = 1;
            bean.type = 3;
            PlayerData.AddHero.Add(bean);

            if (callback != null) {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Assigns captain id to guard island iid. On success, the island and the captain are both
    /// updated from the ids echoed in the response.
    /// </summary>
    public static IEnumerator SetDefWujiang(long id, long iid, Action callback) {
        CS_SetDefWujiang msg = new CS_SetDefWujiang();
        msg.id = id;
        msg.islandId = iid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_SetDefWujiang, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_SetDefWujiang, delegate(SC_SetDefWujiang obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }
            
            // There is no break, so every island entry with that id gets the captain. Only the new
            // pairing is written: the captain's previous island and the island's previous captain
            // keep their cached values.
            for(int i =0; i < PlayerData.IslandList.Count; i++)
            {
                if(PlayerData.IslandList[i].id == obj.islandId)
                {
					PlayerData.IslandList[i].captainID = obj.id;
                }
			}

			Captain captain = PlayerData.GetCaptain(obj.id);
			if(captain!=null)
			{
				captain.islandId = obj.islandId;
			}

			// The callback runs before DataHasChanged, so it already sees the new pairing, while
			// DataHasChanged listeners are notified after it.
			if (callback != null) {
                callback();
            }
            PlayerData.DataHasChanged();

        }, true));
    }

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillid">技能id</param>
    /// <param name="cpid">将领id</param>
    public static IEnumerator UseSkill(int skillid, long cpid,Action callback) {
        // Sends the same CS_UseSkill message as the (long, int) overload. On success, it stores
        // the server's endTime as the skill's useDate on the cached captain.
        CS_UseSkill msg = new CS_UseSkill();
        msg.id = skillid;
        msg.wujiangId = cpid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_UseSkill, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_UseSkill, delegate(SC_UseSkill obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }
            
            // The captain is looked up by the wujiangId in the response. Only the first skill
            // whose id equals the response id gets the new useDate.
            Captain cap= PlayerData.GetCaptain(obj.wujiangId);
			for (int j =0; j< cap.skillInfo.Count; j ++)
			{
				if(cap.skillInfo[j].id==obj.id)
				{
					cap.skillInfo[j].useDate =obj.endTime;
					break;
				}
			}
            
           
            if (callback != null) {
                callback();
            }
            PlayerData.DataHasChanged();
        }, true));
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public static IEnumerator BuyNormalShop(int id, int count, System.Action callback) {
        // Buys count units of normal-shop entry id. No local stock or buy count is changed here;
        // the caller has to refresh through the callback.
        CS_BuyNormalShop msg = new CS_BuyNormalShop();
        msg.id = id;
        msg.count = count;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_BuyNormalShop, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_BuyNormalShop, delegate (SC_BuyNormalShop obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }
            // The callback is invoked without a null check, so callers must always pass one.
            callback();
        }, true));
    }

    /// <summary>
    /// Same purchase flow as BuyNormalShop, but for the guild shop message, and with its own
    /// failure path.
    /// </summary>
    public static IEnumerator BuyGuildShop(int id, int count, System.Action callback) {
        CS_BuyLianmengShop msg = new CS_BuyLianmengShop();
        msg.id = id;
        msg.count = count;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_BuyLianmengShop, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_BuyLianmengShop, delegate (SC_BuyLianmengShop obj) {
            // Instead of DealErr, failures are logged and a localized hint from GetErrDes is shown
            // on the coroutine host's GameObject.
            if (obj.errorCode != 1) {
                UnityEngine.Debug.LogError("errorcode: " + obj.errorCode);
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetErrDes(obj.errorCode));
                return;
            }
            callback();
        }, true));
    }

    /// <summary>
    /// Downloads purchase counts and appends them to PlayerData.BuyList. The list is not cleared
    /// first, so a second call adds a second set of entries.
    /// </summary>
    public static IEnumerator GetBuyCount(System.Action callback) {
        CS_GetBuyCount msg = new CS_GetBuyCount();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetBuyCount, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetBuyCount, delegate (SC_GetBuyCount obj) {
            // Normal-shop counts fill id and count. Guild counts fill lianmeng_id and
            // lianmeng_count in separate BuyCnt objects, so every entry carries only one of the
            // two pairs. For example, 2 info rows and 1 lianmengInfo row append 3 entries.
            for (int i = 0; i < obj.info.Count; i++) {
                BuyCnt b = new BuyCnt();
                b.id = obj.info[i].id;
                b.count = obj.info[i].count;
                PlayerData.BuyList.Add(b);
            }

            for (int i = 0; i < obj.lianmengInfo.Count; ++i) {
                BuyCnt b = new BuyCnt();
                b.lianmeng_id = obj.lianmengInfo[i].id;
                b.lianmeng_count = obj.lianmengInfo[i].count;
                PlayerData.BuyList.Add(b);
            }

            callback();
        }, true));
    }

    /// <summary>
    /// 神秘商店列表
    /// </summary>
    public static IEnumerator GetShenmiShop(System.Action callback) {
        // Replaces the cached mystery-shop stock with the server list and stores both the next
        // automatic refresh time and the refresh count exactly as the server sent them.
        CS_GetShenmiShop msg = new CS_GetShenmiShop();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetShenmiShop, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetShenmiShop, delegate (SC_GetShenmiShop obj) {
            PlayerData.SSItemInfo.Clear();
            for (int i = 0; i < obj.info.Count; i++) {
                SecretShopItemInfo sssi = new SecretShopItemInfo();
				sssi.id = obj.info[i].id;
                sssi.count = obj.info[i].count;
                sssi.moneyType = obj.info[i].moneyType;
                sssi.moneyValue = obj.info[i].moneyValue;
                PlayerData.SSItemInfo.Add(sssi);
            }
            PlayerData.SSRefreshTime = obj.nextRefreshTime;
            PlayerData.SSRefreshTimes = obj.nextRefreshCount;
            callback();
        }, true));
    }

    /// <summary>
    /// Unlike the other requests, this one passes false to both SendMsg and CmdResponse. The
    /// handler rebuilds the stock list in the same way as GetShenmiShop.
    /// </summary>
    public static IEnumerator RefreshShenmiShop(System.Action callback) {
        CS_RefreshShenmiShop msg = new CS_RefreshShenmiShop();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_RefreshShenmiShop, msg, false);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_RefreshShenmiShop, delegate (SC_RefreshShenmiShop obj) {
            PlayerData.SSItemInfo.Clear();
            for (int i = 0; i < obj.info.Count; i++) {
                SecretShopItemInfo sssi = new SecretShopItemInfo();
				sssi.id = (obj.info[i].id);
                sssi.count = obj.info[i].count;
                sssi.moneyType = obj.info[i].moneyType;
                sssi.moneyValue = obj.info[i].moneyValue;
                PlayerData.SSItemInfo.Add(sssi);
            }

            PlayerData.SSRefreshTime = obj.nextRefreshTime;
            // After this refresh the count is reset to 0 locally, whereas GetShenmiShop takes the
            // server's nextRefreshCount and RefreshShenmiShop_ByRole adds one.
            PlayerData.SSRefreshTimes = 0;
            callback();
        }, false));
    }

    /// <summary>
    /// Buys one unit of mystery-shop entry id. The purchase is mirrored locally by lowering that
    /// entry's count by one.
    /// </summary>
    public static IEnumerator BuyShenmiShop(int id, System.Action callback) {
        CS_BuyShenmiShop msg = new CS_BuyShenmiShop();
        msg.id = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_BuyShenmiShop, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_BuyShenmiShop, delegate (SC_BuyShenmiShop obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            for (int i = 0; i < PlayerData.SSItemInfo.Count; i++) {
                if (PlayerData.SSItemInfo[i].id == obj.id) {
                    // Only the first entry with the id is decremented; for example, a count of 3
                    // becomes 2. Then the callback runs, followed by DataHasChanged.
                    PlayerData.SSItemInfo[i].count--;
                    break;
                }
            }

            callback();
            PlayerData.DataHasChanged();
        }, true));
    }

    /// <summary>
    /// Player-triggered refresh: on success, the stock list is replaced but SSRefreshTime keeps its
    /// previous value.
    /// </summary>
    public static IEnumerator RefreshShenmiShop_ByRole(System.Action callback) {
        CS_RefreshShenmiShop_ByRole msg = new CS_RefreshShenmiShop_ByRole();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_RefreshShenmiShop_ByRole, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_RefreshShenmiShop_ByRole, delegate (SC_RefreshShenmiShop_ByRole obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            PlayerData.SSItemInfo.Clear();
            for (int i = 0; i < obj.info.Count; i++) {
                SecretShopItemInfo sssi = new SecretShopItemInfo();
				sssi.id = obj.info[i].id;
                sssi.count = obj.info[i].count;
                sssi.moneyType = obj.info[i].moneyType;
                sssi.moneyValue = obj.info[i].moneyValue;
                PlayerData.SSItemInfo.Add(sssi);
            }
            // Each successful call raises the local refresh counter by exactly one, before the
            // callback and DataHasChanged.
            PlayerData.SSRefreshTimes++;
            callback();
            PlayerData.DataHasChanged();
        }, true));
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    public static IEnumerator GetTaskList(System.Action callback) {
        // Rebuilds PlayerData.TaskList from scratch with id, status, count and type for each task
        // the server returned; an empty reply leaves the list empty.
        CS_GetTaskList msg = new CS_GetTaskList();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetTaskList, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetTaskList, delegate (SC_GetTaskList obj) {
            PlayerData.TaskList.Clear();
            for (int i = 0; i < obj.taskInfo.Count; i++) {
                TaskInfo info = new TaskInfo();
				info.id = obj.taskInfo[i].id;
                info.status = obj.taskInfo[i].status;
                info.count = obj.taskInfo[i].count;
                info.type = obj.taskInfo[i].type;
                PlayerData.TaskList.Add(info);
            }
            
            callback();
        }, true));
    }

    /// <summary>
    /// 任务奖励
    /// </summary>
    public static IEnumerator GetTaskReward(int taskID, System.Action callback) {
        // The three Add lists are emptied before the request goes out, so any reward lists filled
        // while this request is pending start from zero.
        PlayerData.AddRes.Clear();
        PlayerData.AddItem.Clear();
        PlayerData.AddHero.Clear();

        CS_GetTaskReward msg = new CS_GetTaskReward();
        msg.taskId = taskID;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetTaskReward, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetTaskReward, delegate (SC_GetTaskReward obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            int z = -1;
            for (int i = 0; i < PlayerData.TaskList.Count; i++) {
                if (obj.taskId == PlayerData.TaskList[i].id) {
                    // Every cached task with the claimed id gets status 4; the loop does not stop
                    // at the first match.
                    PlayerData.TaskList[i].status = 4;
                    if (PlayerData.TaskList[i].type == 1) {
                        z = i;
                    }
                }
            }
            // The bottom bar's task tip is refreshed only when that UI is currently open.
            if (UIFactory.FindUI<UI_Bottom>() != null) {
                UIFactory.FindUI<UI_Bottom>().RefreshTaskTip2();
            }

            // The reward popup is built from the local task table entry for the taskID argument,
            // not from the response. It is started as a separate coroutine and not awaited, so the
            // callback runs right after it starts.
            CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(GameLocalData.GetTaskDBByID(taskID).Reward));
            callback();
            
            PlayerData.DataHasChanged();

        }, true));
    }

    /// <summary>
    /// Replaces both honor reward lists and both point totals. The lists are cleared first, so the
    /// result mirrors the server exactly.
    /// </summary>
    public static IEnumerator GetHuoyueInfo(System.Action callback) {
        CS_GetHuoyueInfo msg = new CS_GetHuoyueInfo();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetHuoyueInfo, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetHuoyueInfo, delegate (SC_GetHuoyueInfo obj) {
            PlayerData.HonorRewardList.Clear();
            PlayerData.HonorRewardWeekList.Clear();
            // riInfo feeds HonorPoint and HonorRewardList; zhouInfo feeds HonorPointWeek and
            // HonorRewardWeekList.
            PlayerData.HonorPoint = obj.riInfo.count;
            PlayerData.HonorPointWeek = obj.zhouInfo.count;

            for (int i = 0; i < obj.riInfo.info.Count; i++) {
                HonorReward hr = new HonorReward();
				hr.id = obj.riInfo.info[i].id;
                hr.state = obj.riInfo.info[i].status;
                PlayerData.HonorRewardList.Add(hr);
            }

            for (int i = 0; i < obj.zhouInfo.info.Count; i++) {
                HonorRewardWeek hr = new HonorRewardWeek();
				hr.id = obj.zhouInfo.info[i].id;
                hr.state = obj.zhouInfo.info[i].status;
                PlayerData.HonorRewardWeekList.Add(hr);
            }
            callback();
        }, true));
    }

    /// <summary>
    /// Claims honor reward id, sending the player's mother island id from PlayerData with it, after
    /// clearing the three Add lists in the same way as GetTaskReward.
    /// </summary>
    public static IEnumerator GetHuoyueReward(int id, System.Action callback) {
        PlayerData.AddRes.Clear();
        PlayerData.AddItem.Clear();
        PlayerData.AddHero.Clear();

        CS_GetHuoyueReward msg = new CS_GetHuoyueReward();
        msg.id = id;
        msg.islandId = PlayerData.GetMotherIslandID();
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetHuoyueReward, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetHuoyueReward, delegate (SC_GetHuoyueReward obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }

            // The response gives no hint of which list the id belongs to, so both lists are
            // searched, and every entry with that id is set to state 2.
            for (int i = 0; i < PlayerData.HonorRewardList.Count; i++) {
                if (PlayerData.HonorRewardList[i].id == obj.id) {
                    PlayerData.HonorRewardList[i].state = 2;
                }
            }

            for (int i = 0; i < PlayerData.HonorRewardWeekList.Count; i++) {
                if (PlayerData.HonorRewardWeekList[i].id == obj.id) {
                    PlayerData.HonorRewardWeekList[i].state = 2;
                }
            }
            
            // The callback runs before the reward popup coroutine is started; the popup comes from
            // the local active table entry for the response id. DataHasChanged is not called here.
            callback();

            CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(GameLocalData.GetActiveDBByID(obj.id).Reward1));
        }, true));
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    public static IEnumerator FinishTask(int id, System.Action callback) {
        // Reports a task as finished. On success, only the callback runs and no cached task state
        // changes.
        CS_FinishTask msg = new CS_FinishTask();
        msg.taskId = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_FinishTask, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_FinishTask, delegate (SC_FinishTask obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }      
            callback();    
        }, true));
    }

    /// <summary>
    /// Sends a chat message, passing the attachment id and time through unchanged. On success, the
    /// callback receives the server's groupId.
    /// </summary>
    public static IEnumerator SendChat(string content, string name, int type, long attachid, long attachtime, System.Action<long> callback) {
        UnityEngine.Debug.Log("content: " + content);
        // Only the exact empty string is refused. A null content is not equal to string.Empty and
        // takes the send branch, and whitespace-only text is also sent.
        if (content != string.Empty) {
            CS_Chat msg = new CS_Chat();
            msg.content = content;
            msg.receiverName = name;
            msg.type = type;
            msg.attachmentId = attachid;
            msg.attachmentTime = attachtime;
            TcpConnector.SendMsg(TKMsgTypeCL.CS_Chat, msg, true);
            yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_Chat, delegate (SC_Chat obj) {
                if (obj.errorCode != 1) {
                    NetCmd.DealErr(obj.errorCode);
                    return;
                }

                // The callback is invoked without a null check. On the empty-text path no request
                // is sent and the callback never runs.
                callback(obj.groupId);

            }, true));
        } else {
            UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("sendchatErr1"));
        }
    }

    /// <summary>
    /// Fetches the latest message of a public channel and stores a short preview. The branch is
    /// chosen by the type argument captured by the handler, not by a field of the response.
    /// </summary>
    public static IEnumerator GetPubContact(int type, System.Action callback) {
        CS_GetPubContact msg = new CS_GetPubContact();
        msg.type = type;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetPubContact, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_GetPubContact, delegate (SC_GetPubContact obj) {
            ChatInfo chatInfo = new ChatInfo();
            // Type 1 stores nothing. Type 2 writes to the alliance only while
            // PlayerData.MyAlliance is set. Type 3 writes PlayerData.WorldChat. The callback runs
            // in every case.
            if (type == 1) {
            } else if (type == 2) {
                if (null != PlayerData.MyAlliance) {
                    chatInfo.chatID = 0L;
                    if (obj.info != null) {
                        if (obj.info.type == 2) {
                            // Message types 2 and 5 hold a localization key in content. It is
                            // resolved and formatted with jijieInfo.param; for type 5, param is
                            // itself localized first.
                            obj.info.content = string.Format(GameLocalData.GetLocalText(obj.info.content), obj.info.jijieInfo.param);
                        } else if (obj.info.type == 5) {
                            obj.info.content = string.Format(GameLocalData.GetLocalText(obj.info.content), GameLocalData.GetLocalText(obj.info.jijieInfo.param));
                        } else {
                            obj.info.content = obj.info.content;
                        }
                        // Preview rule: only text longer than 15 characters loses its newlines,
                        // and it is then cut to 15 characters plus "..." if still too long. For
                        // example, 18 characters with 2 newlines become 16 and then 15 plus "...",
                        // while 16 characters with 2 newlines stay whole at 14.
                        if (obj.info.content.Length > 15) {
                            obj.info.content = obj.info.content.Replace("\n", string.Empty);
                            if (obj.info.content.Length > 15) {
                                obj.info.content = obj.info.content.Substring(0, 15) + "...";
                            }
                        }
                        chatInfo.lastContent = obj.info.content;
                        chatInfo.roleName = obj.info.name;
                        chatInfo.contentTime = obj.info.lastTime;
                        chatInfo.playerID = obj.info.roleId;
                        chatInfo.lastContentroleName = obj.info.name;
                        chatInfo.guildName = obj.info.guildName;
                    } else {
                        chatInfo.lastContent = string.Empty;
                        chatInfo.roleName = string.Empty;
                        chatInfo.contentTime = 0L;
                        chatInfo.playerID = 0L;
                        chatInfo.guildName = string.Empty;
                    }
                    PlayerData.MyAlliance.chatinfo = chatInfo;
                }
            } else if (type == 3) {
                // The world channel applies the same 15-character preview rule but does no
                // localization. With no message, every field is set to empty or zero except
                // lastContentroleName, which keeps its default.
                chatInfo.chatID = 0L;
                if (obj.info != null) {
                    if (obj.info.content.Length > 15) {
                        obj.info.content = obj.info.content.Replace("\n", string.Empty);
                        if (obj.info.content.Length > 15) {
                            obj.info.content = obj.info.content.Substring(0, 15) + "...";
                        }
                    }
                    chatInfo.lastContent = obj.info.content;
                    chatInfo.roleName = obj.info.name;
                    chatInfo.contentTime = obj.info.lastTime;
                    chatInfo.playerID = obj.info.roleId;
                    chatInfo.lastContentroleName = obj.info.name;
                    chatInfo.guildName = obj.info.guildName;
                } else {
                    chatInfo.lastContent = string.Empty;
                    chatInfo.roleName = string.Empty;
                    chatInfo.contentTime = 0L;
                    chatInfo.playerID = 0L;
                    chatInfo.guildName = string.Empty;
                }
                PlayerData.WorldChat = chatInfo;
            }
            callback();
        }, true));
    }

    /// <summary>
    /// Downloads one fight report and decodes it into a FightReportDetailInfo. The report is handed
    /// to the callback, which must not be null.
    /// </summary>
    public static IEnumerator getFightReportFile(long id, long time, long roleid, System.Action<FightReportDetailInfo> callback) {
        CS_getFightReportFile msg = new CS_getFightReportFile();
        msg.id = id;
        msg.sendTime = time;
        msg.sendRoleId = roleid;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_getFightReportFile, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse(TKMsgTypeCL.CS_getFightReportFile, delegate (SC_getFightReportFile obj) {
            if (obj.errorCode != 1) {
                NetCmd.DealErr(obj.errorCode);
                return;
            }
            FightReportDetailInfo frd = new FightReportDetailInfo();
			frd.reportid = obj.id;
            frd.time = obj.sendTime;
            // A zero send time only raises a popup; decoding still continues.
            if (obj.sendTime == 0) {
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, "发信 时间 为 0"));
            }
            // The content is a JSON envelope. Its b1 and b2 become the report's type and type2,
            // which later pick the payload class, and its own type tells how the payload is
            // encoded.
            ReportContent rc = GameJson.ToObject<ReportContent>(obj.content);
			frd.type = rc.b1;
			frd.type2 = rc.b2;

            // Encoding 3 means base64-encoded gzip. It is inflated into UTF-8 JSON and then
            // relabelled as encoding 2, so the next block parses it.
            if (rc.type == 3) {
                GZipInputStream gzipStream = new GZipInputStream(new System.IO.MemoryStream(Convert.FromBase64String(rc.content)));
                byte[] buffer = new byte[4096];
                int read = 0;
                int total = 0;
                MemoryStream output = new MemoryStream();
                // The gzip stream is read in 4096-byte chunks until Read returns 0, while total
                // counts the bytes written.
                while ((read = gzipStream.Read(buffer, 0, buffer.Length)) != 0) {
                    output.Write(buffer, 0, read);
                    total += read;
                }
                // GetBuffer returns the stream's backing array, which can be longer than the data
                // written, so only the first total bytes are copied before decoding.
                buffer = new byte[total];
                for (int i = 0; i < total; i++) {
                    buffer[i] = output.GetBuffer()[i];
                }
                gzipStream.Close();

                rc.content = Encoding.UTF8.GetString(buffer);
                rc.type = 2;
            }

            if (rc.type == 2) {
                // NUL characters are turned into spaces before the JSON is parsed.
                rc.content = rc.content.Replace('\0', ' ');
                // Payload class by report type: 7 becomes a ZhenchaBean, 10 a TansuoBean unless
                // type2 is 2 or 23, 2 a ZhanlingBean, 5 a YunshuBean, and every other case,
                // including 10 with type2 2 or 23, a FightBean.
                if (frd.type == 7) {
                    frd.spyBean = GameJson.ToObject<ZhenchaBean>(rc.content);
                }
                else if (frd.type == 10 && frd.type2 != 2 && frd.type2 != 23) {
			    	frd.tsBean = GameJson.ToObject<TansuoBean>(rc.content);
				}else if(frd.type==2){
					// For type 2, the wrapped fightBean is kept and the wrapper's x and y are
					// copied onto it.
					ZhanlingBean z=GameJson.ToObject<ZhanlingBean>(rc.content);
					frd.fightBean=z.fightBean;
					frd.fightBean.x=z.x;
					frd.fightBean.y=z.y;
                }else if(frd.type==5){//运输
					frd.yunshuBean=GameJson.ToObject<YunshuBean>(rc.content);
				}
                else {
                    frd.fightBean = GameJson.ToObject<FightBean>(rc.content);
                }
            } else {
                // Any encoding other than 2 or 3 is parsed as a NormalBean straight from the raw
                // content.
                frd.normalBean = GameJson.ToObject<NormalBean>(rc.content);
            }
            
            callback(frd);
        }, true));
    }

}
