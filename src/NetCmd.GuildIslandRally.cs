/*
 * Wraps client–server request/response commands for mail, guild settings and info, rankings,
 * island moves, searches, warnings and fleet orders in the shared NetCmd partial class. Every
 * method follows one pattern: it builds a CS_ request, sends it through TcpConnector.SendMsg, then
 * yields a coroutine started on the CoroutineHost that waits for the response tagged with the same
 * TKMsgTypeCL id and runs a delegate on it. Most handlers treat errorCode 1 as success and pass
 * other codes to DealErr. On success they copy protobuf beans into client-side types, update
 * PlayerData where needed, and invoke the caller's callback. Callers must run each method as a
 * coroutine for the response to be handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.protobuf.bean;

public partial class NetCmd
{

    /// <summary>
    /// Requests the full contents of one mail by id and hands the caller a MailDetailInfo built
    /// from the server's mailInfo; nothing is returned on an error code other than 1.
    /// </summary>
    static public IEnumerator OpenMail(long id, System.Action<MailDetailInfo> callback)
    {
        CS_OpenMail msg = new CS_OpenMail();
        msg.mailId = id;
        TcpConnector.SendMsg<CS_OpenMail>(TKMsgTypeCL.CS_OpenMail, msg);

        // The request is sent first, and this coroutine then waits until CmdResponse delivers the
        // SC_OpenMail reply for the same message id; the enclosing coroutine resumes only after
        // that inner one finishes.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OpenMail>(TKMsgTypeCL.CS_OpenMail,
        delegate (SC_OpenMail obj)
        {
            // Any code other than 1 is a failure: DealErr handles it and the callback is skipped,
            // so a caller waiting on the callback gets nothing.
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }

            // The protobuf bean is copied field by field into a client MailDetailInfo, so the
            // callback receives objects owned by the client rather than the message instance.
            MailDetailInfo info = new MailDetailInfo();
            info.mailId = obj.mailInfo.mailId;
            info.sendTime = obj.mailInfo.sendTime;
            info.status = obj.mailInfo.status;
            info.param = obj.mailInfo.param;
            // Each attachment group gets a fresh list even when the server sends none, so the
            // caller always sees five non-null lists, possibly empty.
            info.feichuan = new List<AttchInfo>();
            for (int i = 0; i < obj.mailInfo.feichuan.Count; i++)
            {
                AttchInfo ai = new AttchInfo();
                ai.templateId = obj.mailInfo.feichuan[i].templateId;
                ai.count = obj.mailInfo.feichuan[i].count;
                info.feichuan.Add(ai);
            }
            info.goods = new List<AttchInfo>();
            for (int i = 0; i < obj.mailInfo.goods.Count; i++)
            {
                AttchInfo ai = new AttchInfo();
                ai.templateId = obj.mailInfo.goods[i].templateId;
                ai.count = obj.mailInfo.goods[i].count;
                info.goods.Add(ai);
            }
            info.items = new List<AttchInfo>();
            for (int i = 0; i < obj.mailInfo.items.Count; i++)
            {
                AttchInfo ai = new AttchInfo();
                ai.templateId = obj.mailInfo.items[i].templateId;
                ai.count = obj.mailInfo.items[i].count;
                info.items.Add(ai);
            }
            info.resource = new List<AttchInfo>();
            for (int i = 0; i < obj.mailInfo.resource.Count; i++)
            {
                AttchInfo ai = new AttchInfo();
                ai.templateId = obj.mailInfo.resource[i].templateId;
                ai.count = obj.mailInfo.resource[i].count;
                info.resource.Add(ai);
            }

            // Hero attachments use ChuanzhangInfo because they carry pinzhi in addition to
            // templateId and count.
            info.heros = new List<ChuanzhangInfo>();
            for (int i = 0; i < obj.mailInfo.heros.Count; i++)
            {
                ChuanzhangInfo ai = new ChuanzhangInfo();
                ai.templateId = obj.mailInfo.heros[i].templateId;
                ai.count = obj.mailInfo.heros[i].count;
                ai.pinzhi = obj.mailInfo.heros[i].pinzhi;
                info.heros.Add(ai);
            }

            callback(info);

        }));
    }



    /// <summary>
    /// Looks up a guild by name and passes the converted GuildInfo to the callback; this handler
    /// checks no errorCode and hands obj.info straight to InitGuildInfo.
    /// </summary>
    static public IEnumerator GetGuildByName(string name, System.Action<GuildInfo> callback)
    {
        CS_GetGuildInfoByName msg = new CS_GetGuildInfoByName();
        msg.guildName = name;
        TcpConnector.SendMsg<CS_GetGuildInfoByName>(TKMsgTypeCL.CS_GetGuildInfoByName, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildInfoByName>(TKMsgTypeCL.CS_GetGuildInfoByName,
        delegate (SC_GetGuildInfoByName obj)
        {
            GuildInfo info = InitGuildInfo(obj.info);
            callback(info);

        }));
    }


    /// <summary>
    /// Sends a CS_ChangeSetting with only addSet filled; ChangeSetting1 to ChangeSetting6 all use
    /// this one message type, each setting a different field.
    /// </summary>
    static public IEnumerator ChangeSetting1(int addSet, System.Action callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        msg.addSet = addSet;
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // Only this variant writes the confirmed value back into the cached
            // PlayerData.MyAlliance.info, using the server's echoed addSet rather than the
            // requested one.
            PlayerData.MyAlliance.info.addtype = obj.addSet;
            callback();

        }));
    }

    /// <summary>
    /// Copies each label into the request's label list in order; an empty list sends a
    /// ChangeSetting with no labels set.
    /// </summary>
    static public IEnumerator ChangeSetting2(List<int> lbl, System.Action callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        for (int i = 0; i < lbl.Count; i++)
        {
            msg.label.Add(lbl[i]);
        }
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback();

        }));
    }

    /// <summary>
    /// Changes the guild's xuanyan text; the callback gets the text the server echoes back, not the
    /// string that was sent.
    /// </summary>
    static public IEnumerator ChangeSetting3(string declaration, System.Action<string> callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        msg.xuanyan = declaration;
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback(obj.xuanyan);

        }));
    }

    /// <summary>
    /// Sends a new guild name through the same ChangeSetting message; success is reported with no
    /// data.
    /// </summary>
    static public IEnumerator ChangeSetting4(string name, System.Action callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        msg.name = name;
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback();

        }));
    }

    /// <summary>
    /// Sends a new icon value; unlike ChangeSetting1, no cached guild data is updated here.
    /// </summary>
    static public IEnumerator ChangeSetting5(int icon, System.Action callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        msg.icon = icon;
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback();

        }));
    }

    /// <summary>
    /// Sends langueType; the callback only signals success.
    /// </summary>
    static public IEnumerator ChangeSetting6(int langtype, System.Action callback)
    {
        CS_ChangeSetting msg = new CS_ChangeSetting();
        msg.langueType = langtype;
        TcpConnector.SendMsg<CS_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeSetting>(TKMsgTypeCL.CS_ChangeSetting,
        delegate (SC_ChangeSetting obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback();

        }));
    }




    /// <summary>
    /// Fetches another guild's info plus its member list and passes both to the callback; like
    /// GetGuildByName it has no errorCode check.
    /// </summary>
    static public IEnumerator GetOtherGuildInfo(long id, System.Action<GuildInfo, List<GuildMemberInfo>> callback)
    {
        CS_GetOtherGuildInfo msg = new CS_GetOtherGuildInfo();
        msg.guildId = id;
        TcpConnector.SendMsg<CS_GetOtherGuildInfo>(TKMsgTypeCL.CS_GetOtherGuildInfo, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetOtherGuildInfo>(TKMsgTypeCL.CS_GetOtherGuildInfo,
        delegate (SC_GetOtherGuildInfo obj)
        {
            GuildInfo ginfo = InitGuildInfo(obj.info);

            // Each member bean is copied into a GuildMemberInfo, with fightScore stored as fightP.
            List<GuildMemberInfo> mInfo = new List<GuildMemberInfo>();
            for (int i = 0; i < obj.member.Count; i++)
            {
                GuildMemberInfo m = new GuildMemberInfo();
                m.icon = obj.member[i].icon;
                m.name = obj.member[i].name;
                m.post = obj.member[i].post;
                m.roleId = obj.member[i].roleId;
                m.vipLv = obj.member[i].vipLv;
                m.fightP = obj.member[i].fightScore;
                m.lastLogoutDate = obj.member[i].lastLogoutDate;
                m.x = obj.member[i].x;
                m.y = obj.member[i].y;
                mInfo.Add(m);
            }

            // The list is ordered by the comparison sortmem before the callback sees it.
            mInfo.Sort(sortmem);

            callback(ginfo, mInfo);

        }));
    }

    /// <summary>
    /// Converts the protobuf GuildInfo bean into the client GuildInfo type, renaming fields on the
    /// way: leaderId to leaderID, langue to langtype, fightScore to fightP, zijin to cash, xuanyan
    /// to declaration and addType to addtype. Shared by GetGuildByName, GetOtherGuildInfo and
    /// TanchuGuild.
    /// </summary>
    static public GuildInfo InitGuildInfo(com.protobuf.bean.GuildInfo _info)
    {
        GuildInfo info = new GuildInfo();
        info.leaderID = _info.leaderId;
        info.id = _info.id;
        info.label = _info.label;
        info.leaderName = _info.leaderName;
        info.name = _info.name;
        info.count = _info.count;
        info.limit = _info.limit;
        info.langtype = _info.langue;
        info.icon = _info.icon;
        info.fightP = _info.fightScore;
        info.cash = _info.zijin;
        info.declaration = _info.xuanyan;
        info.addtype = _info.addType;

        return info;
    }



    /// <summary>
    /// Sends CS_TanchuGuild with no fields and converts the returned guild info for the callback.
    /// </summary>
    static public IEnumerator TanchuGuild(System.Action<GuildInfo> callback)
    {
        CS_TanchuGuild msg = new CS_TanchuGuild();
        TcpConnector.SendMsg<CS_TanchuGuild>(TKMsgTypeCL.CS_TanchuGuild, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_TanchuGuild>(TKMsgTypeCL.CS_TanchuGuild,
        delegate (SC_TanchuGuild obj)
        {
            // The callback runs only when the response carries guild info; a null info is only
            // logged, so the caller hears nothing.
            if (obj.info != null)
            {
                callback(InitGuildInfo(obj.info));
            }
            else
            {
                Debug.Log("aaaa");
            }
        }));
    }

    /// <summary>
    /// Sends CS_Jiesan with no fields and calls back only on errorCode 1.
    /// </summary>
    static public IEnumerator JiesanGuild(System.Action callback)
    {
        CS_Jiesan msg = new CS_Jiesan();
        TcpConnector.SendMsg<CS_Jiesan>(TKMsgTypeCL.CS_Jiesan, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Jiesan>(TKMsgTypeCL.CS_Jiesan,
        delegate (SC_Jiesan obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            callback();
        }));
    }


    /// <summary>
    /// Sends the chosen icon and, on any response, stores it locally; there is no callback for the
    /// caller.
    /// </summary>
    static public IEnumerator ChangeIcon(int icon)
    {
        CS_ChangeIcon msg = new CS_ChangeIcon();
        msg.icon = icon;
        TcpConnector.SendMsg<CS_ChangeIcon>(TKMsgTypeCL.CS_ChangeIcon, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ChangeIcon>(TKMsgTypeCL.CS_ChangeIcon,
        delegate (SC_ChangeIcon obj)
        {
            // The cached icon is set from the requested value captured by the closure, not from
            // the response, then DataHasChanged flags the player data as changed.
            PlayerData.Icon = icon;
            PlayerData.DataHasChanged();
           
        }));
    }



    /// <summary>
    /// Sends a value and a type under CS_Xinshoujiaocheng; the response is only logged, with no
    /// callback.
    /// </summary>
    static public IEnumerator Xinshoujiaocheng(long value, int type)
    {
        CS_Xinshoujiaocheng msg = new CS_Xinshoujiaocheng();
        msg.vl = value;
        msg.type = type;
        TcpConnector.SendMsg<CS_Xinshoujiaocheng>(TKMsgTypeCL.CS_Xinshoujiaocheng, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Xinshoujiaocheng>(TKMsgTypeCL.CS_Xinshoujiaocheng,
        delegate (SC_Xinshoujiaocheng obj)
        {
            Debug.Log("setvalue succ");
        }));
    }


    /// <summary>
    /// Sends CS_ResetIslandInMap and ignores the reply; the coroutine simply ends once the response
    /// arrives.
    /// </summary>
    static public IEnumerator ResetIslandInMap()
    {
        CS_ResetIslandInMap msg = new CS_ResetIslandInMap();
        TcpConnector.SendMsg<CS_ResetIslandInMap>(TKMsgTypeCL.CS_ResetIslandInMap, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ResetIslandInMap>(TKMsgTypeCL.CS_ResetIslandInMap,
        delegate (SC_ResetIslandInMap obj)
        {
        }));
    }


    /// <summary>
    /// Sends an island id, team id, type and optional end coordinates (0,0 when omitted); on
    /// response the team is removed locally and the callback runs.
    /// </summary>
    static public IEnumerator Qianfan(long iid, long teamid, int type, System.Action callback, int endx = 0, int endy = 0)
    {
        CS_Qianfan msg = new CS_Qianfan();
        msg.islandId = iid;
        msg.teamId = teamid;
        msg.type = type;
        msg.x = endx;
        msg.y = endy;
        TcpConnector.SendMsg<CS_Qianfan>(TKMsgTypeCL.CS_Qianfan, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Qianfan>(TKMsgTypeCL.CS_Qianfan,
        delegate (SC_Qianfan obj)
        {
            // Uses the island and team ids from the response, not the request, to delete the team
            // from PlayerData, then flags data changed before the callback.
            PlayerData.DelXiefangTeam(obj.islandId, obj.teamId);
            PlayerData.DataHasChanged();
            
            // The callback is invoked without a null check, so callers pass one.
            callback();
        }));
    }

    /// <summary>
    /// Asks the server to move an island to (x, y); on success the cached island list is updated
    /// with the coordinates the server confirms.
    /// </summary>
    static public IEnumerator BanjiaPoint(long iid, int x, int y, System.Action<int,int> callback)
    {
        CS_BanjiaPoint msg = new CS_BanjiaPoint();
        msg.islandId = iid;
        msg.x = x;
        msg.y = y;
        TcpConnector.SendMsg<CS_BanjiaPoint>(TKMsgTypeCL.CS_BanjiaPoint, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_BanjiaPoint>(TKMsgTypeCL.CS_BanjiaPoint,
        delegate (SC_BanjiaPoint obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // Linear scan of PlayerData.IslandList for the first island whose id matches; if none
            // matches, no coordinates change but the warning refresh and callback still run.
            for(int i=0; i<PlayerData.IslandList.Count; i++)
            {
                if(PlayerData.IslandList[i].id == obj.islandId)
                {
                    PlayerData.IslandList[i].x = obj.x;
                    PlayerData.IslandList[i].y = obj.y;

                    break;
                }
            }
            // The warning dictionary is rebuilt after the move so it reflects the new position.
            PlayerData.RefreshWarningDict();
            if (callback != null)
            {
                // The callback receives the server's coordinates, which may differ from those
                // requested.
                callback(obj.x, obj.y);
            }
        }));
    }



    /// <summary>
    /// Starts a search of the given id centred on the main island and reports the updated search
    /// count.
    /// </summary>
    static public IEnumerator SousuoPoint(int id, System.Action<int> callback)
    {
        CS_Sousuo msg = new CS_Sousuo();
        msg.id = id;
        // The search origin is the cached position of IslandList[MainLandIndex]; the index must be
        // valid in IslandList before this is called.
        msg.x = PlayerData.IslandList[PlayerData.MainLandIndex].x;
        msg.y = PlayerData.IslandList[PlayerData.MainLandIndex].y;
        TcpConnector.SendMsg<CS_Sousuo>(TKMsgTypeCL.CS_Sousuo, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Sousuo>(TKMsgTypeCL.CS_Sousuo,
        delegate (SC_Sousuo obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // A successful response with null info means nothing was found: a localized notarget
            // hint is shown and neither the search count nor the callback is touched.
            if (obj.info != null)
            {
                UI_ExpeditionMain cd = UIFactory.FindUI<UI_ExpeditionMain>();
                // The expedition view is only refreshed to the found position if that UI is
                // currently active.
                if (UIFactory.CheckUIActived<UI_ExpeditionMain>())
                {
                    cd.RefreshFrame(obj.info.x, obj.info.y);
                }
                // The local search count is overwritten with the server's sousuoCount before the
                // callback sees the same value.
                PlayerData.RoleInfo.searchcount = obj.sousuoCount;
                if (callback != null)
                {
                    callback(obj.sousuoCount);
                }
            }
            else
            {
                UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("notarget"));
            }
        }));
    }


    /// <summary>
    /// Requests warning details for a team on a given island, tagged with the player's mother
    /// island as owner, and copies the nested reply into client types.
    /// </summary>
    static public IEnumerator GetYujingInfo(long islandID, long teamID, System.Action<GetYujingInfo> callback)
    {
        CS_GetYujingInfo msg = new CS_GetYujingInfo();
        msg.ownerIslandId = PlayerData.GetMotherIslandID();
        msg.teamId = teamID;
        msg.teamIslandId = islandID;
        TcpConnector.SendMsg<CS_GetYujingInfo>(TKMsgTypeCL.CS_GetYujingInfo, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetYujingInfo>(TKMsgTypeCL.CS_GetYujingInfo,
        delegate (SC_GetYujingInfo obj)
        {
            // Only a null response is filtered; errorCode is not checked, and obj.info and its
            // roleInfo are read without null checks.
            if (obj != null)
            {
                GetYujingInfo yujingI = new GetYujingInfo();
                yujingI.ownerIslandId = obj.ownerIslandId;
                yujingI.info = new YujingInfo();
                yujingI.info.roleInfo = new YujingRoleInfo();
                yujingI.info.roleInfo.name = obj.info.roleInfo.name;
                yujingI.info.roleInfo.count = obj.info.roleInfo.count;
                yujingI.info.roleInfo.x = obj.info.roleInfo.x;
                yujingI.info.roleInfo.y = obj.info.roleInfo.y;
                yujingI.info.roleInfo.guildName = obj.info.roleInfo.guildName;
                yujingI.info.roleInfo.heroId = obj.info.roleInfo.heroId;
                yujingI.info.roleInfo.star = obj.info.roleInfo.star;
                // The bean's pinzhi is stored in the field named quailty.
                yujingI.info.roleInfo.quailty = obj.info.roleInfo.pinzhi;
                yujingI.info.roleInfo.lv = obj.info.roleInfo.lv;
                // Teams and their units are copied with nested loops, so every YujingTeamInfo gets
                // its own units list, empty when the server sends no units.
                yujingI.info.teamInfo = new List<YujingTeamInfo>();
                for (int i = 0; i < obj.info.teamInfo.Count; i++)
                {
                    YujingTeamInfo teamI = new YujingTeamInfo();
                    teamI.roleName = obj.info.teamInfo[i].roleName;
                    teamI.teamName = obj.info.teamInfo[i].teamName;
                    teamI.units = new List<YujingUnitInfo>();
                    for (int j = 0; j < obj.info.teamInfo[i].units.Count; j++)
                    {
                        YujingUnitInfo uI = new YujingUnitInfo();
                        uI.id = obj.info.teamInfo[i].units[j].id;
                        uI.count = obj.info.teamInfo[i].units[j].count;
                        teamI.units.Add(uI);
                    }
                    yujingI.info.teamInfo.Add(teamI);
                }
                if (callback != null)
                {
                    callback(yujingI);
                }
            }
        }));
    }


    /// <summary>
    /// Fetches one page of a ranking of the given type and converts it for the callback, logging
    /// before the lists are built.
    /// </summary>
    static public IEnumerator GetPaihangbang(int page, int type, System.Action<Paihangbang> callback)
    {
        CS_GetPaihangbang msg = new CS_GetPaihangbang();
        msg.type = type;
        msg.page = page;
        TcpConnector.SendMsg<CS_GetPaihangbang>(TKMsgTypeCL.CS_GetPaihangbang, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetPaihangbang>(TKMsgTypeCL.CS_GetPaihangbang,
        delegate (SC_GetPaihangbang obj)
        {
            Paihangbang info = new Paihangbang();
            info.page = obj.page;
            info.type = obj.type;
            info.nextRefreshTime = obj.nextRefreshTime;
            Debug.Log("GetPaihangbang succ");
            // The type decides which list is filled: above 2 the role entries go into rinfo,
            // otherwise the guild entries go into ginfo. For example type 3 fills only rinfo and
            // leaves ginfo unset, while type 1 fills only ginfo. The type tested is the one echoed
            // in the response.
            if (info.type > 2)
            {
                info.rinfo = new List<PaihangbangRole>();
                for (int i = 0; i < obj.roleInfo.Count; i++)
                {
                    PaihangbangRole ir = new PaihangbangRole();
                    ir.id = obj.roleInfo[i].id;
                    ir.guildName = obj.roleInfo[i].guildName;
                    ir.name = obj.roleInfo[i].name;
                    ir.icon = obj.roleInfo[i].icon;
                    ir.value = obj.roleInfo[i].value;
                    ir.paiming = obj.roleInfo[i].paiming;
                    ir.up = obj.roleInfo[i].up;
                    info.rinfo.Add(ir);
                }
            }
            else
            {
                info.ginfo = new List<PaihangbangGuild>();
                for (int i = 0; i < obj.guildInfo.Count; i++)
                {
                    PaihangbangGuild ig = new PaihangbangGuild();
                    ig.name = obj.guildInfo[i].name;
                    ig.icon = obj.guildInfo[i].icon;
                    ig.id = obj.guildInfo[i].id;
                    ig.leaderName = obj.guildInfo[i].leaderName;
                    ig.value = obj.guildInfo[i].value;
                    ig.paiming = obj.guildInfo[i].paiming;
                    ig.up = obj.guildInfo[i].up;
                    ig.leaderId = obj.guildInfo[i].leaderId;
                    info.ginfo.Add(ig);
                }
            }
            if (callback != null)
            {
                callback(info);
            }
        }));
    }


    /// <summary>
    /// Sends departure and target island ids, minutes and team id; on success the callback receives
    /// the echoed ids plus the server's time.
    /// </summary>
    static public IEnumerator Xuanzhan(long departIid, long targetIid, int mins, long teamid, System.Action<Xuanzhan> callback)
    {
        CS_Xuanzhan msg = new CS_Xuanzhan();
        msg.departIslandId = departIid;
        msg.targetIslandId = targetIid;
        msg.minutes = mins;
        msg.teamId = teamid;
        TcpConnector.SendMsg<CS_Xuanzhan>(TKMsgTypeCL.CS_Xuanzhan, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Xuanzhan>(TKMsgTypeCL.CS_Xuanzhan,
        delegate (SC_Xuanzhan obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            Xuanzhan info = new Xuanzhan();
            info.departIslandId = obj.departIslandId;
            info.targetIslandId = obj.targetIslandId;
            info.teamId = obj.teamId;
            info.time = obj.time;
            if (callback != null)
            {
                callback(info);
            }
        }));
    }

    /// <summary>
    /// Sends departure island, end point, gathering point and team id; on success the callback gets
    /// the departure island, team id and the server's time.
    /// </summary>
    static public IEnumerator Jijie(long departIid, int endX, int endY, int jijieX, int jijieY, long teamid, System.Action<Jijie> callback)
    {
        CS_Jijie msg = new CS_Jijie();
        msg.departIslandId = departIid;
        msg.jijieX = jijieX;
        msg.jijieY = jijieY;
        msg.endX = endX;
        msg.endY = endY;
        msg.teamId = teamid;
        TcpConnector.SendMsg<CS_Jijie>(TKMsgTypeCL.CS_Jijie, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Jijie>(TKMsgTypeCL.CS_Jijie,
        delegate (SC_Jijie obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            Jijie info = new Jijie();
            info.departIslandId = obj.departIslandId;
            info.teamId = obj.teamId;
            info.time = obj.time;
            if (callback != null)
            {
                callback(info);
            }
        }));
    }


    /// <summary>
    /// Sends begin and end coordinates to cancel a gathering; on errorCode 1 the callback runs.
    /// </summary>
    static public IEnumerator Jiesanjijie(int x, int y,int x2, int y2, System.Action callback)
    {
        CS_JiesanJijie msg = new CS_JiesanJijie();

        msg.beginX = x;
        msg.beginY = y;
        msg.endX = x2;
        msg.endY = y2;
        TcpConnector.SendMsg<CS_JiesanJijie>(TKMsgTypeCL.CS_JiesanJijie, msg);

        yield return CoroutineHost.GetCoroutineHost().StartCoroutine( TcpConnector.CmdResponse<SC_JiesanJijie>(TKMsgTypeCL.CS_JiesanJijie,
        delegate(SC_JiesanJijie obj)
        {
            if (obj.errorCode != 1)
            {
                DealErr(obj.errorCode);
                return;
            }
            // The callback is invoked without a null check, so callers pass one.
            callback();
        }));
    }
}
