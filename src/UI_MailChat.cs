/*
 * Shows a one-to-one mail chat as a scrolling list of message bubbles, split into pages of ten
 * messages with page 1 holding the latest. The static Create methods load the UI bundle, fetch
 * server messages while passing the latest cached time, merge them with the cache into a
 * MailChatData via CreateData, and hand it to Init, which builds one page plus two neighbouring
 * pages. Update then keeps a sliding window of three built pages as the user scrolls: it destroys
 * the page at one end and builds one at the other, with m_TopObj and m_LowObj as the stacking
 * anchors. On destroy, up to 500 latest messages are written back to a JSON file for this role and
 * chat, and unsent input survives in s_Draft.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UI_MailChat : MonoBehaviour
{
	/// <summary>
	/// Draft input per rolename, kept across instances of this UI; Init restores it and
	/// RefreshInputBox keeps it in step with the input box.
	/// </summary>
	public static  Dictionary<string,string>  s_Draft = new Dictionary<string,string>();

	/// <summary>
	/// Frame counter driving the every-fifth-frame input refresh in Update.
	/// </summary>
	private long m_Ticks;
	/// <summary>
	/// Built message objects per page, each list ordered bottom to top (index 0 is the latest,
	/// lowest bubble); Update relies on this order for its scroll thresholds.
	/// </summary>
	private Dictionary<int,List<GameObject>> m_ObjList = new Dictionary<int, List<GameObject>>();

	/// <summary>
	/// Per-page container objects that parent the bubbles, so destroying one removes that page's
	/// bubbles with it.
	/// </summary>
	private Dictionary<int,GameObject> m_PageDict = new Dictionary<int,GameObject>();

	/// <summary>
	/// Flattens every page into one list, sorts it latest first, keeps the first 500 and writes it
	/// as a single JSON line. A null chatlist writes an empty list. The file name joins role id and
	/// chat id as text, e.g. role 12 and chat 345 give "12345_chatcontent.txt", and
	/// openChatContentFromLocal must build the same path.
	/// </summary>
	private static void writeChatContentToLocal( MailChatData _info, long id)
	{
		List<ChatData> chatdatatoserver = new List<ChatData>();

		if (_info.chatlist != null) {
			List<int> lkeys = new List<int>(_info.chatlist.Keys);
			for(int j = 0;j < lkeys.Count;j++)
			{
				for(int k = 0; k < _info.chatlist[lkeys[j]].Count; k++)
				{
					chatdatatoserver.Add(_info.chatlist[lkeys[j]][k]);
				}
			}
			chatdatatoserver.Sort(SortChatData);
		}
		
		ContentLocalData cd = new ContentLocalData();
		cd.chatlist = chatdatatoserver;
		if(cd.chatlist.Count>500)
		{
			// Because the list is sorted latest first, truncation drops the oldest entries beyond
			// 500.
			cd.chatlist.RemoveRange(500, cd.chatlist.Count - 500);
		}
		string filepath = MemTools.s_MemPath + "/" + PlayerData.Roleid + id + "_chatcontent.txt";
		List<string> str   = new List<string>();
		str.Add(GameJson.ToJson(cd));

		MemTools.WriteLinesToFile(filepath, str); 
	}

	/// <summary>
	/// Reads back the single JSON line written by writeChatContentToLocal; a missing file, an empty
	/// list or an empty first line returns null.
	/// </summary>
	private static ContentLocalData openChatContentFromLocal(long id)
	{
		string filepath = MemTools.s_MemPath + "/" + PlayerData.Roleid + id + "_chatcontent.txt";

		List <string> strlist= MemTools.ReadLinesFromFile(filepath);
		ContentLocalData cd = null;
		if(strlist != null && strlist.Count>0 && strlist[0] != null && strlist[0] != string.Empty)
		{
			cd =GameJson.ToObject<ContentLocalData>(strlist[0]);
			return cd;
		}
	    return null;
	}

	/// <summary>
	/// Data for a role with no server history; only rolename and isover are filled.
	/// </summary>
	public static MailChatData CreateData(string rolename)
	{
		MailChatData data = new MailChatData();
		data.rolename = rolename;
		data.isover = true;
		return data;
	}

	/// <summary>
	/// Builds paged chat data from server messages plus cached ones. Server messages are sorted
	/// earliest first so each can be compared with the one before: the first always shows its
	/// timestamp, later ones only when the gap reaches 60 after the division noted below (a raw
	/// span of 600). maxTime takes the earliest server time. The list is then sorted latest first,
	/// cached messages (also latest first) are appended after it, and the result is cut into pages
	/// of ten keyed from page upward. Example: 23 messages with page 1 give pages 1 and 2 of ten
	/// and page 3 of three.
	/// </summary>
	public static MailChatData CreateData(ChatDetailInfo info, int page, ContentLocalData localData)
	{
		MailChatData data = new MailChatData();
		data.id = info.chatID;
		data.maxPage = page;
		data.rolename = info.roleName;
		
		List<ChatData> cdList = new List<ChatData>();
		info.chatContentList.Sort(SortChatContent);
		for(int i = 0; i < info.chatContentList.Count; i++)
		{
			bool isShowtime = true;
			if(i > 0)
			{
				int  span = TimeTools.GetSpanTime(info.chatContentList[i-1].time, info.chatContentList[i].time);
				if(span / 10 < 60)//服务器供应的时间需要除以10
				{
					isShowtime=false;
				}
			}
			ChatData cd = ChatData.CreateData(info.chatContentList[i], isShowtime);
			
			if(i == 0)
			{
				data.maxTime = info.chatContentList[i].time;
			}
			cdList.Add(cd);
		}
		
		cdList.Sort(SortChatData);
		
		if(localData != null && localData.chatlist.Count>0)
		{
			localData.chatlist.Sort(SortChatData);
			cdList.AddRange(localData.chatlist);
		}

		List<ChatData> newdata = new List<ChatData>();
		// Every tenth index closes the current page before adding, so index 10 starts the second
		// page.
		for (int j = 0; j < cdList.Count; j++) {
			if (j > 0 && j % 10 == 0) {
				data.chatlist.Add (page, newdata);
				page++ ;
				newdata = new List<ChatData> ();
			}
			newdata.Add (cdList [j]);
		}

		// The trailing partial page is kept; with no messages at all no page is added.
		if (newdata.Count > 0) {
			data.chatlist.Add (page, newdata);
		}
		
		return data;
	}
	
	
	/// <summary>
	/// Ascending by time, used before the gap check in CreateData.
	/// </summary>
	public static int SortChatContent(ChatContentInfo a, ChatContentInfo b)
	{
		if(a.time > b.time)
		{
			return 1;
		}
		else if(a.time == b.time)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}
	
	/// <summary>
	/// Ascending by time.
	/// </summary>
	public static int SortChatDataUp(ChatData a, ChatData b)
	{
		if(a.time > b.time)
		{
			return 1;
		}
		else if(a.time == b.time)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}
	
	/// <summary>
	/// Descending by time: the latest message sorts first, which the paging and the 500-entry
	/// truncation rely on.
	/// </summary>
	public static int SortChatData(ChatData a, ChatData b)
	{
		if(a.time < b.time)
		{
			return 1;
		}
		else if(a.time == b.time)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}


	/// <summary>
	/// Current chat data; set by Create before Init and saved in OnDestroy.
	/// </summary>
	MailChatData m_Data;


	/// <summary>
	/// Persists the loaded messages and resets the global IME type and back-key handler that Awake
	/// and Start changed.
	/// </summary>
	void OnDestroy()
	{
		writeChatContentToLocal(m_Data,  m_Data.id);
		UIInput.IMEType = 6;
		UIFactory.BackKeyCallback  = null;
	}
	
	/// <summary>
	/// Opens an existing chat. The latest cached time is sent as lastreadtime (0 when nothing is
	/// cached), and the number of messages in the reply becomes the unread count. Once the bundle
	/// loads and the server replies, the UI is created, a non-empty roleName overrides the server's
	/// name, and the merged data is built starting at page 1.
	/// </summary>
	public static void Create(long id, string roleName, System.Action callback)
	{
		ContentLocalData localData = openChatContentFromLocal(id);
		long lastreadtime = 0;
		if(localData != null && localData.chatlist.Count>0)
		{
			localData.chatlist.Sort(SortChatData);
			lastreadtime = localData.chatlist[0].time;
		}
			
		CoroutineHost c = CoroutineHost.GetCoroutineHost();
		
		List<string> names = new List<string>();
		names.Add(UIFactory.GetResPath<UI_MailChat>());
		c.StartCoroutine(ResourceMgr.LoadResBundle(names,new LoadAssetBundle_Callback( ()=>{
			CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.OpenChatInfo(id,lastreadtime , 1, (ChatDetailInfo _info, long time)=>{
				UI_MailChat child = UIFactory.CreateGetUI<UI_MailChat>(null, false);
				
				if(roleName!= string.Empty)
				{
					_info.roleName = roleName;
				}

				int unreadCnt = _info.chatContentList.Count;
				child.m_Data = CreateData( _info, 1 , localData);
				
				child.Init(child.m_Data , unreadCnt);
				callback();
			}));
		} ), true));
	}
	
	/// <summary>
	/// Opens a chat with no id and no history; sendMes later stores the group id returned by the
	/// server.
	/// </summary>
	public static void Create(string roleName, System.Action callback)
	{

		CoroutineHost c = CoroutineHost.GetCoroutineHost();
		List<string> resNames = new List<string>();
		resNames.Add(UIFactory.GetResPath<UI_MailChat>());
		
		c.StartCoroutine(ResourceMgr.LoadResBundle(resNames,new LoadAssetBundle_Callback( ()=>{

			UI_MailChat child = UIFactory.CreateGetUI<UI_MailChat>(null, false);
	
			child.Init(CreateData(roleName), 0);
			callback();
		} ), true));
	}
	
	/// <summary>
	/// 0 and string.Empty mean no chat is loaded.
	/// </summary>
	public long GetCurGroupId()
	{
		if(m_Data != null){
			return m_Data.id;
		}
		return 0;
	}
	
	public string GetCurRoleName()
	{
		if(m_Data != null)
		{
			return m_Data.rolename;
		}
		return string.Empty;
	}



	/// <summary>
	/// Scrolls to the latest bubble.
	/// </summary>
	void gotolast()
	{
		if(m_LowObj == null)
		{
			return;
		}
		// If page 1 is not built, the view is rebuilt around it (Init with isUp true also builds
		// pages 2 and 3 above it), and the scroll view position and clip offset are both shifted
		// by 100.
		if( m_PageDict.ContainsKey (1) == false)
		{
			m_Data.maxPage = 1;
			Init(m_Data, 0);
			
			transform.Find("sc/ScrollView").localPosition  -= new Vector3(0,-100,0);
			transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset  += new Vector2(0,100);
			
		}
		transform.Find("thirdPanel/xiangxia").gameObject.SetActive(false);
		// y is the bottom bubble's centre relative to the clip centre; if its lower edge lies
		// below the clip's lower edge -H/2, the view is animated over 0.5 s by y+H/2-lowobjH+40.
		// Example: H 800, y -500 and height 60 give a move of -500+400-60+40 = -120.
		float y = m_LowObj.transform.localPosition.y - m_ScObj.GetComponent<UIPanel>().clipOffset.y;
		float H = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
		float lowobjH = m_LowObj.GetComponent<BoxCollider>().size.y;
		if(y-lowobjH/2f < - H/2f)
		{
			ActionBase iAct = new ActionScrvMoveBy(0.5f, new Vector3(0,y+H/2f-lowobjH+40,0));
			iAction.AddAction(m_ScObj, iAct);
		}
	}

	/// <summary>
	/// Caches UI parts, wires the buttons and computes the paging thresholds; Init relies on
	/// m_Input1 and m_ScObj set here.
	/// </summary>
	void Awake()
	{
		List<UIAnchor> l = new List<UIAnchor>();
		l.Add(transform.Find("toubu").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(l, this.gameObject, null, true);
		
		UIEventListener.Get(transform.Find("haoyouliaotian/disan/anniu").gameObject).onClick = delegate(GameObject cobj){
			UI_MailInsertReport.Create();
		};
		
		UIEventListener.Get(transform.Find("haoyouliaotian/diyi/anniu").gameObject).onClick = (GameObject cobj)=>{
			sendMes();
		};
		
		UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = delegate(GameObject cobj){
			UITool.ReturnLastUI(null);
		};
		
		transform.Find("toubu/haoyourukou").gameObject.SetActive(false);
		
		// This IME type holds while the chat is open; OnDestroy sets it back to 6.
		UIInput.IMEType = 4;
		
		m_Lbl1 = transform.Find("haoyouliaotian/input/3333");
		m_Lbl1.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		m_Lbl1.GetComponent<UILabel>().text = string.Empty;
		
		
		m_Input1 = transform.Find("haoyouliaotian/input/inputBox");
		m_Input1.Find("Label").gameObject.SetActive(false);
		
		m_Input1.GetComponent<UIInput>().keyboardType =  UIInput.KeyboardType.Default;
		m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
		// Caps each message at 500 characters.
		m_Input1.GetComponent<UIInput>().characterLimit = 500;
		m_Input1.GetComponent<UIInput>().label = m_Lbl1.GetComponent<UILabel>();
		
		// Soft-clips the input panel to the background sprite so long input stays inside the box.
		UIPanel tmpPanel1 = transform.Find("haoyouliaotian/input").GetComponent<UIPanel>();
		tmpPanel1.clipping = UIDrawCall.Clipping.SoftClip;
		
		tmpPanel1.baseClipRegion = new Vector4(0,0,transform.Find("haoyouliaotian/input/inputBox/Background").GetComponent<UISprite>().width,transform.Find("haoyouliaotian/input/inputBox/Background").GetComponent<UISprite>().height);
		
		transform.Find("sc/ScrollView/aaa").GetComponent<BoxCollider>().enabled = false;
		m_ScY = transform.Find("sc/ScrollView").localPosition.y;
		m_ScObj = transform.Find("sc/ScrollView").gameObject;
		
		UIEventListener.Get(transform.Find("thirdPanel/xiangxia/new").gameObject).onClick = delegate(GameObject cobj){
			gotolast();
		};
		
		// Unread banner: jumps to the highest-numbered (earliest) page. If that page isn't built,
		// Init rebuilds around it with isUp false so the two newer pages below get built, then the
		// view scrolls toward m_TopObj by y-H/2+topobjH-40.
		UIEventListener.Get(transform.Find("thirdPanel/weidu/weiduk").gameObject).onClick = delegate(GameObject cobj){
			
			List<int> lkeys = new List<int>(m_Data.chatlist.Keys);
			lkeys.Sort(sortPage);
			if( m_PageDict.ContainsKey (lkeys[lkeys.Count-1]) == false)
			{
				m_Data.maxPage = lkeys[lkeys.Count-1];
				Init(m_Data, 0,false);
			}
			transform.Find("thirdPanel/weidu").gameObject.SetActive(false);

			float y = m_TopObj.transform.localPosition.y - m_ScObj.GetComponent<UIPanel>().clipOffset.y;
			float H = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
			float topobjH = m_TopObj.GetComponent<BoxCollider>().size.y;
			ActionBase iAct = new ActionScrvMoveBy(0.5f, new Vector3(0,y-H/2f+topobjH-40,0));
			iAction.AddAction(m_ScObj, iAct);
		};

		this.transform.Find("thirdPanel/weidu").gameObject.SetActive(false);
		this.transform.Find("thirdPanel/xiangxia").gameObject.SetActive(false);
		
		// A temporary marker turns two layout positions into screen points: one above the item
		// template by three quarters of the clip region's y, one below "aaa" by the same amount.
		// Update compares bubble screen positions with these to decide when to build the next
		// page; the marker is destroyed afterwards.
		GameObject newObj = new GameObject();
		newObj.transform.parent = this.transform.Find("sc/ScrollView");
		newObj.transform.localScale = new Vector3(1,1,1);
		newObj.transform.localPosition = this.transform.Find("sc/ScrollView/item").localPosition + new Vector3(0,transform.Find("sc/ScrollView").GetComponent<UIPanel>().baseClipRegion.y/4.0f*3.0f,0);
		m_MaxCreatePos = UIFactory.GetUICamera().WorldToScreenPoint (newObj.transform.position);
		
		newObj.transform.localPosition = this.transform.Find("sc/ScrollView/aaa").localPosition - new Vector3(0,transform.Find("sc/ScrollView").GetComponent<UIPanel>().baseClipRegion.y/4.0f*3.0f,0);
		m_MinCreatePos = UIFactory.GetUICamera().WorldToScreenPoint (newObj.transform.position);
		GameObject.Destroy(newObj);
	}
	
	/// <summary>
	/// Layers the input (+2), back button (+3) and overlay panel (+4) above this panel, and makes
	/// the back key close this UI.
	/// </summary>
	void Start()
	{
		transform.Find("fanhui").GetComponent<UIPanel>().depth = this.transform.GetComponent<UIPanel>().depth + 3;
		
		transform.Find("thirdPanel").GetComponent<UIPanel>().depth = this.transform.GetComponent<UIPanel>().depth + 4;
		
		UIPanel tmpPanel1 = transform.Find("haoyouliaotian/input").GetComponent<UIPanel>();
		
		tmpPanel1.depth = this.transform.GetComponent<UIPanel>().depth + 2;

		UIFactory.BackKeyCallback  = delegate(){
			UIFactory.DestroyUI<UI_MailChat>();
			UITool.ReturnLastUI(null);
		};
	}
	
	/// <summary>
	/// Ascending page numbers.
	/// </summary>
	private static int sortPage(int a, int b)
	{
		if(a > b)
		{
			return 1;
		}
		else if(a == b)
		{
			return 0;
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Every frame: refreshes the input every fifth tick, lifts the whole UI above the on-screen
	/// keyboard, and slides the three-page window.
	/// </summary>
	void Update()
	{
		if(m_Ticks % 5 ==0)
		{//定时处理

			RefreshInputBox();
		}

		// Keyboard pixels are scaled to a 1136-unit screen height, so a 568 px keyboard on a 2272
		// px screen gives 284. While it is shown, gotolast runs each frame to keep the latest
		// bubble visible.
		int  keyboardSize = (int)((float)MoblieInterFace.PluginGetKeyBoardSize() / (float)Screen.height * (float)1136);
		
		this.transform.localPosition = new Vector3(0,keyboardSize,0);
		
		if(keyboardSize > 0){
			gotolast();
		}
		
		m_Ticks++;
		
		List<int> lkeys = new List<int>(m_ObjList.Keys);
		
		// Paging runs only with at least three pages built. After the sort, lkeys[0] is the
		// lowest-numbered (latest) page at the bottom, and lkeys[2] the third.
		if(lkeys.Count > 2)
		{
			bool alreadyCreate = false;
			lkeys.Sort(sortPage);
			
			// Scrolling toward newer messages: once the bottom bubble of lkeys[0] rises above
			// m_MinCreatePos and a newer page exists, the page two above is destroyed and the
			// newer page built below. Example: built pages 3, 4, 5 become 2, 3, 4, and m_TopObj
			// moves to the top bubble of page 4.
			if(lkeys[0] > 1)
			{
				if(m_ObjList[lkeys[0]].Count > 0)
				{
					Vector3 firstV3 = UIFactory.GetUICamera().WorldToScreenPoint(m_ObjList[lkeys[0]][0].transform.position);
					if(firstV3.y > m_MinCreatePos.y)
					{
						if(m_Data.chatlist.ContainsKey(lkeys[0]-1))
						{
							if(m_PageDict.ContainsKey(lkeys[0]+2))
							{
								GameObject.Destroy(m_PageDict[lkeys[0]+2]);
								m_PageDict.Remove(lkeys[0]+2);
							}
							if(m_ObjList.ContainsKey(lkeys[0]+2))
							{
								m_ObjList.Remove(lkeys[0]+2);
							}
							CreateNewPage2( m_Data.chatlist[lkeys[0]-1], lkeys[0]-1);
							alreadyCreate = true;
							m_TopObj = m_ObjList[lkeys[0]+1][m_ObjList[lkeys[0]+1].Count-1];
						}
					}
				}
			}
			
			// Scrolling toward older messages, checked only if nothing was built this frame: once
			// the top bubble of lkeys[2] drops below m_MaxCreatePos and an older page exists, the
			// page two below is destroyed and the older one built on top. Example: pages 1, 2, 3
			// become 2, 3, 4, and m_LowObj moves to the bottom bubble of page 2.
			if(!alreadyCreate)
			{
				if(m_ObjList[lkeys[2]].Count > 0)
				{
					Vector3 nearV3 = UIFactory.GetUICamera().WorldToScreenPoint(m_ObjList[lkeys[2]][m_ObjList[lkeys[2]].Count-1].transform.position);

					if(nearV3.y < m_MaxCreatePos.y)
					{
						if(m_Data.chatlist.ContainsKey(lkeys[2]+1))
						{
							if(m_PageDict.ContainsKey (lkeys[2]-2) )
							{
								GameObject.Destroy(m_PageDict[lkeys[2]-2]);
								m_PageDict.Remove(lkeys[2]-2);
							}
							if( m_ObjList.ContainsKey(lkeys[2]-2))
							{
								m_ObjList.Remove(lkeys[2]-2);
							}
							CreateNewPage1( m_Data.chatlist[lkeys[2]+1],lkeys[2]+1);
							alreadyCreate = true;
							m_LowObj = m_ObjList[lkeys[2]-1][0];
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sends the input text with any pending attachment. On success the server's group id becomes
	/// the chat id, the link overlay under the input label is removed, and the input and attachment
	/// are cleared.
	/// </summary>
	void sendMes()
	{
		
		StartCoroutine(NetCmd.SendChat(m_Input1.GetComponent<UIInput>().value,  m_Data.rolename, 1, m_AttachId, m_AttachTime, (long groupid)=>{

			ChatContentInfo ccInfo = new ChatContentInfo();
			ccInfo.icon = PlayerData.Icon;
			ccInfo.time = ServerData.SystemTime;
			ccInfo.roleid = PlayerData.RoleInfo.roleId;
			ccInfo.attachmentId = m_AttachId;
			if(ccInfo.attachmentId > 0){
				ccInfo.type = 1;
			}else{
				ccInfo.type = 0;
			}
			
			// Read before the input is cleared below, so it holds the sent text.
			ccInfo.content = m_Input1.GetComponent<UIInput>().value;
			
			m_Data.id = groupid;
			
			if(m_Input1.GetComponent<UIInput>().label.transform.Find("dealPos") != null)
			{
				GameObject.Destroy(m_Input1.GetComponent<UIInput>().label.transform.Find("dealPos").gameObject);
			}
			
			m_Input1.GetComponent<UIInput>().value = string.Empty;
			m_AttachId = 0;
			m_AttachTime = 0;
		}));
	}
	
	/// <summary>
	/// Builds an older page above m_TopObj. Bubbles come latest first, so each is stacked on the
	/// previous top by its own collider height plus 20, and m_TopObj ends on the page's earliest
	/// bubble. Empty pages aren't registered.
	/// </summary>
	private void CreateNewPage1(List<ChatData> cdList, int page)
	{
		GameObject obj = this.transform.Find("sc/ScrollView/item").gameObject;
		
		List<GameObject> objlist = new List<GameObject>();
		for(int i = 0; i < cdList.Count ; i++)
		{
			GameObject newObj = createObj(obj, cdList[i], page);
			
			objlist.Add(newObj);
			newObj.transform.localPosition = m_TopObj.transform.localPosition + new Vector3(0,newObj.GetComponent<BoxCollider>().size.y + 20 , 0);
			
			m_TopObj = newObj;
		}
		if(cdList.Count > 0)
		{
			m_ObjList.Add(page, objlist);
		}
	}
	
	/// <summary>
	/// Builds a newer page below m_LowObj. The list is sorted latest first in place, then walked
	/// from its earliest entry so each bubble hangs below the previous lowest, leaving m_LowObj on
	/// the latest. Reversing afterwards keeps index 0 as the bottom bubble, matching the other
	/// pages.
	/// </summary>
	private void CreateNewPage2(List<ChatData> cdList, int page)
	{
		cdList.Sort(SortChatData);
		GameObject obj = this.transform.Find("sc/ScrollView/item").gameObject;
		
		List<GameObject>objlist = new List<GameObject>();
		for(int i = cdList.Count - 1; i >=0 ; i--)
		{
			GameObject newObj = createObj(obj, cdList[i], page);
			
			objlist.Add(newObj);
			newObj.transform.localPosition = m_LowObj.transform.localPosition - new Vector3(0,newObj.GetComponent<BoxCollider>().size.y + 20 , 0);
			
			m_LowObj = newObj;
		}
		
		if(cdList.Count > 0)
		{
			objlist.Reverse();
			m_ObjList.Add(page, objlist);
		}
	}
	
	/// <summary>
	/// Rebuilds the view around data.maxPage, which must be a chatlist key whenever chatlist is not
	/// empty. Earlier bubbles are destroyed, the role's draft is restored, and that page is stacked
	/// upward from "aaa" with its latest bubble at the bottom. If the stack's top falls below the
	/// item template, all bubbles are lifted to align it. isUp true then builds the two older pages
	/// above; false builds the two newer pages below.
	/// </summary>
	void Init(MailChatData data , int unreadCnt, bool isUp = true)
	{
		m_Data = data;
		
		if(s_Draft.ContainsKey(data.rolename) == false)
		{
			s_Draft.Add(data.rolename, string.Empty);
		}
		else
		{
			// A returning role's draft forces RefreshInputBox to rebuild the input overlay even if
			// the text matches.
			forceRefresh = true;
		}
		m_Input1.GetComponent<UIInput>().value = s_Draft[data.rolename];

		transform.Find("toubu/haoyoumingc").GetComponent<UILabel>().text = data.rolename;
		
		GameObject preObj = null;
		
		List<int> lkeys = new List<int>(m_ObjList.Keys);
		for(int i = 0; i < lkeys.Count; i++)
		{
			for(int j = 0 ; j < m_ObjList[lkeys[i]].Count; j++)
			{
				GameObject.Destroy(m_ObjList[lkeys[i]][j]);
			}
		}
		m_ObjList.Clear();
		
		GameObject obj = this.transform.Find("sc/ScrollView/item").gameObject;
		obj.SetActive(false);
		if(data.chatlist.Count > 0)
		{
			int nowCnt = data.chatlist[data.maxPage].Count;
			
			List<GameObject>objlist = new List<GameObject>();
			float charheight = 0f;
			for(int i = 0; i < nowCnt; i++)
			{
				GameObject newObj = createObj(obj, data.chatlist[data.maxPage][i], data.maxPage);
				objlist.Add(newObj);
				if(preObj == null)
				{
					m_LowObj = newObj;
					newObj.transform.localPosition = new Vector3(obj.transform.localPosition.x,  this.transform.Find("sc/ScrollView/aaa").transform.localPosition.y , obj.transform.localPosition.z);
				}
				else 
				{
					newObj.transform.localPosition = preObj.transform.localPosition + new Vector3(0,preObj.GetComponent<BoxCollider>().size.y + 20 , 0);
				}
				charheight += NGUIMath.CalculateRelativeWidgetBounds(newObj.transform, true).size.y;
				preObj = newObj;
			}
			m_TopObj = preObj;

			if(m_TopObj.transform.localPosition.y < this.transform.Find("sc/ScrollView/item").localPosition.y)
			{
				for(int i = 0; i < objlist.Count; i++)
				{
					objlist[i].transform.localPosition = objlist[i].transform.localPosition + new Vector3(0, this.transform.Find("sc/ScrollView/item").localPosition.y - m_TopObj.transform.localPosition.y ,0);
				}
			}

			float y = m_LowObj.transform.localPosition.y - m_ScObj.GetComponent<UIPanel>().clipOffset.y;
			float H = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
			float lowobjH = m_LowObj.GetComponent<BoxCollider>().size.y;
			// Same bottom-edge test as gotolast, but the scroll is nearly instant (0.01 s).
			if(y-lowobjH/2f < - H/2f)
			{
				ActionBase iAct = new ActionScrvMoveBy(0.01f, new Vector3(0,y+H/2f-lowobjH + 40,0));
				iAction.AddAction(m_ScObj, iAct);
				this.transform.Find("sc/ScrollView/aaa").gameObject.SetActive(false);
			}
			m_ObjList.Add(data.maxPage , objlist);
			
			
			// The unread banner appears only for more than seven unread messages.
			if(unreadCnt > 7)
			{
				transform.Find("thirdPanel/weidu").gameObject.SetActive(true);
				transform.Find("thirdPanel/weidu/weiduxx").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("unreadMes"), unreadCnt);
			}
			
			if(isUp)
			{
				if(data.chatlist.ContainsKey(data.maxPage+1))
				{
					CreateNewPage1(data.chatlist[data.maxPage+1], data.maxPage+1);
				}
				if(data.chatlist.ContainsKey(data.maxPage+2))
				{
					CreateNewPage1(data.chatlist[data.maxPage+2] , data.maxPage+2);
				}
			}
			else
			{
				if(data.chatlist.ContainsKey(data.maxPage-1))
				{
					CreateNewPage2(data.chatlist[data.maxPage-1],  data.maxPage-1);
				}
				if(data.chatlist.ContainsKey(data.maxPage-2))
				{
					CreateNewPage2(data.chatlist[data.maxPage-2], data.maxPage-2);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Clones the hidden item template into the container for page, creating and registering that
	/// container on first use. The collider stays disabled but is sized to the filled widget
	/// bounds, and stacking uses that size as the bubble height.
	/// </summary>
	private GameObject createObj(GameObject obj , ChatData data, int page)
	{
		GameObject newObj = GameObject.Instantiate(obj) as GameObject;
		newObj.GetComponent<BoxCollider>().enabled = false;
		newObj.SetActive(true);
		GameObject iconObj = null;
		if(data.id == PlayerData.RoleInfo.roleId)
		{
			iconObj = newObj.transform.Find("1/icon").gameObject;
		}
		else
		{
			iconObj = newObj.transform.Find("2/icon").gameObject;
		}
		
		Transform pageTrans = obj.transform.parent.Find(page.ToString());
		if(pageTrans == null)
		{
			GameObject pageObj = new GameObject();
			pageObj.name = page.ToString();
			pageObj.transform.parent  = obj.transform.parent;
			pageObj.transform.localScale = new Vector3(1,1,1);
			pageObj.transform.localPosition = new Vector3(0,0,0);
			
			pageTrans = pageObj.transform;

			if(m_PageDict.ContainsKey(page) == false)
			{
				m_PageDict.Add(page, pageTrans.gameObject);
			}
		}
		
		newObj.transform.parent  = pageTrans;
		newObj.transform.localScale = new Vector3(1,1,1);
		
		setObj(newObj, data);
		
		
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(newObj.transform, true);
		newObj.GetComponent<BoxCollider>().size = new Vector3(bounds.size.x, bounds.size.y, 1);

		return newObj;
	}
	
	/// <summary>
	/// Fills one bubble: child "1" for other players' messages, "2" for the player's own. The
	/// object's name becomes the message time, which the click handlers parse back from parent
	/// names, so openOtherPlayer and openfightReport act on the first message found with that time.
	/// </summary>
	private void setObj(GameObject obj, ChatData data)
	{
		obj.name = data.time.ToString();
		if(data.id != PlayerData.RoleInfo.roleId)
		{
			obj.transform.Find("2").gameObject.SetActive(false);

			UILabel lbl = obj.transform.Find("1/233222").GetComponent<UILabel>();
			lbl.pivot = UIWidget.Pivot.TopLeft;
			lbl.overflowMethod = UILabel.Overflow.ResizeHeight;
			lbl.text = data.content;
			GameObject collObj = UILabel.dealPos(lbl, data.content, false, "[0000ff]");
			// A label at most 24 high is treated as a single line and resized freely so the bubble
			// shrinks to the text.
			if(lbl.height <= 24)
			{
				lbl.overflowMethod = UILabel.Overflow.ResizeFreely;
				lbl.ProcessAndRequest();
			}

			UISprite spr = obj.transform.Find("1/kuangkuang/kuangother2").GetComponent<UISprite>();
			spr.pivot = UIWidget.Pivot.TopLeft;

			if(collObj != null)
			{
				Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(collObj.transform, true);
				Vector3 v3 = bounds.size;
				// Bubble padding is 60 wider and 36 taller than the text, or than the link overlay
				// when dealPos made one.
				spr.width = (int)v3.x + 60;
				spr.height = (int)v3.y + 36;
			}
			else
			{
				spr.width = lbl.width + 60;
				spr.height = lbl.height + 36;
			}
			UITool.ChangeSprIcon(obj.transform.Find("1/icon").GetComponent<UISprite>(), data.icon);
			UITool.AddBoxCollider(obj.transform.Find("1/icon"));
			UIEventListener.Get(obj.transform.Find("1/icon").gameObject).onClick =(GameObject _obj)=>{
				// Path is icon, then "1", then the bubble, so the grandparent's name is the time.
				long _time = long.Parse(_obj.transform.parent.parent.name);
				openOtherPlayer(_time);
			};
			obj.transform.Find("1/fanyi1").gameObject.SetActive(false);

			if(data.attachmentId > 0)
			{
				UITool.AddBoxCollider(spr.transform);
				spr.depth += 10;
				lbl.depth += 10;
				UIEventListener.Get(spr.gameObject).onClick = (GameObject _obj)=>{
					// Path is bubble sprite, then "kuangkuang", then "1", then the bubble root,
					// three levels up.
					long _time = long.Parse(_obj.transform.parent.parent.parent.name);
					openfightReport(_time);
				};
			}
			
		}
		else
		{
			obj.transform.Find("1").gameObject.SetActive(false);
			UILabel lbl = obj.transform.Find("2/3333").GetComponent<UILabel>();
			lbl.pivot = UIWidget.Pivot.TopLeft;
			lbl.overflowMethod = UILabel.Overflow.ResizeHeight;
			lbl.text = data.content;
			lbl.ProcessAndRequest();
			GameObject collObj = UILabel.dealPos(lbl, data.content, true, "[0000ff]");

			// Own single-line text is refit with a right pivot so it shrinks toward the right
			// edge, then the overlay is moved by the width lost. Example: a width of 300 shrinking
			// to 120 moves it 180 to the right.
			if(lbl.height <= 24)
			{
				int prewidth = lbl.width;
				lbl.pivot = UIWidget.Pivot.TopRight;
				lbl.overflowMethod = UILabel.Overflow.ResizeFreely;
				lbl.ProcessAndRequest();

				lbl.pivot = UIWidget.Pivot.TopLeft;
				if(collObj != null)
				{
					collObj.transform.localPosition += new Vector3(prewidth - lbl.width, 0, 0);
				}
			}

			UISprite spr = obj.transform.Find("2/kuangkuang/kuangself2").GetComponent<UISprite>();
			spr.pivot = UIWidget.Pivot.TopRight;
			if(collObj != null)
			{
				Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(lbl.transform, true);
				Vector3 v3 = bounds.size;
				spr.width = (int)v3.x + 60;
				spr.height = (int)v3.y + 36;
			}
			else
			{
				spr.width = lbl.width + 60;
				spr.height = lbl.height + 36;
			}
			UITool.ChangeSprIcon(obj.transform.Find("2/icon").GetComponent<UISprite>(), data.icon);

			if(data.attachmentId > 0)
			{
				UITool.AddBoxCollider(spr.transform);
				spr.depth += 10;
				lbl.depth += 10;
				UIEventListener.Get(spr.gameObject).onClick = (GameObject _obj)=>{
					long _time = long.Parse(_obj.transform.parent.parent.parent.name);
					openfightReport(_time);
				};
			}
		}
		

		// The timestamp row is shown only when CreateData or AddMes set isShowtime.
		if(data.isShowtime)
		{
			obj.transform.Find("di3").gameObject.SetActive(true);
			obj.transform.Find("riqi3").gameObject.SetActive(true);
			obj.transform.Find("riqi3").GetComponent<UILabel>().text = TimeTools.GetTime2(data.time);
		}
		else
		{
			obj.transform.Find("di3").gameObject.SetActive(false);
			obj.transform.Find("riqi3").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Opens the sender's details for the first message with this time; with no match it does
	/// nothing.
	/// </summary>
	private void openOtherPlayer(long _time)
	{
		List<int> pages = new List<int> (m_Data.chatlist.Keys);
		for(int k=0;k<pages.Count;k++)
		{
			for(int i=0;i<m_Data.chatlist[pages[k]].Count;i++)
			{
				if(m_Data.chatlist[pages[k]][i].time == _time)
				{
					UI_Bottom widget = UIFactory.FindUI<UI_Bottom>();
					widget.AddInitParam("2");
					widget.AddInitParam(m_Data.chatlist[pages[k]][i].id.ToString());
					widget.AddInitParam("2");
					widget.Init(23,null);
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Fetches the attachment of the first message with this time and opens the matching report
	/// view.
	/// </summary>
	private void openfightReport(long _time)
	{
		
		List<int>contentkeys = new List<int>(m_Data.chatlist.Keys);
		
		for(int i=0;i<contentkeys.Count;i++)
		{
			for(int j=0;j<m_Data.chatlist[contentkeys[i]].Count;j++)
			{
				if(m_Data.chatlist[contentkeys[i]][j].time == _time)
				{
					// The callback reads i and j later, and the return right after keeps them from
					// changing.
					StartCoroutine(NetCmd.getFightReportFile(m_Data.chatlist[contentkeys[i]][j].attachmentId,  m_Data.chatlist[contentkeys[i]][j].attachmentTime, m_Data.chatlist[contentkeys[i]][j].id, (FightReportDetailInfo info)=>{
						
						FightReportDB frdb = GameLocalData.GetFightReport(info.type, info.type2);
						
						// Strips underline markup from the message text to build the title.
						string tempTitle = m_Data.chatlist[contentkeys[i]][j].content.Replace("[u]", string.Empty);
						tempTitle = tempTitle.Replace("[/u]", string.Empty);
						// Uses generic mail content when there is neither fight nor spy data and
						// type isn't 1, or when type2 is 23. Otherwise it opens a spy report if
						// spy data exists, else a fight report.
						if((info.fightBean == null &&info.spyBean == null   && info.type != 1) || info.type2 == 23)
						{
							UI_MailContent.CreateFightReportContent(tempTitle +" "+GameLocalData.GetLocalText(frdb.MainTitle), GameLocalData.GetLocalText(frdb.Text), info.time, info, ()=>{
							});
						}
						else
						{
							if(info.spyBean != null)
							{
								UI_SpyRepoort.Create(info ,tempTitle +" "+GameLocalData.GetLocalText(frdb.MainTitle) ,info.reportid);
							}
							else
							{
								UI_FightReport2.Create(UI_FightReport2.CreateData(frdb.Id,tempTitle +" "+GameLocalData.GetLocalText(frdb.MainTitle), info));
							}
						}
					}));
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs every fifth frame. When the input differs from the stored draft, or forceRefresh is
	/// set, the link overlay under the input label is rebuilt and surrogate characters in the label
	/// text are replaced with two spaces; the draft is then saved.
	/// </summary>
	private void RefreshInputBox()
	{
		string value = m_Input1.GetComponent<UIInput>().value;
		UILabel lbl = m_Lbl1.GetComponent<UILabel>();
		if( m_Data != null && s_Draft.ContainsKey(m_Data.rolename))
		{
			if(s_Draft[m_Data.rolename] != value ||  forceRefresh)
			{
				if(m_Lbl1.GetComponent<UILabel>().transform.Find("dealPos") != null)
				{
					GameObject.Destroy(m_Lbl1.GetComponent<UILabel>().transform.Find("dealPos").gameObject);
				}
				GameObject dealPos = UILabel.dealPos(lbl, lbl.text, false, "[0000ff]");
				if(dealPos != null)
					dealPos.transform.parent = lbl.transform;
				// \p{Cs} matches UTF-16 surrogate halves such as those in emoji; only the label's
				// display text changes, not the input value.
				lbl.text = Regex.Replace(lbl.text, "\\p{Cs}", "  ");
			}
			s_Draft[m_Data.rolename] = value;
			forceRefresh = false;
		}
		// Once the label grows past 48 while pivoted Left, it switches to BottomLeft and moves
		// down 24; the pivot change keeps this from repeating.
		if(lbl.GetComponent<UILabel>().height > 48 && lbl.GetComponent<UILabel>().pivot == UIWidget.Pivot.Left)
		{
			Vector3 pos = lbl.transform.localPosition;
			lbl.GetComponent<UILabel>().pivot = UIWidget.Pivot.BottomLeft;
			lbl.transform.localPosition = new Vector3(lbl.transform.localPosition.x, pos.y - 24, 0);
		}
	}
	
	/// <summary>
	/// Appends an incoming message to page 1 and puts its bubble below m_LowObj, so page 1 can grow
	/// past ten. The timestamp is hidden when the message is within 600 of page 1's last entry, the
	/// same raw gap CreateData uses before its division.
	/// </summary>
	public void AddMes(ChatContentInfo data)
	{
		bool isShowtime = false;
		if(m_Data.chatlist.ContainsKey(1) && m_Data.chatlist[1].Count > 0 
			&& (TimeTools.GetSpanTime(m_Data.chatlist[1][ m_Data.chatlist[1].Count-1 ].time, data.time)<600))
		{
			isShowtime = false;
		}
		else
		{
			isShowtime = true;
		}
		ChatData cd = ChatData.CreateData(data, isShowtime);
		
		
		if(m_Data.chatlist.ContainsKey(1))
		{
			m_Data.chatlist[1].Add(cd);
		}
		else
		{
			m_Data.chatlist.Add(1, new List<ChatData>(){cd});
		}
		
		if(m_ObjList.Count > 0 && (! m_Data.chatlist.ContainsKey(1)) )
		{
			this.transform.Find("thirdPanel/xiangxia").gameObject.SetActive(true);
			return;
		}

		GameObject obj = this.transform.Find("sc/ScrollView/item").gameObject;
		GameObject newObj = createObj(obj, cd, 1);
		
		float charheight = 0;
		if( m_ObjList.ContainsKey(1) == false)
		{
			m_ObjList.Add(1, new List<GameObject>());
		}
		for(int i = 0; i < m_ObjList[1].Count; i++)
		{
			charheight += m_ObjList[1][i].GetComponent<BoxCollider>().size.y;
		}
		m_ObjList[1].Add(newObj);
		
		if(m_LowObj!=null)
		{
			newObj.transform.localPosition = m_LowObj.transform.localPosition - new Vector3(0,  m_LowObj.GetComponent<BoxCollider>().size.y + 20 , 0);
			float y = newObj.transform.localPosition.y -  m_ScObj.GetComponent<UIPanel>().clipOffset.y;
			float H = m_ScObj.GetComponent<UIPanel>().baseClipRegion.w;
			float newobj = newObj.GetComponent<BoxCollider>().size.y;
			// When the new bubble lands below the clip and another player sent it while the old
			// bottom bubble is already off-screen, only the new-message button is shown; otherwise
			// the view scrolls to it.
			if(y < -H/2f )
			{
				Vector3 pos = UIFactory.GetUICamera().WorldToViewportPoint(m_LowObj.transform.position);
				if(data.roleid != PlayerData.Roleid && pos.y <= 0)
				{
					transform.Find("thirdPanel/xiangxia").gameObject.SetActive(true);
				}
				else
				{
					ActionBase iAct = new ActionScrvMoveBy(0.5f, new Vector3(0,y+H/2f-newobj+40,0));
					iAction.AddAction(m_ScObj, iAct);
				}
			}
		}
		else
		{
			newObj.transform.localPosition = this.transform.Find("sc/ScrollView/item").localPosition;
		}

		m_LowObj = newObj;
		// Keeps the chat list's preview text current.
		if(PlayerData.ChatDic.ContainsKey(m_Data.id))
		{
			PlayerData.ChatDic[m_Data.id].lastContent = data.content;
		}

	}
	/// <summary>
	/// Sends an attachment right away, using content as its text.
	/// </summary>
	public void AddAttach(long id, long time, string content)
	{
		m_AttachId = id;
		m_AttachTime = time;
		m_Input1.GetComponent<UIInput>().value = content;
		sendMes();
	}

	/// <summary>
	/// Input box transform and its label, both set in Awake.
	/// </summary>
	private Transform m_Input1;
	private Transform m_Lbl1;

	/// <summary>
	/// Attachment for the next send; reset to 0 after success.
	/// </summary>
	private long m_AttachId;
	private long m_AttachTime;
	/// <summary>
	/// Top-most (earliest) and bottom-most (latest) built bubbles; new pages stack from these.
	/// </summary>
	private GameObject m_TopObj;
	private GameObject m_LowObj;
	private float m_ScY;
	private GameObject m_ScObj;
	/// <summary>
	/// Screen-space thresholds from Awake for building more pages.
	/// </summary>
	private Vector3 m_MaxCreatePos;
	private Vector3 m_MinCreatePos;


	/// <summary>
	/// Set by Init when restoring an existing draft; cleared after one refresh.
	/// </summary>
	private bool forceRefresh;
}
