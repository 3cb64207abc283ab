/*
 * Shows the player's friend list and pending friend requests as two tabbed scroll views, each
 * drawn with at most ten recycled row objects. CreateData copies PlayerData into a FriendFrameData
 * snapshot, and Init rebuilds both lists from it through InitFriend and InitApply, restoring a
 * first index, scroll Y and clip offset. Update moves rows that leave the visible band to the
 * other end and rebinds them, so scrolling never creates new rows. Network actions (star, delete,
 * accept, reject) and PlayerData.DataChange all end in another Init with the current scroll state,
 * so the lists are rebuilt in place rather than patched.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Friend : MonoBehaviour {


	/// <summary>
	/// Live row objects of the friend tab, at most ten; each one's name holds the data index it
	/// currently shows.
	/// </summary>
	List<GameObject> m_ObjList1 = new List<GameObject>();
	List<GameObject> m_ObjList2 = new List<GameObject>();
	
	long m_ticks = 0;
	FriendFrameData m_Data;

	int m_type;

	/// <summary>
	/// Lazily created "myFriend" section header that separates starred from unstarred friends;
	/// destroyed and recreated on every InitFriend.
	/// </summary>
	GameObject m_Lbl1Obj;
	GameObject m_PopupObj;
	/// <summary>
	/// Friend index whose popup is open, or -1 after a rebuild.
	/// </summary>
	int m_CurIndex;

	/// <summary>
	/// Window of friend indices bound to rows; Max is always Min + 9 even when fewer friends exist,
	/// and the Update bounds checks rely on that.
	/// </summary>
	int m_IndexMin1 = 0;
	int m_IndexMax1 = 0;
	Vector3 m_FirstPos1 = Vector3.zero;
	float m_MinY1;
	float m_MaxY1;
	float m_DeltaY1;
	/// <summary>
	/// Gap between the star header and the first row; unstarred rows shift by half of it when the
	/// list starts with starred friends.
	/// </summary>
	float m_DeltaY12;
	float m_DeltaY13;
	/// <summary>
	/// Scroll view Y read in Awake; the recycle thresholds are compared against scroll Y relative
	/// to this baseline.
	/// </summary>
	float m_ScY1;

	int m_IndexMin2 = 0;
	int m_IndexMax2 = 0;
	Vector3 m_FirstPos2 = Vector3.zero;
	float m_MinY2;
	float m_MaxY2;
	float m_DeltaY2;
	float m_ScY2;




	/// <summary>
	/// Snapshots both PlayerData lists so later edits to PlayerData do not change the rows on
	/// screen until the next rebuild. Friend icons are always -1, and the country id is turned into
	/// a string for the "#" label.
	/// </summary>
	public static FriendFrameData CreateData()
	{
		FriendFrameData data = new FriendFrameData();
		data.friendNum = PlayerData.FriendList.Count;
		data.applyNum = PlayerData.FriendApplyList.Count;

		for(int i = 0; i < data.friendNum;++i)
		{
			FriendData friendData = new FriendData();
			friendData.roleid = PlayerData.FriendList[i].roleId;
			friendData.name = PlayerData.FriendList[i].name;
			friendData.beizhu = PlayerData.FriendList[i].beizhu;
			friendData.guildName = PlayerData.FriendList[i].guildName;
			friendData.lastChat = PlayerData.FriendList[i].lastcontent;
			friendData.isStar = PlayerData.FriendList[i].star == 1;
			friendData.islandNo = PlayerData.FriendList[i].countryId.ToString();
			friendData.icon = -1;
			friendData.fightP = PlayerData.FriendList[i].fightP;

			data.friendList.Add(friendData);
		}

		for(int i = 0; i < data.applyNum;++i)
		{
			FriendApplyData applyData = new FriendApplyData();
			applyData.roleid = PlayerData.FriendApplyList[i].roleId;
			applyData.name = PlayerData.FriendApplyList[i].name;
			applyData.guildName = PlayerData.FriendApplyList[i].guildName;
			applyData.icon = PlayerData.FriendApplyList[i].icon;
			applyData.fightP = PlayerData.FriendApplyList[i].fightP;
			applyData.islandNo = PlayerData.FriendApplyList[i].countryId.ToString();

			data.friendApplyList.Add(applyData);
		}

		return data;
	}


	/// <summary>
	/// Loads the UI bundle asynchronously and then opens the screen on tab `type`, restoring a
	/// saved first index and scroll state (the values the "geren" handler pushes with AddLastUI).
	/// </summary>
	public static void Create(int type,int minindex,float scy,float scClipY)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_Friend>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(list,delegate () {
			UI_Friend ui = UIFactory.CreateGetUI<UI_Friend>();
			ui.Init(CreateData(),type,minindex,scy,scClipY);
		}));
	}


	/// <summary>
	/// Opens the friend tab at the top. callback2 runs before the UI is created and callback after
	/// Init. The scroll Y passed is the baseline that Awake recorded in m_ScY1.
	/// </summary>
	public static void Create(System.Action callback,System.Action callback2 = null)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string>  list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_Friend>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(list,delegate () {
			if(callback2!=null)
			{
				callback2();
			}
			UI_Friend ui = UIFactory.CreateGetUI<UI_Friend>();
			ui.Init(CreateData(),1,0,ui.m_ScY1,0);
			if(callback!=null)
			{
				callback();
			}
		}));
	}



	/// <summary>
	/// Comparison for List.Sort that puts starred friends first. It returns 0 for any two friends
	/// with the same star state, and because List.Sort is not stable, their order within each group
	/// is not guaranteed.
	/// </summary>
	static int SortFriend(FriendData a, FriendData b)
	{
		if(!a.isStar && b.isStar)
			return 1;
		else if((a.isStar && b.isStar) || (!a.isStar && !b.isStar))
			return 0;
		else if(a.isStar && !b.isStar)
			return -1;
		return 0;
	}



	/// <summary>
	/// Wires the tab, back and popup buttons once. The popup handlers read m_CurIndex and m_Data at
	/// click time, so they always act on whichever friend the popup was last opened for.
	/// </summary>
	void Awake () {

		List<UIAnchor> anchorList = new List<UIAnchor>();
		anchorList.Add(transform.Find("top").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(anchorList,this.gameObject);

		UIEventListener.Get(transform.Find("anniu/haoyou-off/sq3").gameObject,"m_bookmark").onClick = delegate (GameObject _obj) {
			refreshType(1);
		};

		UIEventListener.Get(transform.Find("anniu/shengqing-off/sq2").gameObject,"m_bookmark").onClick = delegate (GameObject _obj) {
			refreshType(2);
		};



		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate (GameObject _obj) {
			UITool.ReturnLastUI();
		};




		GameObject popupObj = transform.Find("haoyouliebiao/sc/ScrollView/tanchu").gameObject;
		popupObj.SetActive(false);
		m_PopupObj = popupObj;

		// Toggles the star: it sends 1 when the friend is not starred and 0 when it is, then
		// rebuilds from fresh data at the current friend window and scroll position so the
		// reordering by SortFriend shows up.
		UIEventListener.Get(m_PopupObj.transform.Find("xingji/anniu1").gameObject).onClick = delegate (GameObject __obj) {
			int star = 0;
			if(m_Data.friendList[m_CurIndex].isStar)
			{
				star = 0;
			}
			else
			{
				star = 1;
			}
			
			StartCoroutine(NetCmd.SetStar(m_Data.friendList[m_CurIndex].roleid,star,delegate () { 
				Init(CreateData(),m_type, m_IndexMin1,transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y, transform.Find("haoyouliebiao/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
            } ));
		};

		UIEventListener.Get(m_PopupObj.transform.Find("xiugai/anniu1").gameObject).onClick = delegate (GameObject __obj) {
			UI_FriendPopup.Create(m_Data.friendList[m_CurIndex].roleid);
		};

		// Before opening the profile view, pushes type, first index, scroll Y and clip offset as
		// strings onto the return stack. Returning can then call Create with the same values and
		// land on the same spot.
		UIEventListener.Get(m_PopupObj.transform.Find("geren/anniu1").gameObject).onClick = delegate (GameObject __obj) {
			
			List<string> stringList = new List<string>();
			stringList.Add(m_type.ToString());
			if(m_type == 1)
				stringList.Add(m_IndexMin1.ToString());
			else
				stringList.Add(m_IndexMin2.ToString());
			stringList.Add(transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y.ToString());
			stringList.Add(transform.Find("haoyouliebiao/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());

			UITool.AddLastUI<UI_Friend>(stringList);

			UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
			ui.AddInitParam("2");
			ui.AddInitParam(m_Data.friendList[m_CurIndex].roleid.ToString());
			ui.AddInitParam("2");
			ui.Init(23,null);
		};

		UIEventListener.Get(m_PopupObj.transform.Find("shanchu/anniu1").gameObject).onClick = delegate (GameObject __obj) {
			// The role id is captured before the request because the callback removes the entry
			// from PlayerData.FriendList by id. If no entry matches, nothing is removed and the
			// rebuild still happens.
			long roleid = m_Data.friendList[m_CurIndex].roleid;
			StartCoroutine(NetCmd.DelFriend(m_Data.friendList[m_CurIndex].roleid,delegate () {
				int j = -1;
				for(int i = 0; i < PlayerData.FriendList.Count;++i)
				{
					if(PlayerData.FriendList[i].roleId == roleid)
					{
						j = i;
						break;
					}
				}
				if(j > -1)
				{
					PlayerData.FriendList.RemoveAt(j);
				}

				Init(CreateData(),m_type, m_IndexMin1,transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y, transform.Find("haoyouliebiao/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
            } ));
		};
		

		// These template rows serve only as spacing references for InitFriend and InitApply, so
		// their colliders are turned off to keep them from catching clicks.
		transform.Find("haoyouliebiao/sc/ScrollView/yitiao2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("haoyouliebiao/sc/ScrollView/yitiao3").GetComponent<BoxCollider>().enabled = false;
		transform.Find("haoyoushenq/sc/ScrollView/diyi2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("haoyoushenq/sc/ScrollView/diyi3").GetComponent<BoxCollider>().enabled = false;
	

		m_ScY1 = transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y;
		m_ScY2 = transform.Find("haoyoushenq/sc/ScrollView").localPosition.y;
	}

	void Start () {

	}
	

	
	/// <summary>
	/// Every fifth frame, if PlayerData reports a change, the current tab is rebuilt and the flag
	/// is cleared. Acknowledging the flag only after Refresh matters, or the change would be seen
	/// again.
	/// </summary>
	void Update () {
		if(m_ticks%5 == 0)
		{
			if(PlayerData.DataChange)
			{
				Refresh();
				PlayerData.DataHasRefresh();
			}
		}
		m_ticks++;

		// Row recycling for the friend tab. A row whose Y plus the scroll offset passes m_MinY1 +
		// m_ScY1 is moved to the next index after the window, and one that passes m_MaxY1 + m_ScY1
		// to the one before it. For example, with a row step of -100 and the first row at 0, the
		// thresholds are 200 and -1000. After scrolling 250 units, the row at 0 sits at 250
		// relative to the baseline and is reused for index Max + 1.
		for(int i = 0; i < m_ObjList1.Count;++i)
		{
			Vector3 pos = m_ObjList1[i].transform.localPosition;
			if(pos.y + transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y > m_MinY1+m_ScY1)
			{
				// At the end of the list the row is left where it is, which stops the window from
				// moving past the last friend.
				if(m_IndexMax1 >= m_Data.friendList.Count - 1)
					continue;
				
				m_IndexMin1++;
				m_IndexMax1++;

				if(m_Data.friendList[m_IndexMax1].isStar)
				{
					m_ObjList1[i].transform.localPosition = m_FirstPos1 + new Vector3(0,m_IndexMax1*m_DeltaY1,0);
				}
				else
				{
					// The section header is only built if a rebuild has not made it yet; it sits
					// one header gap below the previous row.
					if(m_Lbl1Obj == null)
					{
						GameObject obj = transform.Find("haoyouliebiao/sc/ScrollView/xingji").gameObject;
						GameObject newObj = Object.Instantiate(obj) as GameObject;
						newObj.transform.parent = obj.transform.parent;
						newObj.transform.localScale = new Vector3(1,1,1);
						newObj.transform.localPosition = m_FirstPos1 + new Vector3(0,(m_IndexMax1-1)*m_DeltaY1 +m_DeltaY12,0);
						m_Lbl1Obj = newObj;
						m_Lbl1Obj.transform.Find("xingji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("myFriend");
					}

					// Unstarred rows sit half a header gap lower when the list begins with starred
					// friends; this matches the offset InitFriend uses.
					m_ObjList1[i].transform.localPosition = m_FirstPos1 + new Vector3(0,m_IndexMax1*m_DeltaY1 +(m_Data.friendList[0].isStar ? m_DeltaY12/2 : 0),0);
				}
				setFriendObj(m_ObjList1[i],m_Data.friendList[m_IndexMax1],m_IndexMax1);
			}
			else if(m_ObjList1[i].transform.localPosition.y + transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y < m_MaxY1+m_ScY1)
			{
				if(m_IndexMin1 <= 0)
					continue;
				
				m_IndexMin1--;
				m_IndexMax1--;

				if(m_Data.friendList[m_IndexMin1].isStar)
				{
					m_ObjList1[i].transform.localPosition = m_FirstPos1 + new Vector3(0,m_IndexMin1*m_DeltaY1,0);
				}
				else
				{
					if(m_Lbl1Obj == null)
					{
						GameObject obj = transform.Find("haoyouliebiao/sc/ScrollView/xingji").gameObject;
						GameObject newObj = Object.Instantiate(obj) as GameObject;
						newObj.transform.parent = obj.transform.parent;
						newObj.transform.localScale = new Vector3(1,1,1);
						newObj.transform.localPosition = m_FirstPos1 + new Vector3(0,(m_IndexMin1-1)*m_DeltaY1 +m_DeltaY12,0);
						m_Lbl1Obj = newObj;
						m_Lbl1Obj.transform.Find("xingji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("myFriend");
					}

					m_ObjList1[i].transform.localPosition = m_FirstPos1 + new Vector3(0,m_IndexMin1*m_DeltaY1 +(m_Data.friendList[0].isStar ? m_DeltaY12/2 : 0),0);
				}
				setFriendObj(m_ObjList1[i],m_Data.friendList[m_IndexMin1],m_IndexMin1);
			}

		}


		// The same recycling for the request tab, with no star grouping, so each row's position is
		// simply index times the row step.
		for(int i = 0; i < m_ObjList2.Count;++i)
		{
			Vector3 pos = m_ObjList2[i].transform.localPosition;
			if(pos.y + transform.Find("haoyoushenq/sc/ScrollView").localPosition.y > m_MinY2+m_ScY2)
			{
				if(m_IndexMax2 >= m_Data.friendApplyList.Count - 1)
					continue;
				
				m_IndexMin2++;
				m_IndexMax2++;
				
				m_ObjList2[i].transform.localPosition = m_FirstPos2 + new Vector3(0,m_IndexMax2*m_DeltaY2,0);
				setApplyObj(m_ObjList2[i],m_Data.friendApplyList[m_IndexMax2],m_IndexMax2);
			}
			else if(pos.y + transform.Find("haoyoushenq/sc/ScrollView").localPosition.y < m_MaxY2+m_ScY2)
			{
				if(m_IndexMin2 <= 0)
					continue;
				
				m_IndexMin2--;
				m_IndexMax2--;
				
				m_ObjList2[i].transform.localPosition = m_FirstPos2 + new Vector3(0,m_IndexMin2*m_DeltaY2,0);
				setApplyObj(m_ObjList2[i],m_Data.friendApplyList[m_IndexMin2],m_IndexMin2);
			}
		}

	}


	/// <summary>
	/// Rebuilds the screen from a snapshot. The tab shown gets the restored first index and scroll
	/// state, and the other tab is reset to its top and baseline. Any type other than 1 or 2 only
	/// updates the header labels and, through refreshType, the stored type.
	/// </summary>
	void Init(FriendFrameData data,int type,int minindex,float scy,float scClipY)
	{
		m_Data = data;
		// Tab label as the localized "myFriend" text followed by count/limit, e.g. "(12/50)" with
		// 12 friends and a Friendlimit setting of 50.
		transform.Find("anniu/haoyoumd").GetComponent<UILabel>().text = GameLocalData.GetLocalText("myFriend")+ "(" +data.friendNum +"/"+GameLocalData.GetSettingDBByParam("Friendlimit").Value +")";
		transform.Find("anniu/haoyousq").GetComponent<UILabel>().text  = GameLocalData.GetLocalText("applyFriend")+ "(" +data.applyNum +")";

		refreshType(type);

		switch(type)
		{
		case 1:
			InitFriend(data,minindex,scy,scClipY);
			InitApply(data,0,m_ScY2,0);
			break;
		case 2:
			InitFriend(data,0,m_ScY1,0);
			InitApply(data,minindex,scy,scClipY);
			break;
		}
	}


	/// <summary>
	/// Stores the tab and switches the highlighted button and the visible scroll view. Both scroll
	/// views stay populated, so switching does not rebuild.
	/// </summary>
	void refreshType(int type)
	{
		
		m_type = type;
		switch(type)
		{
		case 1:
			transform.Find("anniu/haoyou-on").gameObject.SetActive(true);
			transform.Find("anniu/haoyou-off").gameObject.SetActive(false);
			transform.Find("anniu/shengqing-on").gameObject.SetActive(false);
			transform.Find("anniu/shengqing-off").gameObject.SetActive(true);
			transform.Find("haoyouliebiao/sc/ScrollView").gameObject.SetActive(true);
			transform.Find("haoyoushenq/sc/ScrollView").gameObject.SetActive(false);
			break;
		case 2:
			transform.Find("anniu/haoyou-on").gameObject.SetActive(false);
			transform.Find("anniu/haoyou-off").gameObject.SetActive(true);
			transform.Find("anniu/shengqing-on").gameObject.SetActive(true);
			transform.Find("anniu/shengqing-off").gameObject.SetActive(false);
			transform.Find("haoyouliebiao/sc/ScrollView").gameObject.SetActive(false);
			transform.Find("haoyoushenq/sc/ScrollView").gameObject.SetActive(true);
			break;
		}

	}


	/// <summary>
	/// Destroys all previous friend rows and the header, sorts starred friends first, then
	/// instantiates rows for indices min through min+9 only. The spacing values derived here are
	/// kept in fields for Update and for positioning the popup.
	/// </summary>
	void InitFriend(FriendFrameData data,int min,float scy,float scClipY)
	{
		m_CurIndex = -1;

		Object.Destroy(m_Lbl1Obj);
		m_Lbl1Obj = null;


		
		for(int i = 0; i < m_ObjList1.Count;++i)
		{
			Object.Destroy(m_ObjList1[i]);
		}
		m_ObjList1.Clear();

		
		m_PopupObj.SetActive(false);

		data.friendList.Sort(SortFriend);

		GameObject yitiaoObj = transform.Find("haoyouliebiao/sc/ScrollView/yitiao").gameObject;
		yitiaoObj.SetActive(false);
		GameObject xingjiObj = transform.Find("haoyouliebiao/sc/ScrollView/xingji").gameObject;
		if(data.friendList.Count > 0 && data.friendList[0].isStar)
		{
			xingjiObj.SetActive(true);
		}
		else
		{
			xingjiObj.SetActive(false);
		}
		// The row step is measured from the yitiao3 template to the yitiao template; deltax is the
		// gap from the star header to the first row; deltaPopup places the popup relative to a
		// row.
		float deltayy = transform.Find("haoyouliebiao/sc/ScrollView/yitiao3").localPosition.y - yitiaoObj.transform.localPosition.y;
		float deltax = yitiaoObj.transform.localPosition.y - xingjiObj.transform.localPosition.y;
		float deltaPopup = m_PopupObj.transform.localPosition.y - yitiaoObj.transform.localPosition.y;
		for(int i = min ; i < data.friendList.Count&&i < min+10;++i)
		{
			GameObject obj = Object.Instantiate(yitiaoObj) as GameObject;
			obj.transform.parent = yitiaoObj.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			if(!data.friendList[i].isStar)
			{
				if(m_Lbl1Obj == null)
				{
					GameObject newObj = Object.Instantiate(xingjiObj) as GameObject;
					newObj.transform.parent = xingjiObj.transform.parent;
					newObj.transform.localScale = new Vector3(1,1,1);
					newObj.SetActive(true);
					m_Lbl1Obj = newObj;
					m_Lbl1Obj.transform.Find("xingji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("myFriend");
					// For a first unstarred friend at index i > 0, the header goes one header gap
					// below the row slot i-1; at index 0 it takes the star header's own position.
					if(i > 0)
						newObj.transform.localPosition = new Vector3(xingjiObj.transform.localPosition.x,yitiaoObj.transform.localPosition.y+(i-1)*deltayy + deltax,0);
					else
						newObj.transform.localPosition =  xingjiObj.transform.localPosition;
				}

				if(i > 0)
				{
					if(xingjiObj.activeInHierarchy)
					{
						obj.transform.localPosition = yitiaoObj.transform.localPosition + new Vector3(0,i*deltayy+deltax/2,0);
					}
					else
					{
						obj.transform.localPosition = yitiaoObj.transform.localPosition + new Vector3(0,i*deltayy,0);
					}
				}
				else
				{
					obj.transform.localPosition = yitiaoObj.transform.localPosition + new Vector3(0,i*deltayy,0);
				}
			}
			else
			{
				obj.transform.localPosition = yitiaoObj.transform.localPosition + new Vector3(0,i*deltayy,0);
			}
			


			obj.SetActive(true);
			
			setFriendObj(obj,data.friendList[i],i);
			m_ObjList1.Add(obj);
			
			// The avatar gets its own collider and a higher depth, so clicking it opens the popup
			// instead of starting a chat through the row's handler.
			UITool.AddBoxCollider(obj.transform.Find("touxiang"));
			obj.transform.Find("touxiang").GetComponent<UIWidget>().depth +=2;
			UIEventListener.Get(obj.transform.Find("touxiang").gameObject).onClick = delegate (GameObject __obj) {
			
				// The row index comes from the row's name, set by setFriendObj. A second click on
				// the same avatar while the popup is open closes it.
				int index = int.Parse(__obj.transform.parent.name);
				
				if(m_CurIndex == index && m_PopupObj.activeInHierarchy)
				{
					m_PopupObj.SetActive(false);
				}
				else
				{	
					m_PopupObj.SetActive(true);
					if(m_Data.friendList[0].isStar == false)
					{
						m_PopupObj.transform.localPosition = new Vector3(m_PopupObj.transform.localPosition.x,
						                                                 m_FirstPos1.y + index*m_DeltaY1 +m_DeltaY13,0);
					}
					else
					{
						if(!m_Data.friendList[index].isStar)
						{
							m_PopupObj.transform.localPosition = new Vector3(m_PopupObj.transform.localPosition.x,
							                                                 m_FirstPos1.y + index*m_DeltaY1 + m_DeltaY12/2 +m_DeltaY13,0);
						}
						else
						{
							m_PopupObj.transform.localPosition = new Vector3(m_PopupObj.transform.localPosition.x,
							                                                 m_FirstPos1.y + index*m_DeltaY1 +m_DeltaY13,0);
						}
					}

					if(m_Data.friendList[index].isStar)
					{
						m_PopupObj.transform.Find("xingji/xingjij").GetComponent<UILabel>().text = GameLocalData.GetLocalText("cancelstarfriend");
					}
					else
					{
						m_PopupObj.transform.Find("xingji/xingjij").GetComponent<UILabel>().text = GameLocalData.GetLocalText("starfriend");
					}

					m_CurIndex = index;
				}
				
			};

			// Row click asks the server for a chat group id. A positive id is passed with the name
			// into view 30; otherwise only the name is passed.
			UIEventListener.Get(obj).onClick = delegate (GameObject __obj) {
				
				int index = int.Parse(__obj.name);

				StartCoroutine(NetCmd.GetGroupId(m_Data.friendList[index].roleid,delegate(long groupid){
					if(groupid > 0)
					{
						UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
						ui.AddInitParam(groupid.ToString());
						ui.AddInitParam(m_Data.friendList[index].name);
						ui.Init(30,null);
					}
					else
					{
						UI_Bottom ui = UIFactory.FindUI<UI_Bottom>();
						ui.AddInitParam(m_Data.friendList[index].name);
						ui.Init(30,null);
					}
				}));
			};
		}

		m_IndexMin1 = min;
		m_IndexMax1 = min + 9;
		m_FirstPos1 = yitiaoObj.transform.localPosition;
		// The recycle band runs from two row steps before the first row to ten steps past it. The
		// request list uses a one-step lower margin.
		m_MinY1 = yitiaoObj.transform.localPosition.y - 2*deltayy;
		m_MaxY1 = yitiaoObj.transform.localPosition.y  + 10 * deltayy;
		m_DeltaY1 = deltayy;
		m_DeltaY12 = deltax;
		m_DeltaY13 = deltaPopup;

		// Scroll position and clip offset are restored together so the panel shows the same region
		// it showed before the rebuild.
		transform.Find("haoyouliebiao/sc/ScrollView").localPosition = new Vector3(transform.Find("haoyouliebiao/sc/ScrollView").localPosition.x,scy,0);
		transform.Find("haoyouliebiao/sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0,scClipY);
	}



	/// <summary>
	/// Binds one friend to a row and renames the row to its data index for the click handlers. The
	/// displayed name is the remark if one is set, otherwise the name, with the guild appended in
	/// parentheses when present; for example, name "A", no remark and guild "G" give "A(G)".
	/// </summary>
	void setFriendObj(GameObject obj,FriendData data,int index)
	{
		obj.name = index.ToString();
		UITool.ChangeSprIcon(obj.transform.Find("touxiang").GetComponent<UISprite>(),data.icon);
		if( data.guildName == string.Empty)
		{
			if(data.beizhu == string.Empty)
			{
				obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.name;
			}
			else
			{
				obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.beizhu;
			}
		}
		else
		{
			if(data.beizhu == string.Empty)
			{
				obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.name + "(" + data.guildName +")";
			}
			else
			{
				obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.beizhu + "(" + data.guildName +")";
			}
		}

		obj.transform.Find("wenzi/zdzhi").GetComponent<UILabel>().text = data.fightP.ToString();
		
		obj.transform.Find("wenzi/ltnr").GetComponent<UILabel>().text = data.lastChat;

		obj.transform.Find("wenzi/id").GetComponent<UILabel>().text = "#"+data.islandNo;
	}

	/// <summary>
	/// Rebuilds the request tab the same way as the friend tab, with fixed spacing from the diyi2
	/// template and up to ten rows from min.
	/// </summary>
	void InitApply(FriendFrameData data,int min,float scy,float scClipY)
	{
		for(int i = 0; i < m_ObjList2.Count;++i)
		{
			Object.Destroy(m_ObjList2[i]);
		}
		m_ObjList2.Clear();

		GameObject diyiObj = transform.Find("haoyoushenq/sc/ScrollView/diyi").gameObject;
		diyiObj.SetActive(false);
		
		float deltayy = transform.Find("haoyoushenq/sc/ScrollView/diyi2").localPosition.y - diyiObj.transform.localPosition.y;

		for(int i = min ; i < data.friendApplyList.Count&&i < 10+min;++i)
		{
			GameObject obj = Object.Instantiate(diyiObj) as GameObject;
			obj.transform.parent = diyiObj.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = diyiObj.transform.localPosition + new Vector3(0,i*deltayy,0);
			
			obj.SetActive(true);
			
			m_ObjList2.Add(obj);

			setApplyObj(obj,data.friendApplyList[i],i);

			UIEventListener.Get(obj.transform.Find("neirong/anniu").gameObject).onClick = delegate (GameObject __obj) {
				// The button lives at neirong/anniu inside the row, so the row and its index name
				// are two parents up.
				int index = int.Parse(__obj.transform.parent.parent.name);

				// Sends the request decision with code 2 for this button and 1 for anniu2. On
				// success the request is dropped from PlayerData and the screen is rebuilt at the
				// request tab's current window and scroll position.
				StartCoroutine(NetCmd.ProcessFriendReq(m_Data.friendApplyList[index].roleid,2,delegate () {
                    PlayerData.RemoveFriendApply(m_Data.friendApplyList[index].roleid);
					Init(CreateData(),m_type, m_IndexMin2,transform.Find("haoyoushenq/sc/ScrollView").localPosition.y, transform.Find("haoyoushenq/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
                } ));

			};
			
			UIEventListener.Get(obj.transform.Find("neirong/anniu2").gameObject).onClick = delegate (GameObject __obj) {
				int index = int.Parse(__obj.transform.parent.parent.name);
				StartCoroutine(NetCmd.ProcessFriendReq(m_Data.friendApplyList[index].roleid,1,delegate () {
                    PlayerData.RemoveFriendApply(m_Data.friendApplyList[index].roleid);
					Init(CreateData(),m_type, m_IndexMin2,transform.Find("haoyoushenq/sc/ScrollView").localPosition.y, transform.Find("haoyoushenq/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
                } ));
			};
		}

		m_IndexMin2 = min;
		m_IndexMax2 = min + 9;
		m_FirstPos2 = diyiObj.transform.localPosition;
		m_MinY2 = diyiObj.transform.localPosition.y - deltayy;
		m_MaxY2 = diyiObj.transform.localPosition.y + 10 * deltayy;
		m_DeltaY2 = deltayy;

		transform.Find("haoyoushenq/sc/ScrollView").localPosition = new Vector3(transform.Find("haoyoushenq/sc/ScrollView").localPosition.x,scy,0);
		transform.Find("haoyoushenq/sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0,scClipY);
	}

	/// <summary>
	/// Binds one request to a row: its index as the row name, the icon, the name with the guild in
	/// parentheses when set, the power value and "#" plus the country number.
	/// </summary>
	void setApplyObj(GameObject obj,FriendApplyData data,int index)
	{
		obj.name = index.ToString();
		UITool.ChangeSprIcon(obj.transform.Find("touxiang").GetComponent<UISprite>(),data.icon);
		if( data.guildName == string.Empty)
		{
			obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.name;
		}
		else
		{
			obj.transform.Find("wenzi/wjmc").GetComponent<UILabel>().text = data.name + "(" + data.guildName +")";
		}
		obj.transform.Find("wenzi/zdzhi").GetComponent<UILabel>().text = data.fightP.ToString();
		obj.transform.Find("wenzi/bianhao").GetComponent<UILabel>().text = "#"+data.islandNo;
	}




	/// <summary>
	/// Rebuilds from a new snapshot while keeping the current tab's first index and scroll state;
	/// the other tab goes back to its top.
	/// </summary>
	public void Refresh()
	{
		switch(m_type)
		{
		case 1:
			Init(CreateData(),m_type,m_IndexMin1,transform.Find("haoyouliebiao/sc/ScrollView").localPosition.y,transform.Find("haoyouliebiao/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
			break;
		case 2:
			Init(CreateData(),m_type,m_IndexMin2,transform.Find("haoyoushenq/sc/ScrollView").localPosition.y, transform.Find("haoyoushenq/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
			break;
		}
	}


}
