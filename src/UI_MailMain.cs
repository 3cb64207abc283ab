/*
 * Builds and drives a scrolling list screen for four message categories kept in PlayerData: type 0
 * fight reports, 1 mail, 2 alliance mail and 3 chats. Static helpers turn PlayerData entries into
 * MailDetailData rows and cut a window of rows into a MailMainData. Init stores that data, and
 * refreshMailList and setObj then build up to ten reusable row objects from it. Awake wires the
 * tabs, edit mode and bulk buttons, each of which fetches from the server through NetCmd and then
 * calls Init again. Update syncs the unread badges, appends the next block of ten rows when the
 * list is pulled past its end, and recycles row objects between top and bottom while scrolling.
 * Opened details are cached as one JSON line per file under MemTools.s_MemPath.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every child is looked up by a fixed transform path, so renaming or moving a prefab child makes
/// Find return null and the following member access throws.
/// </summary>
public class UI_MailMain : MonoBehaviour
{
	/// <summary>
	/// Reads PlayerData through dictionary indexers, so the id must already be present for its type
	/// or a KeyNotFoundException is thrown; GetMailData and Update check ContainsKey first. For a
	/// type outside 0 to 3 the result carries only id and type.
	/// </summary>
	public static MailDetailData createMailDetailData(long id, int type)
	{
		MailDetailData result = new MailDetailData
		{
			id = id,
			type = type
		};
		// For fight reports a status of 0 counts as unread and every other status counts as read.
		if (type == 0)
		{
			if (PlayerData.SimpleFightReportDic[id].status == 0)
			{
				result.isRead = false;
			}
			else
			{
				result.isRead = true;
			}
			// The report's server type and subType select the template, whose MainTitle, SubTitle
			// and Text are localization keys.
			FightReportDB fightReport = GameLocalData.GetFightReport(PlayerData.SimpleFightReportDic[id].type, PlayerData.SimpleFightReportDic[id].subType);
			result.name = GameLocalData.GetLocalText(fightReport.MainTitle);
			// The params fill the placeholders of the localized SubTitle through string.Format.
			if (PlayerData.SimpleFightReportDic[id].param != null && PlayerData.SimpleFightReportDic[id].param.Count > 0)
			{
				for (int i = 0; i < PlayerData.SimpleFightReportDic[id].param.Count; i++)
				{
					// A param of "-1" is replaced by the localized "NotClear" text and written
					// back into PlayerData, so later calls no longer see "-1".
					if (PlayerData.SimpleFightReportDic[id].param[i] == "-1")
					{
						PlayerData.SimpleFightReportDic[id].param[i] = GameLocalData.GetLocalText("NotClear");
					}
					// A bracketed param is localized with every '[' and ']' removed: "[abc]"
					// becomes GetLocalText("abc"). The result is written back into the shared
					// PlayerData list, so the raw key is lost after the first call.
					if (PlayerData.SimpleFightReportDic[id].param[i].Contains("["))
					{
						string text = PlayerData.SimpleFightReportDic[id].param[i].Replace("[", string.Empty);
						text = text.Replace("]", string.Empty);
						PlayerData.SimpleFightReportDic[id].param[i] = GameLocalData.GetLocalText(text);
					}
				}
				string format_str = GameLocalData.GetLocalText(fightReport.SubTitle);
				List<string> param = PlayerData.SimpleFightReportDic[id].param;
				// string.Format throws a FormatException if the template refers to more
				// placeholders than there are params.
				result.smallContent = string.Format(format_str, param.ToArray());
			}
			else
			{
				// With no params the SubTitle is used unformatted, so any placeholders in it
				// appear as literal text.
				result.smallContent = GameLocalData.GetLocalText(fightReport.SubTitle);
			}
			result.content = GameLocalData.GetLocalText(fightReport.Text);
			result.time = PlayerData.SimpleFightReportDic[id].sendTime;
			// type1 and subtype hold the report's own server codes, which are separate from the
			// list category passed in as type.
			result.type1 = PlayerData.SimpleFightReportDic[id].type;
			result.subtype = PlayerData.SimpleFightReportDic[id].subType;
		}
		else if (type == 1)
		{
			// For mail, status 0 is unread and status 2 means the attachment has been collected,
			// which also counts as read.
			if (PlayerData.MailDic[id].status == 0)
			{
				result.isRead = false;
			}
			else
			{
				result.isRead = true;
			}
			if (PlayerData.MailDic[id].status == 2)
			{
				result.isGetAttch = true;
			}
			else
			{
				result.isGetAttch = false;
			}
			// The mail's server type selects its MailDB template.
			MailDB mailDBByID = GameLocalData.GetMailDBByID(PlayerData.MailDic[id].type);
			if (PlayerData.MailDic[id].param != null && PlayerData.MailDic[id].param.Count > 0)
			{
				for (int j = 0; j < PlayerData.MailDic[id].param.Count; j++)
				{
					// Brackets are stripped and localized in the same way as for fight reports,
					// but "-1" has no special case here.
					if (PlayerData.MailDic[id].param[j].Contains("["))
					{
						string text2 = PlayerData.MailDic[id].param[j].Replace("[", string.Empty);
						text2 = text2.Replace("]", string.Empty);
						PlayerData.MailDic[id].param[j] = GameLocalData.GetLocalText(text2);
					}
				}
				result.smallContent = string.Format(GameLocalData.GetLocalText(mailDBByID.SubTitle), PlayerData.MailDic[id].param.ToArray());
			}
			else
			{
				result.smallContent = GameLocalData.GetLocalText(mailDBByID.SubTitle);
			}
			result.name = GameLocalData.GetLocalText(mailDBByID.MainTitle);
			result.content = GameLocalData.GetLocalText(mailDBByID.Text);
			result.time = PlayerData.MailDic[id].sendTime;
			result.type1 = PlayerData.MailDic[id].type;
			// isHasAttch is set only when attch is exactly 1; otherwise it keeps its default.
			if (PlayerData.MailDic[id].attch == 1)
			{
				result.isHasAttch = true;
			}
		}
		else if (type == 2)
		{
			// Alliance mail reuses the mail rules: status 0 is unread, status 2 means collected,
			// and the template comes from GetMailDBByID.
			if (PlayerData.AllianceDic[id].status == 0)
			{
				result.isRead = false;
			}
			else
			{
				result.isRead = true;
			}
			if (PlayerData.AllianceDic[id].status == 2)
			{
				result.isGetAttch = true;
			}
			else
			{
				result.isGetAttch = false;
			}
			MailDB mailDBByID2 = GameLocalData.GetMailDBByID(PlayerData.AllianceDic[id].type);
			if (PlayerData.AllianceDic[id].param != null && PlayerData.AllianceDic[id].param.Count > 0)
			{
				for (int k = 0; k < PlayerData.AllianceDic[id].param.Count; k++)
				{
					if (PlayerData.AllianceDic[id].param[k].Contains("["))
					{
						string text3 = PlayerData.AllianceDic[id].param[k].Replace("[", string.Empty);
						text3 = text3.Replace("]", string.Empty);
						PlayerData.AllianceDic[id].param[k] = GameLocalData.GetLocalText(text3);
					}
				}
				result.smallContent = string.Format(GameLocalData.GetLocalText(mailDBByID2.SubTitle), PlayerData.AllianceDic[id].param.ToArray());
			}
			else
			{
				result.smallContent = GameLocalData.GetLocalText(mailDBByID2.SubTitle);
			}
			result.name = GameLocalData.GetLocalText(mailDBByID2.MainTitle);
			result.content = GameLocalData.GetLocalText(mailDBByID2.Text);
			result.time = PlayerData.AllianceDic[id].sendTime;
			result.type1 = PlayerData.AllianceDic[id].type;
			if (PlayerData.AllianceDic[id].attch == 1)
			{
				result.isHasAttch = true;
			}
		}
		else if (type == 3)
		{
			// A chat row is unread only while its status is 0.
			if (PlayerData.ChatDic[id].status == 0)
			{
				result.isRead = false;
			}
			else
			{
				result.isRead = true;
			}
			// The name gains a guild prefix when guildName is non-empty: guild "G" and role "R"
			// give "(G) R".
			if (PlayerData.ChatDic[id].guildName != null && PlayerData.ChatDic[id].guildName != string.Empty)
			{
				result.name = "(" + PlayerData.ChatDic[id].guildName + ") " + PlayerData.ChatDic[id].roleName;
			}
			else
			{
				result.name = PlayerData.ChatDic[id].roleName;
			}
			// The preview is "sender: text" built from the last message. Chats set no content,
			// type1 or subtype.
			result.smallContent = PlayerData.ChatDic[id].lastContentroleName + ": " + PlayerData.ChatDic[id].lastContent;
			result.time = PlayerData.ChatDic[id].contentTime;
		}
		return result;
	}

	/// <summary>
	/// Returns the category's full id list together with detail rows for the inclusive index range
	/// min..max, clipped to the id list's length. Ids that are missing from the category's
	/// dictionary are skipped, so fewer than max-min+1 rows can come back. Example: min 0, max 9
	/// and 25 ids give rows for indices 0 to 9 at most.
	/// </summary>
	public static MailMainData GetMailData(int type, int min, int max)
	{
		List<MailDetailData> list = new List<MailDetailData>();
		List<long> list2 = new List<long>();
		if (type == 0)
		{
			for (int i = 0; i < PlayerData.FightReportIDList.Count; i++)
			{
				list2.Add(PlayerData.FightReportIDList[i].id);
			}
			// The loop stops at whichever comes first, the end of the list or index max.
			for (int j = min; j < PlayerData.FightReportIDList.Count && j <= max; j++)
			{
				if (PlayerData.SimpleFightReportDic.ContainsKey(PlayerData.FightReportIDList[j].id))
				{
					list.Add(UI_MailMain.createMailDetailData(PlayerData.FightReportIDList[j].id, type));
				}
			}
		}
		else if (type == 1)
		{
			for (int k = 0; k < PlayerData.MailIDList.Count; k++)
			{
				list2.Add(PlayerData.MailIDList[k].id);
			}
			for (int l = min; l < PlayerData.MailIDList.Count && l <= max; l++)
			{
				if (PlayerData.MailDic.ContainsKey(PlayerData.MailIDList[l].id))
				{
					list.Add(UI_MailMain.createMailDetailData(PlayerData.MailIDList[l].id, type));
				}
			}
		}
		else if (type == 2)
		{
			for (int m = 0; m < PlayerData.AllianceIDList.Count; m++)
			{
				list2.Add(PlayerData.AllianceIDList[m].id);
			}
			for (int n = min; n < PlayerData.AllianceIDList.Count && n <= max; n++)
			{
				if (PlayerData.AllianceDic.ContainsKey(PlayerData.AllianceIDList[n].id))
				{
					list.Add(UI_MailMain.createMailDetailData(PlayerData.AllianceIDList[n].id, type));
				}
			}
		}
		else if (type == 3)
		{
			// Chat ids are plain longs, so the list object itself is used: the returned id list is
			// PlayerData.ChatIDList, and changes to that list show through it.
			list2 = PlayerData.ChatIDList;
			for (int num = min; num < PlayerData.ChatIDList.Count && num <= max; num++)
			{
				if (PlayerData.ChatDic.ContainsKey(PlayerData.ChatIDList[num]))
				{
					list.Add(UI_MailMain.createMailDetailData(PlayerData.ChatIDList[num], type));
				}
			}
		}
		// The data is always created with mode 0 and carries PlayerData.UnreadMailCnt for the
		// badges.
		return MailMainData.CreateData(type, 0, list2, list, PlayerData.UnreadMailCnt);
	}

	/// <summary>
	/// Loads the screen's resource bundle, then requests summaries for the first ten fight report
	/// ids or fewer, and only after that reply creates the UI. callback2 runs before the screen is
	/// created and callback runs after it, so only callback can use the new instance.
	/// </summary>
	public static void CreateMailMain(Action callback = null, Action callback2 = null)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_MailMain>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
		{
			List<long> list2 = new List<long>();
			// Takes at most ten ids; fewer if the list is shorter, and an empty list still sends a
			// request.
			for (int i = 0; i < 10; i++)
			{
				if (i >= PlayerData.FightReportIDList.Count)
				{
					break;
				}
				list2.Add(PlayerData.FightReportIDList[i].id);
			}
			CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetFightReportList(list2, delegate(List<SimpleFightReportInfo> slist)
			{
				if (callback2 != null)
				{
					callback2();
				}
				UI_MailMain t = UIFactory.CreateGetUI<UI_MailMain>(null, false);
				if (callback != null)
				{
					callback();
				}
			}));
		}, true));
	}

	/// <summary>
	/// Sets up anchors, reads the reference positions that later rebuilds depend on, hides the
	/// template markers and attaches every button handler. The handlers change m_Data, so they work
	/// only after Init has run.
	/// </summary>
	private void Awake()
	{
		List<UIAnchor> list = new List<UIAnchor>();
		list.Add(base.transform.Find("top").GetComponent<UIAnchor>());
		list.Add(base.transform.Find("bottom").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(list, base.gameObject, null, true);
		// m_ScY is the baseline scroll Y. Every Init call in this class passes it back, so each
		// rebuild scrolls to the top.
		this.m_ScY = base.transform.Find("sc/ScrollView").localPosition.y;
		// nbpos1 is hidden but its localPosition still sets the row spacing in refreshMailList.
		base.transform.Find("sc/ScrollView/nbpos1").gameObject.SetActive(false);
		// This position is restored on each tab switch, because scrolling and recycling move
		// nbpos2.
		this.m_nbpos2Pos = base.transform.Find("sc/ScrollView/nbpos2").localPosition;
		base.transform.Find("sc/ScrollView/nbpos2").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("zhairu1").gameObject.SetActive(false);
		base.transform.Find("zhairu2").gameObject.SetActive(false);
		base.transform.Find("zhairu3").gameObject.SetActive(false);
		// Toggles between mode 0, which browses, and mode 1, which edits; any non-zero mode goes
		// back to 0.
		UIEventListener.Get(base.transform.Find("top/tubiao").gameObject).onClick = delegate(GameObject _obj)
		{
			if (this.m_Data.mode == 0)
			{
				this.m_Data.mode = 1;
			}
			else
			{
				this.m_Data.mode = 0;
			}
			this.refreshEditFrame(this.m_Data.mode);
		};
		// The fight report tab rebuilds from PlayerData as it stands, without a request; the other
		// three tabs fetch their first ten entries first.
		UIEventListener.Get(base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj)
		{
			this.m_Data.type = 0;
			// The window is indices 0 to 9, and the scroll is reset to m_ScY with a zero clip
			// offset.
			this.Init(UI_MailMain.GetMailData(0, 0, 9), 0, 9, this.m_ScY, 0f);
			base.transform.Find("sc/ScrollView/nbpos2").localPosition = this.m_nbpos2Pos;
		};
		UIEventListener.Get(base.transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj)
		{
			// m_Data.type changes at once, but the list is only rebuilt inside the reply callback,
			// so until then the old rows stay bound to the new type.
			this.m_Data.type = 1;
			List<long> list2 = new List<long>();
			for (int i = 0; i < 10; i++)
			{
				if (i >= PlayerData.MailIDList.Count)
				{
					break;
				}
				list2.Add(PlayerData.MailIDList[i].id);
			}
			base.StartCoroutine(NetCmd.GetMailInfoList(list2, delegate(List<MailInfo> slist)
			{
				this.Init(UI_MailMain.GetMailData(1, 0, 9), 0, 9, this.m_ScY, 0f);
			}));
			base.transform.Find("sc/ScrollView/nbpos2").localPosition = this.m_nbpos2Pos;
		};
		UIEventListener.Get(base.transform.Find("bottom/anniu/waijiao/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj)
		{
			this.m_Data.type = 2;
			List<long> list2 = new List<long>();
			for (int i = 0; i < 10; i++)
			{
				if (i >= PlayerData.AllianceIDList.Count)
				{
					break;
				}
				list2.Add(PlayerData.AllianceIDList[i].id);
			}
			base.StartCoroutine(NetCmd.GetAllianceMailList(list2, delegate(List<MailInfo> slist)
			{
				this.Init(UI_MailMain.GetMailData(2, 0, 9), 0, 9, this.m_ScY, 0f);
			}));
			base.transform.Find("sc/ScrollView/nbpos2").localPosition = this.m_nbpos2Pos;
		};
		UIEventListener.Get(base.transform.Find("bottom/anniu/fangyu/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj)
		{
			this.m_Data.type = 3;
			List<long> list2 = new List<long>();
			for (int i = 0; i < 10; i++)
			{
				if (i >= PlayerData.ChatIDList.Count)
				{
					break;
				}
				list2.Add(PlayerData.ChatIDList[i]);
			}
			base.StartCoroutine(NetCmd.GetChatInfoList(list2, delegate(List<ChatInfo> slist)
			{
				this.Init(UI_MailMain.GetMailData(3, 0, 9), 0, 9, this.m_ScY, 0f);
			}));
			base.transform.Find("sc/ScrollView/nbpos2").localPosition = this.m_nbpos2Pos;
		};
		UIEventListener.Get(base.transform.Find("bottom/fanhui/fanhui").gameObject).onClick = delegate(GameObject _obj)
		{
			UITool.ReturnLastUI(null);
		};
		// Select-all reads its current state from the active flag of the sibling "gou". It sets or
		// clears isChoose for row indices 0 to m_CurIndex, the highest index setObj has bound, and
		// sets every visible row's checkmark to match.
		UIEventListener.Get(base.transform.Find("bottom/di2/yuan1").gameObject).onClick = delegate(GameObject _obj)
		{
			if (_obj.transform.parent.Find("gou").gameObject.activeInHierarchy)
			{
				for (int i = 0; i < this.m_MailList[this.m_Data.type].Count; i++)
				{
					if (i > this.m_CurIndex)
					{
						break;
					}
					this.m_MailList[this.m_Data.type][i].isChoose = false;
				}
				for (int j = 0; j < this.m_ObjList.Count; j++)
				{
					this.m_ObjList[j].transform.Find("dian/gou").gameObject.SetActive(false);
				}
				_obj.transform.parent.Find("gou").gameObject.SetActive(false);
			}
			else
			{
				for (int k = 0; k < this.m_MailList[this.m_Data.type].Count; k++)
				{
					if (k > this.m_CurIndex)
					{
						break;
					}
					this.m_MailList[this.m_Data.type][k].isChoose = true;
				}
				for (int l = 0; l < this.m_ObjList.Count; l++)
				{
					this.m_ObjList[l].transform.Find("dian/gou").gameObject.SetActive(true);
				}
				_obj.transform.parent.Find("gou").gameObject.SetActive(true);
			}
		};
		UIEventListener.Get(base.transform.Find("bottom/di2/fujian").gameObject).onClick = delegate(GameObject _obj)
		{
		};
		// Collects the chosen rows that are still unread. Only types 0 and 3 send a request; for
		// types 1 and 2 the collected ids go unused.
		UIEventListener.Get(base.transform.Find("bottom/di2/yiduguo").gameObject).onClick = delegate(GameObject _obj)
		{
			List<long> idList = new List<long>();
			for (int i = 0; i < this.m_MailList[this.m_Data.type].Count; i++)
			{
				if (this.m_MailList[this.m_Data.type][i].isChoose && !this.m_MailList[this.m_Data.type][i].isRead)
				{
					idList.Add(this.m_MailList[this.m_Data.type][i].id);
				}
			}
			if (idList.Count > 0)
			{
				if (this.m_Data.type == 0)
				{
					// For each report the server returns, both unread counters drop by one and the
					// returned detail is cached locally with the subtype and time taken from the
					// matching chosen row.
					base.StartCoroutine(NetCmd.SetFightReportRead(idList, delegate(List<FightReportDetailInfo> infoList)
					{
						for (int i = 0; i < infoList.Count; i++)
						{
							PlayerData.SimpleFightReportDic[infoList[i].reportid].hasChange = true;
							PlayerData.UnreadMailCnt[this.m_Data.type]--;
							this.m_UnreadeNumDic[this.m_Data.type]--;
							for (int j = 0; j < this.m_MailList[this.m_Data.type].Count; j++)
							{
								if (this.m_MailList[this.m_Data.type][j].isChoose && !this.m_MailList[this.m_Data.type][j].isRead && this.m_MailList[this.m_Data.type][j].id == infoList[i].reportid)
								{
									infoList[i].type2 = this.m_MailList[this.m_Data.type][j].subtype;
									infoList[i].time = this.m_MailList[this.m_Data.type][j].time;
									UI_MailMain.writeFightReportToLocal(this.m_MailList[this.m_Data.type][j].id, infoList[i]);
								}
							}
						}
						// Leaves edit mode and rebuilds the first page from the updated
						// PlayerData.
						this.m_Data.mode = 0;
						this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
					}));
				}
				else if (this.m_Data.type == 3)
				{
					// The callback checks each chat's status in PlayerData; only chats with status
					// 1 have hasChange set and the unread counters lowered.
					base.StartCoroutine(NetCmd.SetRead(idList, delegate
					{
						for (int i = 0; i < idList.Count; i++)
						{
							if (PlayerData.ChatDic[idList[i]].status == 1)
							{
								PlayerData.ChatDic[idList[i]].status = 1;
								PlayerData.ChatDic[idList[i]].hasChange = true;
								PlayerData.UnreadMailCnt[this.m_Data.type]--;
								this.m_UnreadeNumDic[this.m_Data.type]--;
							}
						}
						this.m_Data.mode = 0;
						this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
					}));
				}
			}
		};
		// Deletes every chosen row in the current category. Type 0 is refreshed by DelFigthReport;
		// the others fetch the current window m_IndexMin..m_IndexMax again and then rebuild from
		// the first page.
		UIEventListener.Get(base.transform.Find("bottom/di2/shanchu1").gameObject).onClick = delegate(GameObject _obj)
		{
			List<long> list2 = new List<long>();
			for (int i = 0; i < this.m_MailList[this.m_Data.type].Count; i++)
			{
				if (this.m_MailList[this.m_Data.type][i].isChoose)
				{
					list2.Add(this.m_MailList[this.m_Data.type][i].id);
				}
			}
			if (list2.Count > 0)
			{
				if (this.m_Data.type == 0)
				{
					base.StartCoroutine(NetCmd.DelFightReport(list2, delegate()
					{
						this.DelFigthReport();
					}));
				}
				else if (this.m_Data.type == 3)
				{
					base.StartCoroutine(NetCmd.DelLastContart(list2, delegate()
					{
						List<long> list3 = new List<long>();
						// The window is clipped to the list's new length, since deletion shortens
						// it.
						for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
						{
							if (j >= PlayerData.ChatIDList.Count)
							{
								break;
							}
							list3.Add(PlayerData.ChatIDList[j]);
						}
						base.StartCoroutine(NetCmd.GetChatInfoList(list3, delegate(List<ChatInfo> slist)
						{
							this.m_Data.mode = 0;
							this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
						}));
					}));
				}
				else if (this.m_Data.type == 1)
				{
					base.StartCoroutine(NetCmd.DelMail(list2, delegate()
					{
						List<long> list3 = new List<long>();
						for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
						{
							if (j >= PlayerData.MailIDList.Count)
							{
								break;
							}
							list3.Add(PlayerData.MailIDList[j].id);
						}
						base.StartCoroutine(NetCmd.GetMailInfoList(list3, delegate(List<MailInfo> slist)
						{
							this.m_Data.mode = 0;
							this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
						}));
					}));
				}
				else if (this.m_Data.type == 2)
				{
					// Alliance deletion goes through the same DelMail request as mail, but
					// refreshes with GetAllianceMailList.
					base.StartCoroutine(NetCmd.DelMail(list2, delegate()
					{
						List<long> list3 = new List<long>();
						for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
						{
							if (j >= PlayerData.AllianceIDList.Count)
							{
								break;
							}
							list3.Add(PlayerData.AllianceIDList[j].id);
						}
						base.StartCoroutine(NetCmd.GetAllianceMailList(list3, delegate(List<MailInfo> slist)
						{
							this.m_Data.mode = 0;
							this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
						}));
					}));
				}
			}
		};
		UIEventListener.Get(base.transform.Find("bottom/di1/youjiantubiao").gameObject).onClick = delegate(GameObject _obj)
		{
			UI_WriteMail.Create(string.Empty);
		};
		// This friend icon is shown only on tab 3 by refreshButtonLine. It pushes the tab, window
		// and scroll state onto the UI history so this screen can be restored, then switches the
		// bottom UI to page 16.
		UIEventListener.Get(base.transform.Find("bottom/di1/haoyou/haoyou_tubiao").gameObject).onClick = delegate(GameObject _obj)
		{
			List<string> param = new List<string>
			{
				this.m_Data.type.ToString(),
				this.m_IndexMin.ToString(),
				this.m_IndexMax.ToString(),
				base.transform.Find("sc/ScrollView").localPosition.y.ToString(),
				base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString()
			};
			UITool.AddLastUI<UI_MailMain>(param);
			UIFactory.FindUI<UI_Bottom>().Init(16, null);
		};
	}

	/// <summary>
	/// Refetches fight report summaries for the current window after a deletion. If the window now
	/// starts past the end, it is moved to the last ten ids, or to all of them when ten or fewer
	/// remain. Example: 23 ids and m_IndexMin 30 give min 13, max 22. With no ids left, min is 0
	/// and max is -1, so an empty request is sent.
	/// </summary>
	public void DelFigthReport()
	{
		List<long> list = new List<long>();
		if (this.m_IndexMin >= PlayerData.FightReportIDList.Count)
		{
			if (PlayerData.FightReportIDList.Count > 10)
			{
				this.m_IndexMin = PlayerData.FightReportIDList.Count - 10;
				this.m_IndexMax = PlayerData.FightReportIDList.Count - 1;
			}
			else
			{
				this.m_IndexMin = 0;
				this.m_IndexMax = PlayerData.FightReportIDList.Count - 1;
			}
		}
		for (int i = this.m_IndexMin; i <= this.m_IndexMax; i++)
		{
			if (i >= PlayerData.FightReportIDList.Count)
			{
				break;
			}
			list.Add(PlayerData.FightReportIDList[i].id);
		}
		// The callback always rebuilds from index 0 in mode 0, whatever window was fetched.
		base.StartCoroutine(NetCmd.GetFightReportList(list, delegate(List<SimpleFightReportInfo> slist)
		{
			this.m_Data.mode = 0;
			this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
		}));
	}

	private void Start()
	{
		UIFactory.SetDepth(base.transform.Find("bottom/fanhui").gameObject);
	}

	/// <summary>
	/// Runs three jobs each frame: it syncs the unread badges, loads the next block of ten when the
	/// list is pulled past its last loaded row, and recycles row objects from one end to the other
	/// as the view scrolls.
	/// </summary>
	private void Update()
	{
		// The PlayerData change flag is checked every fifth frame. It is acknowledged only when no
		// page load is pending; otherwise it stays set and is checked again five frames later.
		if (this.m_ticks % 5L == 0L)
		{
			if (PlayerData.DataChange)
			{
				if (this.m_IsRefresh)
				{
					// This assumes m_UnreadeNumDic has keys 0..Count-1, which Init provides by
					// filling keys 0 to 3.
					for (int i = 0; i < this.m_UnreadeNumDic.Count; i++)
					{
						this.m_UnreadeNumDic[i] = PlayerData.UnreadMailCnt[i];
					}
					this.refreshButtonLine(this.m_Data.type);
					PlayerData.DataHasRefresh();
				}
			}
		}
		this.m_ticks += 1L;
		// "wuyoujian" is shown exactly when no row objects exist.
		base.transform.Find("wuyoujian").gameObject.SetActive(this.m_ObjList.Count <= 0);
		if (this.m_Data.mode == 0)
		{
			if (this.m_ObjList.Count > 0)
			{
				bool flag = false;
				// Load-more is only considered in browse mode with ten row objects, once row 0's
				// local y plus the scroll view's y reaches m_MinY + m_ScY.
				if (this.m_ObjList[0].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y >= this.m_MinY + this.m_ScY && this.m_ObjList.Count >= 10)
				{
					base.transform.Find("zhairu3").gameObject.SetActive(false);
					Vector3 vector = this.m_ObjList[0].transform.position;
					// A further block is wanted only when row 0 is above world y 2.5, some ids
					// have no row yet, and the last row object is bound to the last loaded row.
					if (vector.y > 2.5f && this.m_MailList[this.m_Data.type].Count < this.m_MailIDList[this.m_Data.type].Count && int.Parse(this.m_ObjList[this.m_ObjList.Count - 1].name) + 1 >= this.m_MailList[this.m_Data.type].Count)
					{
						// The load starts only after the drag is released; while the finger is
						// still down, "zhairu1" is shown if more ids remain beyond the window.
						if (!base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().isDragging)
						{
							// The window moves forward by ten, for example 0..9 to 10..19.
							// m_IsRefresh is cleared below so that this cannot run again before
							// the reply arrives.
							if (this.m_IsRefresh && this.m_IndexMax < this.m_MailIDList[this.m_Data.type].Count - 1)
							{
								this.m_IndexMin += 10;
								this.m_IndexMax += 10;
								flag = true;
							}
							base.transform.Find("zhairu1").gameObject.SetActive(false);
						}
						else if (this.m_IndexMax < this.m_MailIDList[this.m_Data.type].Count - 1)
						{
							base.transform.Find("zhairu1").gameObject.SetActive(true);
						}
					}
					else
					{
						Vector3 vector2 = this.m_ObjList[0].transform.position;
						// Once every id has a row, "zhairu3" is shown only while the view is being
						// dragged.
						if (vector2.y > 2.5f && this.m_MailList[this.m_Data.type].Count >= this.m_MailIDList[this.m_Data.type].Count)
						{
							if (!base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().isDragging)
							{
								base.transform.Find("zhairu3").gameObject.SetActive(false);
							}
							else
							{
								base.transform.Find("zhairu3").gameObject.SetActive(true);
							}
						}
					}
				}
				if (flag)
				{
					this.m_IsRefresh = false;
					List<long> idlist = new List<long>();
					// Builds the ids of the new window from m_MailIDList, clipped to its length.
					for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
					{
						if (j >= this.m_MailIDList[this.m_Data.type].Count)
						{
							break;
						}
						idlist.Add(this.m_MailIDList[this.m_Data.type][j]);
					}
					if (this.m_Data.type == 0)
					{
						base.StartCoroutine(NetCmd.GetFightReportList(idlist, delegate(List<SimpleFightReportInfo> slist)
						{
							// Removes any SpringPanel so the spring animation cannot keep moving
							// the view while it is being rebuilt.
							if (base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>() != null)
							{
								UnityEngine.Object.Destroy(base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>());
							}
							// New rows are appended to m_MailList, so it grows page by page.
							// refreshMailList then binds the ten objects to its last ten rows.
							for (int k = 0; k < idlist.Count; k++)
							{
								if (PlayerData.SimpleFightReportDic.ContainsKey(idlist[k]))
								{
									this.m_MailList[this.m_Data.type].Add(UI_MailMain.createMailDetailData(idlist[k], this.m_Data.type));
								}
							}
							this.refreshMailList(this.m_Data.type, this.m_MailList[this.m_Data.type], this.m_IndexMin, this.m_IndexMax, this.m_ScY, 0f, 0);
							// Clearing the pending state allows both the next load and the badge
							// sync.
							this.m_IsRefresh = true;
						}));
					}
					else if (this.m_Data.type == 3)
					{
						base.StartCoroutine(NetCmd.GetChatInfoList(idlist, delegate(List<ChatInfo> slist)
						{
							if (base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>() != null)
							{
								UnityEngine.Object.Destroy(base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>());
							}
							for (int k = 0; k < idlist.Count; k++)
							{
								if (PlayerData.ChatDic.ContainsKey(idlist[k]))
								{
									this.m_MailList[this.m_Data.type].Add(UI_MailMain.createMailDetailData(idlist[k], this.m_Data.type));
								}
							}
							this.refreshMailList(this.m_Data.type, this.m_MailList[this.m_Data.type], this.m_IndexMin, this.m_IndexMax, this.m_ScY, 0f, 0);
							this.m_IsRefresh = true;
						}));
					}
					else if (this.m_Data.type == 1)
					{
						base.StartCoroutine(NetCmd.GetMailInfoList(idlist, delegate(List<MailInfo> slist)
						{
							if (base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>() != null)
							{
								UnityEngine.Object.Destroy(base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>());
							}
							for (int k = 0; k < idlist.Count; k++)
							{
								if (PlayerData.MailDic.ContainsKey(idlist[k]))
								{
									this.m_MailList[this.m_Data.type].Add(UI_MailMain.createMailDetailData(idlist[k], this.m_Data.type));
								}
							}
							this.refreshMailList(this.m_Data.type, this.m_MailList[this.m_Data.type], this.m_IndexMin, this.m_IndexMax, this.m_ScY, 0f, 0);
							this.m_IsRefresh = true;
						}));
					}
					else if (this.m_Data.type == 2)
					{
						base.StartCoroutine(NetCmd.GetAllianceMailList(idlist, delegate(List<MailInfo> slist)
						{
							if (base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>() != null)
							{
								UnityEngine.Object.Destroy(base.transform.Find("sc/ScrollView").GetComponent<SpringPanel>());
							}
							for (int k = 0; k < idlist.Count; k++)
							{
								if (PlayerData.AllianceDic.ContainsKey(idlist[k]))
								{
									this.m_MailList[this.m_Data.type].Add(UI_MailMain.createMailDetailData(idlist[k], this.m_Data.type));
								}
							}
							this.refreshMailList(this.m_Data.type, this.m_MailList[this.m_Data.type], this.m_IndexMin, this.m_IndexMax, this.m_ScY, 0f, 0);
							this.m_IsRefresh = true;
						}));
					}
				}
			}
		}
		// Recycling needs ten objects. When the last object falls below m_MaxY + m_ScY, it moves
		// before the first and shows the previous index; when the first object rises above m_MinY
		// + m_ScY, it moves after the last and shows the next index. One object moves per frame at
		// most.
		if (this.m_ObjList.Count >= 10)
		{
			if (this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y < this.m_MaxY + this.m_ScY)
			{
				// Row object names hold their data index. An index of -1 means the start of the
				// list has been reached, and Update returns.
				int num = int.Parse(this.m_ObjList[0].name) - 1;
				if (num < 0)
				{
					return;
				}
				this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition = this.m_ObjList[0].transform.localPosition - new Vector3(0f, this.m_DeltaY, 0f);
				GameObject value = this.m_ObjList[this.m_ObjList.Count - 1];
				// Rotates m_ObjList right by one so it stays in display order.
				for (int j = 0; j < this.m_ObjList.Count - 1; j++)
				{
					this.m_ObjList[this.m_ObjList.Count - 1 - j] = this.m_ObjList[this.m_ObjList.Count - 2 - j];
				}
				this.m_ObjList[0] = value;
				this.refreshMail(this.m_MailList[this.m_Data.type][num], this.m_ObjList[0], num);
				// nbpos2 follows the last row object.
				base.transform.Find("sc/ScrollView/nbpos2").localPosition = new Vector3(0f, this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition.y, 0f);
			}
			else if (this.m_ObjList[0].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y > this.m_MinY + this.m_ScY)
			{
				// Recycles downward only when the next row is already loaded, or when every id has
				// a row.
				if (this.m_MailList[this.m_Data.type].Count >= this.m_MailIDList[this.m_Data.type].Count || int.Parse(this.m_ObjList[this.m_ObjList.Count - 1].name) + 1 <= this.m_MailList[this.m_Data.type].Count - 1)
				{
					int num2 = int.Parse(this.m_ObjList[this.m_ObjList.Count - 1].name) + 1;
					// Stops at the last id of the category.
					if (num2 > this.m_MailIDList[this.m_Data.type].Count - 1)
					{
						return;
					}
					this.m_ObjList[0].transform.localPosition = this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition + new Vector3(0f, this.m_DeltaY, 0f);
					GameObject value = this.m_ObjList[0];
					for (int j = 0; j < this.m_ObjList.Count - 1; j++)
					{
						this.m_ObjList[j] = this.m_ObjList[j + 1];
					}
					this.m_ObjList[this.m_ObjList.Count - 1] = value;
					this.refreshMail(this.m_MailList[this.m_Data.type][num2], this.m_ObjList[this.m_ObjList.Count - 1], num2);
					base.transform.Find("sc/ScrollView/nbpos2").localPosition = new Vector3(0f, this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition.y, 0f);
				}
			}
		}
	}

	/// <summary>
	/// Replaces all per-tab state, so m_MailList and m_MailIDList then hold only the given type.
	/// Unread counts for categories 0 to 3 are copied from PlayerData.UnreadMailCnt, which must
	/// have at least four entries. m_Data is set before refreshEditFrame, which reads m_Data.type.
	/// </summary>
	public void Init(MailMainData data, int min, int max, float curScY, float curScClipY)
	{
		this.m_MailList.Clear();
		this.m_MailIDList.Clear();
		this.m_UnreadeNumDic.Clear();
		this.m_MailList.Add(data.type, data.mailDList);
		this.m_MailIDList.Add(data.type, data.mailIDList);
		this.m_Data = data;
		for (int i = 0; i < 4; i++)
		{
			this.m_UnreadeNumDic.Add(i, PlayerData.UnreadMailCnt[i]);
		}
		// The edit frame and badges are applied before the rows are rebuilt; setObj applies the
		// mode again to each new row.
		this.refreshEditFrame(data.mode);
		this.refreshButtonLine(data.type);
		this.refreshMailList(data.type, this.m_MailList[data.type], min, max, curScY, curScClipY, 0);
	}

	/// <summary>
	/// Mode 0 shows bar "di1", puts each row's "liebiao" at the template's x and hides the "dian"
	/// checkbox. Any other mode shows "di2" and "top/xia", moves "liebiao" 56 to the right, shows
	/// an unchecked checkbox, hides the swipe buttons and clears isEdit. isChoose is left as it is.
	/// </summary>
	private void refreshEditFrame(int mode)
	{
		if (mode == 0)
		{
			base.transform.Find("top/xia").gameObject.SetActive(false);
			base.transform.Find("bottom/di2").gameObject.SetActive(false);
			base.transform.Find("bottom/di1").gameObject.SetActive(true);
			for (int i = 0; i < this.m_ObjList.Count; i++)
			{
				this.m_ObjList[i].transform.Find("liebiao").localPosition = new Vector3(base.transform.Find("sc/ScrollView/nb").localPosition.x, this.m_ObjList[i].transform.Find("liebiao").localPosition.y, this.m_ObjList[i].transform.Find("liebiao").localPosition.z);
				this.m_ObjList[i].transform.Find("dian").gameObject.SetActive(false);
			}
		}
		else
		{
			base.transform.Find("top/xia").gameObject.SetActive(true);
			base.transform.Find("bottom/di1").gameObject.SetActive(false);
			base.transform.Find("bottom/di2").gameObject.SetActive(true);
			base.transform.Find("bottom/di2/gou").gameObject.SetActive(false);
			for (int j = 0; j < this.m_ObjList.Count; j++)
			{
				// Edit mode looks up the data row by the object's name, so every object name must
				// be a valid index into the current tab's rows.
				int num = int.Parse(this.m_ObjList[j].name);
				this.m_ObjList[j].transform.Find("liebiao").localPosition = new Vector3(base.transform.Find("sc/ScrollView/nb").localPosition.x + 56f, this.m_ObjList[j].transform.Find("liebiao").localPosition.y, this.m_ObjList[j].transform.Find("liebiao").localPosition.z);
				this.m_ObjList[j].transform.Find("dian").gameObject.SetActive(true);
				this.m_ObjList[j].transform.Find("dian/gou").gameObject.SetActive(false);
				this.m_ObjList[j].transform.Find("anniu").gameObject.SetActive(false);
				this.m_MailList[this.m_Data.type][num].isEdit = false;
			}
		}
	}

	/// <summary>
	/// Sets the four badges from m_UnreadeNumDic, then marks the selected tab.
	/// </summary>
	private void refreshButtonLine(int type)
	{
		for (int i = 0; i < 4; i++)
		{
			if (i == 0)
			{
				if (this.m_UnreadeNumDic[i] > 0)
				{
					base.transform.Find("bottom/anniu/ziyuanjianzu/reddot").gameObject.SetActive(true);
					// Only the first badge is capped: 150 unread shows "99+" here but "150" on the
					// other three tabs.
					base.transform.Find("bottom/anniu/ziyuanjianzu/reddot/shuliangg").GetComponent<UILabel>().text = ((this.m_UnreadeNumDic[i] <= 99) ? this.m_UnreadeNumDic[i].ToString() : "99+");
				}
				else
				{
					base.transform.Find("bottom/anniu/ziyuanjianzu/reddot").gameObject.SetActive(false);
				}
			}
			else if (i == 1)
			{
				if (this.m_UnreadeNumDic[i] > 0)
				{
					base.transform.Find("bottom/anniu/gongye/reddot").gameObject.SetActive(true);
					base.transform.Find("bottom/anniu/gongye/reddot/shuliangg").GetComponent<UILabel>().text = this.m_UnreadeNumDic[i].ToString();
				}
				else
				{
					base.transform.Find("bottom/anniu/gongye/reddot").gameObject.SetActive(false);
				}
			}
			else if (i == 2)
			{
				if (this.m_UnreadeNumDic[i] > 0)
				{
					base.transform.Find("bottom/anniu/waijiao/reddot").gameObject.SetActive(true);
					base.transform.Find("bottom/anniu/waijiao/reddot/shuliangg").GetComponent<UILabel>().text = this.m_UnreadeNumDic[i].ToString();
				}
				else
				{
					base.transform.Find("bottom/anniu/waijiao/reddot").gameObject.SetActive(false);
				}
			}
			else if (i == 3)
			{
				if (this.m_UnreadeNumDic[i] > 0)
				{
					base.transform.Find("bottom/anniu/fangyu/reddot").gameObject.SetActive(true);
					base.transform.Find("bottom/anniu/fangyu/reddot/shuliangg").GetComponent<UILabel>().text = this.m_UnreadeNumDic[i].ToString();
				}
				else
				{
					base.transform.Find("bottom/anniu/fangyu/reddot").gameObject.SetActive(false);
				}
			}
		}
		// On the selected tab "ziyuandi1" is shown and "ziyuandi2", the object that carries the
		// click handler from Awake, is hidden. "bottom/di1/haoyou" is shown only for type 3. Any
		// other type leaves the tab visuals as they were.
		switch (type)
		{
		case 0:
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/di1/haoyou").gameObject.SetActive(false);
			break;
		case 1:
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/di1/haoyou").gameObject.SetActive(false);
			break;
		case 2:
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/di1/haoyou").gameObject.SetActive(false);
			break;
		case 3:
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("bottom/anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("bottom/anniu/fangyu/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("bottom/di1/haoyou").gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Writes the detail as one JSON line. The file name joins the role id, the item id and the
	/// suffix with no separator: role 7 with id 42 gives "742MailDetailContent.txt".
	/// </summary>
	public static void writeMailToLocal(long id, MailDetailInfo info)
	{
		string path = MemTools.s_MemPath + "/" + PlayerData.Roleid + id + "MailDetailContent.txt";
		List<string> list = new List<string>();
		list.Add(GameJson.ToJson(info));
		MemTools.WriteLinesToFile(path, list);
	}

	/// <summary>
	/// Returns null when the file is missing or its first line is empty; the click handler then
	/// fetches the detail from the server.
	/// </summary>
	public static MailDetailInfo openMailDetailInfo(long id)
	{
		MailDetailInfo result = null;
		List<string> list = MemTools.ReadLinesFromFile(string.Concat(new object[]
		{
			MemTools.s_MemPath,
			"/",
			PlayerData.Roleid,
			id,
			"MailDetailContent.txt"
		}));
		if (list != null && list.Count > 0 && list[0] != null && list[0] != string.Empty)
		{
			result = GameJson.ToObject<MailDetailInfo>(list[0]);
		}
		return result;
	}

	/// <summary>
	/// Fight reports use the same naming scheme with a "content.txt" suffix.
	/// </summary>
	public static void writeFightReportToLocal(long id, FightReportDetailInfo _info)
	{
		string path = MemTools.s_MemPath + "/" + PlayerData.Roleid + id + "content.txt";
		List<string> list = new List<string>();
		list.Add(GameJson.ToJson(_info));
		MemTools.WriteLinesToFile(path, list);
	}

	/// <summary>
	/// Returns null when nothing is cached, which makes the row click request the report from the
	/// server.
	/// </summary>
	public static FightReportDetailInfo openFightReportFromLocal(long id)
	{
		FightReportDetailInfo result = null;
		List<string> list = MemTools.ReadLinesFromFile(string.Concat(new object[]
		{
			MemTools.s_MemPath,
			"/",
			PlayerData.Roleid,
			id,
			"content.txt"
		}));
		if (list != null && list.Count > 0 && list[0] != null && list[0] != string.Empty)
		{
			result = GameJson.ToObject<FightReportDetailInfo>(list[0]);
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the row objects for the current window from the rows already in memory, without a
	/// request.
	/// </summary>
	public void RefreshMailList()
	{
		this.refreshMailList(this.m_Data.type, this.m_MailList[this.m_Data.type], this.m_IndexMin, this.m_IndexMax, this.m_ScY, 0f, 0);
	}

	private void refreshMail(MailDetailData mail, GameObject go, int index)
	{
		this.setObj(go, mail, index);
	}

	/// <summary>
	/// Destroys all row objects, resets the scroll position and clip offset, and clones the
	/// template "nb" up to ten times. It binds the clones to the last ten rows and attaches their
	/// handlers, then records the window and the recycle bounds that Update uses. index shifts the
	/// view by that many rows; every call here passes 0.
	/// </summary>
	private void refreshMailList(int type, List<MailDetailData> mailList, int minindex, int maxindex, float curScY, float curScClipY, int index = 0)
	{
		int num;
		for (num = 0; num < this.m_ObjList.Count; num++)
		{
			UnityEngine.Object.Destroy(this.m_ObjList[num]);
		}
		this.m_ObjList.Clear();
		base.transform.Find("sc/ScrollView").localPosition = new Vector3(base.transform.Find("sc/ScrollView").localPosition.x, curScY, base.transform.Find("sc/ScrollView").localPosition.z);
		base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0f, curScClipY);
		GameObject gameObject = base.transform.Find("sc/ScrollView/nb").gameObject;
		gameObject.SetActive(false);
		// The row spacing is the Y distance from "nb" to "nbpos1"; it can be negative, which
		// stacks the rows downward.
		float num2 = base.transform.Find("sc/ScrollView/nbpos1").localPosition.y - gameObject.transform.localPosition.y;
		if (this.m_MailList.ContainsKey(type))
		{
			num = 0;
			while (num < mailList.Count && num < 10)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
				gameObject2.transform.parent = gameObject.transform.parent;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				// Clone k is placed at the template's position plus k times the spacing.
				gameObject2.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)this.m_ObjList.Count * num2);
				gameObject2.SetActive(true);
				this.m_ObjList.Add(gameObject2);
				// Automatic drag forwarding is off; the onDrag handler below passes vertical drags
				// on through OnDrag2 so that horizontal swipes can be told apart.
				gameObject2.GetComponent<UIDragScrollView>().canDrag = false;
				int index2;
				// With fewer than ten rows each clone takes its own position as index; otherwise
				// the clones take the last ten rows. Example: 25 loaded rows bind indices 15 to
				// 24.
				if (this.m_MailList[this.m_Data.type].Count < 10)
				{
					index2 = num;
				}
				else
				{
					index2 = this.m_MailList[this.m_Data.type].Count - 10 + num;
				}
				this.setObj(gameObject2, mailList[index2], index2);
				// Any press on a row closes every swiped-open row whose slide has finished: it
				// hides the buttons and moves "liebiao" back to x -1 over 0.15 s. Rows still
				// sliding stay open.
				UIEventListener.Get(gameObject2).onPress = delegate(GameObject __obj, bool state)
				{
					for (int i = 0; i < this.m_MailList[this.m_Data.type].Count; i++)
					{
						if (this.m_MailList[this.m_Data.type][i].isEdit && this.m_MailList[this.m_Data.type][i].moveEnd)
						{
							this.m_MailList[this.m_Data.type][i].isEdit = false;
							for (int j = 0; j < this.m_ObjList.Count; j++)
							{
								if (this.m_ObjList[j].name == i.ToString())
								{
									this.m_ObjList[j].transform.Find("anniu").gameObject.SetActive(false);
									Vector3 toPos = new Vector3(-1f, this.m_ObjList[j].transform.Find("liebiao").localPosition.y, this.m_ObjList[j].transform.Find("liebiao").localPosition.z);
									iAction.AddAction(this.m_ObjList[j].transform.Find("liebiao").gameObject, new ActionMoveTo(0.15f, toPos));
								}
							}
						}
					}
				};
				// In browse mode a mostly vertical drag scrolls; a horizontal drag more than 50 px
				// to the left opens the swipe buttons on a row that is not already open. In edit
				// mode every drag scrolls.
				UIEventListener.Get(gameObject2).onDrag = delegate(GameObject __obj, Vector2 delta)
				{
					if (this.m_Data.mode == 0)
					{
						if (Mathf.Abs(delta.x) < Mathf.Abs(delta.y))
						{
							__obj.GetComponent<UIDragScrollView>().OnDrag2();
						}
						else
						{
							int num4 = int.Parse(__obj.name);
							if (delta.x < -50f && !this.m_MailList[this.m_Data.type][num4].isEdit)
							{
								this.m_MailList[this.m_Data.type][num4].isEdit = true;
								this.m_MailList[this.m_Data.type][num4].moveEnd = false;
								__obj.transform.Find("anniu").gameObject.SetActive(true);
								// Read rows hide the mark-read buttons and slide 170 px in 0.15 s;
								// unread rows show them and slide 300 px in 0.3 s. The closing
								// callback gets the row index, so moveEnd is set on the right row
								// after the slide.
								if (this.m_MailList[this.m_Data.type][num4].isRead)
								{
									__obj.transform.Find("anniu/yidu").gameObject.SetActive(false);
									__obj.transform.Find("anniu/yidu2").gameObject.SetActive(false);
									iAction.AddAction(__obj.transform.Find("liebiao").gameObject, new ActionSequence(new ActionBase[]
									{
										new ActionMoveBy(0.15f, new Vector3(-170f, 0f, 0f)),
										new ActionCallback(delegate(int __index)
										{
											this.m_MailList[this.m_Data.type][__index].moveEnd = true;
										}, num4)
									}));
								}
								else
								{
									__obj.transform.Find("anniu/yidu").gameObject.SetActive(true);
									__obj.transform.Find("anniu/yidu2").gameObject.SetActive(true);
									iAction.AddAction(__obj.transform.Find("liebiao").gameObject, new ActionSequence(new ActionBase[]
									{
										new ActionMoveBy(0.3f, new Vector3(-300f, 0f, 0f)),
										new ActionCallback(delegate(int __index)
										{
											this.m_MailList[this.m_Data.type][__index].moveEnd = true;
										}, num4)
									}));
								}
							}
						}
					}
					else
					{
						__obj.GetComponent<UIDragScrollView>().OnDrag2();
					}
				};
				// The data index comes from the object's name. In browse mode a row that is not
				// swiped open is opened and marked read; in edit mode the click only toggles
				// isChoose.
				UIEventListener.Get(gameObject2).onClick = delegate(GameObject __obj)
				{
					int _index = int.Parse(__obj.name);
					if (this.m_Data.mode == 0)
					{
						if (!this.m_MailList[this.m_Data.type][_index].isEdit)
						{
							if (this.m_Data.type == 0)
							{
								// A fight report is read from the local cache first. Otherwise it
								// is requested, and cached with the row's subtype and time before
								// it is shown.
								FightReportDetailInfo fightReportDetailInfo = UI_MailMain.openFightReportFromLocal(this.m_MailList[this.m_Data.type][_index].id);
								if (fightReportDetailInfo == null)
								{
									base.StartCoroutine(NetCmd.OpenFightReport(this.m_MailList[this.m_Data.type][_index].id, this.m_MailList[this.m_Data.type][_index].subtype, delegate(FightReportDetailInfo _info)
									{
										_info.type2 = this.m_MailList[this.m_Data.type][_index].subtype;
										_info.time = this.m_MailList[this.m_Data.type][_index].time;
										UI_MailMain.writeFightReportToLocal(this.m_MailList[this.m_Data.type][_index].id, _info);
										// When the special report view handles the info, no other
										// view opens. In the cached branch below, the same return
										// also leaves the click handler before the read marking at
										// its end.
										if (UI_FightReportSpecial.IsNeedOpenByInfo(_info))
										{
											return;
										}
										// Routing order: type2 23, or no fight and no spy data
										// with type not 1, goes to the plain content view. Type 1
										// with type2 not 2 goes to the collection report, then spy
										// data goes to the spy view, then fight data to the fight
										// view.
										if (_info.type2 == 23 || (_info.fightBean == null && _info.spyBean == null && _info.type != 1))
										{
											UI_MailContent.CreateFightReportContent(this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].content, this.m_MailList[this.m_Data.type][_index].time, _info, delegate()
											{
											});
										}
										else if (_info.type == 1 && _info.type2 != 2)
										{
											UI_CollectionReport.Create(new CollectionInfo(_info.caijiBean, this.m_MailList[this.m_Data.type][_index].time, this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].id, this.m_Data.type, _index));
										}
										else if (_info.spyBean != null)
										{
											_info.time = this.m_MailList[this.m_Data.type][_index].time;
											UI_SpyRepoort.Create(_info, this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].id);
										}
										else if (_info.fightBean != null)
										{
											_info.time = this.m_MailList[this.m_Data.type][_index].time;
											UI_FightReport2.Create(UI_FightReport2.CreateData(this.m_MailList[this.m_Data.type][_index].id, this.m_MailList[this.m_Data.type][_index].name, _info));
										}
									}));
								}
								else
								{
									fightReportDetailInfo.type2 = this.m_MailList[this.m_Data.type][_index].subtype;
									if (UI_FightReportSpecial.IsNeedOpenByInfo(fightReportDetailInfo))
									{
										return;
									}
									if (fightReportDetailInfo.type2 == 23 || (fightReportDetailInfo.fightBean == null && fightReportDetailInfo.spyBean == null && fightReportDetailInfo.type != 1))
									{
										UI_MailContent.CreateFightReportContent(this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].content, this.m_MailList[this.m_Data.type][_index].time, fightReportDetailInfo, delegate()
										{
										});
									}
									else if (fightReportDetailInfo.type == 1 && fightReportDetailInfo.type2 != 2)
									{
										UI_CollectionReport.Create(new CollectionInfo(fightReportDetailInfo.caijiBean, this.m_MailList[this.m_Data.type][_index].time, this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].id, this.m_Data.type, _index));
									}
									else if (fightReportDetailInfo.spyBean != null)
									{
										fightReportDetailInfo.time = this.m_MailList[this.m_Data.type][_index].time;
										UI_SpyRepoort.Create(fightReportDetailInfo, this.m_MailList[this.m_Data.type][_index].name, this.m_MailList[this.m_Data.type][_index].id);
									}
									else if (fightReportDetailInfo.fightBean != null)
									{
										fightReportDetailInfo.time = this.m_MailList[this.m_Data.type][_index].time;
										UI_FightReport2.Create(UI_FightReport2.CreateData(this.m_MailList[this.m_Data.type][_index].id, this.m_MailList[this.m_Data.type][_index].name, fightReportDetailInfo));
									}
								}
							}
							else if (this.m_Data.type == 3)
							{
								// Chats save this screen's tab, window and scroll state to the UI
								// history, then open bottom page 30 with the chat id and an empty
								// string as init params.
								List<string> param = new List<string>
								{
									this.m_Data.type.ToString(),
									this.m_IndexMin.ToString(),
									this.m_IndexMax.ToString(),
									base.transform.Find("sc/ScrollView").localPosition.y.ToString(),
									base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString()
								};
								UITool.AddLastUI<UI_MailMain>(param);
								UI_Bottom ui_Bottom = UIFactory.FindUI<UI_Bottom>();
								ui_Bottom.AddInitParam(this.m_MailList[this.m_Data.type][_index].id.ToString());
								ui_Bottom.AddInitParam(string.Empty);
								ui_Bottom.Init(30, null);
							}
							else if (this.m_Data.type == 2 || this.m_Data.type == 1)
							{
								// Mail and alliance details also try the local cache first. A
								// fetched detail takes its type from the row's type1 before it is
								// cached, and type 3 opens the invite view.
								MailDetailInfo mailDetailInfo = UI_MailMain.openMailDetailInfo(this.m_MailList[this.m_Data.type][_index].id);
								if (mailDetailInfo == null)
								{
									base.StartCoroutine(NetCmd.OpenMail(this.m_MailList[this.m_Data.type][_index].id, delegate(MailDetailInfo _info)
									{
										_info.type = this.m_MailList[this.m_Data.type][_index].type1;
										UI_MailMain.writeMailToLocal(this.m_MailList[this.m_Data.type][_index].id, _info);
										if (_info.type == 3)
										{
											UI_InviteMail.Create(_info);
										}
										else
										{
											UI_MailContent.CreateMailContent(_info, null);
										}
									}));
								}
								else if (mailDetailInfo.type == 3)
								{
									UI_InviteMail.Create(mailDetailInfo);
								}
								else
								{
									// A cached detail can be older than the attachment pickup, so
									// the row's isGetAttch forces status 2 before it is shown.
									if (this.m_MailList[this.m_Data.type][_index].isGetAttch)
									{
										mailDetailInfo.status = 2;
									}
									UI_MailContent.CreateMailContent(mailDetailInfo, null);
								}
							}
							// The row is marked read as soon as it is clicked, without waiting for
							// any reply. Both counters drop, the badge is redrawn, and the
							// PlayerData setter for the category records the change.
							if (!this.m_MailList[this.m_Data.type][_index].isRead)
							{
								__obj.transform.Find("liebiao/hong").gameObject.SetActive(false);
								__obj.transform.Find("liebiao/ztai/weidu").gameObject.SetActive(false);
								__obj.transform.Find("liebiao/ztai/yidu").gameObject.SetActive(true);
								PlayerData.UnreadMailCnt[this.m_Data.type]--;
								// The local badge is decremented by the row's own type field,
								// which createMailDetailData sets to the list category.
								this.m_UnreadeNumDic[this.m_MailList[this.m_Data.type][_index].type]--;
								this.refreshButtonLine(this.m_Data.type);
								this.m_MailList[this.m_Data.type][_index].isRead = true;
								switch (this.m_Data.type)
								{
								case 0:
									PlayerData.SetFightReportReaded(this.m_MailList[this.m_Data.type][_index].id);
									break;
								case 1:
									PlayerData.SetMailReaded(this.m_MailList[this.m_Data.type][_index].id);
									break;
								case 2:
									PlayerData.SetAllianceReaded(this.m_MailList[this.m_Data.type][_index].id);
									break;
								case 3:
									PlayerData.SetChatInfoReaded(this.m_MailList[this.m_Data.type][_index].id);
									break;
								}
							}
						}
					}
					else
					{
						// In edit mode the click toggles selection, and the checkmark mirrors the
						// new value.
						if (this.m_MailList[this.m_Data.type][_index].isChoose)
						{
							this.m_MailList[this.m_Data.type][_index].isChoose = false;
						}
						else
						{
							this.m_MailList[this.m_Data.type][_index].isChoose = true;
						}
						__obj.transform.Find("dian/gou").gameObject.SetActive(this.m_MailList[this.m_Data.type][_index].isChoose);
					}
				};
				// The checkbox sits two levels below the row object, so the data index is read
				// from its grandparent's name.
				UIEventListener.Get(gameObject2.transform.Find("dian/yuan1").gameObject).onClick = delegate(GameObject __obj)
				{
					int index3 = int.Parse(__obj.transform.parent.parent.name);
					if (this.m_MailList[this.m_Data.type][index3].isChoose)
					{
						this.m_MailList[this.m_Data.type][index3].isChoose = false;
					}
					else
					{
						this.m_MailList[this.m_Data.type][index3].isChoose = true;
					}
					__obj.transform.parent.Find("gou").gameObject.SetActive(this.m_MailList[this.m_Data.type][index3].isChoose);
				};
				// The swipe delete button asks for confirmation with the localized "delmail" text.
				// The row index is captured before the popup opens, and after deletion the window
				// is fetched again and the first page is rebuilt.
				UIEventListener.Get(gameObject2.transform.Find("anniu/shanchu").gameObject).onClick = delegate(GameObject __obj)
				{
					int num4 = int.Parse(__obj.transform.parent.parent.name);
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(CommonPopup.PopupType.Type1, GameLocalData.GetLocalText("delmail"), string.Empty, delegate
					{
						List<long> list3 = new List<long>();
						list3.Add(this.m_MailList[this.m_Data.type][num4].id);
						if (list3.Count > 0)
						{
							if (this.m_Data.type == 0)
							{
								base.StartCoroutine(NetCmd.DelFightReport(list3, delegate()
								{
									List<long> list4 = new List<long>();
									for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
									{
										if (j >= PlayerData.FightReportIDList.Count)
										{
											break;
										}
										list4.Add(PlayerData.FightReportIDList[j].id);
									}
									base.StartCoroutine(NetCmd.GetFightReportList(list4, delegate(List<SimpleFightReportInfo> slist)
									{
										this.m_Data.mode = 0;
										this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
									}));
								}));
							}
							else if (this.m_Data.type == 3)
							{
								base.StartCoroutine(NetCmd.DelLastContart(list3, delegate()
								{
									List<long> list4 = new List<long>();
									for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
									{
										if (j >= PlayerData.ChatIDList.Count)
										{
											break;
										}
										list4.Add(PlayerData.ChatIDList[j]);
									}
									base.StartCoroutine(NetCmd.GetChatInfoList(list4, delegate(List<ChatInfo> slist)
									{
										this.m_Data.mode = 0;
										this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
									}));
								}));
							}
							else if (this.m_Data.type == 1)
							{
								base.StartCoroutine(NetCmd.DelMail(list3, delegate()
								{
									List<long> list4 = new List<long>();
									for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
									{
										if (j >= PlayerData.MailIDList.Count)
										{
											break;
										}
										list4.Add(PlayerData.MailIDList[j].id);
									}
									base.StartCoroutine(NetCmd.GetMailInfoList(list4, delegate(List<MailInfo> slist)
									{
										this.m_Data.mode = 0;
										this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
									}));
								}));
							}
							else if (this.m_Data.type == 2)
							{
								base.StartCoroutine(NetCmd.DelMail(list3, delegate()
								{
									List<long> list4 = new List<long>();
									for (int j = this.m_IndexMin; j <= this.m_IndexMax; j++)
									{
										if (j >= PlayerData.AllianceIDList.Count)
										{
											break;
										}
										list4.Add(PlayerData.AllianceIDList[j].id);
									}
									base.StartCoroutine(NetCmd.GetAllianceMailList(list4, delegate(List<MailInfo> slist)
									{
										this.m_Data.mode = 0;
										this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
									}));
								}));
							}
						}
					}, 0));
				};
				// Swipe mark-read sends requests only for types 0 and 3, and updates just this row
				// and the badges in the callback instead of rebuilding the list.
				UIEventListener.Get(gameObject2.transform.Find("anniu/yidu").gameObject).onClick = delegate(GameObject __obj)
				{
					int index3 = int.Parse(__obj.transform.parent.parent.name);
					List<long> list2 = new List<long>();
					list2.Add(this.m_MailList[this.m_Data.type][index3].id);
					if (list2.Count > 0)
					{
						if (this.m_Data.type == 0)
						{
							base.StartCoroutine(NetCmd.SetFightReportRead(list2, delegate(List<FightReportDetailInfo> infoList)
							{
								__obj.transform.parent.parent.Find("liebiao/hong").gameObject.SetActive(false);
								__obj.transform.parent.parent.Find("liebiao/ztai/weidu").gameObject.SetActive(false);
								__obj.transform.parent.parent.Find("liebiao/ztai/yidu").gameObject.SetActive(true);
								PlayerData.UnreadMailCnt[this.m_Data.type]--;
								this.m_UnreadeNumDic[this.m_MailList[this.m_Data.type][index3].type]--;
								this.refreshButtonLine(this.m_Data.type);
								this.m_MailList[this.m_Data.type][index3].isRead = true;
								if (infoList.Count > 0)
								{
									// Caches the first returned detail under this row's id, with
									// the row's subtype and time added.
									for (int j = 0; j < this.m_MailList[this.m_Data.type].Count; j++)
									{
										if (j == index3)
										{
											infoList[0].type2 = this.m_MailList[this.m_Data.type][j].subtype;
											infoList[0].time = this.m_MailList[this.m_Data.type][j].time;
											UI_MailMain.writeFightReportToLocal(this.m_MailList[this.m_Data.type][j].id, infoList[0]);
										}
									}
								}
							}));
						}
						else if (this.m_Data.type == 3)
						{
							base.StartCoroutine(NetCmd.SetRead(list2, delegate
							{
								__obj.transform.parent.parent.Find("liebiao/hong").gameObject.SetActive(false);
								__obj.transform.parent.parent.Find("liebiao/ztai/weidu").gameObject.SetActive(false);
								__obj.transform.parent.parent.Find("liebiao/ztai/yidu").gameObject.SetActive(true);
								PlayerData.UnreadMailCnt[this.m_Data.type]--;
								this.m_UnreadeNumDic[this.m_MailList[this.m_Data.type][index3].type]--;
								this.refreshButtonLine(this.m_Data.type);
								this.m_MailList[this.m_Data.type][index3].isRead = true;
							}));
						}
					}
				};
				// Raises the NGUI depth of the clone's swipe button widgets by 10 above their
				// template values.
				gameObject2.transform.Find("anniu/shanchu2").GetComponent<UIWidget>().depth += 10;
				gameObject2.transform.Find("anniu/yidu2").GetComponent<UIWidget>().depth += 10;
				gameObject2.transform.Find("anniu/shanchu/Background").GetComponent<UIWidget>().depth += 10;
				gameObject2.transform.Find("anniu/yidu/Background").GetComponent<UIWidget>().depth += 10;
				num++;
			}
		}
		// Worked bounds: with the template at y 0 and a spacing of -100, the rows sit at 0 to
		// -900, m_MinY is 100 and m_MaxY is -900. Update compares against these plus m_ScY.
		this.m_IndexMin = minindex;
		this.m_IndexMax = maxindex;
		this.m_FirstPos = gameObject.transform.localPosition;
		this.m_MinY = gameObject.transform.localPosition.y - num2;
		this.m_MaxY = gameObject.transform.localPosition.y + 9f * num2;
		this.m_DeltaY = num2;
		// Shifting the view and the clip offset by the same amount in opposite directions keeps
		// the visible area aligned with the content.
		base.transform.Find("sc/ScrollView").localPosition += new Vector3(0f, (float)index * this.m_DeltaY, 0f);
		base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset -= new Vector2(0f, (float)index * this.m_DeltaY);
		if (this.m_MailList.ContainsKey(type))
		{
			// nbpos2 moves to the last row object only when more than ten rows are loaded.
			if (this.m_MailList[type].Count > 10)
			{
				base.transform.Find("sc/ScrollView/nbpos2").localPosition = new Vector3(0f, this.m_ObjList[this.m_ObjList.Count - 1].transform.localPosition.y, 0f);
			}
		}
	}

	/// <summary>
	/// Binds one row to a data entry. The object's name is set to the data index, which every
	/// handler parses. m_CurIndex keeps the highest index ever bound, and Init does not reset it.
	/// </summary>
	private void setObj(GameObject obj, MailDetailData data, int index)
	{
		if (this.m_CurIndex < index)
		{
			this.m_CurIndex = index;
		}
		obj.name = index.ToString();
		obj.transform.Find("anniu").gameObject.SetActive(false);
		obj.transform.Find("dian").gameObject.SetActive(false);
		obj.transform.Find("dian/gou").gameObject.SetActive(false);
		if (data.isRead)
		{
			obj.transform.Find("liebiao/hong").gameObject.SetActive(false);
			obj.transform.Find("liebiao/ztai/weidu").gameObject.SetActive(false);
			obj.transform.Find("liebiao/ztai/yidu").gameObject.SetActive(true);
		}
		else
		{
			obj.transform.Find("liebiao/hong").gameObject.SetActive(true);
			obj.transform.Find("liebiao/ztai/yidu").gameObject.SetActive(false);
			obj.transform.Find("liebiao/ztai/weidu").gameObject.SetActive(true);
		}
		obj.transform.Find("liebiao/biaoti").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
		obj.transform.Find("liebiao/biaoti").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
		obj.transform.Find("liebiao/biaoti").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("liebiao/fubiao").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
		obj.transform.Find("liebiao/fubiao").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
		obj.transform.Find("liebiao/fubiao").GetComponent<UILabel>().text = data.smallContent;
		obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
		obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;
		// The attachment icon is hidden once the attachment is collected; before that it follows
		// isHasAttch.
		if (data.isGetAttch)
		{
			obj.transform.Find("liebiao/fujian1").gameObject.SetActive(false);
		}
		else
		{
			obj.transform.Find("liebiao/fujian1").gameObject.SetActive(data.isHasAttch);
		}
		// The span is divided by 10, then 60, 60 and 24, and a negated value is shown for past
		// times. Example: -72000 gives 2 hours ago, -6000 gives 10 minutes ago, -300 gives just
		// now. -864000 reaches a whole day, so an absolute time is shown.
		int spanTime = TimeTools.GetSpanTime(data.time);
		if (spanTime / 10 / 60 / 60 / 24 == 0)
		{
			if (-spanTime / 10 / 60 / 60 > 0)
			{
				obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hoursago"), -spanTime / 10 / 60 / 60);
			}
			else if (-spanTime / 10 < 60)
			{
				obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("JustNow");
			}
			else
			{
				obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("minsago"), -spanTime / 10 / 60);
			}
		}
		else
		{
			obj.transform.Find("liebiao/riqi").GetComponent<UILabel>().text = TimeTools.GetTime(data.time);
		}
		// Applies the mode's "liebiao" offset and checkbox state to the new row, matching
		// refreshEditFrame.
		if (this.m_Data != null)
		{
			if (this.m_Data.mode == 0)
			{
				obj.transform.Find("liebiao").localPosition = base.transform.Find("sc/ScrollView/nb/liebiao").localPosition;
				obj.transform.Find("dian").gameObject.SetActive(false);
			}
			else
			{
				obj.transform.Find("liebiao").localPosition = base.transform.Find("sc/ScrollView/nb/liebiao").localPosition + new Vector3(56f, 0f, 0f);
				obj.transform.Find("dian").gameObject.SetActive(true);
				obj.transform.Find("dian/gou").gameObject.SetActive(data.isChoose);
			}
		}
	}

	/// <summary>
	/// Rebuilds the current tab's first page from PlayerData without a request, and resets the
	/// scroll to the top.
	/// </summary>
	public void RefreshFrame()
	{
		float y = base.transform.Find("sc/ScrollView").localPosition.y;
		float y2 = base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
		this.Init(UI_MailMain.GetMailData(this.m_Data.type, this.m_Data.mode, 9), 0, 9, this.m_ScY, 0f);
	}

	/// <summary>
	/// Marks the first row with this id in any stored category as collected. Only the data changes;
	/// the row object shows it the next time setObj binds it.
	/// </summary>
	public void SetMailGetAttch(long id)
	{
		// Copies the keys so the dictionary can be indexed while they are being walked.
		List<int> list = new List<int>(this.m_MailList.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < this.m_MailList[list[i]].Count; j++)
			{
				if (this.m_MailList[list[i]][j].id == id)
				{
					this.m_MailList[list[i]][j].isGetAttch = true;
					return;
				}
			}
		}
	}

	/// <summary>
	/// False while a next-page request is pending; blocks further loads and the badge sync in
	/// Update.
	/// </summary>
	private bool m_IsRefresh = true;

	/// <summary>
	/// Rows per category; after Init only the current tab is present. It grows as pages are
	/// appended, and row object names index into it.
	/// </summary>
	private Dictionary<int, List<MailDetailData>> m_MailList = new Dictionary<int, List<MailDetailData>>();

	/// <summary>
	/// Full id list per category; when its count exceeds the row count, more pages remain.
	/// </summary>
	private Dictionary<int, List<long>> m_MailIDList = new Dictionary<int, List<long>>();

	/// <summary>
	/// Badge counts for categories 0 to 3, copied from PlayerData.UnreadMailCnt and lowered locally
	/// on reads.
	/// </summary>
	private Dictionary<int, int> m_UnreadeNumDic = new Dictionary<int, int>();

	/// <summary>
	/// Current tab type and mode; set by Init and changed by the tab and edit handlers.
	/// </summary>
	private MailMainData m_Data;

	/// <summary>
	/// Up to ten row objects in display order; index 0 holds the lowest bound data index.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	private List<MailDetailData> m_nowMailList = new List<MailDetailData>();

	/// <summary>
	/// Highest data index setObj has bound; limits the select-all loop.
	/// </summary>
	private int m_CurIndex;

	/// <summary>
	/// First index of the loaded window; it moves in steps of ten as pages load.
	/// </summary>
	private int m_IndexMin;

	/// <summary>
	/// Last index of the loaded window, inclusive.
	/// </summary>
	private int m_IndexMax;

	/// <summary>
	/// Recycle threshold one row spacing beyond the template; compared with row y plus scroll y.
	/// </summary>
	private float m_MinY;

	/// <summary>
	/// Recycle threshold nine row spacings from the template.
	/// </summary>
	private float m_MaxY;

	private Vector3 m_FirstPos;

	/// <summary>
	/// Row spacing, applied when a recycled object is moved to the opposite end.
	/// </summary>
	private float m_DeltaY;

	/// <summary>
	/// Scroll view Y read in Awake and passed back to every rebuild.
	/// </summary>
	public float m_ScY;

	/// <summary>
	/// Saved nbpos2 position, restored on tab switches.
	/// </summary>
	private Vector3 m_nbpos2Pos;

	/// <summary>
	/// Frame counter that limits the PlayerData change check to every fifth frame.
	/// </summary>
	private long m_ticks;
}
