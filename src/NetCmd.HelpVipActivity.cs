/*
 * Sends client requests over the TCP connection and turns the server's replies into local game
 * state. The requests cover segment battle info, march lines, broadcasts, system notices, guild
 * help, stamina, VIP rewards, the seven-day activity, the activity list and Yiji sites. Each
 * coroutine builds a request message and sends it with TcpConnector.SendMsg. It then yields a
 * coroutine started on the shared CoroutineHost, which waits for the reply registered under the
 * same message type and runs a handler lambda. Handlers copy protobuf fields into client-side
 * classes, store them in static holders such as PlayerData, UI_AllianceHelp.s_GuildAllHelpList or
 * UI_SevenDayActivty.s_BeginTime, and report failures through DealErr or UI_Tips. Callers must run
 * these methods as coroutines; when each callback fires differs by method, as noted at each
 * handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.protobuf.bean;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

public partial class NetCmd
{
    
    /// <summary>
    /// 获取战况讯息
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetJijieInfo(List<Vector4> posList, Action<List<JijieInfo>> callback)
    {
        // Each Vector4 packs one segment: x and y are the begin coordinates, z and w the end
        // coordinates. The int cast truncates toward zero, so (12.7, 3.2, 40.9, 8.0) is sent as
        // begin (12, 3) and end (40, 8).
        CS_GetJijieInfo msg = new CS_GetJijieInfo();
        for (int i = 0; i < posList.Count; i++)
        {
            JijieSimpleInfoReq req = new JijieSimpleInfoReq();
            req.beginX = (int)posList[i].x;
            req.beginY = (int)posList[i].y;
            req.endX = (int)posList[i].z;
            req.endY = (int)posList[i].w;
            msg.simpleInfos.Add(req);
        }
        // The request goes out before the wait starts, and the wait below is keyed by the same
        // CS_GetJijieInfo type so it picks up the matching SC_GetJijieInfo reply.
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetJijieInfo, msg, true);

        // The handler converts every ack entry into a client JijieInfo and registers each one in
        // PlayerData. Only afterwards does it decide between the callback and a hint.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetJijieInfo>(TKMsgTypeCL.CS_GetJijieInfo, obj =>
        {
            List<JijieInfo> resultinfo = new List<JijieInfo>();
            for (int i = 0; i < obj.ack.Count; i++)
            {
                JijieInfo info = new JijieInfo();
                // The room role and guild ids come from the nested info block, while the begin and
                // end coordinates come from the ack entry itself.
                info.roleid = obj.ack[i].info.roomRoleId;
                info.gid = obj.ack[i].info.roomGuildId;
                info.beginX = obj.ack[i].beginX;
                info.beginY = obj.ack[i].beginY;
                info.endX = obj.ack[i].endX;
                info.endY = obj.ack[i].endY;
                info.info = new JijieDetailInfo();
                info.info.speedAdd = obj.ack[i].info.speedAdd;
                info.info.maxPos = obj.ack[i].info.maxPos;
                info.info.curUnits = obj.ack[i].info.currentUnits;
                info.info.maxUnits = obj.ack[i].info.maxUnits;
                info.info.atkerInfo = new JijieFigterInfo();
                info.info.atkerInfo.name = obj.ack[i].info.atkerInfo.name;
                info.info.atkerInfo.guildName = obj.ack[i].info.atkerInfo.guildName;
                info.info.atkerInfo.x = obj.ack[i].info.atkerInfo.x;
                info.info.atkerInfo.y = obj.ack[i].info.atkerInfo.y;
                info.info.atkerInfo.type = obj.ack[i].info.atkerInfo.type;
                info.info.atkerInfo.id = obj.ack[i].info.atkerInfo.id;
                info.info.definerInfo = new JijieFigterInfo();
                info.info.definerInfo.name = obj.ack[i].info.definerInfo.name;
                info.info.definerInfo.guildName = obj.ack[i].info.definerInfo.guildName;
                info.info.definerInfo.x = obj.ack[i].info.definerInfo.x;
                info.info.definerInfo.y = obj.ack[i].info.definerInfo.y;
                info.info.definerInfo.type = obj.ack[i].info.definerInfo.type;
                info.info.definerInfo.id = obj.ack[i].info.definerInfo.id;
                info.info.definerGeInfo = new JijieGeneralInfo();
                info.info.definerGeInfo.mainIcon = obj.ack[i].info.definerGeInfo.mainIcon;
                // Building a new List<int> from the reply's icons gives the client object its own
                // list, separate from the message's collection.
                info.info.definerGeInfo.icons = new List<int>(obj.ack[i].info.definerGeInfo.icons);
                // A JijieHeroInfo is always created, and its fields are filled only when the reply
                // carries hero data. When there is none, callers get an object with default field
                // values rather than null.
                info.info.heroInfo = new JijieHeroInfo();
                if (obj.ack[i].info.heroInfo != null)
                {
                    info.info.heroInfo.id = obj.ack[i].info.heroInfo.id;
                    info.info.heroInfo.lv = obj.ack[i].info.heroInfo.lv;
                    info.info.heroInfo.star = obj.ack[i].info.heroInfo.star;
                    info.info.heroInfo.pinzhi = obj.ack[i].info.heroInfo.pinzhi;
                }
                info.info.teamInfo = new List<JijieTeamInfo>();
                // Each protobuf team entry goes through createjijieteamInfo, which also copies the
                // team's unit list.
                for (int j = 0; j < obj.ack[i].info.teamInfo.Count; j++)
                {
                    info.info.teamInfo.Add(createjijieteamInfo(obj.ack[i].info.teamInfo[j]));
                }
                // Every entry is stored in PlayerData while it is built, so the cache is already
                // updated when the callback runs.
                PlayerData.AddJijieInfo(info);
                resultinfo.Add(info);
            }
            // An empty ack means no requested segment had info. The localized "jijieOver" hint is
            // shown instead, so the callback never receives an empty list.
            if (resultinfo.Count > 0)
            {
                callback(resultinfo);
            }
            else
            {
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("jijieOver"));
            }
        }, true));

    }
    /// <summary>
    /// Copies one protobuf team record into the client's JijieTeamInfo of the same short name; the
    /// fully qualified parameter type keeps the two apart. Units are copied element by element into
    /// a fresh list, so a team with no units yields an empty list rather than null.
    /// </summary>
    public static JijieTeamInfo createjijieteamInfo(com.protobuf.bean.JijieTeamInfo jijieTeamInfo)
    {
        JijieTeamInfo ttparent = new JijieTeamInfo();
        ttparent.roleid = jijieTeamInfo.roleId;
        ttparent.teamid = jijieTeamInfo.teamId;
        ttparent.islandid = jijieTeamInfo.islandId;
        ttparent.beginTime = jijieTeamInfo.beginTime;
        ttparent.endTime = jijieTeamInfo.endTime;
        ttparent.name = jijieTeamInfo.name;
        ttparent.teamName = jijieTeamInfo.teamName;
        ttparent.icon = jijieTeamInfo.icon;
        ttparent.type = jijieTeamInfo.type;
        ttparent.units = new List<JijieUnitInfo>();
        for (int j = 0; j < jijieTeamInfo.units.Count; j++)
        {
            JijieUnitInfo info = new JijieUnitInfo();
            info.id = jijieTeamInfo.units[j].id;
            info.count = jijieTeamInfo.units[j].count;
            ttparent.units.Add(info);
        }
        return ttparent;
    }

    /// <summary>
    /// 获取详细行军队列讯息
    /// </summary>
    /// <param name="id">需要获取信息的行军队列序号</param>
    /// <param name="callback">回调函数，参数为详细队列信息</param>
    /// <returns></returns>
    public static IEnumerator GetLineInfo(List<long> id, Action<List<LineDetailInfo>> callback)
    {
        // Team ids are added in the order given. An empty id list still sends a request, just one
        // with no ids.
        CS_GetLineInfo msg = new CS_GetLineInfo();

        for (int i = 0; i < id.Count; i++)
        {
            msg.teamId.Add(id[i]);
        }
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetLineInfo, msg, true);

        // The handler produces one LineDetailInfo per returned entry, in reply order, and calls
        // the callback unconditionally, even when the result list is empty.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetLineInfo>(TKMsgTypeCL.CS_GetLineInfo, obj =>
        {
            List<LineDetailInfo> resultinfo = new List<LineDetailInfo>();
            for (int i = 0; i < obj.info.Count; i++)
            {
                LineDetailInfo info = new LineDetailInfo();
                info.teamId = obj.info[i].teamId;
                info.atkerName = obj.info[i].atkerName;
                info.atkerGuildName = obj.info[i].atkerGuildName;
                info.atkerIcon = obj.info[i].atkerIcon;
                // The reply's creatureId is stored under the client field creatureID.
                info.creatureID = obj.info[i].creatureId;
                info.definerName = obj.info[i].definerName;
                info.definerGuildName = obj.info[i].definerGuildName;
                info.definerIcon = obj.info[i].definerIcon;
                resultinfo.Add(info);
            }
            callback(resultinfo);
        }, true));
    }

    /// <summary>
    /// 系统广播
    /// </summary>
    /// <param name="info">广播内容</param>
    /// <returns></returns>
    public static IEnumerator SendHorn(string info, Action callback)
    {
        // This builds the same CS_SendLaba message that SendLaba uses; the two methods differ only
        // in how the reply is handled.
        CS_SendLaba msg = new CS_SendLaba();
        msg.content = info;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_SendLaba, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SendLaba>(TKMsgTypeCL.CS_SendLaba, obj =>
        {
            if (obj != null)
            {
                // A code of 1 means success and runs the callback. Any other code is logged and
                // shown as the localized error text from GetErrDes for that code, and the callback
                // is skipped.
                if (obj.code != 1)
                {
                    Debug.LogError("code: " + obj.code);
                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetErrDes(obj.code));
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    //// <summary>
    /// 获取系统公告列表
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetSysNoticeList(Action callback = null)
    {
        // The request has no fields; the server returns the full notice list.
        CS_GetNotice_List msg = new CS_GetNotice_List();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetNotice_List, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetNotice_List>(TKMsgTypeCL.CS_GetNotice_List, obj =>
        {
            if (obj != null)
            {
                if (obj.bean != null)
                {
                    // The notice list is replaced, not appended to, so notices missing from the
                    // reply disappear locally. If bean is null, the previous list is kept
                    // unchanged.
                    PlayerData.SysNotice.SyNotice = new List<NoticeBean>();

                    for (int i = 0; i < obj.bean.Count; i++)
                    {
                        NoticeBean noitce = new NoticeBean();
                        noitce.beginTime = obj.bean[i].beginTime;
                        noitce.code = obj.bean[i].code;
                        noitce.endTime = obj.bean[i].endTime;
                        noitce.id = obj.bean[i].id;
                        noitce.param = obj.bean[i].param;
                        // The reply's jiange field is stored in the client field named space.
                        noitce.space = obj.bean[i].jiange;
                        PlayerData.SysNotice.SyNotice.Add(noitce);
                    }
                }

                // The callback runs for any non-null reply, including one with a null bean where
                // nothing was refreshed.
                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }



    //// <summary>
    /// 发送Lab广播
    /// </summary>
    /// <returns></returns>
    public static IEnumerator SendLaba(string info, Action callback = null)
    {
        CS_SendLaba msg = new CS_SendLaba();
        msg.content = info;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_SendLaba, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SendLaba>(TKMsgTypeCL.CS_SendLaba, obj =>
        {
            // Unlike SendHorn, no status code is inspected here; any non-null reply runs the
            // callback.
            if (obj != null)
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }

    //// <summary>
    /// 获取联盟成员请求列表
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetGuildHelpList(Action callback = null)
    {
        // The request is empty; the reply carries every pending help request of the guild.
        CS_GetGuildHelp_List msg = new CS_GetGuildHelp_List();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetGuildHelp_List, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildHelp_List>(TKMsgTypeCL.CS_GetGuildHelp_List, obj =>
        {
            if (obj != null)
            {
                // The static list the alliance help UI reads is replaced on each successful reply,
                // so the callback sees only the entries from this reply.
                UI_AllianceHelp.s_GuildAllHelpList = new List<GuildHelpBean>();
                for (int i = 0; i < obj.list.Count; i++)
                {
                    GuildHelpBean beab = new GuildHelpBean();
                    beab.curCount = obj.list[i].curCount;
                    beab.id = obj.list[i].id;
                    beab.islandId = obj.list[i].islandId;
                    beab.lv = obj.list[i].lv;
                    beab.maxCount = obj.list[i].maxCount;
                    beab.roleId = obj.list[i].roleId;
                    beab.type = obj.list[i].type;
                    UI_AllianceHelp.s_GuildAllHelpList.Add(beab);
                }

                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }

    //// <summary>
    /// 帮助联盟成员
    /// </summary>
    /// <returns></returns>
    public static IEnumerator ProcessGuildHelp(GuildHelpBean info, Action callback = null)
    {
        // The help request is identified by id, island, type and the owning role, all copied from
        // a bean normally taken from s_GuildAllHelpList.
        CS_Process_GuildHelp msg = new CS_Process_GuildHelp();
        msg.id = info.id;
        msg.islandId = info.islandId;
        msg.type = info.type;
        msg.roleId = info.roleId;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_Process_GuildHelp, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Process_GuildHelp>(TKMsgTypeCL.CS_Process_GuildHelp, obj =>
        {
            if (obj != null)
            {
                // errorCode 1 is success and runs the callback. Any other code is handed to
                // DealErr, and the callback is skipped.
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }

        }, true));
    }

    //// <summary>
    /// 帮助全部联盟成员
    /// </summary>
    /// <returns></returns>
    public static IEnumerator ProcessGuildHelpAll(Action callback = null)
    {
        // The request carries no fields, so the server alone decides which requests are processed.
        // Reply handling matches ProcessGuildHelp.
        CS_Process_GuildHelp_All msg = new CS_Process_GuildHelp_All();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_Process_GuildHelp_All, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Process_GuildHelp_All>(TKMsgTypeCL.CS_Process_GuildHelp_All, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    //// <summary>
    /// 发送联盟帮助
    /// </summary>
    /// <returns></returns>
    public static IEnumerator SendGuildHelp(GuildHelpBean info, Action callback = null)
    {
        // Only id, island and type are sent; no role id is included, unlike ProcessGuildHelp.
        CS_SendGuild_Help msg = new CS_SendGuild_Help();
        msg.id = info.id;
        msg.islandId = info.islandId;
        msg.type = info.type;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_SendGuild_Help, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SendGuild_Help>(TKMsgTypeCL.CS_SendGuild_Help, obj =>
        {
            if (obj != null)
            {
                // A reply of type 1 marks the tech help count for obj.id as 1. Type 2 marks both
                // building help counters as 1. Both types show the same "applyhelpsucc" hint, and
                // any other type changes nothing and shows nothing.
                if (obj.type == 1)
                {
                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("applyhelpsucc"));
                    PlayerData.SetTechGuildHelpTimes(obj.id, 1);
                }
                else if (obj.type == 2)
                {
                    UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("applyhelpsucc"));
                    PlayerData.SetBuildGuildHelpTimes(obj.id, 1);

                    PlayerData.SetFYBuildGuildHelpTimes(obj.id, 1);
                }
            }
        }, true));

        // This callback sits outside the handler. It runs once the response wait finishes,
        // whatever the reply contained, including a reply of an unlisted type.
        if (callback != null)
        {
            callback();
        }
    }

    //// <summary>
    /// 手动刷新联盟科技捐献值
    /// </summary>
    /// <returns></returns>
    public static IEnumerator RefreshGuildCoin(GuildHelpBean info, Action callback = null)
    {
        // The request is sent with no fields. The reply's errorCode is handled the same way as in
        // the other guild calls.
        CS_Refresh_GuildCoin msg = new CS_Refresh_GuildCoin();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_Refresh_GuildCoin, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Refresh_GuildCoin>(TKMsgTypeCL.CS_Refresh_GuildCoin, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    //// <summary>
    /// 手动恢复体力
    /// </summary>
    /// <returns></returns>
    public static IEnumerator AddTili(Action callback = null)
    {
        // The request is empty. The handler updates no local state itself; it only runs the
        // callback on errorCode 1 and sends other codes to DealErr.
        CS_AddTili msg = new CS_AddTili();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_AddTili, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_AddTili>(TKMsgTypeCL.CS_AddTili, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    /// <summary>
    /// 获取VIP信息
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetVipInfo(Action callback = null)
    {
        // The request is empty; the reply carries the player's full VIP state.
        CS_GetVipInfo msg = new CS_GetVipInfo();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetVipInfo, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetVipInfo>(TKMsgTypeCL.CS_GetVipInfo, obj =>
        {
            if (obj != null)
            {
                // The exp, both gift lists, login exp and exp time are overwritten from the reply,
                // not merged with the earlier values.
                PlayerData.VipInfo.exp = obj.exp;
                PlayerData.VipInfo.freegiftlist = obj.freeGift;
                PlayerData.VipInfo.paygiftlist = obj.payGift;
                PlayerData.VipInfo.loginexp = obj.loginExp;
                PlayerData.VipInfo.addexpTime = obj.addExpTime;

                if (callback != null)
                {
                    callback();
                }
            }

        }, true));
    }

    /// <summary>
    /// 领取VIP奖励
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static IEnumerator GetVipReward(int type, int id, Action callback = null)
    {
        // The three pending-reward collections are emptied before the request is sent, so they
        // start empty for this claim.
        PlayerData.AddRes.Clear();
        PlayerData.AddItem.Clear();
        PlayerData.AddHero.Clear();

        CS_GetVipReward msg = new CS_GetVipReward();
        msg.type = type;
        msg.id = id;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetVipReward, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetVipReward>(TKMsgTypeCL.CS_GetVipReward, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    // Reply type 1 records the id as a claimed free gift and type 2 as a claimed
                    // paid gift. Any other type records nothing but still runs the callback.
                    if (obj.type == 1)
                    {
                        PlayerData.VipInfo.freegiftlist.Add(obj.id);
                    }
                    else if (obj.type == 2)
                    {
                        PlayerData.VipInfo.paygiftlist.Add(obj.id);
                    }

                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    /// <summary>
    /// VIP免费功能
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static IEnumerator VIPFree(int type, int id, Action callback = null)
    {
        // The type and id are sent as given, and the reply echoes a type and id that the handler
        // uses to choose which local counter to reset.
        CS_Free msg = new CS_Free();
        msg.type = type;
        msg.id = id;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_Free, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Free>(TKMsgTypeCL.CS_Free, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    // Reply type 2 resets the tech help count for obj.id to 0. Every other type
                    // resets both building help counters for obj.id to 0.
                    if (obj.type == 2)
                    {
                        PlayerData.SetTechGuildHelpTimes(obj.id, 0);
                    }
                    else
                    {
                        Debug.LogError("reset BuildGuildHelpTimes");
                        PlayerData.SetBuildGuildHelpTimes(obj.id, 0);
                        PlayerData.SetFYBuildGuildHelpTimes(obj.id, 0);
                    }

                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }, true));
    }

    //// <summary>
    /// 七日活动数据
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetSevenDaysActInfo(Action callback = null)
    {
        // The request is empty; the reply carries the activity start time, reward statuses and
        // shop purchase counts.
        CS_GetServenDayInfo msg = new CS_GetServenDayInfo();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetServenDayInfo, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetServenDayInfo>(TKMsgTypeCL.CS_GetServenDayInfo, obj =>
        {
            if (obj != null)
            {
                // The start time is kept in a static UI field, separate from the per-id
                // dictionaries below.
                UI_SevenDayActivty.s_BeginTime = obj.beginTime;

                for (int i = 0; i < obj.info.Count; i++)
                {
                    ServenDayRewardInfo info = new ServenDayRewardInfo();
                    info.id = obj.info[i].id;
                    info.status = obj.info[i].status;
                    info.count = obj.info[i].count;
                    // Entries are upserted by id: new ids are added and existing ones replaced,
                    // while ids missing from the reply keep their old values. For example, with
                    // ids 1 and 2 stored and a reply holding 2 and 3, id 1 is untouched, 2 is
                    // replaced and 3 is added.
                    if (!PlayerData.SevenDayInfoDict.ContainsKey(obj.info[i].id))
                    {
                        PlayerData.SevenDayInfoDict.Add(obj.info[i].id, info);
                    }
                    else
                    {
                        PlayerData.SevenDayInfoDict[obj.info[i].id] = info;
                    }
                }

                // Shop purchase counts use the same upsert by id as the reward entries above.
                for (int i = 0; i < obj.servenDayShopInfo.Count; i++)
                {
                    ServenDayShopInfo info = new ServenDayShopInfo();
                    info.id = obj.servenDayShopInfo[i].id;
                    info.count = obj.servenDayShopInfo[i].count;
                    if (!PlayerData.SevenDayShopInfoDict.ContainsKey(obj.servenDayShopInfo[i].id))
                    {
                        PlayerData.SevenDayShopInfoDict.Add(obj.servenDayShopInfo[i].id, info);
                    }
                    else
                    {
                        PlayerData.SevenDayShopInfoDict[obj.servenDayShopInfo[i].id] = info;
                    }
                }

                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }

    //// <summary>
    /// 领取七日活动奖励
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetServenDayReward(int id, int itemid, int type, Action callback = null)
    {
        // The pending-reward collections are emptied before sending, as in GetVipReward, so they
        // hold only this claim's results.
        PlayerData.AddRes.Clear();
        PlayerData.AddItem.Clear();
        PlayerData.AddHero.Clear();

        CS_GetServenDayReward msg = new CS_GetServenDayReward();
        msg.id = id;
        msg.itemId = itemid;
        msg.type = type;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetServenDayReward, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetServenDayReward>(TKMsgTypeCL.CS_GetServenDayReward, obj =>
        {
            if (obj != null)
            {
                // The early return on failure skips both the callback and DataHasChanged.
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                    return;
                }
                if (callback != null)
                {
                    callback();
                }

                // The change notification fires after the callback, so the callback runs before
                // anything else reacts to the changed data.
                PlayerData.DataHasChanged();
            }
        }, true));
    }

    //// <summary>
    /// 兑换七日有礼商店
    /// </summary>
    /// <returns></returns>
    public static IEnumerator BuyServenDayShop(int id, Action callback = null)
    {
        // Only the shop entry id is sent; the same id is reused on success to look up what was
        // bought.
        CS_BuyServenDayShop msg = new CS_BuyServenDayShop();
        msg.shopId = id;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_BuyServenDayShop, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_BuyServenDayShop>(TKMsgTypeCL.CS_BuyServenDayShop, obj =>
        {
            if (obj != null)
            {
                if (obj.errorCode != 1)
                {
                    DealErr(obj.errorCode);
                }
                else
                {
                    // The reward display is built from the local seven-day shop table, looked up
                    // with the captured id parameter, not from the reply. It starts as a separate
                    // coroutine that is not awaited, so the callback and DataHasChanged run right
                    // after it begins.
                    CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(GameLocalData.GetSevenDaysShopDBbyID(id).Commodity));

                    if (callback != null)
                    {
                        callback();
                    }
                    PlayerData.DataHasChanged();
                }
            }
        }, true));
    }

    //// <summary>
    /// 申请获取活动信息
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetActivityInfo(Action callback = null)
    {
        // The request is empty; the reply lists activities with their status and end time.
        CS_GetActivityInfo msg = new CS_GetActivityInfo();

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetActivityInfo, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetActivityInfo>(TKMsgTypeCL.CS_GetActivityInfo, obj =>
        {
            if (obj != null)
            {

                // Entries are appended; the list is not cleared here, so each call adds the
                // reply's activities after any already present.
                for (int i = 0; i < obj.info.Count; i++)
                {
                    Activity activity = new Activity();
                    activity.id = obj.info[i].id;
                    activity.status = obj.info[i].status;
                    activity.endTime = obj.info[i].endTime;
                    PlayerData.ActivityList.Add(activity);
                }

                if (callback != null)
                {
                    callback();
                }
            }
        }, true));
    }

    //// <summary>
    /// 获取伊基详细信息
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetYijiInfo(int x, int y, Action<YijiSimpleInfo> callback = null)
    {
        // The x and y are sent as-is to identify the Yiji site cell.
        CS_GetYijiInfo msg = new CS_GetYijiInfo();
        msg.x = x;
        msg.y = y;

        TcpConnector.SendMsg(TKMsgTypeCL.CS_GetYijiInfo, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetYijiInfo>(TKMsgTypeCL.CS_GetYijiInfo, obj =>
        {
            if (obj != null)
            {
                // A reply without ack produces no result, and the callback is not run.
                if (obj.ack != null)
                {
                    YijiSimpleInfo info = new YijiSimpleInfo();
                    // Only the begin coordinates are kept as the site's x and y.
                    info.x = obj.ack.beginX;
                    info.y = obj.ack.beginY;
                    info.info = new YijiInfo();
                    info.info.roomGuildId = obj.ack.info.roomGuildId;
                    info.info.roomRoleId = obj.ack.info.roomRoleId;
                    info.info.maxPos = obj.ack.info.maxPos;
                    info.info.maxUnits = obj.ack.info.maxUnits;
                    // The attacker info is created only when present in the reply, so
                    // info.atkerInfo stays null otherwise and consumers must check it.
                    if (obj.ack.info.atkerInfo != null)
                    {
                        info.info.atkerInfo = new YijiFigterInfo();
                        info.info.atkerInfo.guildName = obj.ack.info.atkerInfo.guildName;
                        info.info.atkerInfo.guildIcon = obj.ack.info.atkerInfo.guildIcon;
                        info.info.atkerInfo.id = obj.ack.info.atkerInfo.id;
                        info.info.atkerInfo.name = obj.ack.info.atkerInfo.name;
                        info.info.atkerInfo.x = obj.ack.info.atkerInfo.x;
                        info.info.atkerInfo.y = obj.ack.info.atkerInfo.y;
                    }
                    // The hero info is likewise left null when absent. This differs from
                    // GetJijieInfo, which always creates the hero object.
                    if (obj.ack.info.heroInfo != null)
                    {
                        info.info.heroInfo = new YijiHeroInfo();
                        info.info.heroInfo.id = obj.ack.info.heroInfo.id;
                        info.info.heroInfo.lv = obj.ack.info.heroInfo.lv;
                        info.info.heroInfo.pinzhi = obj.ack.info.heroInfo.pinzhi;
                        info.info.heroInfo.star = obj.ack.info.heroInfo.star;
                    }
                    // When the reply has no teams, teamInfo stays null rather than an empty list.
                    if (obj.ack.info.teamInfo != null && obj.ack.info.teamInfo.Count > 0)
                    {
                        info.info.teamInfo = new List<YijiTeamInfo>();
                        for (int i = 0; i < obj.ack.info.teamInfo.Count; i++)
                        {
                            YijiTeamInfo teamInfo = new YijiTeamInfo();
                            teamInfo.beginTime = obj.ack.info.teamInfo[i].beginTime;
                            teamInfo.endTime = obj.ack.info.teamInfo[i].endTime;
                            teamInfo.icon = obj.ack.info.teamInfo[i].icon;
                            teamInfo.islandId = obj.ack.info.teamInfo[i].islandId;
                            teamInfo.name = obj.ack.info.teamInfo[i].name;
                            teamInfo.roleId = obj.ack.info.teamInfo[i].roleId;
                            teamInfo.teamId = obj.ack.info.teamInfo[i].teamId;
                            teamInfo.teamName = obj.ack.info.teamInfo[i].teamName;
                            teamInfo.units = new List<YijiUnitInfo>();
                            // Each team's units are copied into a fresh list, so a team with no
                            // units gets an empty list.
                            for (int j = 0; j < obj.ack.info.teamInfo[i].units.Count; j++)
                            {
                                YijiUnitInfo unitInfo = new YijiUnitInfo();
                                unitInfo.id = obj.ack.info.teamInfo[i].units[j].id;
                                unitInfo.count = obj.ack.info.teamInfo[i].units[j].count;
                                teamInfo.units.Add(unitInfo);
                            }
                            info.info.teamInfo.Add(teamInfo);
                        }
                    }
                    if (callback != null)
                    {
                        callback(info);
                    }
                }
            }
        }, true));
    }

    /// <summary>
    /// 解散伊基
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator JiesanYiji(int x, int y, Action callback = null)
    {
        // The site is addressed by the same x and y used by GetYijiInfo.
        CS_JiesanYiji msg = new CS_JiesanYiji();
        msg.x = x;
        msg.y = y;
        TcpConnector.SendMsg(TKMsgTypeCL.CS_JiesanYiji, msg, true);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiesanYiji>(TKMsgTypeCL.CS_JiesanYiji, obj =>
        {
            // errorCode 1 is success and runs the callback; any other code goes to DealErr.
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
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
}
