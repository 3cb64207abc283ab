/*
 * Shows a group chat screen that loads a history cached on disk for each role and chat type, asks
 * the server for newer messages, and lays them out as speech bubbles in a scroll view. CreateFrame
 * finds or creates the screen and passes the merged data to Init. Init lays out one page and two
 * neighbouring pages, and Update then builds and destroys pages as the view scrolls, so normally
 * three consecutive pages stay built. Page 1 holds the newest messages at the bottom, and higher
 * page numbers sit above it. Incoming messages arrive through AddMes and outgoing ones leave
 * through sendMes. The text typed for each chat lives in the static s_Draft, and OnDestroy writes
 * the current history back to disk.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

public class UI_MainChat : MonoBehaviour
{
	/// <summary>
	/// INIT matches the starting value of CurPage. Init and RefreshType later store the open chat
	/// type in CurPage, so other code can read it through this static.
	/// </summary>
	public static class PAGE_STATE { public const int INIT = -1, ALLIANCE = 2, WORLD = 3; }
	public static int CurPage = -1;
	// 频率计数器
	long m_Ticks = 0;
	// 聊天室类型 1:私聊 2:帮派聊天 3:万国聊天
	int m_Type = 0;
	/// <summary>
	/// Holds the type that was in use before the dier/anniu button switched m_Type to 4, so that
	/// dierhong/anniu11 can switch back to it.
	/// </summary>
	int m_OldType = 0;

	/// <summary>
	/// The open chat: message pages keyed by page number in chatlist, plus the id, maxPage and
	/// rolename that Init and sendMes read.
	/// </summary>
	MailChatData m_Data;
	// 输入框
	Transform m_Input1;
	/// <summary>
	/// The label that shows the input text. The input box renders through it, and RefreshInputBox
	/// and sendMes re-pivot and move it as the text grows or is sent.
	/// </summary>
	Transform m_Lbl1;
	/// <summary>
	/// Attachment set by AddAttach for the next send only. sendMes copies it into the outgoing
	/// message and resets both fields to 0, and an id above 0 makes the message type 1.
	/// </summary>
	long m_AttachId = 0;
	long m_AttachTime = 0;

	// 第一条消息
	GameObject m_TopObj = null;
	// 最后一条消息
	GameObject m_LowObj = null;
	/// <summary>
	/// Starting y of the scroll view and of its clip offset, captured in Awake so that Init can put
	/// the view back in its start position before each rebuild.
	/// </summary>
	float m_ScY = 0;
	float m_ClipY = 0;
	GameObject m_ScObj = null;

	// 尚未缓存聊天记录
	public static Dictionary<long, string> s_Draft = new Dictionary<long, string>();

	// key:页数      val:List<GameObject>
	Dictionary<int, List<GameObject>> m_ObjList =
		new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Maps a page number to the empty container GameObject that parents that page's items, so
	/// destroying the container removes the whole page. It is kept in step with m_ObjList, whose
	/// lists hold each page's items ordered from lowest to highest on screen.
	/// </summary>
	Dictionary<int, GameObject> m_PageDict =
		new Dictionary<int, GameObject>();

	/// <summary>
	/// Screen-space thresholds computed in Awake. Update builds the page below once the lowest item
	/// rises above m_MinCreatePos, and builds the page above once the highest item drops below
	/// m_MaxCreatePos.
	/// </summary>
	Vector3 m_MaxCreatePos = new Vector3();
	Vector3 m_MinCreatePos = new Vector3();
	/// <summary>
	/// Resting position of the input label, restored after each send once the label has been
	/// shifted for multi-line text.
	/// </summary>
	Vector3 m_InputOldPos;

	/// <summary>
	/// Unread count from the last Init, used by the unread banner to work out which page and line
	/// to jump to.
	/// </summary>
	int m_UnreadNum = 0;
	/// <summary>
	/// Set when Init reopens a chat that already has a draft, so that RefreshInputBox redraws the
	/// label even though the draft text has not changed.
	/// </summary>
	bool forceRefresh = false;

	/// <summary>
	/// Flattens every page of _info into one list, sorts it with UI_MailChat.SortChatData, keeps
	/// the first 500 entries and writes them as one JSON line. A null chatlist writes an empty
	/// list, but _info itself must not be null.
	/// </summary>
	private static void writeChatContentToLocal(MailChatData _info, int type)
	{
		List<ChatData> chatList = new List<ChatData>();
		List<int> chatkeys;

		if (_info.chatlist != null)
		{
			chatkeys = new List<int>(_info.chatlist.Keys);

			for (int i = 0; i < chatkeys.Count; i++)
			{
				for (int j = 0; j < _info.chatlist[chatkeys[i]].Count; j++)
				{
					chatList.Add(_info.chatlist[chatkeys[i]][j]);
				}
			}

			// 将聊天记录排序
			chatList.Sort(UI_MailChat.SortChatData);
		}

		ContentLocalData chatHistory = new ContentLocalData();

		chatHistory.chatlist = chatList;

		// Example: 620 cached messages keep entries 0 to 499 and drop the last 120 in sort order.
		if (chatHistory.chatlist.Count > 500)
		{
			chatHistory.chatlist.RemoveRange(500, chatHistory.chatlist.Count - 500);
		}

		// The file name combines role id and type, so each role keeps a separate cache per chat
		// type. openChatContentFromLocal reads it back using the same pattern.
		string path = MemTools.s_MemPath + "/" + PlayerData.Roleid + "_type" + type + "_chatcontent.txt";
		List<string> content = new List<string>();

		content.Add(GameJson.ToJson(chatHistory));

		MemTools.WriteLinesToFile(path, content);
	}

	/// <summary>
	/// Reads back the file written by writeChatContentToLocal for this role and type. It returns
	/// null when there are no lines or the first line is null or empty, so callers must check the
	/// result before using chatlist.
	/// </summary>
	private static ContentLocalData openChatContentFromLocal(int type)
	{
		string path = MemTools.s_MemPath + "/" + PlayerData.Roleid + "_type" + type + "_chatcontent.txt";
		List<string> content = MemTools.ReadLinesFromFile(path);

		if (content != null && content.Count > 0
			&& content[0] != null && content[0] != string.Empty)
		{
			ContentLocalData localData = GameJson.ToObject<ContentLocalData>(content[0]);

			return localData;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Loads the resource bundle for this screen and calls callback once loading finishes. It does
	/// not create the UI itself.
	/// </summary>
	public static void Create(Action callback)
	{
		CoroutineHost ch = CoroutineHost.GetCoroutineHost();
		List<string> lstBundle = new List<string>();

		lstBundle.Add(UIFactory.GetResPath<UI_MainChat>());
		ch.StartCoroutine(ResourceMgr.LoadResBundle(lstBundle, delegate
		{
			callback();
		}, true));
	}

	/// <summary>
	/// page is not part of the request, which sends -1 in its place. page is only carried through
	/// to callback together with type, so the caller can build data for that page.
	/// </summary>
	private static void getMesFromServer(int page, long readedTime, int type, Action<ChatDetailInfo, int,
		int> callback)
	{
		CoroutineHost ch = CoroutineHost.GetCoroutineHost();
		
		ch.StartCoroutine(NetCmd.OpenChatInfo(-1, readedTime, type, (_info, _time) =>
		{
			callback(_info, page, type);
		}));
	}

	/// <summary>
	/// Takes the time of the first cached entry after sorting as the point the server reads from,
	/// then merges the server and cached messages through UI_MailChat.CreateData. The number of
	/// messages the server returns becomes the unread count passed to Init.
	/// </summary>
	public static void CreateFrame(int page, long time, int type, Action callback)
	{
		ContentLocalData localData = openChatContentFromLocal(type);
		long readedTime = 0;

		// With no cache file, or an empty cache, readedTime stays 0.
		if (localData != null && localData.chatlist.Count > 0)
		{
			localData.chatlist.Sort(UI_MailChat.SortChatData);
			readedTime = localData.chatlist[0].time;
		}

		getMesFromServer(page, readedTime, type, (_info, _page, _type) =>
		{
			// Reuses an open chat screen if one exists, so switching chat types does not create a
			// second instance.
			UI_MainChat ui = UIFactory.FindUI<UI_MainChat>();

			if (ui == null)
			{
				ui = UIFactory.CreateGetUI<UI_MainChat>(null, false);
			}

			int cnt = _info.chatContentList.Count;
			MailChatData data = UI_MailChat.CreateData(_info, _page, localData);

			ui.m_Data = data;
			ui.Init(ui.m_Data, _type, cnt);

			callback();
		});
	}

	public int GetCurType()
	{
		return m_Type;
	}

	void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);
	
		UIEventListener.Get(transform.Find("haoyouliaotian/disan/anniu").gameObject).onClick = cobj =>
		{
			UI_MailInsertReport.Create();
		};
		// This handler is replaced later in Awake by the one that switches m_Type to 4.
		UIEventListener.Get(transform.Find("haoyouliaotian/dier/anniu").gameObject).onClick = cobj =>
		{
		};
		UIEventListener.Get(transform.Find("haoyouliaotian/diyi/anniu").gameObject).onClick = cobj =>
		{
			sendMes();
		};
		// 关闭按钮
		UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = cobj =>
		{
			UITool.ReturnLastUI();
		};

		// RefreshType shows this button only while type 2 is open. So the current data is saved
		// under type 2 before the type 3 chat is loaded, using the same cache-then-server steps as
		// CreateFrame.
		UIEventListener.Get(transform.Find("qundaoliaotiao/anniu2").gameObject).onClick = cobj =>
		{
			writeChatContentToLocal(m_Data, 2);

			ContentLocalData localData = openChatContentFromLocal(3);
			long readedTime = 0;

			if (localData != null && localData.chatlist.Count > 0)
			{
				localData.chatlist.Sort(UI_MailChat.SortChatData);
				readedTime = localData.chatlist[0].time;
			}

			getMesFromServer(1, readedTime, 3, (_info, _page, _type) =>
			{
				int cnt = _info.chatContentList.Count;
				MailChatData data = UI_MailChat.CreateData(_info, _page, localData);

				m_Data = data;
				Init(m_Data, _type, cnt);
			});

		};

		// Mirror of the handler above: it requires an alliance, saves the open type 3 data and
		// loads type 2. Without an alliance it shows a hint and keeps the current chat.
		UIEventListener.Get(transform.Find("lianmengliaotian/anniu2").gameObject).onClick = cobj =>
		{
			if (PlayerData.MyAlliance.info == null)
			{
				UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("joinGUildFirst"));
				return;
			}

			writeChatContentToLocal(m_Data, 3);

			ContentLocalData localData = openChatContentFromLocal(2);
			long readedTime = 0;

			if (localData != null && localData.chatlist.Count > 0)
			{
				localData.chatlist.Sort(UI_MailChat.SortChatData);
				readedTime = localData.chatlist[0].time;
			}

			getMesFromServer(1, readedTime, 2, (_info, _page, _type) =>
			{
				int cnt = _info.chatContentList.Count;
				MailChatData data = UI_MailChat.CreateData(_info, _page, localData);

				m_Data = data;
				Init(m_Data, _type, cnt);
			});

		};

		m_Lbl1 = transform.Find("haoyouliaotian/input/3333");
		m_Lbl1.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		m_Lbl1.GetComponent<UILabel>().text = string.Empty;
		m_InputOldPos = m_Lbl1.transform.localPosition;

		m_Input1 = transform.Find("haoyouliaotian/input/inputBox").transform;
		m_Input1.Find("Label").gameObject.SetActive(false);
		m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
		m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
		m_Input1.GetComponent<UIInput>().characterLimit = 500;
		m_Input1.GetComponent<UIInput>().label = m_Lbl1.GetComponent<UILabel>();

		// IMEType and ConfirmCallback are statics on UIInput, so they apply to every input until
		// OnDestroy restores IMEType to 6 and clears the callback. Confirming on the keyboard
		// sends the message just as the button at diyi/anniu does.
		UIInput.IMEType = 4;
		UIInput.ConfirmCallback = () =>
		{
			sendMes();
		};

		// 裁切input效果
		UIPanel p = transform.Find("haoyouliaotian/input").GetComponent<UIPanel>();
		// Soft clipping the input panel to the size of the inputBox background hides label text
		// that grows past the box.
		p.clipping = UIDrawCall.Clipping.SoftClip;
		p.baseClipRegion = new Vector4(0, 0,
			transform.Find("haoyouliaotian/input/inputBox/Background").
				GetComponent<UISprite>().width, transform.Find("haoyouliaotian/input/inputBox/Background").
				GetComponent<UISprite>().height);

		// aaa marks where the newest message sits. Its collider is disabled so that it takes no
		// clicks.
		Collider c = transform.Find("sc/ScrollView/aaa").GetComponent<BoxCollider>();

		c.enabled = false;

		m_ScY = transform.Find("sc/ScrollView").localPosition.y;
		m_ClipY = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
		m_ScObj = transform.Find("sc/ScrollView").gameObject;

		// 喇叭按钮
		transform.Find("haoyouliaotian/dierhong").gameObject.SetActive(false);

		// Switches sending to type 4: m_Type becomes 4, so sendMes takes the branch that uses the
		// item counted by setLableLabaNum. m_OldType remembers the chat to return to.
		UIEventListener.Get(transform.Find("haoyouliaotian/dier/anniu").gameObject).onClick = cobj =>
		{
			transform.Find("haoyouliaotian/dier").gameObject.SetActive(false);
			transform.Find("haoyouliaotian/dierhong").gameObject.SetActive(true);
			m_OldType = m_Type;
			m_Type = 4;
			setLableLabaNum();
		};

		UIEventListener.Get(transform.Find("haoyouliaotian/dierhong/anniu11").gameObject).onClick = cobj =>
		{
			transform.Find("haoyouliaotian/dierhong").gameObject.SetActive(false);
			transform.Find("haoyouliaotian/dier").gameObject.SetActive(true);
			m_Type = m_OldType;
			setLableLabaNum();
		};

		// 跳至最下面
		UIEventListener.Get(transform.Find("thirdPanel/xiangxia/new").gameObject).onClick = cobj =>
		{
			gotolast();
		};
		UIEventListener.Get(transform.Find("thirdPanel/weidu/weiduk").gameObject).onClick = cobj =>
		{
			List<int> keys = new List<int>(m_Data.chatlist.Keys);

			keys.Sort(sortPage);

			int pagenum = m_UnreadNum;
			int page = (pagenum - 1) / 10 + 1;
			int line = (pagenum - 1) % 10;

			// With fewer than 30 unread and the page already built, the layout is kept and only
			// the scroll runs. Otherwise Init rebuilds with that page as maxPage and isUp false,
			// which also builds the two newer pages below it.
			if (pagenum < 30 && m_ObjList.ContainsKey(page))
			{
			
			}
			else
			{
				m_Data.maxPage = page;
				Init(m_Data, m_Type, 0, false);
			}

			transform.Find("thirdPanel/weidu").gameObject.SetActive(false);

			float dis = m_ObjList[page][line].transform.localPosition.y -
				m_ScObj.GetComponent<UIPanel>().clipOffset.y;
			float scHeight = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
			float objHight = m_ObjList[page][line].GetComponent<BoxCollider>().size.y;

			// Moves by the item's offset from the clip centre (dis - scHeight/2) plus its height,
			// less a margin of 40. For example, dis 900, scHeight 800 and height 60 give 900 - 400
			// + 60 - 40 = 520.
			iAction.AddAction(m_ScObj, new ActionScrvMoveBy(0.1f, new Vector3(0, dis - scHeight / 2f + objHight - 40f)));

		};

		transform.Find("thirdPanel/weidu").gameObject.SetActive(false);
		transform.Find("thirdPanel/xiangxia").gameObject.SetActive(false);
	
		// A temporary object is placed three quarters of the clip region's y offset away from the
		// template item, and then from aaa. This yields the two screen points Update compares
		// against, and the object is destroyed once both have been read.
		GameObject g = new GameObject();

		g.transform.parent = transform.Find("sc/ScrollView");
		g.transform.localScale = new Vector3(1, 1, 1);
		g.transform.localPosition = transform.Find("sc/ScrollView/item").localPosition + new Vector3(0,
			transform.Find("sc/ScrollView").GetComponent<UIPanel>().baseClipRegion.y / 4f * 3f, 0);

		m_MaxCreatePos = UIFactory.GetUICamera().WorldToScreenPoint(g.transform.position);

		g.transform.localPosition = transform.Find("sc/ScrollView/aaa").localPosition -
		new Vector3(0, transform.Find("sc/ScrollView").GetComponent<UIPanel>().baseClipRegion.y / 4f * 3f, 0);

		m_MinCreatePos = UIFactory.GetUICamera().WorldToScreenPoint(g.transform.position);

		UnityEngine.Object.Destroy(g);
	}

	/// <summary>
	/// Puts the player's count of item 500011 on the 99 label under dierhong, and hides the label
	/// when the count is 0 or less.
	/// </summary>
	void setLableLabaNum()
	{
		int num = PlayerData.GetItemInfoCnt(500011);

		if (num > 0)
		{
			transform.Find("haoyouliaotian/dierhong/99").gameObject.SetActive(true);
			transform.Find("haoyouliaotian/dierhong/99").GetComponent<UILabel>().text = num.ToString();
		}
		else
		{
			transform.Find("haoyouliaotian/dierhong/99").gameObject.SetActive(false);
		}
	}

	void Start()
	{
		// 关闭按钮
		transform.Find("fanhui").GetComponent<UIPanel>().depth =
			GetComponent<UIPanel>().depth + 3;
		// Depths relative to the root panel are input +2, fanhui +3 and thirdPanel +4, so the
		// unread and jump-down buttons draw above everything else.
		transform.Find("thirdPanel").GetComponent<UIPanel>().depth =
			GetComponent<UIPanel>().depth + 4;
		UIPanel pp = transform.Find("haoyouliaotian/input").GetComponent<UIPanel>();

		pp.depth = GetComponent<UIPanel>().depth + 2;

		int depth = UIFactory.UIDepth;

		depth = UIFactory.UIDepth;
	}

	/// <summary>
	/// Scrolls so that the newest built item is visible. If page 1 is not built, it first rebuilds
	/// with page 1 as maxPage, which also builds pages 2 and 3 above. It then shifts the position
	/// and the clip offset by 100 in opposite directions, moving the content 100 units against the
	/// clip window, which stays where it was.
	/// </summary>
	void gotolast()
	{
		if (m_LowObj == null)
		{
			return;
		}
		
		if (!m_PageDict.ContainsKey(1))
		{
			m_Data.maxPage = 1;
			Init(m_Data, m_Type, 0);
			
			transform.Find("sc/ScrollView").localPosition = transform.Find("sc/ScrollView").localPosition
							- new Vector3(0, 100, 0);

			transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset
				+ new Vector2(0, 100);
		}

		transform.Find("thirdPanel/xiangxia").gameObject.SetActive(false);

		float dis = m_LowObj.transform.localPosition.y -
			m_ScObj.GetComponent<UIPanel>().clipOffset.y;
		float scHeight = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
		float objHight = m_LowObj.GetComponent<BoxCollider>().size.y;

		// Scrolls only when the item's bottom edge (dis - objHight/2) lies below the clip's bottom
		// edge (-scHeight/2). For example, scHeight 800, dis -500 and objHight 60 give -530 <
		// -400, so the view moves by -500 + 400 - 60 + 40 = -120.
		if (dis - objHight / 2f < -scHeight / 2f)
		{
			iAction.AddAction(m_ScObj, new ActionScrvMoveBy(0.1f, new Vector3(0, dis + scHeight / 2f - objHight + 40f)));
		}
	}

	/// <summary>
	/// Ascending comparison of page numbers, so after sorting, keys[0] is the lowest (newest) built
	/// page.
	/// </summary>
	static int sortPage(int a, int b)
	{
		if (a > b)
		{
			return 1;
		}
		else if (a == b)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}

	void Update()
	{
		// Runs on every fifth frame, starting with the first frame, since m_Ticks begins at 0.
		if (m_Ticks % 5 == 0)
		{
			RefreshInputBox();
		}

		m_Ticks++;

		List<int> keys = new List<int>(m_ObjList.Keys);

		// Paging runs only when three or more pages are built. The index arithmetic below assumes
		// keys[0..2] are consecutive pages p, p+1 and p+2, so keys[0]+2 and keys[2]-2 name the far
		// page to drop.
		if (keys.Count > 2)
		{
			bool hadCreateObj = false;

			keys.Sort(sortPage);

			// 判定是否要添加上一页
			if (keys[0] > 1 && m_ObjList[keys[0]].Count > 0)
			{
				Vector3 sp = UIFactory.GetUICamera().WorldToScreenPoint(
					m_ObjList[keys[0]][0].transform.position);
				
				if (sp.y > m_MinCreatePos.y)
				{
					if (m_Data.chatlist.ContainsKey(keys[0] - 1))
					{
						if (m_PageDict.ContainsKey(keys[0] + 2))
						{
							UnityEngine.Object.Destroy(m_PageDict[keys[0] + 2]);
							m_PageDict.Remove(keys[0] + 2);
						}

						if (m_ObjList.ContainsKey(keys[0] + 2))
						{
							m_ObjList.Remove(keys[0] + 2);
						}

						CreateNewPage2(m_Data.chatlist[keys[0] - 1], keys[0] - 1);
						hadCreateObj = true;

						// After the top page is dropped, the highest item of page keys[0]+1
						// becomes the anchor that CreateNewPage1 stacks on.
						m_TopObj = m_ObjList[keys[0] + 1][m_ObjList[keys[0] + 1].Count - 1];
					}
				}
			}
			
			// 判定是否要添加下一页
			if (!hadCreateObj && m_ObjList[keys[2]].Count > 0)
			{
				Vector3 sp = UIFactory.GetUICamera().WorldToScreenPoint
					(m_ObjList[keys[2]][m_ObjList[keys[2]].Count - 1].transform.position);
				
				if (sp.y < m_MaxCreatePos.y)
				{
					if (m_Data.chatlist.ContainsKey(keys[2] + 1))
					{
						if (m_PageDict.ContainsKey(keys[2] - 2))
						{
							UnityEngine.Object.Destroy(m_PageDict[keys[2] - 2]);
							m_PageDict.Remove(keys[2] - 2);
						}

						if (m_ObjList.ContainsKey(keys[2] - 2))
						{
							m_ObjList.Remove(keys[2] - 2);
						}

						CreateNewPage1(m_Data.chatlist[keys[2] + 1], keys[2] + 1);
						hadCreateObj = true;

						// Index 0 of page keys[2]-1 is now the lowest built item, which
						// CreateNewPage2 and gotolast use as their anchor.
						m_LowObj = m_ObjList[keys[2] - 1][0];
					}
				}
			}
		}

		// 判定输入法跳转
		int h = (int)(MoblieInterFace.PluginGetKeyBoardSize() / (float)Screen.height * 1136);

		// h is the keyboard height scaled to a layout 1136 units tall: for example, 568 px on a
		// 2272 px screen gives 284. The whole screen is lifted by h, and while the keyboard is up
		// each frame calls gotolast to keep the newest message in view.
		transform.localPosition = new Vector3(0, h, 0);

		if (h > 0)
		{
			gotolast();
		}
	}

	/// <summary>
	/// Type 4 sends through UI_GlobalNotice.sendlaba. If the player holds none of item 500011, a
	/// popup shows the shop price (0 if the item entry is missing) and sending happens only from
	/// the popup's confirm action. All other types go through NetCmd.SendChat, together with any
	/// attachment set by AddAttach.
	/// </summary>
	private void sendMes()
	{
		if (m_Type == 4)
		{
			if (PlayerData.GetItemInfoCnt(500011) > 0)
			{
				StartCoroutine(UI_GlobalNotice.sendlaba(m_Input1.GetComponent<UIInput>().value,
					() =>
				{
					setLableLabaNum();
					
					m_Input1.GetComponent<UIInput>().value = string.Empty;

					m_Lbl1.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
					m_Lbl1.transform.localPosition = m_InputOldPos;
				}));
			}
			else
			{
				int price = 0;
				ItemDB idb = GameLocalData.GetItemDBByID(500011);

				if (idb != null)
				{
					ShopDB shopdb = GameLocalData.GetShopDBByID(idb.Shop);
					price = shopdb.Price;
				}

				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, 
					string.Format(GameLocalData.GetLocalText("speakerbuzu"), price.ToString()), 
					string.Empty,
					() =>
				{
					StartCoroutine(UI_GlobalNotice.sendlaba(m_Input1.GetComponent<UIInput>().value,
					                                        () =>
					                                        {
						setLableLabaNum();
						
						m_Input1.GetComponent<UIInput>().value = string.Empty;
						
						m_Lbl1.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
						m_Lbl1.transform.localPosition = m_InputOldPos;
					}));
				}, 0));
			}

			return;
		}

		//私聊时rolename用的角色name 公聊时传“”
		StartCoroutine(NetCmd.SendChat(m_Input1.GetComponent<UIInput>().value, 
		                                         m_Data.rolename, m_Type,
		                               m_AttachId, m_AttachTime, (groupid) =>
		{
			ChatContentInfo daa = new ChatContentInfo();
			
			daa.icon = PlayerData.Icon;
			daa.time = ServerData.SystemTime;
			daa.roleid = PlayerData.RoleInfo.roleId;
			daa.name = PlayerData.RoleInfo.name;
		
			daa.attachmentId = m_AttachId;
			daa.attachmentTime = m_AttachTime;

			// Reset here so that an attachment goes out only once; the next plain message is sent
			// with 0.
			m_AttachId = 0;
			m_AttachTime = 0;
		
			if (daa.attachmentId > 0)
			{
				daa.type = 1;
			}
			else
			{
				daa.type = 0;
			}
		
			daa.content = m_Input1.GetComponent<UIInput>().value;
		
			m_Input1.GetComponent<UIInput>().value = string.Empty;
		
			// Removes the dealPos overlay that RefreshInputBox attached. The label is then
			// re-pivoted and moved back, because RefreshInputBox switches it to BottomLeft once it
			// grows past 48.
			if (m_Input1.GetComponent<UIInput>().label.transform.Find("dealPos") != null)
			{
				Destroy(m_Input1.GetComponent<UIInput>().label.transform.Find("dealPos").gameObject);
			}
		
			m_Lbl1.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
			m_Lbl1.transform.localPosition = m_InputOldPos;
		}));

	}

	/// <summary>
	/// Builds an older page above the current top. The list is sorted in place inside m_Data, and
	/// each item is stacked above m_TopObj by its own collider height plus 20, with m_TopObj moving
	/// up to it. For example, a top at y 300 and a new item 80 tall puts the new item at 400. An
	/// empty list adds nothing to m_ObjList, and m_TopObj must already be set.
	/// </summary>
	private void CreateNewPage1(List<ChatData> cdList, int page)
	{
		cdList.Sort(UI_MailChat.SortChatData);

		GameObject obj = transform.Find("sc/ScrollView/item").gameObject;
		List<GameObject> listObj = new List<GameObject>();

		for (int i = 0; i < cdList.Count; i++)
		{
			GameObject item = createObj(obj, cdList[i], page);

			listObj.Add(item);
			item.transform.localPosition = m_TopObj.transform.localPosition + new
				Vector3(0, item.GetComponent<BoxCollider>().size.y + 20, 0);
			
			m_TopObj = item;
		}

		if (cdList.Count > 0)
		{
			if (m_ObjList.ContainsKey(page))
			{
				m_ObjList[page] = listObj;
			}
			else
			{
				m_ObjList.Add(page, listObj);
			}
		}

	}

	/// <summary>
	/// Builds a newer page below m_LowObj. It walks the sorted list from the end, so the last entry
	/// sits just under the current bottom, placing each item its own height plus 20 lower, with
	/// m_LowObj moving down to it.
	/// </summary>
	private void CreateNewPage2(List<ChatData> cdList, int page)
	{
		cdList.Sort(UI_MailChat.SortChatData);

		GameObject obj = transform.Find("sc/ScrollView/item").gameObject;
		List<GameObject> listObj = new List<GameObject>();

		for (int i = cdList.Count - 1; i >= 0; i--)
		{
			GameObject item = createObj(obj, cdList[i], page);

			listObj.Add(item);
			item.transform.localPosition = m_LowObj.transform.localPosition -
				new Vector3(0, item.GetComponent<BoxCollider>().size.y + 20, 0);
			
			m_LowObj = item;
		}

		if (cdList.Count > 0)
		{
			// Reversing restores the bottom-to-top order that Update relies on when it reads index
			// 0 as the lowest item.
			listObj.Reverse();

			if (m_ObjList.ContainsKey(page))
			{
				m_ObjList[page] = listObj;
			}
			else
			{
				m_ObjList.Add(page, listObj);
			}
		}


	}

	/// <summary>
	/// Finds the message by its time, which setObj stored as the item's name, and uses the first
	/// match. It pushes this screen onto the return stack with its type as the parameter, then
	/// opens UI_Bottom with the sender's id.
	/// </summary>
	private void openOtherPlayer(long _time)
	{
		List<int> contentkeys = new List<int>(m_Data.chatlist.Keys);

		for (int i = 0; i < contentkeys.Count; i++)
		{
			for (int j = 0; j < m_Data.chatlist[contentkeys[i]].Count; j++)
			{
				if (m_Data.chatlist[contentkeys[i]][j].time == _time)
				{
					List<string> param = new List<string>();

					param.Add(m_Type.ToString());
					UITool.AddLastUI<UI_MainChat>(param);
					
					UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
					
					ui.AddInitParam("2");
					ui.AddInitParam(m_Data.chatlist[contentkeys[i]][j].id.ToString());
					ui.AddInitParam("2");
					ui.Init(InitType.ChatOtherPlayer);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Same lookup by time. A message with an attachment fetches a report from the server and opens
	/// one of three report views, and types 2 and 5 open UI_Assemble2 with the message's begin and
	/// end coordinates.
	/// </summary>
	private void openChatData(long _time)
	{
		List<int> contentkeys = new List<int>(m_Data.chatlist.Keys);
		
		for (int i = 0; i < contentkeys.Count; i++)
		{
			for (int j = 0; j < m_Data.chatlist[contentkeys[i]].Count; j++)
			{
				if (m_Data.chatlist[contentkeys[i]][j].time == _time)
				{
					if (m_Data.chatlist[contentkeys[i]][j].attachmentId > 0)
					{
						// The callback reads the loop variables i and j. The return after this
						// branch ends both loops, so they still point at this message when the
						// callback runs.
						StartCoroutine(NetCmd.getFightReportFile(m_Data.chatlist[contentkeys[i]][j].
							attachmentId, m_Data.chatlist[contentkeys[i]][j].attachmentTime,
							m_Data.chatlist[contentkeys[i]][j].id,
							(info) =>
						{
							
							FightReportDB frd = GameLocalData.GetFightReport(info.type,
							                                                 info.type2);
							
							string str = m_Data.chatlist[contentkeys[i]][j].content.Replace("[u]", string.Empty);
							str = str.Replace("[/u]", string.Empty);
							
							// Report type2 23, or a report with neither fight nor spy data and a
							// type other than 1, opens the mail view. Spy data opens the spy view,
							// and anything else opens the formatted fight report. The [u] and [/u]
							// tags are stripped from the text used as the title.
							if (info.type2 == 23 || (info.fightBean == null && 
							                         info.spyBean == null && info.type != 1))
							{
								UI_MailContent.CreateFightReportContent(str
								                                                                         + " " +
								                                                                         GameLocalData
									.GetLocalText(frd.MainTitle),
								                                        GameLocalData
									.GetLocalText(frd.Text), info.time, info, () =>
								{
								});
							}
							else if (info.spyBean != null)
							{
								UI_SpyRepoort.Create(info,
								                                        str
								                                        + " " +
								                                        GameLocalData
									.GetLocalText(frd.MainTitle), info.reportid);
							}
							else
							{
								//格式化战报
								UI_FightReport2.Create(UI_FightReport2.CreateData(frd.Id,
								                                                  str
								                                                  + " " +
								                                                  GameLocalData
									.GetLocalText(frd.MainTitle), info));
							}
						}));
					}
					else if (m_Data.chatlist[contentkeys[i]][j].type == 2 ||
						m_Data.chatlist[contentkeys[i]][j].type == 5)
					{
						UI_Assemble2.Create(m_Data.chatlist[contentkeys[i]][j].jijieinfo.beginX,
							m_Data.chatlist[contentkeys[i]][j].jijieinfo.beginY,
							m_Data.chatlist[contentkeys[i]][j].jijieinfo.endX,
							m_Data.chatlist[contentkeys[i]][j].jijieinfo.endY);
					}

					return;
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the list around data.maxPage. It restores the draft and the scroll start, destroys
	/// every built page, and lays out maxPage upward from aaa. It then builds the two older pages
	/// above when isUp is true, or the two newer pages below when it is false. An empty chatlist
	/// lays out nothing and leaves both page maps empty; otherwise chatlist must contain maxPage.
	/// </summary>
	public void Init(MailChatData data, int type, int unreadCnt, bool isUp = true)
	{
		m_Type = type;
		CurPage = type;
		m_Data = data;

		RefreshType(type);

		if (!s_Draft.ContainsKey(data.id))
		{
			s_Draft.Add(data.id, string.Empty);
		}
		else
		{
			// A draft already exists for this chat, so RefreshInputBox must redraw it even though
			// s_Draft and the input will match.
			forceRefresh = true;
		}

		transform.Find("sc/ScrollView").localPosition = new Vector3(
			transform.Find("sc/ScrollView").localPosition.x, m_ScY, 0);
		transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(
			transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.x, m_ClipY);

		m_Input1.GetComponent<UIInput>().value = s_Draft[data.id];

		GameObject lastObj = null;
		List<int> listkeys = new List<int>(m_PageDict.Keys);
		int i;

		for (i = 0; i < listkeys.Count; i++)
		{
			// Destroy takes effect only at the end of the frame. Renaming the container first
			// means createObj's Find(page.ToString()) cannot pick it up while the new pages are
			// being built.
			m_PageDict[listkeys[i]].name += "del";
			UnityEngine.Object.Destroy(m_PageDict[listkeys[i]]);
		}

		m_PageDict.Clear();
		m_ObjList.Clear();

		GameObject obj = transform.Find("sc/ScrollView/item").gameObject;

		obj.SetActive(false);

		if (data.chatlist.Count > 0)
		{
			int chatNum = data.chatlist[data.maxPage].Count;
			List<GameObject> listObj = new List<GameObject>();
			float relatedHeight = 0;

			for (i = 0; i < chatNum; i++)
			{
				GameObject item = createObj(obj, data.chatlist[data.maxPage][i], data.maxPage);

				listObj.Add(item);

				if (lastObj == null)
				{
					m_LowObj = item;
					item.transform.localPosition = new Vector3(obj.transform.localPosition.x,
					                                           transform.Find("sc/ScrollView/aaa").transform.
						localPosition.y,
					                                           obj.transform.localPosition.z);
				}
				else
				{
					item.transform.localPosition = lastObj.transform.localPosition + new
						Vector3(0, item.GetComponent<BoxCollider>().size.y + 20, 0);
				}

				relatedHeight += NGUIMath.CalculateRelativeWidgetBounds(item.transform, true).size.y;

				lastObj = item;
			}

			m_TopObj = lastObj;

			// When a short page does not reach the template item's height, every item moves up by
			// the gap so the list fills from the top. For example, a top at -100 and a template at
			// 250 move all items up by 350.
			if (m_TopObj.transform.localPosition.y < transform.Find("sc/ScrollView/item").localPosition.y)
			{
				for (int k = 0; k < listObj.Count; k++)
				{
					listObj[k].transform.localPosition += new Vector3(0,
					                                                  transform.Find("sc/ScrollView/item")
						.localPosition.y - m_TopObj.transform.localPosition.y, 0);
				}
			}


			{
				float dis = m_LowObj.transform.localPosition.y - m_ScObj.GetComponent<UIPanel>().clipOffset.y;
				float scHeight = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
				float objHight = m_LowObj.GetComponent<BoxCollider>().size.y;

				// If the bottom item ends below the clip window, the view jumps there almost at
				// once (0.01 s) and aaa is hidden.
				if (dis - objHight / 2f < -scHeight / 2f)
				{
					iAction.AddAction(m_ScObj, new ActionScrvMoveBy(0.01f, new Vector3(0, dis + scHeight / 2f 
							- objHight + 40f)));
					transform.Find("sc/ScrollView/aaa").gameObject.SetActive(false);
				}
			}

			m_ObjList.Add(data.maxPage, listObj);
			m_UnreadNum = unreadCnt;

			// The unread banner appears only when more than 7 messages are unread.
			if (unreadCnt > 7)
			{
				transform.Find("thirdPanel/weidu").gameObject.SetActive(true);

				transform.Find("thirdPanel/weidu/weiduxx").GetComponent<UILabel>().text =
					string.Format(GameLocalData.GetLocalText("unreadMes"), unreadCnt);
			}

			if (isUp)
			{
				if (data.chatlist.ContainsKey(data.maxPage + 1))
				{
					CreateNewPage1(data.chatlist[data.maxPage + 1], data.maxPage + 1);
				}

				if (data.chatlist.ContainsKey(data.maxPage + 2))
				{
					CreateNewPage1(data.chatlist[data.maxPage + 2], data.maxPage + 2);
				}
			}
			else
			{
				if (data.chatlist.ContainsKey(data.maxPage - 1))
				{
					CreateNewPage2(data.chatlist[data.maxPage - 1], data.maxPage - 1);
				}

				if (data.chatlist.ContainsKey(data.maxPage - 2))
				{
					CreateNewPage2(data.chatlist[data.maxPage - 2], data.maxPage - 2);
				}
			}
		}
	}

	/// <summary>
	/// Clones the template under a container named after the page, creating and registering the
	/// container on first use, and fills the clone through setObj. It then sizes the clone's
	/// BoxCollider to the widget bounds; the collider stays disabled and is read only for its size
	/// when spacing items.
	/// </summary>
	private GameObject createObj(GameObject obj, ChatData data, int page)
	{
		GameObject daa = Instantiate(obj) as GameObject;

		daa.GetComponent<BoxCollider>().enabled = false;
		daa.SetActive(true);

		GameObject iconObj = null;

		if (data.id == PlayerData.RoleInfo.roleId)
		{
			iconObj = daa.transform.Find("1/icon").gameObject;
		}
		else
		{
			iconObj = daa.transform.Find("2/icon").gameObject;
		}

		// This lookup by name is why Init renames containers before destroying them.
		Transform parent = obj.transform.parent.Find(page.ToString());

		if (parent == null)
		{
			GameObject page1 = new GameObject();

			page1.name = page.ToString();

			page1.transform.parent = obj.transform.parent;
			page1.transform.localScale = new Vector3(1f, 1f, 1f);
			page1.transform.localPosition = new Vector3(0f, 0f, 0f);

			parent = page1.transform;

			if (!m_PageDict.ContainsKey(page))
			{
				m_PageDict.Add(page, parent.gameObject);
			}
		}

		daa.transform.parent = parent;
		daa.transform.localScale = new Vector3(1f, 1f, 1f);

		setObj(daa, data);

		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(daa.transform, true);

		daa.GetComponent<BoxCollider>().size = new Vector3(b.size.x, b.size.y, 1);

		return daa;
	}

	/// <summary>
	/// Fills one bubble. Child 1 is used for other players and child 2 for the local player, and
	/// the other child is hidden. The bubble sprite is sized to its content plus 60 wide and 36
	/// tall, so a 200 by 24 label gives a 260 by 60 sprite.
	/// </summary>
	private void setObj(GameObject obj, ChatData data)
	{
		// The item name carries the message time, and the click handlers parse it back to find the
		// message.
		obj.name = data.time.ToString();

		if (data.id != PlayerData.RoleInfo.roleId)
		{
			obj.transform.Find("2").gameObject.SetActive(false);

			if (data.guildName != null && data.guildName != string.Empty)
			{
				obj.transform.Find("1/name").GetComponent<UILabel>().text = "(" + data.guildName + ") " + data.name;
			}
			else
			{
				obj.transform.Find("1/name").GetComponent<UILabel>().text = data.name;
			}
			

			UILabel lab = obj.transform.Find("1/233222").GetComponent<UILabel>();

			lab.pivot = UIWidget.Pivot.TopLeft;
			lab.overflowMethod = UILabel.Overflow.ResizeHeight;

			MatchCollection mc = Regex.Matches(data.content, @"(\d+):(\d+)");

			lab.text = data.content;

			GameObject emojiObj = UILabel.dealPos(lab, data.content, false, "[0000ff]");

			// A height of 24 or less is one line. ResizeFreely then lets the label shrink to the
			// text width, so short messages get a narrow bubble.
			if (lab.height <= 24)
			{
				lab.overflowMethod = UILabel.Overflow.ResizeFreely;
				lab.ProcessAndRequest();
			}

			UISprite spr = null;

			// Types 2 and 5 and the default case each pick a different sprite and shift the label
			// 10 units left. Type 3 uses kuangself42 and also shows laba1.
			if (data.type == 2 || data.type == 5)
			{
				obj.transform.Find("1/kuangkuang/laba1").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangself42").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangother2").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangself31").gameObject.SetActive(true);
				obj.transform.Find("1/233222").localPosition -= new Vector3(10, 0, 0);
				spr = obj.transform.Find("1/kuangkuang/kuangself31").GetComponent<UISprite>();
			}
			else if (data.type == 3)
			{
				obj.transform.Find("1/kuangkuang/laba1").gameObject.SetActive(true);
				obj.transform.Find("1/kuangkuang/kuangself31").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangother2").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangself42").gameObject.SetActive(true);
				spr = obj.transform.Find("1/kuangkuang/kuangself42").GetComponent<UISprite>();
			}
			else
			{
				obj.transform.Find("1/kuangkuang/laba1").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangself42").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangself31").gameObject.SetActive(false);
				obj.transform.Find("1/kuangkuang/kuangother2").gameObject.SetActive(true);
				obj.transform.Find("1/233222").localPosition -= new Vector3(10, 0, 0);
				spr = obj.transform.Find("1/kuangkuang/kuangother2").GetComponent<UISprite>();
			}

			spr.pivot = UIWidget.Pivot.TopLeft;

			if (emojiObj != null)
			{
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(emojiObj.transform, true);

				Vector3 size = b.size;

				spr.width = (int)size.x + 60;
				spr.height = (int)size.y + 36;

			}
			else
			{
				spr.width = lab.width + 60;
				spr.height = lab.height + 36;
			}

			UITool.ChangeSprIcon(obj.transform.Find("1/icon").GetComponent<UISprite>(), data.icon);
			obj.transform.Find("1/icon").GetComponent<UISprite>().depth += 10;

			UITool.AddBoxCollider(obj.transform.Find("1/icon"));

			UIEventListener.Get(obj.transform.Find("1/icon").gameObject).onClick = _obj =>
			{
				// The hierarchy runs icon, then 1, then the item, so the name of the icon's
				// grandparent is the message time.
				long time = long.Parse(_obj.transform.parent.parent.name);
				
				openOtherPlayer(time);
			};

			obj.transform.Find("1/fanyi1").gameObject.SetActive(false);

			// Only messages with an attachment, or of type 2 or 5, get a clickable bubble, raised
			// by 2 in depth along with the label. The click climbs from the sprite through
			// kuangkuang and 1 to the item to read the time.
			if (data.attachmentId > 0 || data.type == 2 || data.type == 5)
			{
				UITool.AddBoxCollider(spr.transform);

				spr.depth += 2;
				lab.depth += 2;

				UIEventListener.Get(spr.gameObject).onClick = _obj =>
				{
					long time = long.Parse(_obj.transform.parent.parent.parent.name);
					
					openChatData(time);
				};
			}

		}
		else
		{
			obj.transform.Find("1").gameObject.SetActive(false);
			
			if (data.guildName != null && data.guildName != string.Empty)
			{
				obj.transform.Find("2/name").GetComponent<UILabel>().text = "(" + data.guildName + ") " + data.name;
			}
			else
			{
				obj.transform.Find("2/name").GetComponent<UILabel>().text = data.name;
			}
			
			UISprite spr = null;
			
			if (data.type == 2 || data.type == 5)
			{
				obj.transform.Find("2/kuangkuang/laba2").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself41").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself2").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself32").gameObject.SetActive(true);
				obj.transform.Find("2/3333").localPosition += new Vector3(10, 0, 0);
				spr = obj.transform.Find("2/kuangkuang/kuangself32").GetComponent<UISprite>();
			}
			else if (data.type == 3)
			{
				obj.transform.Find("2/kuangkuang/laba2").gameObject.SetActive(true);
				obj.transform.Find("2/kuangkuang/kuangself32").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself2").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself41").gameObject.SetActive(true);
				spr = obj.transform.Find("2/kuangkuang/kuangself41").GetComponent<UISprite>();
			}
			else
			{
				obj.transform.Find("2/kuangkuang/laba2").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself41").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself32").gameObject.SetActive(false);
				obj.transform.Find("2/kuangkuang/kuangself2").gameObject.SetActive(true);
				obj.transform.Find("2/3333").localPosition += new Vector3(10, 0, 0);
				spr = obj.transform.Find("2/kuangkuang/kuangself2").GetComponent<UISprite>();
			}

			// The local player's bubble is anchored TopRight, so it grows toward the left.
			spr.pivot = UIWidget.Pivot.TopRight;
			
			UILabel lab = obj.transform.Find("2/3333").GetComponent<UILabel>();
			
			lab.pivot = UIWidget.Pivot.TopLeft;
			lab.overflowMethod = UILabel.Overflow.ResizeHeight;
			lab.text = data.content;
			lab.ProcessAndRequest();

			GameObject emojiObj = UILabel.dealPos(lab, data.content, true, "[0000ff]");

			// For a one-line message, the label is resized freely under a TopRight pivot so that
			// it keeps its right edge, then set back to TopLeft. Any emoji overlay moves right by
			// the width lost: 400 to 150 moves it 250.
			if (lab.height <= 24)
			{
				int tempWidth = lab.width;

				lab.pivot = UIWidget.Pivot.TopRight;
				lab.overflowMethod = UILabel.Overflow.ResizeFreely;
				lab.ProcessAndRequest();
				lab.pivot = UIWidget.Pivot.TopLeft;

				if (emojiObj != null)
				{
					emojiObj.transform.localPosition += new Vector3(tempWidth - lab.width, 0, 0);
				}
			}

			if (emojiObj != null)
			{
				Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(lab.transform, true).size;
				spr.width = (int)size.x + 60;
				spr.height = (int)size.y + 36;
			}
			else
			{
				spr.width = lab.width + 60;
				spr.height = lab.height + 36;
			}
			
			UITool.ChangeSprIcon(obj.transform.Find("2/icon").GetComponent<UISprite>(), data.icon);

			if (data.attachmentId > 0 || data.type == 2 || data.type == 5)
			{
				UITool.AddBoxCollider(spr.transform);

				spr.depth += 2;
				lab.depth += 2;

				UIEventListener.Get(spr.gameObject).onClick = _obj =>
				{
					long time = long.Parse(_obj.transform.parent.parent.parent.name);
					
					openChatData(time);
				};
			}

		}

		// Shows the time row when AddMes, or the data it came from, set isShowtime.
		if (data.isShowtime)
		{
			obj.transform.Find("di2").gameObject.SetActive(true);
			obj.transform.Find("riqi3").gameObject.SetActive(true);
			obj.transform.Find("riqi3").GetComponent<UILabel>().text = TimeTools.GetTime2(data.time);
		}
		else
		{
			obj.transform.Find("di2").gameObject.SetActive(false);
			obj.transform.Find("riqi3").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// When the input text differs from the saved draft, or forceRefresh is set, this rebuilds the
	/// dealPos overlay and replaces each surrogate code unit in the label with two spaces. It then
	/// saves the text as the draft for this chat id and clears forceRefresh.
	/// </summary>
	private void RefreshInputBox()
	{
		string content = m_Input1.GetComponent<UIInput>().value;
		UILabel lbl = m_Lbl1.GetComponent<UILabel>();

		if (m_Data != null && s_Draft.ContainsKey(m_Data.id))
		{
			if (s_Draft[m_Data.id] != content || forceRefresh)
			{
				if (m_Lbl1.Find("dealPos") != null)
				{
					GameObject.Destroy(m_Lbl1.Find("dealPos").gameObject);
				}

				GameObject ObjDeal = UILabel.dealPos(lbl, lbl.text, false, "[0000ff]");

				if (ObjDeal != null)
				{
					ObjDeal.transform.parent = lbl.transform;
				}
				
				lbl.text = Regex.Replace(lbl.text, @"\p{Cs}", "  ");
			}

			s_Draft[m_Data.id] = content;
			forceRefresh = false;
		}
		
		// Past a height of 48, the label is re-anchored BottomLeft and moved down 24 so that
		// further lines grow upward inside the clipped box. The Left pivot check makes this happen
		// only once, until a send resets the pivot.
		if (lbl.GetComponent<UILabel>().height > 48 && lbl.GetComponent<UILabel>().pivot ==
		    UIWidget.Pivot.Left)
		{
			Vector3 p1 = lbl.transform.localPosition;

			lbl.GetComponent<UILabel>().pivot = UIWidget.Pivot.BottomLeft;
			lbl.transform.localPosition = new Vector3(lbl.transform.localPosition.x, p1.y - 24, 0);
		}
	}

	/// <summary>
	/// Appends an incoming message to page 1 of m_Data. When page 1 is built, it also adds a bubble
	/// under m_LowObj. The time row is hidden only when TimeTools.GetSpanTime gives less than 600
	/// between the last page 1 message and this one.
	/// </summary>
	public void AddMes(ChatContentInfo data)
	{
		bool isShowTime;

		if (m_Data.chatlist.ContainsKey(1) && m_Data.chatlist[1].Count > 0 &&
		    TimeTools.GetSpanTime(m_Data.chatlist[1][m_Data.chatlist[1].Count - 1].time, data.time) < 600)
		{
			isShowTime = false;
		}
		else
		{
			isShowTime = true;
		}

		ChatData daa = ChatData.CreateData(data, isShowTime);

		if (m_Data.chatlist.ContainsKey(1))
		{
			m_Data.chatlist[1].Add(daa);
		}
		else
		{
			m_Data.chatlist.Add(1, new List<ChatData>() { daa });
		}

		// If other pages are built but page 1 is not, the message is only stored. The jump-down
		// button appears, and gotolast rebuilds page 1 when pressed.
		if (m_ObjList.Count > 0 && !m_ObjList.ContainsKey(1))
		{
			transform.Find("thirdPanel/xiangxia").gameObject.SetActive(true);
			return;
		}

		GameObject obj = transform.Find("sc/ScrollView/item").gameObject;
		GameObject item = createObj(obj, daa, 1);

		if (!m_ObjList.ContainsKey(1))
		{
			m_ObjList.Add(1, new List<GameObject>());
		}

		m_ObjList[1].Add(item);

		if (m_LowObj != null)
		{
			// The spacing here is the previous item's collider height plus 20, rather than the new
			// item's height.
			item.transform.localPosition = m_LowObj.transform.localPosition - new
				Vector3(0, m_LowObj.GetComponent<BoxCollider>().size.y + 20, 0);

			{
				float dis = item.transform.localPosition.y - m_ScObj.GetComponent<UIPanel>().clipOffset.y;
				float scHeight = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
				float objHight = item.GetComponent<BoxCollider>().size.y;

				if (dis - objHight / 2f < -scHeight / 2f)
				{
					Vector3 sp = UIFactory.GetUICamera().WorldToViewportPoint(m_LowObj.transform.position);

					// If someone else's message arrives while the previous bottom item is at or
					// below the viewport's lower edge, only the jump-down button is shown.
					// Otherwise the view scrolls down over 0.5 s.
					if (data.roleid != PlayerData.Roleid && sp.y <= 0f)
					{
						transform.Find("thirdPanel/xiangxia").gameObject.SetActive(true);
					}
					else
					{
						iAction.AddAction(m_ScObj, new ActionScrvMoveBy(0.5f, new Vector3(0, dis + scHeight / 2f 
							- objHight + 40f)));
					}
				}
			}
		}
		else
		{
			item.transform.localPosition = transform.Find("sc/ScrollView/item").localPosition;
		}

		m_LowObj = item;

		// Updates the last-message summary for type 3 or type 2 chat, then notifies PlayerData
		// listeners.
		if (m_Type == 3)
		{
			PlayerData.WorldChat.lastContentroleName = data.name;
			PlayerData.WorldChat.lastContent = data.content;
			PlayerData.WorldChat.contentTime = ServerData.SystemTime;
		}
		else if (m_Type == 2 && PlayerData.MyAlliance != null)
		{
			PlayerData.MyAlliance.chatinfo.lastContentroleName = data.name;
			PlayerData.MyAlliance.chatinfo.lastContent = data.content;
			PlayerData.MyAlliance.chatinfo.contentTime = ServerData.SystemTime;
		}

		PlayerData.DataHasChanged();
	}

	/// <summary>
	/// Sets an attachment and sends content straight away. sendMes clears the attachment in its
	/// success callback.
	/// </summary>
	public void AddAttach(long id, long time, string content)
	{
		m_AttachId = id;
		m_AttachTime = time;

		m_Input1.GetComponent<UIInput>().value = content;

		sendMes();
	}

	/// <summary>
	/// Hides object.GetType only for calls made through a UI_MainChat-typed reference. Called
	/// through object, it still returns the runtime Type.
	/// </summary>
	public int GetType()
	{
		return m_Type;
	}

	/// <summary>
	/// For types 3 and 2, shows the active tab's anniu1 and the other tab's anniu2, shows dier and
	/// hides dierhong. dier/anniu is enabled only for type 3, and any other type changes only
	/// m_Type and CurPage.
	/// </summary>
	void RefreshType(int type)
	{
		m_Type = type;
		CurPage = type;

		switch (type)
		{
			// 世界
			case 3:
				transform.Find("qundaoliaotiao/anniu2").gameObject.SetActive(false);
				transform.Find("qundaoliaotiao/anniu1").gameObject.SetActive(true);
				transform.Find("lianmengliaotian/anniu2").gameObject.SetActive(true);
				transform.Find("lianmengliaotian/anniu1").gameObject.SetActive(false);
				transform.Find("haoyouliaotian/dier").gameObject.SetActive(true);
				transform.Find("haoyouliaotian/dier/anniu").GetComponent<UIButton>().isEnabled = true;
				transform.Find("haoyouliaotian/dierhong").gameObject.SetActive(false);
			break;

			// 联盟
			case 2:
				transform.Find("qundaoliaotiao/anniu2").gameObject.SetActive(true);
				transform.Find("qundaoliaotiao/anniu1").gameObject.SetActive(false);
				transform.Find("lianmengliaotian/anniu2").gameObject.SetActive(false);
				transform.Find("lianmengliaotian/anniu1").gameObject.SetActive(true);
				transform.Find("haoyouliaotian/dier").gameObject.SetActive(true);
				transform.Find("haoyouliaotian/dier/anniu").GetComponent<UIButton>().isEnabled = false;
				transform.Find("haoyouliaotian/dierhong").gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Saves the open chat under the current m_Type, then undoes the static UIInput settings that
	/// Awake changed.
	/// </summary>
	void OnDestroy()
	{
		writeChatContentToLocal(m_Data, m_Type);

		UIInput.IMEType = 6;
		UIInput.ConfirmCallback = null;
	}
}
