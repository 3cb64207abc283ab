/*
 * Wraps client-to-server requests as coroutines. Each method builds a CS_ message and sends it
 * with TcpConnector.SendMsg, then yields on a CmdResponse coroutine started on the shared
 * CoroutineHost, keyed by the same TKMsgTypeCL value; that coroutine's lambda handles the SC_
 * reply. Many handlers treat errorCode 1 as success, pass any other code to DealErr and return
 * without calling the callback, while some handlers skip that check. Replies are copied into
 * client-side types for the caller's callback, and some handlers also update PlayerData and then
 * call PlayerData.DataHasChanged. OpenFightReport and SetFightReportRead decode report content the
 * same way: a JSON envelope, an optional Base64 GZip payload, then a bean chosen from b1 and b2.
 */
using UnityEngine;
using System;
using System.Collections;
using com.protobuf.bean;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;

public partial class NetCmd {
	//战报详情
	public static IEnumerator OpenFightReport(long id, int subtype, Action<FightReportDetailInfo> callback) {
		CS_OpenFightReport msg = new CS_OpenFightReport();
		msg.reportId = id;

		TcpConnector.SendMsg<CS_OpenFightReport>(TKMsgTypeCL.CS_OpenFightReport, msg);
		// The lambda runs when the reply arrives, so the callback is called after this coroutine
		// has sent the request, never synchronously.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OpenFightReport>(TKMsgTypeCL.CS_OpenFightReport, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			FightReportDetailInfo fightinfo = new FightReportDetailInfo();
			fightinfo.reportid = obj.reportInfo.reportId;
			// The report content is itself a JSON envelope: b1 and b2 become type and type2, which
			// pick the bean type below, and re.type says how re.content is encoded.
			ReportContent re = GameJson.ToObject<ReportContent>(obj.reportInfo.content);
			fightinfo.type = re.b1;
			fightinfo.type2 = re.b2;
			// Type 3 means content is Base64 text of GZip-compressed data, which is inflated here
			// into a plain JSON string.
			if (re.type == 3) {
				byte[] contentbyte = Convert.FromBase64String(re.content);
				GZipInputStream gzi = new GZipInputStream(new MemoryStream(contentbyte));
				byte[] buffer = new byte[4096];
				int size;
				int totalsize = 0;
				MemoryStream stream = new MemoryStream();
				// Reads in 4096-byte chunks until Read returns 0; totalsize counts the bytes
				// actually written to stream.
				while ((size = gzi.Read(buffer, 0, buffer.Length)) != 0) {
					stream.Write(buffer, 0, size);
					totalsize += size;
				}
				// MemoryStream.GetBuffer returns the whole internal array, which can be longer
				// than the data written, so only the first totalsize bytes are copied to keep
				// trailing zero bytes out of the string.
				buffer = new byte[totalsize];
				for (int j = 0; j < totalsize; j++) {
					buffer[j] = stream.GetBuffer()[j];
				}
				((ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream)gzi).Close();
				re.content = Encoding.UTF8.GetString(buffer);

				// Marking the envelope as type 2 sends the decompressed text through the same JSON
				// branch as content that arrived uncompressed.
				re.type = 2;
			}
			if (re.type == 2) {
				// NUL characters are turned into spaces before JSON parsing.
				re.content = re.content.Replace('\0', ' ');
				// The first matching test wins. For example, type 10 with subtype 23 fails the
				// second test and, matching no later one, is parsed as a plain FightBean. Here the
				// type 10 exclusion is tested against the caller's subtype argument, while the
				// type 1 exclusion uses type2 from the envelope.
				if (fightinfo.type == 7) {
					fightinfo.spyBean = GameJson.ToObject<ZhenchaBean>(re.content);
				} else if (fightinfo.type == 10 && subtype != 2 && subtype != 23) {
					fightinfo.tsBean = GameJson.ToObject<TansuoBean>(re.content);
				} else if (fightinfo.type == 2) {
					// Occupation reports wrap a FightBean; the wrapper's own x and y are copied
					// onto it so every fightBean carries map coordinates.
					ZhanlingBean zlb = GameJson.ToObject<ZhanlingBean>(re.content);
					fightinfo.fightBean = zlb.fightBean;
					fightinfo.fightBean.x = zlb.x;
					fightinfo.fightBean.y = zlb.y;
				} else if (fightinfo.type == 1 && fightinfo.type2 != 2 && fightinfo.type2 != 23) {
					CaijiBean cijb = GameJson.ToObject<CaijiBean>(re.content);
					fightinfo.caijiBean = cijb;
				} else if (fightinfo.type == 5) {
					fightinfo.yunshuBean = GameJson.ToObject<YunshuBean>(re.content);
				} else {
					// Fallback for every other type: coordinates come from the defender part of
					// the bean.
					fightinfo.fightBean = GameJson.ToObject<FightBean>(re.content);
					fightinfo.fightBean.x = fightinfo.fightBean.def.x;
					fightinfo.fightBean.y = fightinfo.fightBean.def.y;
				}
			} else {
				// Any envelope type other than 2, after the type 3 conversion above, is read as a
				// NormalBean.
				fightinfo.normalBean = GameJson.ToObject<NormalBean>(re.content);
			}

			if (callback != null) {
				callback(fightinfo);
			}
			// Runs after the callback, so listeners see data the callback may already have
			// changed.
			PlayerData.DataHasChanged();
		}));
	}

	//创建防御建筑
	public static IEnumerator CreateFyBuild(long iid, int bid, int type, Action<long, int, long, long> callback) {
		CS_CreateFangyuBuilding msg = new CS_CreateFangyuBuilding();
		msg.islandId = iid;
		msg.tmpId = bid;
		msg.type = type;

		TcpConnector.SendMsg<CS_CreateFangyuBuilding>(TKMsgTypeCL.CS_CreateFangyuBuilding, msg);
		// On success the guild help count kept in PlayerData for this template is reset to 0.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CreateFangyuBuilding>(TKMsgTypeCL.CS_CreateFangyuBuilding, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			PlayerData.SetFYBuildGuildHelpTimes(obj.tmpId, 0);
			if (callback != null) {
				// The callback receives endTime before beginTime, the reverse of the reply field
				// order one might expect.
				callback(obj.islandId, obj.tmpId, obj.endTime, obj.beginTime);
			}
		}));
	}


	public static IEnumerator GetFangyuBuildingList(long iid, Action<long, List<FangyuBuildingInfo>> callback) {
		CS_GetFangyuBuildingList msg = new CS_GetFangyuBuildingList();
		msg.islandId = iid;

		TcpConnector.SendMsg<CS_GetFangyuBuildingList>(TKMsgTypeCL.CS_GetFangyuBuildingList, msg);
		// This reply is not checked for an error code; an empty info list yields an empty list for
		// the callback.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetFangyuBuildingList>(TKMsgTypeCL.CS_GetFangyuBuildingList, (obj) => {
			List<FangyuBuildingInfo> info = new List<FangyuBuildingInfo>();
			for(int i = 0; i < obj.info.Count; i++) {
				FangyuBuildingInfo fi = new FangyuBuildingInfo();
				fi.tmpId = obj.info[i].tmpId;
				fi.beginTime = obj.info[i].beginTime;
				fi.endTime = obj.info[i].endTime;
				fi.count = obj.info[i].count;
				fi.guildhelp = obj.info[i].guildHelp;
				info.Add(fi);
			}
			if (callback != null) {
				callback(obj.islandId,info);
			}
		}));
	}

	//完成防御建筑
	public static IEnumerator OverFangyuBuilding(long iid, int tempid, Action<long, int> callback) {
		CS_OverFangyuBuilding msg = new CS_OverFangyuBuilding();
		msg.isLandId = iid;
		msg.tempId = tempid;

		// Both SendMsg and CmdResponse here take an extra false argument that the other requests
		// in this class do not pass.
		TcpConnector.SendMsg<CS_OverFangyuBuilding>(TKMsgTypeCL.CS_OverFangyuBuilding, msg, false);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_OverFangyuBuilding>(TKMsgTypeCL.CS_OverFangyuBuilding, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			PlayerData.SetFYBuildGuildHelpTimes(obj.tempId, 0);
			if (callback != null) {
				callback(obj.isLandId, obj.tempId);
			}
		}, false));
	}

	//加速防御建筑
	public static IEnumerator JiasuFangyuBuilding(long iid, int tempid, int itemid, int count, Action<long, long, int> callback) {
		CS_JiasuFangyuBuilding msg = new CS_JiasuFangyuBuilding();
		msg.isLandId = iid;
		msg.tempId = tempid;
		msg.itemId = itemid;
		msg.count = count;

		TcpConnector.SendMsg<CS_JiasuFangyuBuilding>(TKMsgTypeCL.CS_JiasuFangyuBuilding, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiasuFangyuBuilding>(TKMsgTypeCL.CS_JiasuFangyuBuilding, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				// The callback receives the new endTime after the speed-up item is applied.
				callback(obj.islandId, obj.endTime, obj.tempId);
			}
		}));
	}

	//取消防御建筑
	public static IEnumerator CancelFangyuBuilding(long iid, int tempid, Action<long, int> callback) {
		CS_CancelFangyuBuilding msg = new CS_CancelFangyuBuilding();
		msg.isLandId = iid;
		msg.tempId = tempid;

		TcpConnector.SendMsg<CS_CancelFangyuBuilding>(TKMsgTypeCL.CS_CancelFangyuBuilding, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_CancelFangyuBuilding>(TKMsgTypeCL.CS_CancelFangyuBuilding, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				callback(obj.isLandId, obj.tempId);
			}
		}));
	}

	//兑换
	public static IEnumerator Duihuan(long islandid, long ore, long gas, long oil, Action<long, int, long> callback) {
		CS_Duihuan msg = new CS_Duihuan();
		msg.islandId = islandid;
		// The long amounts are narrowed to int with explicit casts, so amounts outside the int
		// range do not reach the server unchanged.
		msg.kuangshi = (int)ore;
		msg.qiti = (int)gas;
		msg.shiyou = (int)oil;

		TcpConnector.SendMsg<CS_Duihuan>(TKMsgTypeCL.CS_Duihuan, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Duihuan>(TKMsgTypeCL.CS_Duihuan, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				// The callback receives the reply's goumaili and zijin values, not the amounts
				// sent.
				callback(obj.islandId, obj.goumaili, obj.zijin);
			}
			PlayerData.DataHasChanged();
		}));
	}

	/// <summary>
	/// Copies the caller's goods and resource lists into protobuf entries; both lists must be
	/// non-null, and an empty list sends no entries.
	/// </summary>
	public static IEnumerator Yunshu(long islandId, int endx, int endy, long itemid, List<_LoadGoods> goods, List<_LoadRes> res, Action callback) {
		CS_Yunshu msg = new CS_Yunshu();
		msg.departIslandId = islandId;
		msg.endX = endx;
		msg.endY = endy;
		// The itemid argument is sent as the team id.
		msg.teamId = itemid;
		for (int i = 0; i < goods.Count; i++) {
			LoadGoods good = new LoadGoods();
			good.id = goods[i].id;
			good.value = goods[i].value;
			msg.goods.Add(good);
		}
		for (int i = 0; i < res.Count; i++) {
			LoadRes re = new LoadRes();
			re.type = res[i].type;
			re.value = res[i].value;
			msg.res.Add(re);
		}

		TcpConnector.SendMsg<CS_Yunshu>(TKMsgTypeCL.CS_Yunshu, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Yunshu>(TKMsgTypeCL.CS_Yunshu, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				callback();
			}
		}));

	}

	//使用物品
	public static IEnumerator UseItem(long iid, long itemID, int cnt, Action callback) {
		CS_UseItem msg = new CS_UseItem();
		msg.islandId = iid;
		msg.itemId = itemID;
		msg.count = cnt;

		TcpConnector.SendMsg<CS_UseItem>(TKMsgTypeCL.CS_UseItem, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_UseItem>(TKMsgTypeCL.CS_UseItem, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				callback();
			}
		}));
	}

	//修改玩家名字
	public static IEnumerator ModifyName(string name, Action callback) {
		CS_ModifyName msg = new CS_ModifyName();
		msg.name = name;

		TcpConnector.SendMsg<CS_ModifyName>(TKMsgTypeCL.CS_ModifyName, msg);
		// The reply's name, not the name argument, is stored in PlayerData.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_ModifyName>(TKMsgTypeCL.CS_ModifyName, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}

			// needModiName is set to 1 before the new name is stored and listeners are notified.
			PlayerData.RoleInfo.needModiName = 1;
			PlayerData.RoleInfo.name = obj.name;
			if (callback != null) {
				callback();
			}
			PlayerData.DataHasChanged();
		}));
	}

	/// <summary>
	/// The callback receives null when the reply has no yijiDtInfo; there is no errorCode check in
	/// this overload.
	/// </summary>
	public static IEnumerator GetPointDetailInfo(long id, Action<YijiPointDetailInfo> callback) {
		CS_GetPointDetailInfo msg = new CS_GetPointDetailInfo();
		msg.id = id;

		TcpConnector.SendMsg<CS_GetPointDetailInfo>(TKMsgTypeCL.CS_GetPointDetailInfo, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetPointDetailInfo>(TKMsgTypeCL.CS_GetPointDetailInfo, (obj) => {
			if (obj.yijiDtInfo != null) {
				YijiPointDetailInfo info = new YijiPointDetailInfo(obj.yijiDtInfo.endTime,obj.yijiDtInfo.status,obj.yijiDtInfo.guildIcon,obj.yijiDtInfo.roleIcon,obj.yijiDtInfo.x,obj.yijiDtInfo.y,obj.yijiDtInfo.guildName,obj.yijiDtInfo.leaderName);
				if (callback != null) {
					callback(info);
				}
			} else if (callback != null) {
				callback(null);
			}
		}));
	}

	/// <summary>
	/// This overload shares the request with the one above and is chosen by the callback's delegate
	/// type; it reads the other detail blocks of the same reply.
	/// </summary>
	public static IEnumerator GetPointDetailInfo(long id, Action<string,long, long,int> callback) {
		CS_GetPointDetailInfo msg = new CS_GetPointDetailInfo();
		msg.id = id;

		TcpConnector.SendMsg<CS_GetPointDetailInfo>(TKMsgTypeCL.CS_GetPointDetailInfo, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetPointDetailInfo>(TKMsgTypeCL.CS_GetPointDetailInfo, (obj) => {
			// The fourth callback value tells the detail kinds apart: -1 for tansuo, the resource
			// total for resource points, and -2 for feixu.
			if (obj.tansuoDtInfo != null) {
				if (callback != null) {
					callback(obj.tansuoDtInfo.name, obj.tansuoDtInfo.beginTime, obj.tansuoDtInfo.endTime,-1);
				}
				return;
			} else if (obj.resourceDtInfo != null) {
                if (callback != null) {
					// The name and per-second rate are joined with a pipe, so a name "A" with
					// everySecond 5 arrives as "A|5" and the caller must split it.
					callback(obj.resourceDtInfo.name + "|" + obj.resourceDtInfo.everySecond, obj.resourceDtInfo.beginTime, obj.resourceDtInfo.endTime, obj.resourceDtInfo.total);
				}
				return;
			} else if (obj.feixuDtInfo != null) {
				if (callback != null) {
					callback(string.Empty, 0, obj.feixuDtInfo.endTime, -2);
				}
				return;
			}
		}));
	}

    //获取聊天联系人id
	public static IEnumerator GetChatIDList(long time, Action<List<long>> callback) {
		CS_GetLastContactIdList msg = new CS_GetLastContactIdList();
		msg.time = time;

		TcpConnector.SendMsg<CS_GetLastContactIdList>(TKMsgTypeCL.CS_GetLastContactIdList, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetLastContactIdList>(TKMsgTypeCL.CS_GetLastContactIdList, (obj) => {
			// The callback is called without a null check and receives the reply's id list
			// directly.
			callback(obj.ids);
		}));
	}

	//获取战报列表
	public static IEnumerator GetReportIdList(long time, Action<List<FightReportId>> callback) {
		CS_GetReportIdList msg = new CS_GetReportIdList();
		msg.time = time;

		TcpConnector.SendMsg<CS_GetReportIdList>(TKMsgTypeCL.CS_GetReportIdList, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetReportIdList>(TKMsgTypeCL.CS_GetReportIdList, (obj) => {
			// Each summary entry is copied into a FightReportId, with the reply's type field
			// stored as types.
			List<FightReportId> rid = new List<FightReportId>();
			for (int i = 0; i < obj.sp.Count; i++) {
				FightReportId info = new FightReportId();
				info.id = obj.sp[i].id;
				info.types = obj.sp[i].type;
				info.time = obj.sp[i].time;
				rid.Add(info);
			}
			if (callback != null) {
				callback(rid);
			}
		}));
	}

	//查看战报
	public static IEnumerator SetFightReportRead(List<long> idlist, Action<List<FightReportDetailInfo>> callback) {
		CS_SetFightReportRead msg = new CS_SetFightReportRead();
		for (int i = 0; i < idlist.Count; i++) {
			msg.reportId.Add(idlist[i]);
		}

		TcpConnector.SendMsg<CS_SetFightReportRead>(TKMsgTypeCL.CS_SetFightReportRead, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_SetFightReportRead>(TKMsgTypeCL.CS_SetFightReportRead, (obj) => {
			List<FightReportDetailInfo> fightinfolist = new List<FightReportDetailInfo>();
			for (int i = 0; i < obj.infos.Count; i++) {
				// Marks idlist[i] read by position, so it relies on infos coming back in the same
				// order as idlist and being no longer than it.
				PlayerData.SetFightReportReaded(idlist[i]);
				FightReportDetailInfo fightinfo = new FightReportDetailInfo();
				fightinfo.reportid = obj.infos[i].reportId;
				ReportContent re = GameJson.ToObject<ReportContent>(obj.infos[i].content);
				fightinfo.type = re.b1;
				fightinfo.type2 = re.b2;
				if (re.type == 3) {
					byte[] contentbyte = Convert.FromBase64String(re.content);
					GZipInputStream gzi = new GZipInputStream(new MemoryStream(contentbyte));
					byte[] buffer = new byte[4096];
					int size;
					int totalsize = 0;
					MemoryStream stream = new MemoryStream();
					while ((size = gzi.Read(buffer, 0, buffer.Length)) != 0) {
						stream.Write(buffer, 0, size);
						totalsize += size;
					}
					buffer = new byte[totalsize];
					for (int j = 0; j < totalsize; j++) {
						buffer[j] = stream.GetBuffer()[j];
					}
					((ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream)gzi).Close();
					re.content = Encoding.UTF8.GetString(buffer);

					re.type = 2;
				}
				if (re.type == 2) {
					re.content = re.content.Replace('\0', ' ');
					if (fightinfo.type == 7) {
						fightinfo.spyBean = GameJson.ToObject<ZhenchaBean>(re.content);
					} else if (fightinfo.type == 10 && fightinfo.type2 != 2 && fightinfo.type2 != 23) {
						fightinfo.tsBean = GameJson.ToObject<TansuoBean>(re.content);
					} else if (fightinfo.type == 2) {
						ZhanlingBean zlb = GameJson.ToObject<ZhanlingBean>(re.content);
						fightinfo.fightBean = zlb.fightBean;
						fightinfo.fightBean.x = zlb.x;
						fightinfo.fightBean.y = zlb.y;
					} else if (fightinfo.type == 1 && fightinfo.type2 != 2 && fightinfo.type2 != 23) {
						CaijiBean cijb = GameJson.ToObject<CaijiBean>(re.content);
						fightinfo.caijiBean = cijb;
					} else if (fightinfo.type == 5) {
						fightinfo.yunshuBean = GameJson.ToObject<YunshuBean>(re.content);
					} else {
						fightinfo.fightBean = GameJson.ToObject<FightBean>(re.content);
						fightinfo.fightBean.x = fightinfo.fightBean.def.x;
						fightinfo.fightBean.y = fightinfo.fightBean.def.y;
					}
				} else {
					fightinfo.normalBean = GameJson.ToObject<NormalBean>(re.content);
				}
				fightinfolist.Add(fightinfo);
			}
			// The callback is called without a null check, once for the whole batch, with reports
			// in reply order.
			callback(fightinfolist);
		}));
	}

	//删除战报
	public static IEnumerator DelFightReport(List<long> idlist, Action callback) {
		CS_DelFightReport msg = new CS_DelFightReport();
		for (int i = 0; i < idlist.Count; i++) {
			msg.reportId.Add(idlist[i]);
		}

		TcpConnector.SendMsg<CS_DelFightReport>(TKMsgTypeCL.CS_DelFightReport, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_DelFightReport>(TKMsgTypeCL.CS_DelFightReport, (obj) => {
			// The caller's id list is removed from PlayerData without checking the reply, and the
			// callback must not be null.
			PlayerData.DelFightReport(idlist);
			callback();
		}));
	}

	//获取收藏列表
	public static IEnumerator GetShoucangInfo(Action<List<CollectPointInfo>> callback) {
		CS_GetShoucangInfo msg = new CS_GetShoucangInfo();

		TcpConnector.SendMsg<CS_GetShoucangInfo>(TKMsgTypeCL.CS_GetShoucangInfo, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetShoucangInfo>(TKMsgTypeCL.CS_GetShoucangInfo, (obj) => {
			List<CollectPointInfo> cpis = new List<CollectPointInfo>();
			for (int i = 0; i < obj.info.Count; i++) {
				CollectPointInfo info = new CollectPointInfo();
				info.x = obj.info[i].x;
				info.y = obj.info[i].y;
				info.type = obj.info[i].type;
				info.name = obj.info[i].name;
				cpis.Add(info);
			}
			// The callback must not be null; an empty reply gives an empty list.
			callback(cpis);
		}));
	}

	//收藏
	public static IEnumerator Shoucang(int x, int y, int type, string name, Action callback) {
		CS_Shoucang msg = new CS_Shoucang();
		msg.x = x;
		msg.y = y;
		msg.type = type;
		msg.name = name;

		TcpConnector.SendMsg<CS_Shoucang>(TKMsgTypeCL.CS_Shoucang, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Shoucang>(TKMsgTypeCL.CS_Shoucang, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			// The callback runs before the new point is added to PlayerData and before the open
			// UIs refresh.
			callback();
			// PlayerData is updated from the request arguments, not from the reply.
			PlayerData.AddCollectPoint(x, y, type, name);
			// The monster detail window is refreshed only when it is currently open.
			UI_MonsterDetail detail = UIFactory.FindUI<UI_MonsterDetail>();
			if (detail != null) {
				detail.RefreshSoucang();
			}
			UI_Collect.UpdateCollectInfo(x, y, name);
			PlayerData.DataHasChanged();
		}));
	}

	//删除收藏
	public static IEnumerator DelShoucang(int x, int y, Action callback) {
		CS_DelShoucang msg = new CS_DelShoucang();
		msg.x = x;
		msg.y = y;

		TcpConnector.SendMsg<CS_DelShoucang>(TKMsgTypeCL.CS_DelShoucang, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_DelShoucang>(TKMsgTypeCL.CS_DelShoucang, (obj) => {
			// On failure this returns without DealErr or any callback, and no local collection
			// data is removed here.
			if (obj.errorCode != 1) {
				return;
			}
			callback();
		}));
	}

	//加速
	public static IEnumerator JiasuTeam(long iid, long teamID, int itemid, Action callback) {
		CS_JiasuTeam msg = new CS_JiasuTeam();
		msg.islandId = iid;
		msg.teamId = teamID;
		msg.itemId = itemid;

		TcpConnector.SendMsg<CS_JiasuTeam>(TKMsgTypeCL.CS_JiasuTeam, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_JiasuTeam>(TKMsgTypeCL.CS_JiasuTeam, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			// The callback must not be null.
			callback();
		}));
	}

	public static IEnumerator GetWujiangList(Action<List<Captain>> callback) {
		CS_GetWujiangList msg = new CS_GetWujiangList();

		TcpConnector.SendMsg<CS_GetWujiangList>(TKMsgTypeCL.CS_GetWujiangList, msg);
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_GetWujiangList>(TKMsgTypeCL.CS_GetWujiangList, (obj) => {
			// Each wujiangInfo entry becomes a Captain with its skills copied in order; pinzhi is
			// stored as quality.
			List<Captain> captains = new List<Captain>();
			for (int i = 0; i < obj.wujiangInfo.Count; i++) {
				Captain c = new Captain();
				c.id = obj.wujiangInfo[i].id;
				c.islandId = obj.wujiangInfo[i].islandId;
				c.exp = obj.wujiangInfo[i].exp;
				c.lv = obj.wujiangInfo[i].lv;
				c.star = obj.wujiangInfo[i].star;
				c.tmpId = obj.wujiangInfo[i].tmpId;
				c.teamId = obj.wujiangInfo[i].teamId;
				c.quality = obj.wujiangInfo[i].pinzhi;
				for (int j = 0; j < obj.wujiangInfo[i].skillInfo.Count; j++) {
					SkillInfo s = new SkillInfo();
					s.id = obj.wujiangInfo[i].skillInfo[j].id;
					s.lv = obj.wujiangInfo[i].skillInfo[j].lv;
					s.useDate = obj.wujiangInfo[i].skillInfo[j].useDate;
					c.skillInfo.Add(s);
				}
				captains.Add(c);
			}
			callback(captains);
		}));
	}

	public static IEnumerator GetBuyChuanzhangShop(int id, Action callback) {
		CS_BuyChuanzhangShop msg = new CS_BuyChuanzhangShop();
		msg.id = id;

		TcpConnector.SendMsg<CS_BuyChuanzhangShop>(TKMsgTypeCL.CS_BuyChuanzhangShop, msg);
		// The callback runs only when errorCode is 1, and a null callback is allowed.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_BuyChuanzhangShop>(TKMsgTypeCL.CS_BuyChuanzhangShop, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				callback();
			}
		}));
	}

	public static IEnumerator Fangqidaoyu(int x, int y, Action callback) {
		CS_Fangqidaoyu msg = new CS_Fangqidaoyu();
		msg.x = x;
		msg.y = y;

		TcpConnector.SendMsg<CS_Fangqidaoyu>(TKMsgTypeCL.CS_Fangqidaoyu, msg);
		// Sends the map coordinates, and on errorCode 1 calls the callback if one was given.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(TcpConnector.CmdResponse<SC_Fangqidaoyu>(TKMsgTypeCL.CS_Fangqidaoyu, (obj) => {
			if (obj.errorCode != 1) {
				DealErr(obj.errorCode);
				return;
			}
			if (callback != null) {
				callback();
			}
		}));
	}
}
