/*
 * Client-side request helpers for the game server. Each static method is a coroutine that builds
 * one request message and sends it with TcpConnector.SendMsg. It then yields on a second
 * coroutine, started on the shared CoroutineHost, that runs TcpConnector.CmdResponse for the same
 * message type and hands the typed reply to a lambda. The lambdas copy reply fields into static
 * PlayerData caches (online gift timer, screenshot labels, gift, month card and guild gift lists,
 * fight counters) and then invoke the optional callback. Where a reply has errorCode, any value
 * other than 1 goes to DealErr and the callback is skipped. Because these are iterator methods,
 * calling one does nothing until it is run as a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using com.protobuf.bean;

using UnityEngine;

public partial class NetCmd
{
    /// <summary>
    /// The first eight members take implicit values 0 to 7, as their comments note. The rest are
    /// explicit and leave gaps (8 to 13, 15, 18), so casting one of those numbers to this enum
    /// yields an unnamed value.
    /// </summary>
    public enum ResourceType
    {
        NULL, //空
        ZuanShi,    //钻石 1
        ZiJin,      //资金 2
        LianMengZiJin,  //联盟资金 3
        KeJiDian,   //科技点 4
        KuangShi, //矿石 5
        QiTi,   //气体 6
        ShiYou, //石油 7
        Activity = 14,  //活跃 14
        GuildCoin = 16, //联盟货币 16
        tili = 17,  //体力 17
        GongXun = 19,  //公勋 19
        ActivityWeek = 20,  //联盟周礼包活跃值
        VipExp = 21,    //玩家VIPexp
        goumai = 1003,   //购买资源
    }

    /// <summary>
    /// Numbering starts at 1, so default(BuildingType), which is 0, is not a named member.
    /// </summary>
    public enum BuildingType
    {
        zuZhuang = 1,
        zhiZao = 2,
        jiaGong = 3,
        defBuilding = 4,
    }

    //获取下次签到领取时间
    public static IEnumerator GetNextOnlineGiftTime(Action callback = null)
    {
        CS_GetNextOnlineGiftTime msg = new CS_GetNextOnlineGiftTime();
        // The request is sent first, then CmdResponse is started with the request's own CS_
        // message type rather than a reply type. Its handler lambda runs when the matching reply
        // arrives.
        TcpConnector.SendMsg<CS_GetNextOnlineGiftTime>(TKMsgTypeCL.CS_GetNextOnlineGiftTime, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetNextOnlineGiftTime>(
                TKMsgTypeCL.CS_GetNextOnlineGiftTime, (SC_GetNextOnlineGiftTime obj) =>
                {
                    // A null reply leaves the cached state untouched, but the callback below still
                    // runs, so callers are notified either way.
                    if (obj != null)
                    {
                        // count, time and giftId overwrite the cached online-gift state. The claim
                        // method below writes the same three fields, so after either reply the
                        // cache holds the values the server last sent.
                        PlayerData.OnlineRInfo.count = obj.count;
                        PlayerData.OnlineRInfo.nextTime = obj.time;
                        PlayerData.OnlineRInfo.id = obj.giftId;
                    }
                    if (callback != null)
                        callback();
                }, true));
    }

    //领取下次签到奖励
    public static IEnumerator GetGetNextOnlineGift(Action callback = null)
    {
        CS_GetNextOnlineGift msg = new CS_GetNextOnlineGift();
        // Claiming sends an empty request. The reply carries the next gift's count, time and id,
        // which replace the cached ones.
        TcpConnector.SendMsg<CS_GetNextOnlineGift>(TKMsgTypeCL.CS_GetNextOnlineGift, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetNextOnlineGift>(
                TKMsgTypeCL.CS_GetNextOnlineGift, (SC_GetNextOnlineGift obj) =>
                {
                    // Same null rule as GetNextOnlineGiftTime: nothing is updated on null, yet the
                    // callback is still invoked.
                    if (obj != null)
                    {
                        PlayerData.OnlineRInfo.count = obj.count;
                        PlayerData.OnlineRInfo.nextTime = obj.time;
                        PlayerData.OnlineRInfo.id = obj.giftId;
                    }
                    if (callback != null)
                        callback();
                }, true));
    }

    //保存截图
    public static IEnumerator Jiemian_Baocun(string str, Action callback = null)
    {
        CS_Jiemian_Baocun msg = new CS_Jiemian_Baocun();
        // The new label is appended locally before sending, and the whole list is serialized to
        // JSON into msg.set. Each request therefore carries the full set, not just the new entry.
        PlayerData.JiemianLab.Add(str);
        msg.set = GameJson.ToJson(PlayerData.JiemianLab);
        TcpConnector.SendMsg<CS_Jiemian_Baocun>(TKMsgTypeCL.CS_Jiemian_Baocun, msg, true);
        // The reply handler is empty, so no PlayerData state changes when the response arrives.
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_Jiemian_Baocun>(
                TKMsgTypeCL.CS_Jiemian_Baocun, (SC_Jiemian_Baocun obj) =>
                      {
                      }, true));
    }

    //获取截图
    public static IEnumerator Get_Jiemian_Info(Action callback = null)
    {
        CS_Get_Jiemian_Info msg = new CS_Get_Jiemian_Info();
        TcpConnector.SendMsg<CS_Get_Jiemian_Info>(TKMsgTypeCL.CS_Get_Jiemian_Info, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_Get_Jiemian_Info>(
                TKMsgTypeCL.CS_Get_Jiemian_Info, (SC_Get_Jiemian_Info obj) =>
                {
                    // The stored set comes back as a JSON string. When it deserializes to null,
                    // the existing local list is kept rather than cleared.
                    List<string> savedList = GameJson.ToObject<List<string>>(obj.set);
                    if (savedList != null)
                        PlayerData.JiemianLab = savedList;


                }, true));
    }


    /// <summary>
    /// 获取支付宝充值信息
    /// </summary>
    /// <returns>The ali pay info.</returns>
    public static IEnumerator GetAliPayInfo(int id, Action<string> callback = null)
    {
        CS_GetAliPayInfo msg = new CS_GetAliPayInfo();
        msg.id = id;
        TcpConnector.SendMsg<CS_GetAliPayInfo>(TKMsgTypeCL.CS_GetAliPayInfo, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetAliPayInfo>(
                TKMsgTypeCL.CS_GetAliPayInfo, (SC_GetAliPayInfo obj) =>
                {
                    // Only errorCode 1 counts as success. Any other code goes to DealErr and
                    // returns before the callback, so the caller receives a payment string only on
                    // success.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;
                    }

                    // returnValue is passed through as a string. It is neither parsed nor cached
                    // here.
                    if (callback != null)
                        callback(obj.returnValue);
                }, true));
    }

    /// <summary>
    /// 获取微信充值信息
    /// </summary>
    /// <returns>The weixin pay info.</returns>
    public static IEnumerator GetWeixinPayInfo(int id, Action<string> callback = null)
    {
        CS_GetWeixinPayInfo msg = new CS_GetWeixinPayInfo();
        msg.id = id;

        TcpConnector.SendMsg<CS_GetWeixinPayInfo>(TKMsgTypeCL.CS_GetWeixinPayInfo, msg, true);
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(
            TcpConnector.CmdResponse<SC_GetWeixinPayInfo>(
                TKMsgTypeCL.CS_GetWeixinPayInfo, (SC_GetWeixinPayInfo obj) =>
                {
                    // Same success rule as GetAliPayInfo: the callback gets returnValue only when
                    // errorCode is 1.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;
                    }
                    if (callback != null)
                        callback(obj.returnValue);
                }, true));
    }


    /// <summary>
    /// 获取首充礼包
    /// </summary>
    public static IEnumerator GetShouchongGift(Action callback = null)
    {
        CS_GetShouchongGift msg = new CS_GetShouchongGift();
        TcpConnector.SendMsg<CS_GetShouchongGift>(TKMsgTypeCL.CS_GetShouchongGift, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetShouchongGift>(
                TKMsgTypeCL.CS_GetShouchongGift, (SC_GetShouchongGift obj) =>
                {
                    // On a non-1 errorCode the callback is not called, so a caller waiting on it
                    // to refresh UI will not refresh.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;
                    }
                    if (callback != null)
                        callback();

                }, true));
    }


    /// <summary>
    /// 获取当前动画字串
    /// </summary>
    /// <returns>当前动画字串</returns>
    public static IEnumerator GetDonghuaStr(Action<string> callback = null)
    {
        CS_GetDonghuaStr msg = new CS_GetDonghuaStr();
        TcpConnector.SendMsg<CS_GetDonghuaStr>(TKMsgTypeCL.CS_GetDonghuaStr, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetDonghuaStr>(
                TKMsgTypeCL.CS_GetDonghuaStr, (SC_GetDonghuaStr obj) =>
                {

                    // The callback receives the reply's set string directly. Nothing is cached in
                    // PlayerData.
                    if (callback != null)
                        callback(obj.set);

                }, true));
    }

    /// <summary>
    /// 设置当前播放的动画字串
    /// </summary>
    /// <returns>设置结果</returns>
    public static IEnumerator SetDonghuaStr(string str, Action<string> callback = null)
    {
        CS_SetDonghuaStr msg = new CS_SetDonghuaStr();
        msg.set = str;

        TcpConnector.SendMsg<CS_SetDonghuaStr>(TKMsgTypeCL.CS_SetDonghuaStr, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_SetDonghuaStr>(
                TKMsgTypeCL.CS_SetDonghuaStr, (SC_SetDonghuaStr obj) =>
                {
                    // The callback gets the set value carried in the reply, not the str argument
                    // that was sent.
                    if (callback != null)
                        callback(obj.set);
                }, true));
    }

    //获取礼包信息

    public static IEnumerator GetGiftsInfo(Action callback = null)
    {
        CS_GetGiftsInfo msg = new CS_GetGiftsInfo();
        TcpConnector.SendMsg<CS_GetGiftsInfo>(TKMsgTypeCL.CS_GetGiftsInfo, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetGiftsInfo>(
                TKMsgTypeCL.CS_GetGiftsInfo, (SC_GetGiftsInfo obj) =>
                {
                    // The list is cleared and rebuilt from the reply, so gifts absent from the
                    // reply disappear locally. A reply with an empty info list leaves it empty.
                    PlayerData.GiftsInfos.Clear();
                    for (int i = 0; i < obj.info.Count; i++)
                    {
                        GiftsInfo info = new GiftsInfo();
                        info.index = obj.info[i].index;
                        // The reply's subId is stored in the local field subid.
                        info.subid = obj.info[i].subId;
                        info.version = obj.info[i].version;

                        PlayerData.GiftsInfos.Add(info);
                    }
                    if (callback != null)
                        callback();

                }, true));
    }

    //购买礼包
    public static IEnumerator BuyGifts(int id, Action callback = null)
    {
        CS_BuyGifts msg = new CS_BuyGifts();
        msg.id = id;
        TcpConnector.SendMsg<CS_BuyGifts>(TKMsgTypeCL.CS_BuyGifts, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_BuyGifts>(
                TKMsgTypeCL.CS_BuyGifts, (SC_BuyGifts obj) =>
                {
                    // Purchase success is signalled only by errorCode 1. Any other code is handed
                    // to DealErr with no local state change.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;
                    }
                    if (callback != null)
                        callback();

                }, true));
    }

    //购买月卡
    public static IEnumerator BuyMonthCard(int id, Action callback = null)
    {
        CS_BuyYueka msg = new CS_BuyYueka();
        msg.id = id;
        TcpConnector.SendMsg<CS_BuyYueka>(TKMsgTypeCL.CS_BuyYueka, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_BuyYueka>(
                TKMsgTypeCL.CS_BuyYueka, (SC_BuyYueka obj) =>
                {
                    // Same rule as BuyGifts. This reply updates no cached month-card data, so
                    // callers may follow with GetMonthCardInfo.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;
                    }
                    if (callback != null)
                        callback();

                }, true));
    }

    //获取月卡信息
    public static IEnumerator GetMonthCardInfo(Action callback = null)
    {
        CS_GetYuekaInfo msg = new CS_GetYuekaInfo();
        TcpConnector.SendMsg<CS_GetYuekaInfo>(TKMsgTypeCL.CS_GetYuekaInfo, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetYuekaInfo>(
                TKMsgTypeCL.CS_GetYuekaInfo, (SC_GetYuekaInfo obj) =>
                {
                    // Rebuilt from scratch on every reply. endTime maps to endtime and
                    // lastGetRewardTime to lastrewardtime.
                    PlayerData.MonthCardInfos.Clear();
                    for (int i = 0; i < obj.info.Count; i++)
                    {
                        MonthCardInfo info = new MonthCardInfo();
                        info.id = obj.info[i].id;
                        info.endtime = obj.info[i].endTime;
                        info.lastrewardtime = obj.info[i].lastGetRewardTime;

                        PlayerData.MonthCardInfos.Add(info);
                    }
                   

                    if (callback != null)
                        callback();

                }, true));
    }

    //领取月卡礼包
    public static IEnumerator GetMonthCardReward(int id, Action callback = null)
    {
        CS_GetYuekaReward msg = new CS_GetYuekaReward();
        msg.id = id;
        TcpConnector.SendMsg<CS_GetYuekaReward>(TKMsgTypeCL.CS_GetYuekaReward, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetYuekaReward>(
                TKMsgTypeCL.CS_GetYuekaReward, (SC_GetYuekaReward obj) =>
                {
                    // Only errorCode 1 reaches the callback. Local month-card info is not changed
                    // by this reply.
                    if (obj.errorCode != 1)
                    {
                        DealErr((int)obj.errorCode);
                        return;

                    }
                    if (callback != null)
                        callback();

                }, true));
    }

    //获取联盟礼包
    public static IEnumerator GetGuildGift(Action callback = null)
    {
        CS_GetGuildGifInfo msg = new CS_GetGuildGifInfo();
        TcpConnector.SendMsg<CS_GetGuildGifInfo>(TKMsgTypeCL.CS_GetGuildGifInfo, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildGiftInfo>(
                TKMsgTypeCL.CS_GetGuildGifInfo, (SC_GetGuildGiftInfo obj) =>
                {
                    if (obj != null)
                    {
                        // The cap comes from the AllianceGiftNum setting and is parsed with
                        // int.Parse on every reply, so a non-numeric Value throws here.
                        var AllGiftNum = int.Parse(GameLocalData.GetSettingDBByParam("AllianceGiftNum").Value);
                        PlayerData.GuildGifts.Clear();
                        // Entries are taken in reply order until the cap is reached, and the
                        // remainder are dropped. With a cap of 3 and 5 entries, the first 3 are
                        // kept with index 0, 1 and 2.
                        for (int i = 0; i < obj.info.Count; i++)
                        {
                            //当保存的联盟礼包超过数量上限则不添加
                            if (PlayerData.GuildGifts.Count >= AllGiftNum)
                            {
                                break;
                            }
                            GuildGiftInfo info = new GuildGiftInfo();
                            info.endtime = obj.info[i].endTime;
                            info.id = obj.info[i].itemId;
                            info.status = obj.info[i].status;
                            info.rewardid = obj.info[i].rewardItemId;

                            // index equals the entry's position in GuildGifts. DelGuildGiftSingle
                            // and DelGuildGiftAll renumber after removals to keep this true.
                            info.index = PlayerData.GuildGifts.Count;
                            PlayerData.GuildGifts.Add(info);
                        }
                    }


                    if (callback != null)
                        callback();

                }, true));
    }

    //删除联盟礼包
    public static IEnumerator DelGuildGiftSingle(int index, Action callback = null)
    {
        CS_DelGuildGift_Reward_Single msg = new CS_DelGuildGift_Reward_Single();
        msg.index = index;
        TcpConnector.SendMsg<CS_DelGuildGift_Reward_Single>(TKMsgTypeCL.CS_DelGuildGift_Reward_Single, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_DelGuildGift_Reward_Single>(
                TKMsgTypeCL.CS_DelGuildGift_Reward_Single, (SC_DelGuildGift_Reward_Single obj) =>
                {
                    // On a null reply nothing is removed, but the callback still runs.
                    if (obj != null)
                    {
                        if (obj.errorCode != 1)
                        {
                            DealErr((int)obj.errorCode);
                            return;
                        }
                        // Removal uses the index echoed in the reply, not the index argument.
                        // Later entries shift down, so the loop rewrites each index to match its
                        // new position. Removing index 1 from entries 0 to 3 leaves three entries
                        // numbered 0, 1 and 2.
                        PlayerData.GuildGifts.RemoveAt(obj.index);
                        for (int i = 0; i < PlayerData.GuildGifts.Count; i++)
                        {
                            PlayerData.GuildGifts[i].index = i;
                        }

                    }

                    if (callback != null)
                        callback();

                }, true));
    }

    //删除所有联盟礼包
    public static IEnumerator DelGuildGiftAll(Action callback = null)
    {
        CS_DelGuildGift_Reward_All msg = new CS_DelGuildGift_Reward_All();
        TcpConnector.SendMsg<CS_DelGuildGift_Reward_All>(TKMsgTypeCL.CS_DelGuildGift_Reward_All, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_DelGuildGift_Reward_All>(
                TKMsgTypeCL.CS_DelGuildGift_Reward_All, (SC_DelGuildGift_Reward_All obj) =>
                {
                    if (obj != null)
                    {
                        // The reply carries the remaining gifts, and the local list is rebuilt
                        // from empty.
                        PlayerData.GuildGifts.Clear();

                        var AllGiftNum = int.Parse(GameLocalData.GetSettingDBByParam("AllianceGiftNum").Value);
                        // Unlike GetGuildGift, reaching the cap does not stop the loop. Once full,
                        // the front entry is removed, the rest are renumbered and the new one is
                        // appended, so the newest entries in reply order survive. With a cap of 2
                        // and entries A, B, C, the result is B at index 0 and C at index 1.
                        for (int i = 0; i < obj.info.Count; i++)
                        {
                            //当保存的联盟礼包超过数量上限则不添加
                            if (PlayerData.GuildGifts.Count < AllGiftNum)
                            {
                                GuildGiftInfo info = new GuildGiftInfo();
                                info.endtime = obj.info[i].endTime;
                                info.id = obj.info[i].itemId;
                                info.status = obj.info[i].status;
                                info.rewardid = obj.info[i].rewardItemId;

                                info.index = PlayerData.GuildGifts.Count;
                                PlayerData.GuildGifts.Add(info);
                                // Logged at error level, and only for entries added while under
                                // the cap.
                                Debug.LogError("add GuildGifts id:" + obj.info[i].itemId);
                            }
                            else
                            {
                                // Position 0 holds the earliest entry still kept, because entries
                                // are appended in reply order.
                                PlayerData.GuildGifts.Remove(PlayerData.GuildGifts[0]);
                                for (int j = 0; j < PlayerData.GuildGifts.Count; j++)
                                {
                                    PlayerData.GuildGifts[j].index = j;
                                }

                                GuildGiftInfo info = new GuildGiftInfo();
                                info.endtime = obj.info[i].endTime;
                                info.id = obj.info[i].itemId;
                                info.status = obj.info[i].status;
                                info.rewardid = obj.info[i].rewardItemId;

                                info.index = PlayerData.GuildGifts.Count;
                                PlayerData.GuildGifts.Add(info);
                            }
                        }
                    }
                    if (callback != null)
                        callback();

                }, true));
    }

    //领取联盟礼包奖励
    public static IEnumerator GetGuildGiftReward(int index, Action callback = null)
    {
        CS_GetGuildGiftReward msg = new CS_GetGuildGiftReward();
        msg.index = index;
        TcpConnector.SendMsg<CS_GetGuildGiftReward>(TKMsgTypeCL.CS_GetGuildGiftReward, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildGiftReward>(
                TKMsgTypeCL.CS_GetGuildGiftReward, (SC_GetGuildGiftReward obj) =>
                {
                    if (obj != null)
                    {
                        // Failure codes return before any change. Note that a null reply skips
                        // both the check and the update, and only notifies the callback.
                        if (obj.errorCode != 1)
                        {
                            DealErr((int)obj.errorCode);
                            return;
                        }
                        // The entry is chosen by the index in the reply, and its old status is
                        // logged before being overwritten.
                        Debug.Log("index:" + obj.index + " old PlayerData.GuildGifts[obj.index].status:" + PlayerData.GuildGifts[obj.index].status);
                        // Only status changes. The entry stays in the list and its index is
                        // untouched.
                        PlayerData.GuildGifts[obj.index].status = 2;
                    }

                    if (callback != null)
                        callback();

                }, true));
    }

    //获取玩家战斗信息
    public static IEnumerator GetRoleFightData(Action callback = null)
    {
        CS_GetRoleFightData msg = new CS_GetRoleFightData();
        TcpConnector.SendMsg<CS_GetRoleFightData>(TKMsgTypeCL.CS_GetRoleFightData, msg, true);
        yield return CoroutineHost
            .GetCoroutineHost()
            .StartCoroutine(TcpConnector.CmdResponse<SC_GetRoleFightData>(
                TKMsgTypeCL.CS_GetRoleFightData, (SC_GetRoleFightData obj) =>
                {
                    if (obj != null)
                    {
                        // Each info item is a type/value pair. Types 1 to 6 select a RoleInfo
                        // counter, and other types are ignored. Counters absent from the reply
                        // keep their previous values, since nothing is reset first.
                        for (int i = 0; i < obj.info.Count; i++)
                        {
                            switch (obj.info[i].type)
                            {
                                case 1:
                                    // value is cast to int before storing.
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
                    }
                    if (callback != null)
                        callback();

                }, true));
    }
}
