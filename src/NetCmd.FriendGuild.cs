/*
 * Wraps the friend, chat, guild and mail-attachment server commands as coroutines. Each method
 * fills a request message, sends it with TcpConnector.SendMsg, then yields on a CoroutineHost
 * coroutine that waits for the typed response under the same message-type key and runs a handler
 * lambda. Most handlers compare errorCode with msgok, pass failures to DealErr and return without
 * calling the callback, but several skip that check and always reach the callback. On success some
 * handlers first update shared PlayerData state (chat info, friend records, MyAlliance), so the
 * callback sees the updated state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using com.protobuf.bean;

public partial class NetCmd 
{
	/// <summary>
	/// Deletes the last-contact entries for the given group ids; an empty list still sends a
	/// request with no ids.
	/// </summary>
	public static IEnumerator DelLastContart(List<long>grouplist, Action callback)
	{
        CS_DelLastContart msg = new CS_DelLastContart();
		for (int i = 0; i < grouplist.Count; i++) {
			msg.id.Add(grouplist[i]);
		}
        TcpConnector.SendMsg<CS_DelLastContart>(TKMsgTypeCL.CS_DelLastContart, msg, true);
		// The response is waited for under the request's message type (CS_...), not a separate
		// response type; every method in this class follows this pairing.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_DelLastContart>(TKMsgTypeCL.CS_DelLastContart,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}

			// The local chat info removed is the one named by the response's id, not the ids that
			// were requested.
			PlayerData.DelChatInfo(obj.id);
			callback();
			
		}, true));
		
		
	}
	
	//新的聊天信息返回报此需要将未读数设置为0
	public static IEnumerator SetRead(List<long>grouplist, Action callback)
	{
        CS_SetRead msg = new CS_SetRead();
		for (int i = 0; i < grouplist.Count; i++) {
			msg.groupId.Add(grouplist[i]);
		}
        TcpConnector.SendMsg<CS_SetRead>(TKMsgTypeCL.CS_SetRead, msg, true);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SetRead>(TKMsgTypeCL.CS_SetRead,obj=>{
			
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}

			// Only group ids echoed back in the response are marked read, so a requested id the
			// server leaves out stays unread locally.
			for (int i = 0; i < obj.groupId.Count; i++) {
				PlayerData.SetChatInfoReaded(obj.groupId[i]);
			}
			
			callback();
			
		}, true));
		
				
	}

	/// <summary>
	/// Sends a friend request; no local friend data changes here, and the callback runs only on
	/// msgok.
	/// </summary>
	public static IEnumerator AddFriend(long roleid, Action callback)
	{
        CS_AddFriend msg = new CS_AddFriend();
        msg.roleId = roleid;
        TcpConnector.SendMsg<CS_AddFriend>(TKMsgTypeCL.CS_AddFriend, msg, true);

		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_AddFriend>(TKMsgTypeCL.CS_AddFriend,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
		}, true));
		
				
	}

	/// <summary>
	/// The local friend records are not touched on success; only the callback runs.
	/// </summary>
	public static IEnumerator DelFriend(long roleid, Action callback)
	{
        CS_DelFriend msg = new CS_DelFriend();
        msg.roleId = roleid;
        TcpConnector.SendMsg<CS_DelFriend>(TKMsgTypeCL.CS_DelFriend, msg, true);
        
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_DelFriend>(TKMsgTypeCL.CS_DelFriend,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
		}, true));

	}

	//0536FriendMsage
	public static IEnumerator GetFriendList(Action<List<Friend>> callback)
	{
		
        CS_GetFriendList msg = new CS_GetFriendList();
		
        TcpConnector.SendMsg<CS_GetFriendList>(TKMsgTypeCL.CS_GetFriendList, msg, true);
		
		// There is no errorCode check, so the callback always runs, possibly with an empty list.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetFriendList>(TKMsgTypeCL.CS_GetFriendList,obj=>{
			
			List<Friend> list = new List<Friend>();
			for (int i = 0; i < obj.info.Count; i++)
			{
				Friend info = new Friend();
				info.roleId = obj.info[i].roleId;
				info.name = obj.info[i].name;
				info.guildName = obj.info[i].guildName;
				info.guildId = obj.info[i].guildId;
				info.vipLevel = obj.info[i].vipLevel;
				info.star = obj.info[i].star;
				info.beizhu = obj.info[i].beizhu;
				// The server's fightScore is stored in the client field fightP.
				info.fightP = obj.info[i].fightScore;
				list.Add(info);
			}
			
			callback(list);
			
		}, true));
	}
	//0501得到最后聊天列表
	public static IEnumerator GetLastContent(List<long> roleList, Action callback)
	{
        CS_GetLastChatContent msg = new CS_GetLastChatContent();
		for (int i = 0; i < roleList.Count; i++) {
			msg.roleId.Add(roleList[i]);
		}
        TcpConnector.SendMsg<CS_GetLastChatContent>(TKMsgTypeCL.CS_GetLastChatContent, msg, true);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetLastChatContent>(TKMsgTypeCL.CS_GetLastChatContent,obj=>{
			
			// For each returned bean, the content is written into the record PlayerData.GetFriend
			// returns for that roleId, so that record is updated in place rather than a new one
			// being made.
			for (int i = 0; i < obj.bean.Count; i++) {

				PlayerData.GetFriend(obj.bean[i].roleId).lastcontent = obj.bean[i].content;

			}
			
			callback();
			
		}, true));

	}

	//0538GetApplyReqList 好友请求列表
	public static IEnumerator GetApplyList(Action<List<FriendApply>>callback)
	{
        CS_GetApplyReqList msg = new CS_GetApplyReqList();

        TcpConnector.SendMsg<CS_GetApplyReqList>(TKMsgTypeCL.CS_GetApplyReqList, msg, true);
		
		// There is no errorCode check; each applicant is copied into a new FriendApply and the
		// whole list goes to the callback.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetApplyReqList>(TKMsgTypeCL.CS_GetApplyReqList,obj=>{
		
			List<FriendApply> list = new List<FriendApply>();
			for (int i = 0; i < obj.info.Count; i++)
			{
				FriendApply info = new FriendApply();
				info.roleId = obj.info[i].roleId;
				info.vipLv = obj.info[i].vipLv;
				info.name = obj.info[i].name;
				info.icon = obj.info[i].icon;
				info.guildName = obj.info[i].guildName;
				info.countryId = obj.info[i].countryId;
				info.fightP = obj.info[i].fightScore;
				list.Add(info);
			}
			callback(list);
			
			
		}, true));

	}

	//0541SetStar前端调 服务器返回命令时设置完成Friend
	public static IEnumerator SetStar(long roleid,int star,Action callback)
	{
        CS_SetStar msg = new CS_SetStar();
        msg.roleId = roleid;
        msg.star = star;
        TcpConnector.SendMsg<CS_SetStar>(TKMsgTypeCL.CS_SetStar, msg, true);

		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SetStar>(TKMsgTypeCL.CS_SetStar,obj=>{
			
			// There is no errorCode check; the star value applied locally is the one the response
			// carries, not the star argument.
			PlayerData.GetFriend(obj.roleId).star = obj.star;
			callback();
			
		}, true));
		
		
	}

	//0539ModifyBeizhu
	public static IEnumerator ModifyBeizhu(long roleid,string remark,Action callback)
	{
        CS_ModifyBeizhu msg = new CS_ModifyBeizhu();
        msg.roleId = roleid;
        msg.beizhu = remark;
        TcpConnector.SendMsg<CS_ModifyBeizhu>(TKMsgTypeCL.CS_ModifyBeizhu, msg, true);

		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ModifyBeizhu>(TKMsgTypeCL.CS_ModifyBeizhu,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			// The remark applied locally comes from the response's roleId and beizhu, only after
			// msgok.
			PlayerData.GetFriend(obj.roleId).beizhu = obj.beizhu;
			callback();
			
		}, true));
	}

	//053APorssFriendReq
	public static IEnumerator ProcessFriendReq(long roleid,int type,Action callback)
	{

        CS_ProssFriendReq msg = new CS_ProssFriendReq();
        msg.roleId = roleid;
        msg.type = type;
        // The type argument is forwarded unchanged; its values are decided by the caller and the
        // server.
        TcpConnector.SendMsg<CS_ProssFriendReq>(TKMsgTypeCL.CS_ProssFriendReq, msg, true);
      
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ProssFriendReq>(TKMsgTypeCL.CS_ProssFriendReq,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
		}, true));
	}
	
	//0509 对方玩家信息
	public static IEnumerator GetOtherRoleInfo(long id,Action<OtherPlayerInfo>callback)
	{
        CS_GetOtherRoleInfo msg = new CS_GetOtherRoleInfo();
        msg.roleId = id;

        TcpConnector.SendMsg<CS_GetOtherRoleInfo>(TKMsgTypeCL.CS_GetOtherRoleInfo, msg, true);
		
		// There is no errorCode check here; info is built directly from obj.info.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetOtherRoleInfo>(TKMsgTypeCL.CS_GetOtherRoleInfo,obj=>{
		
			OtherPlayerInfo info = new OtherPlayerInfo();
			info.roleId = obj.info.roleId;
			info.name = obj.info.name;
			info.icon = obj.info.icon;
			info.vipLevel = obj.info.vipLevel;
			info.zhandouli = obj.info.zhandouli;
			info.guildName = obj.info.guildName;
			info.countryId = obj.info.countryId;
            // fightP and zhandouli are both filled from the same zhandouli field.
            info.fightP    = obj.info.zhandouli;
            info.gid       = obj.info.guildId;
            info.gongxun = obj.info.gongxun;
            // The hero fields are filled only when otherHeroInfo is present; otherwise they keep
            // OtherPlayerInfo's defaults.
            if (obj.info.otherHeroInfo != null) {
                info.protecterID     = obj.info.otherHeroInfo.id;
                info.protecterQuality= obj.info.otherHeroInfo.pinzhi;
                info.herolv          = obj.info.otherHeroInfo.level;
            }
			callback(info);
			
		}, true));
	}

	
	//0535GetGroupId
	public static IEnumerator GetGroupId(long roleid, Action<long> callback)
	{
        CS_GetGroupId msg = new CS_GetGroupId();
        msg.roleId = roleid;

        TcpConnector.SendMsg<CS_GetGroupId>(TKMsgTypeCL.CS_GetGroupId, msg, true);
		
		// There is no errorCode check, so the callback always receives whatever groupId the
		// response carries.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetGroupId>(TKMsgTypeCL.CS_GetGroupId,obj=>{
			
			callback(obj.groupId);
			
		}, true));
	}

	//0546UseItemQuick
	public static IEnumerator UseItemQuick(long iid,int itemid,int cnt,Action callback)
	{
        CS_UseItemQuick msg = new CS_UseItemQuick();
        // The iid argument is sent as the island id the item is used on.
        msg.islandId = iid;
        msg.itemId = itemid;
        msg.count = cnt;
        TcpConnector.SendMsg<CS_UseItemQuick>(TKMsgTypeCL.CS_UseItemQuick, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_UseItemQuick>(TKMsgTypeCL.CS_UseItemQuick,obj=>{
			
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			
			callback();
			
		}, true));
		
	}

	// 0703入会信息
	public static IEnumerator GetAllianceList(Action<List<GuildInfo>>callback)
	{
        CS_GetGuildList guild = new CS_GetGuildList();
		
        TcpConnector.SendMsg<CS_GetGuildList>(TKMsgTypeCL.CS_GetGuildList, guild, true);
		
		// There is no errorCode check; every guild entry is converted with InitGuildInfo in server
		// order.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetGuildList>(TKMsgTypeCL.CS_GetGuildList,obj=>{
		
			List<GuildInfo> list = new List<GuildInfo>();
			for (int i = 0; i < obj.info.Count; i++)
			{
				GuildInfo info = InitGuildInfo(obj.info[i]);

				list.Add(info);
			}
			callback(list);
			
		}, true));
		
	}

	public static IEnumerator CreateGuild(string name,int icon,int applyType,int langtype,List<int>lblType,Action callback)
	{
		CS_CreateGuild guild = new CS_CreateGuild();
		guild.name = name;
		guild.icon = icon;
		guild.addSet = applyType;
		guild.langueType = langtype;
		// Labels are appended one by one into the repeated label field; an empty list sends none.
		for (int i = 0; i < lblType.Count; i++) {
			guild.label.Add(lblType[i]);
		}
		
        TcpConnector.SendMsg<CS_CreateGuild>(TKMsgTypeCL.CS_CreateGuild, guild, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CreateGuild>(TKMsgTypeCL.CS_CreateGuild,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}

			// On success MyAlliance is replaced by a fresh MyGuildInfo, dropping any earlier
			// fields, and the local player becomes the only member with post LEADER.
			GuildInfo info = InitGuildInfo(obj.info);
			
			PlayerData.MyAlliance = new MyGuildInfo();
			PlayerData.MyAlliance.info = info;
			PlayerData.MyAlliance.post = (int)TKMsgEmGuildPost.LEADER;
			PlayerData.MyAlliance.memberList = new List<GuildMemberInfo>();
			// The leader entry is built from local PlayerData values, not from the response.
			GuildMemberInfo member = new GuildMemberInfo();
			member.icon = PlayerData.Icon;
			member.name = PlayerData.RoleInfo.name;
			member.post = (int)TKMsgEmGuildPost.LEADER;
			member.roleId = PlayerData.RoleInfo.roleId;
			member.vipLv = PlayerData.Viplv;
			member.fightP = PlayerData.Power;
			PlayerData.MyAlliance.memberList.Add(member);
			
			callback();
			
		}, true));
		
	}

	public static IEnumerator ApplyJoinGuild(long guildId, Action callback)
	{
		CS_ApplyJoinGuild apply = new CS_ApplyJoinGuild();
		
		
		apply.guildId = guildId;
		
        TcpConnector.SendMsg<CS_ApplyJoinGuild>(TKMsgTypeCL.CS_ApplyJoinGuild, apply, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ApplyJoinGuild>(TKMsgTypeCL.CS_ApplyJoinGuild,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			// This guard keeps applyList free of duplicates: a guild id already recorded as
			// applied is not added again.
			if (!PlayerData.IsApplyAllianceByID(obj.guildId))
			{
				PlayerData.MyAlliance.applyList.Add(obj.guildId);
			}
			
			callback();
			
		}, true));
		
		
	}

	/// <summary>
	/// Comparison for List.Sort that orders members by ascending post value; for example posts 4,
	/// 1, 2 sort to 1, 2, 4. Equal posts return 0, and because List.Sort is not stable, members
	/// with the same post may change order between sorts.
	/// </summary>
	public static int sortmem(GuildMemberInfo a,GuildMemberInfo b)
	{
		if(a.post > b.post)
		{
			return 1;
		}
		else if(a.post == b.post)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}

	// 0716军团信息
	public static IEnumerator GetRoleGuildInfo(Action callback)
	{
        CS_GetRoleGuildInfo info = new CS_GetRoleGuildInfo();
		
        TcpConnector.SendMsg<CS_GetRoleGuildInfo>(TKMsgTypeCL.CS_GetRoleGuildInfo, info, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetRoleGuildInfo>(TKMsgTypeCL.CS_GetRoleGuildInfo,obj=>{
		
			// MyAlliance is replaced before status is read, so both branches start from a fresh
			// object and no earlier guild state survives.
			PlayerData.MyAlliance = new MyGuildInfo();
			
			// Status 1 takes the in-guild branch; any other status takes the not-in-guild branch
			// that stores entry time and pending applications instead.
			if (obj.status == 1)
			{
				GuildInfo guildinfo = InitGuildInfo(obj.info);
				List<GuildMemberInfo> memList = new List<GuildMemberInfo>();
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
					
					// The local player's own post is taken while copying members; if the player is
					// not in the list, post keeps MyGuildInfo's default.
					if (member.roleId == PlayerData.RoleInfo.roleId)
					{
						PlayerData.MyAlliance.post = member.post;
					}
					
					memList.Add(member);
					
				}

                // exp is set after InitGuildInfo, converted to int with an explicit cast.
                guildinfo.exp = (int)obj.info.exp;
				PlayerData.MyAlliance.info = guildinfo;
				PlayerData.MyAlliance.memberList = memList;

				// Sorting with sortmem puts lower post values first, so post 1 (leader, per the
				// comments in Post) comes first.
				PlayerData.MyAlliance.memberList.Sort(sortmem);
				
			}
			else
			{
				// In the not-in-guild case info is set to null, which callers can use to tell the
				// two states apart.
				PlayerData.MyAlliance.canEnterTime = obj.canEnterTime;
				PlayerData.MyAlliance.applyList = obj.req;
				PlayerData.MyAlliance.info = null;
			}
			
			callback();
			
		}, true));
		
	}


	// 0717processReq
	public static IEnumerator ProcessReq(long roleid,int type, Action callback)
	{
        CS_ProcessReq msg = new CS_ProcessReq();
        msg.roleId = roleid;
        msg.type = type;
        // The type argument is forwarded unchanged; no local member list changes here.
        TcpConnector.SendMsg<CS_ProcessReq>(TKMsgTypeCL.CS_ProcessReq, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ProcessReq>(TKMsgTypeCL.CS_ProcessReq,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
		}, true));
		
	}

	// 0705Tick
	public static IEnumerator Tick(long roleid, Action callback)
	{
        CS_Tick msg = new CS_Tick();
        msg.roleId = roleid;
        TcpConnector.SendMsg<CS_Tick>(TKMsgTypeCL.CS_Tick, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Tick>(TKMsgTypeCL.CS_Tick,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			
			// -1 marks "not found"; only the first member whose roleId matches the response is
			// removed, and a missing roleId removes nothing.
			int index = -1;
			
			for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
			{
				if (PlayerData.MyAlliance.memberList[i].roleId == obj.roleId)
				{
					index = i;
					break;
				}
			}
			
			if (index>-1)
			{
				PlayerData.MyAlliance.memberList.RemoveAt(index);
			}
			
			
			// Unlike Post, this does not call PlayerData.DataHasChanged after changing the member
			// list.
			callback();
			
		}, true));
		
	}

	// 0712Leave
	public static IEnumerator Leave(Action callback)
	{
		CS_Leave msg = new CS_Leave();
        TcpConnector.SendMsg<CS_Leave>(TKMsgTypeCL.CS_Leave, msg, true);
		
		// On success only the callback runs; MyAlliance is not cleared here.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Leave>(TKMsgTypeCL.CS_Leave,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			
			callback();
			
		}, true));
		
	}

    // 0708查找军团
    public static IEnumerator SerchGuild(string name, Action<GuildInfo> callback)
	{
        CS_SerchGuild msg = new CS_SerchGuild();
        msg.guildName = name;
        TcpConnector.SendMsg<CS_SerchGuild>(TKMsgTypeCL.CS_SerchGuild, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SerchGuild>(TKMsgTypeCL.CS_SerchGuild,obj=>{
            // When no guild matches, info is null and the callback is never invoked, so a caller
            // waiting on it gets no signal.
            if (obj.info != null)
            {
                GuildInfo info  = InitGuildInfo(obj.info);

                callback(info);
            }
		}, true));
        
	}
	
	
	// 0714GetShenqingReq
	public static IEnumerator GetShenqingReq(Action<List<AllianceApplyInfo>> callback)
	{
        CS_GetShenqingReq msg = new CS_GetShenqingReq();
        TcpConnector.SendMsg<CS_GetShenqingReq>(TKMsgTypeCL.CS_GetShenqingReq, msg, true);
		
		// There is no errorCode check; each applicant becomes an AllianceApplyInfo including its
		// time field.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetShenqingReq>(TKMsgTypeCL.CS_GetShenqingReq,obj=>{
			
			List<AllianceApplyInfo> list = new List<AllianceApplyInfo>();
			
			for (int i = 0; i < obj.info.Count; i++)
			{
				AllianceApplyInfo info = new AllianceApplyInfo();
				info.roleId = obj.info[i].roleId;
                info.name = obj.info[i].name;
				info.vipLv = obj.info[i].vipLv;
                info.icon = obj.info[i].icon;
				info.time = obj.info[i].time;
				info.fightP = obj.info[i].fightScore;
				list.Add(info);
				
			}
			callback(list);
		}, true));
	}

	// 0716任职
	public static IEnumerator Post(long roleid, int post, Action callback)
	{
		CS_Post msg = new CS_Post();
		msg.roleId = roleid;
		msg.post = post;
        TcpConnector.SendMsg<CS_Post>(TKMsgTypeCL.CS_Post, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Post>(TKMsgTypeCL.CS_Post,obj=>{
			
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			// Assigning post 1 first demotes every member currently at post 1 to post 4. For
			// example, with A at 1 and B at 4, assigning B post 1 makes A 4, then the next loop
			// makes B 1. Doing the loops in the other order would demote B as well.
			if (obj.post == 1)//如果是军团长
			{
				for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++) 
				{
					if (PlayerData.MyAlliance.memberList[i].post == 1) 
					{
						PlayerData.MyAlliance.memberList[i].post = 4; //原来军团长设置为普通成员
					}
				}
			}

			// The target's post is set from the response; the list is not re-sorted after this
			// change.
			for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
			{
				if (PlayerData.MyAlliance.memberList[i].roleId == obj.roleId)
				{
					PlayerData.MyAlliance.memberList[i].post = obj.post; //往后职位
				}
			}
			
			// The callback runs before DataHasChanged, so it sees the new posts before other
			// listeners are notified.
			callback();

            PlayerData.DataHasChanged();
			
		}, true));
		
	}

	// 0713邀请
	public static IEnumerator Yaoqing(long roleid,Action callback)
	{
		CS_Yaoqing msg = new CS_Yaoqing();
		
		msg.roleId = roleid;
		
        // Sends a guild invitation to roleid; the callback runs only on msgok.
        TcpConnector.SendMsg<CS_Yaoqing>(TKMsgTypeCL.CS_Yaoqing, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Yaoqing>(TKMsgTypeCL.CS_Yaoqing,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
		}, true));
		
	}

	//7013ProcessYaoqing
	public static IEnumerator ProcessYaoqing(string name, int type,Action callback)
	{
		CS_ProcessYaoqing msg = new CS_ProcessYaoqing();
		
		// The invitation is identified by guild name rather than id.
		msg.guildName = name;
		msg.type = type;
		
        TcpConnector.SendMsg<CS_ProcessYaoqing>(TKMsgTypeCL.CS_ProcessYaoqing, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ProcessYaoqing>(TKMsgTypeCL.CS_ProcessYaoqing,obj=>{
			// There is no errorCode check, so the callback runs on every response.
			callback();
		}, true));
		
		
	}

	// 0715GetTuijianGuildList
	public static IEnumerator GetTuijianList(Action<List<AllianceApplyInfo>> callback)
	{
        CS_GetTuijianList msg = new CS_GetTuijianList();
        TcpConnector.SendMsg<CS_GetTuijianList>(TKMsgTypeCL.CS_GetTuijianList, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetTuijianList>(TKMsgTypeCL.CS_GetTuijianList,obj=>{
			
			List<AllianceApplyInfo> list = new List<AllianceApplyInfo>();
			
			for (int i = 0; i < obj.info.Count; i++)
			{
				// AllianceApplyInfo is reused for recommendations; time is not filled and keeps
				// its default.
				AllianceApplyInfo info = new AllianceApplyInfo();
				
				info.name = obj.info[i].name;
				info.roleId = obj.info[i].roleId;
				info.icon = obj.info[i].icon;
				info.vipLv = obj.info[i].vipLv;
				info.fightP = obj.info[i].fightScore;
				list.Add(info);
				
			}
			callback(list);
		}, true));
		
	}

	// 0533查找玩家
	public static IEnumerator SearchPlayer(string name,Action<OtherPlayerInfo> callback)
	{
        CS_Search msg = new CS_Search();
        msg.name = name;
        TcpConnector.SendMsg<CS_Search>(TKMsgTypeCL.CS_Search, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Search>(TKMsgTypeCL.CS_Search,obj=>{
			
			// A null info means no match, and then the callback is never called. Only the basic
			// fields are copied; fightP, gid and the hero fields that GetOtherRoleInfo fills stay
			// at their defaults.
			if (obj.info != null)
			{
				OtherPlayerInfo info = new OtherPlayerInfo();
				info.roleId = obj.info.roleId;
				info.name = obj.info.name;
				info.icon = obj.info.icon;
				info.vipLevel = obj.info.vipLevel;
				info.zhandouli = obj.info.zhandouli;
				info.guildName = obj.info.guildName;
				info.countryId = obj.info.countryId;
				callback(info);
			}
			
		}, true));
	}

	// 0601领取附件
	public static IEnumerator GetAttch(long mailid, Action callback)
	{
		// The three reward collections are cleared before the request is sent, so entries from an
		// earlier claim are gone before this one is processed.
		PlayerData.AddRes.Clear();
		PlayerData.AddItem.Clear();
		PlayerData.AddHero.Clear();
        CS_getAttch msg = new CS_getAttch();
        // The attachment is always claimed onto the mother island, not an island chosen by the
        // caller.
        msg.islandId = PlayerData.GetMotherIslandID();
        msg.mailId = mailid;
        TcpConnector.SendMsg<CS_getAttch>(TKMsgTypeCL.CS_getAttch, msg, true);
		
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_getAttch>(TKMsgTypeCL.CS_getAttch,obj=>{
			if (obj.errorCode != (int)TKMsgErrorCL.msgok)
			{
				DealErr(obj.errorCode);
				return;
			}
			
			callback();
			
			// The reward display starts only after a successful response and after the callback
			// has run; on error neither runs.
			CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward());
						
		}, true));
		
	}
}
