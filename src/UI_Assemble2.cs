/*
 * Shows a gathering panel for one route between two map points: the start island, the target, a
 * countdown bar, a captain portrait and a list of rows. The coordinate-based Create overloads ask
 * the server for JijieInfo through NetCmd.GetJijieInfo. The JijieInfo overload then loads the UI
 * bundle, finds the matching LineInfo in PlayerData.LineInfoList and builds Assemble2Data for Init
 * to render. Each row object is named with its index in m_Data.posList, and both Update and the
 * row click handler parse that name back to find their data. AssemblePopupData flattens one row
 * into a plain record for a popup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UI_Assemble2 : MonoBehaviour {

	/// <summary>
	/// Data currently on screen, assigned only in Init; Update, Refresh, CheckPos and the click
	/// handlers all read it, so they rely on Init having run.
	/// </summary>
	private Assemble2Data m_Data;
	/// <summary>
	/// Frame counter: timers refresh when it is a multiple of 5, which includes the very first
	/// Update (0).
	/// </summary>
	private long m_Ticks;
	/// <summary>
	/// Row clones made by RefreshTeam; each one's name is its index in m_Data.posList.
	/// </summary>
	private List<GameObject> m_LineObjList = new List<GameObject>();

	/// <summary>
	/// Fetches info for the single route and opens the panel with the caller's type and ids; only
	/// the first returned entry is used, and an empty reply opens nothing.
	/// </summary>
	public static void Create(int type,long atkerId,long definerId,int beginx,int beginy,int endx,int endy)
	{
		Debug.LogError("Create1");
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<Vector4> vector4List = new List<Vector4>();
		// The route is packed as (beginx, beginy, endx, endy) because GetJijieInfo takes a list of
		// such routes.
		vector4List.Add(new Vector4((float)beginx, (float)beginy, (float)endx, (float)endy));
		coroutineHost.StartCoroutine(NetCmd.GetJijieInfo(vector4List, (Action<List<JijieInfo>>)(jijieInfo =>
		{
			if (jijieInfo.Count <= 0)
				return;
			UI_Assemble2.Create(type, jijieInfo[0], atkerId, definerId);
		})));
	}

	/// <summary>
	/// Derives type and ids locally: a LineInfo must have jijieType &gt; 0 and exactly these
	/// endpoints, or nothing opens. Type is 1 when the first entry's roleid equals the player's,
	/// otherwise 2.
	/// </summary>
	public static void Create(int beginx,int beginy,int endx,int endy)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<Vector4> vector4List = new List<Vector4>();
		vector4List.Add(new Vector4((float)beginx, (float)beginy, (float)endx, (float)endy));
		coroutineHost.StartCoroutine(NetCmd.GetJijieInfo(vector4List, (Action<List<JijieInfo>>)(jijieInfo =>
		{
			if (jijieInfo.Count <= 0)
				return;
			LineInfo targetLine = null;
			for(int i=0;i<PlayerData.LineInfoList.Count;i++)
			{
				if(PlayerData.LineInfoList[i].jijieType>0
					&& PlayerData.LineInfoList[i].departX == beginx
					&& PlayerData.LineInfoList[i].departY == beginy
					&& PlayerData.LineInfoList[i].arriveX == endx
					&& PlayerData.LineInfoList[i].arriveY == endy)
				{
					targetLine = PlayerData.LineInfoList[i];
					break;
				}
			}
			if(targetLine!=null)
			{
				int type = 1;
				if(PlayerData.Roleid!=jijieInfo[0].roleid)
				{
					type = 2;
				}
				UI_Assemble2.Create(type, jijieInfo[0], targetLine.atkerId, targetLine.definerId);
			}
			
		})));
	}

	/// <summary>
	/// After the bundle loads, the line is matched again using the attacker and definer coordinates
	/// inside jijieInfo, and the call returns silently if none matches.
	/// </summary>
	public static void Create(int type,JijieInfo jijieInfo,long atkid,long defineid)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> uiResList = new List<string>();
		uiResList.Add(UIFactory.GetResPath<UI_Assemble2>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(uiResList, (LoadAssetBundle_Callback)(() =>
		{
			LineInfo targetLine = null;
			for(int i=0;i<PlayerData.LineInfoList.Count;i++)
			{
				if(PlayerData.LineInfoList[i].jijieType>0
					&& PlayerData.LineInfoList[i].departX == jijieInfo.info.atkerInfo.x
					&& PlayerData.LineInfoList[i].departY == jijieInfo.info.atkerInfo.y
					&& PlayerData.LineInfoList[i].arriveX == jijieInfo.info.definerInfo.x
					&& PlayerData.LineInfoList[i].arriveY == jijieInfo.info.definerInfo.y)
				{
					targetLine = PlayerData.LineInfoList[i];
					break;
				}
			}
			if(targetLine==null)
				return;
			UI_Assemble2 ui = UIFactory.CreateGetUI<UI_Assemble2>();
			Debug.LogError(string.Empty);
			// Begin time is the line's time minus seconds * 10, on the same scale that RefreshTime
			// divides by 10 before formatting; for example, seconds = 30 places begintime 300
			// units before time.
			ui.Init(Assemble2Data.CreateData(type, jijieInfo, atkid, defineid, TimeTools.GetTimeBeforeSubSecs(targetLine.time,(int)targetLine.seconds*10),targetLine.time,targetLine.action));
		}),true));
	}

	/// <summary>
	/// Opens with prebuilt data; the caller's object is modified, since its type is overwritten
	/// before Init.
	/// </summary>
	public static void Create(int type,Assemble2Data ad)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> uiResList = new List<string>();
		uiResList.Add(UIFactory.GetResPath<UI_Assemble2>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(uiResList, (LoadAssetBundle_Callback)(() =>
		{
			ad.type = type;
			UI_Assemble2 ui = UIFactory.CreateGetUI<UI_Assemble2>();
			ui.Init(ad);
		}),true));
	}

	void Awake () {
		// Fit to screen and shade the background before wiring widgets.
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade(-1, gameObject,0.7f);

		// A left pivot makes the x-scale set in RefreshTime shrink the bar toward its left edge.
		transform.Find("toubu/jindutiao/jindu1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

		// line2 is never shown; RefreshTeam only reads its y position to space the rows.
		transform.Find("sc/ScrollView/line2").gameObject.SetActive(false);
		transform.Find("sc/ScrollView/line3").GetComponent<BoxCollider>().enabled = false;
		transform.Find("sc/ScrollView/line3").GetComponent<UISprite>().enabled = false;

		UIEventListener.Get(transform.Find("fanhui").gameObject ).onClick = 
			delegate(GameObject clickObj ) {

				UIFactory.DestroyUI<UI_Assemble2>();
				
			};

		// Disband button: the request is sent only after the player confirms the popup.
		UIEventListener.Get(transform.Find("bgroup1/an").gameObject ).onClick = 
			delegate(GameObject clickObj ) {
				
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1
				                                 		,GameLocalData.GetLocalText("jijiejiesanconfirm")
				                                 		,string.Empty
				                                 		,(()=>{
															Jiesanjijie();
				                                 		}),0));
				
			};

		UIEventListener.Get(transform.Find("bgroup2/zzanniu").gameObject ).onClick = 
			delegate(GameObject clickObj ) {
				JoinJijie();
			};

		UITool.UIPopUp(gameObject);

	}

	void Start () {
	
	}

	void Update () {

		// Every fifth frame the header countdown is refreshed, followed by the timer on each
		// type-1 row.
		if (m_Ticks%5 == 0) {
			RefreshTime();
			for(int i=0;i<m_LineObjList.Count;i++)
			{
				int n = int.Parse(m_LineObjList[i].name);
				// Only type-1 rows are built by setItemObj and carry timer widgets.
				if(m_Data.posList[n].type == 1)
				{
					refreshObjTime(m_LineObjList[i],m_Data.posList[n]);
				}
			}
		}
		m_Ticks++;

	}

	public void Refresh()
	{
		// Re-requests the route through the server-backed overload, using the current type and
		// ids, so fresh data passes through Init again.
		Create(m_Data.type,m_Data.self.id,m_Data.target.id,m_Data.self.x, m_Data.self.y, m_Data.target.x, m_Data.target.y);
	}

	public bool CheckPos(int x1,int y1,int x2,int y2)
	{
		// True only when self matches (x1, y1) and target matches (x2, y2); swapped endpoints do
		// not match.
		if(m_Data.self.x == x1 && m_Data.self.y == y1 && m_Data.target.x==x2 && m_Data.target.y == y2)
			return true;
		return false;
	}

	private void Init(Assemble2Data data)
	{
		// m_Data must be set first, because RefreshTime and RefreshTeam read it rather than their
		// parameters.
		m_Data = data;
		RefreshType(data.type);
		RefreshTop(data.self,data.target,data.cd,data.time,data.begintime);
		RefreshTeam(data.posList);

		// Unless action is 13, both action buttons are disabled in three ways (component, visual
		// state and collider), so they neither look active nor receive clicks.
		if(data.action != 13)
		{
			transform.Find("bgroup1/an").GetComponent<UIButton>().enabled = false;
			transform.Find("bgroup1/an").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			transform.Find("bgroup1/an").GetComponent<BoxCollider>().enabled = false;
			transform.Find("bgroup2/zzanniu").GetComponent<UIButton>().enabled = false;
			transform.Find("bgroup2/zzanniu").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			transform.Find("bgroup2/zzanniu").GetComponent<BoxCollider>().enabled = false;
		}
	}

	private void RefreshTop(AssembleIslandInfo self,AssembleIslandInfo target,CaptainData cd,long time,long begintime)
	{
		// For self, type 2 uses the sprite id in icon directly; every other type resolves an
		// island icon from _id.
		if(self.type == 2)
		{
			UITool.ChangeSprIcon(transform.Find("toubu/dao111").GetComponent<UISprite>(),self.icon);
		}
		else
		{
			UITool.ChangeIslandIcon(transform.Find("toubu/dao111").GetComponent<UISprite>(),self._id);
		}
		
		// A non-empty guild name is shown as a prefix, e.g. "(Guild) Name".
		if(self.guildName!=null && self.guildName!=string.Empty)
		{
			transform.Find("toubu/mingc").GetComponent<UILabel>().text = "(" + self.guildName + ") " + self.name;
		}
		else
		{
			transform.Find("toubu/mingc").GetComponent<UILabel>().text = self.name;
		}
		transform.Find("toubu/zuobiao").GetComponent<UILabel>().text = "X: "+self.x+" Y:"+self.y;

		// For target types 2 and 3 the icon comes from the creature table entry for _id; any other
		// type uses an island icon.
		if(target.type == 2)
		{
			CreatureDB oceanMonsterDB = GameLocalData.GetCreatureDBByID(target._id);
			UITool.ChangeSprIcon(transform.Find("toubu/dao222").GetComponent<UISprite>(),oceanMonsterDB.Icon);
		}
		else if(target.type == 3)
		{
			CreatureDB bossMonsterDB = GameLocalData.GetCreatureDBByID(target._id);
			UITool.ChangeSprIcon(transform.Find("toubu/dao222").GetComponent<UISprite>(),bossMonsterDB.Icon);
		}
		else
		{
			UITool.ChangeIslandIcon(transform.Find("toubu/dao222").GetComponent<UISprite>(),target._id);
		}
		if(target.guildName!=null && target.guildName!=string.Empty)
		{
			transform.Find("toubu/mingc2").GetComponent<UILabel>().text = "(" + target.guildName + ") " + target.name;
		}
		else
		{
			transform.Find("toubu/mingc2").GetComponent<UILabel>().text = target.name;
		}
		transform.Find("toubu/zuobiao2").GetComponent<UILabel>().text = "X: "+target.x+" Y:"+target.y;

		RefreshTime();
		RefreshCd(cd);
	}

	private void RefreshTime()
	{
		// span is the time left until m_Data.time, and totalspan is the full length from begintime
		// to time.
		int span = TimeTools.GetSpanTime(m_Data.time);
		int totalspan = TimeTools.GetSpanTime(m_Data.begintime,m_Data.time);
		// Progress is elapsed/total; for example, total 600 and span 150 give a scale of 0.75.
		// Once span reaches 0, nothing is updated, so the bar and label keep their last values.
		if(span>0)
		{
			transform.Find("toubu/jindutiao/jindu1").localScale = new Vector3((float)(totalspan - span)/(float)totalspan,1f,1f);
			if(m_Data.action==13)
			{
				// The label text depends on action, and span / 10 is what gets formatted as time.
				transform.Find("toubu/jindutiao/daojishi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieCooldown")+" "+UITool.ChangeSecToTime(span/10);
			}
			else
			{
				transform.Find("toubu/jindutiao/daojishi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("marchTeam")+" "+UITool.ChangeSecToTime(span/10);
			}
		}
	}	

	private void RefreshCd(CaptainData cd)
	{

		// An icon of -1 means no captain data; the else branch hides level and stars and shows a
		// placeholder sprite and text.
		if(cd.icon!=-1)
		{
			UITool.ChangeSprIcon(transform.Find("toubu/touxiang/tu").GetComponent<UISprite>(),cd.icon);
			transform.Find("toubu/touxiang/cnt").GetComponent<UILabel>().text = "LV."+cd.lv;



			Transform starfatherTs;
			// An even starNum uses the 4xing group and an odd one uses 5xing; the other group is
			// hidden.
			if(cd.starNum%2 == 0)
			{
				starfatherTs = transform.Find("toubu/touxiang/4xing");
				transform.Find("toubu/touxiang/5xing").gameObject.SetActive(false);
			}
			else
			{
				starfatherTs = transform.Find("toubu/touxiang/5xing");
				transform.Find("toubu/touxiang/4xing").gameObject.SetActive(false);
			}
			// xing1 already holds a star, so copies go into slots xing2 up to xing{starNum}; for
			// example, starNum 3 clones into xing2 and xing3.
			for(int j=1;j<cd.starNum;j++)
			{
				GameObject new_star = Instantiate(starfatherTs.Find("xing1").gameObject) as GameObject;
				new_star.transform.parent = starfatherTs.Find("xing"+(j+1).ToString());
				new_star.transform.localScale = new Vector3(1,1,1);
				new_star.transform.localPosition = new Vector3(0,0,0);
				
			}

			transform.Find("toubu/touxiang/chuanzmc").GetComponent<UILabel>().text = cd.name;
		}
		else
		{
			transform.Find("toubu/touxiang/cnt").gameObject.SetActive(false);
			transform.Find("toubu/touxiang/5xing").gameObject.SetActive(false);
			transform.Find("toubu/touxiang/4xing").gameObject.SetActive(false);
			UITool.ChangeSprIcon(transform.Find("toubu/touxiang/tu").GetComponent<UISprite>(),50042);
			transform.Find("toubu/touxiang/chuanzmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NoCaptain");
		}

	}

	/// <summary>
	/// Destroys a row on the next frame. The row is moved at once under a shared del_obj child of
	/// its parent, which is created if missing, then deactivated and destroyed after one yield.
	/// </summary>
	private IEnumerator desObj(GameObject obj)
	{
		if(obj.transform.parent.Find("del_obj")==null)
		{
			GameObject del_obj = new GameObject();
			del_obj.name = "del_obj";
			del_obj.transform.parent = obj.transform.parent;
		}
		obj.transform.parent = obj.transform.parent.Find("del_obj");
		yield return null;
		obj.SetActive(false);
		Destroy(obj);
	}

	/// <summary>
	/// Rebuilds the list: old rows are queued for deferred destruction, the templates zu1/zu3/zu4
	/// are hidden, and one clone is made per posList entry (zu1 for type 1, zu3 for type 2, zu4 for
	/// type 3).
	/// </summary>
	private void RefreshTeam(List<AssemblePosData> posList)
	{
		Debug.LogError("RefreshTeam");

		for(int i=0;i<m_LineObjList.Count;i++)
		{
			StartCoroutine(desObj(m_LineObjList[i]));
		}
		m_LineObjList.Clear();

		transform.Find("sc/ScrollView/zu1").gameObject.SetActive(false);
		transform.Find("sc/ScrollView/zu3").gameObject.SetActive(false);
		transform.Find("sc/ScrollView/zu4").gameObject.SetActive(false);

		transform.Find("jijieduiwu11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieUnitsMax")+m_Data.curUnits+"/"+m_Data.maxUnits;
		// Row pitch is line2.y minus zu1.y; for example, zu1 at 0 and line2 at -120 place rows at
		// 0, -120 and -240.
		float perPos = transform.Find("sc/ScrollView/line2").localPosition.y - transform.Find("sc/ScrollView/zu1").localPosition.y;
		int playerCount = 0;
		for(int i=0;i<posList.Count;i++)
		{
			GameObject obj = null;
			switch(posList[i].type)
			{
				case 1:
				{
					int span = TimeTools.GetSpanTime(posList[i].time);
					obj = Instantiate(transform.Find("sc/ScrollView/zu1").gameObject) as GameObject;
					setItemObj(obj,posList[i],i);
					// playerCount counts only type-1 rows and feeds the team count label at the
					// end.
					playerCount++;
				}
				break;
				case 2:
				{
					obj= Instantiate(transform.Find("sc/ScrollView/zu3").gameObject) as GameObject;
				}
				break;
				case 3:
				{
					obj= Instantiate(transform.Find("sc/ScrollView/zu4").gameObject) as GameObject;
				}
				break;
			}
			// The name stores the index that Update and the click handler parse back.
			obj.name = i.ToString();
			obj.transform.parent = transform.Find("sc/ScrollView");
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = transform.Find("sc/ScrollView/zu1").localPosition + new Vector3(0, perPos*i, 0);
			obj.SetActive(true);
			UIEventListener.Get(obj).onClick = 
				delegate(GameObject clickObj ) {

					// For a type-1 row, the popup type is chosen in order, first match wins: 1 if
					// the panel's roleid is the player's, 2 if the row's roleid is the player's, 3
					// if the player's alliance id equals m_Data.gid, otherwise 4.
					int index = int.Parse(clickObj.name);

					int type = 0;

					switch(m_Data.posList[index].type)
					{
					case 1:
					{
						type = 4;
						if(m_Data.roleid == PlayerData.Roleid)
						{
							type = 1;
						}
						else if(m_Data.posList[index].roleid == PlayerData.Roleid)
						{
							type = 2;
						}
						else if(PlayerData.MyAlliance!=null && PlayerData.MyAlliance.info.id == m_Data.gid)
						{
							type = 3;
						}
						UI_AssemblePopup.Create(type,m_Data.posList[index],m_Data.target.x,m_Data.target.y);
					}
					break;
					case 2:
					{
						JoinJijie();
					}
					break;
					case 3:
					{
						// A type-3 row closes this panel, switches the bottom bar with mode 3, and
						// then points the building screen at the building found for (100, 1).
						BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(100,1);
						int __type = UI_Building1.GetFrameBuildType(bdb);
						UIFactory.DestroyUI<UI_Assemble2>();
						UIFactory.FindUI<UI_Bottom>().Init(3,()=>{
							UIFactory.FindUI<UI_Building_New>().PointAt(bdb.BudlingId);
						});
					}
					break;
					}
				};
			m_LineObjList.Add(obj);
		}

		transform.Find("jijieduiwu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("hasjijieTeam")+" "+playerCount+"/"+m_Data.maxTeamNum;
	}

	/// <summary>
	/// Joining is refused with a hint if any row already has the player's roleid. Otherwise, if the
	/// main island's protection still has time left, a confirmation popup comes first; if not, the
	/// team picker opens directly.
	/// </summary>
	private void JoinJijie()
	{
		bool hasIn = false;
		for(int i=0;i<m_Data.posList.Count;i++)
		{
			if(m_Data.posList[i].roleid == PlayerData.Roleid)
			{
				hasIn = true;
			}
		}
		if(!hasIn)
		{
			if(TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime) > 0)
			{
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1
				                                                        ,GameLocalData.GetLocalText("atkWarning1")
				                                                        ,GameLocalData.GetLocalText("Expedition")
				                                                        ,(()=>{
					CreateJijieTeam();
				}),0));
			}
			else
			{
				CreateJijieTeam();
			}
		}
		else
		{
			UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("hasJoin"));
		}
	}

	/// <summary>
	/// Builds one FleetData per team on the main island, then opens the expedition screen aimed at
	/// the target. The icon defaults to 51000, or the leader hero's icon when the team has a
	/// leader.
	/// </summary>
	private void CreateJijieTeam()
	{
		List<FleetData> listFleet = new List<FleetData>();
		List<TeamInfo> listTeam = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
		for(int i=0;i<listTeam.Count;i++)
		{
			int unitCount =0;
			int totalCarry =0;
			for(int j=0;j<listTeam[i].info.Count;j++)
			{
				unitCount += listTeam[i].info[j].count;
				// Carry is count times the unit's Carry, so 20 units with Carry 5 add 100; the
				// total is then scaled by the carry buff before being stored.
				totalCarry += listTeam[i].info[j].count * GameLocalData.GetUnitsDBByID(listTeam[i].info[j].tempId).Carry;
			}
			
			TeamInfo teaminfo = PlayerData.GetTeamInfo(listTeam[i].id);
			int icon = 51000;
			if(teaminfo.leaderId>0)
			{
				Captain captain1 = PlayerData.GetCaptain(teaminfo.leaderId);
				HerosDB heroDb1 = GameLocalData.GetHerosDBByID( captain1.tmpId );
				icon  = heroDb1.Icon;
			}
			
			listFleet.Add(FleetData.CreateData(listTeam[i].id,icon
			                                   ,listTeam[i].name
			                                   ,unitCount
			                                   ,listTeam[i].status,listTeam[i].action
			                                   ,listTeam[i].endTime,Vector2.zero,false
			                                   ,(int) PlayerData.GetTrueNumByBuff(totalCarry, GameLocalData.BUFFTYPE.AddCarryPer, PlayerData.GetMotherIslandID(),true)));
		}

		// Travel time is the Euclidean distance from the main island to the self point times
		// PerPointDistance, truncated to int; for example, dx 3 and dy 4 with a setting of 10 give
		// 50.
		int seconds = (int)(Mathf.Sqrt((m_Data.self.x-PlayerData.IslandList[PlayerData.MainLandIndex].x)*(m_Data.self.x-PlayerData.IslandList[PlayerData.MainLandIndex].x)
		                               +(m_Data.self.y-PlayerData.IslandList[PlayerData.MainLandIndex].y)*(m_Data.self.y-PlayerData.IslandList[PlayerData.MainLandIndex].y))*int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value));

		UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(14,m_Data.target.guildName,m_Data.target.name,new Vector2(m_Data.self.x,m_Data.self.y)
		                                                            ,seconds,0,0,0,0,listFleet,null,0,0,m_Data.target.x,m_Data.target.y));
	}

	/// <summary>
	/// Fills a type-1 row's labels, gives both bars a left pivot so scaling shrinks toward the
	/// left, then sets the timer.
	/// </summary>
	private void setItemObj(GameObject obj,AssemblePosData data,int index)
	{
		if(data.gname!=null && data.gname!=string.Empty)
		{
			obj.transform.Find("wjmc").GetComponent<UILabel>().text = "("+data.gname+") " + data.name;
		}
		else
		{
			obj.transform.Find("wjmc").GetComponent<UILabel>().text = data.name;
		}

		UITool.ChangeSprIcon(obj.transform.Find("touxiang11").GetComponent<UISprite>(),data.icon);

		obj.transform.Find("cdmc").GetComponent<UILabel>().text = data.tname;
		obj.transform.Find("shuliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + data.num;
		
		obj.transform.Find("lvjd/jindu11").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		obj.transform.Find("lvjd/zjdu").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		
		refreshObjTime(obj,data);
	}

	private void refreshObjTime(GameObject obj,AssemblePosData data)
	{
		int span = TimeTools.GetSpanTime(data.time);
		// When the row's time has passed, the full bar jindu11 and the "hasjijie" text are shown;
		// otherwise zjdu is scaled by elapsed/total as in RefreshTime.
		if(span<=0)
		{
			obj.transform.Find("lvjd/jindu11").gameObject.SetActive(true);
			obj.transform.Find("lvjd/zjdu").gameObject.SetActive(false);
			obj.transform.Find("lvjd/daojishi11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("hasjijie");
		}
		else
		{
			obj.transform.Find("lvjd/jindu11").gameObject.SetActive(false);
			obj.transform.Find("lvjd/zjdu").gameObject.SetActive(true);
			int total = TimeTools.GetSpanTime(data.begintime,data.time);

			obj.transform.Find("lvjd/zjdu").localScale = new Vector3((float)(total - span)/(float)total,1f,1f);
			obj.transform.Find("lvjd/daojishi11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieCooldown2")+UITool.ChangeSecToTime(span/10);
		}
	}

	private void RefreshType(int type)
	{
		// Type 1 shows only bgroup1, type 2 only bgroup2, and type 3 hides both; any other value
		// leaves the groups as they are.
		switch(type)
		{
			case 1:
			{
				transform.Find("bgroup1").gameObject.SetActive(true);
				transform.Find("bgroup2").gameObject.SetActive(false);
			}
			break;
			case 2:
			{
				transform.Find("bgroup1").gameObject.SetActive(false);
				transform.Find("bgroup2").gameObject.SetActive(true);
			}
			break;
			case 3:
			{
				transform.Find("bgroup1").gameObject.SetActive(false);
				transform.Find("bgroup2").gameObject.SetActive(false);
			}
			break;
		}
	}

	private void Jiesanjijie()
	{
		// Sends the disband request for this route and closes the panel only in the callback.
		StartCoroutine(NetCmd.Jiesanjijie(m_Data.self.x,m_Data.self.y,m_Data.target.x,m_Data.target.y,()=>{
			UIFactory.DestroyUI<UI_Assemble2>();
		}));
	}
}

/// <summary>
/// Plain copy of one row's fields for a popup; wartype records which row kind it came from, 1 for
/// AssemblePosData and 2 for YijiPosData.
/// </summary>
public class AssemblePopupData
{
	public int type;
	public long roleid;
	public long teamid;
	public long islandid;
	public string name;
	public string gname;
	public string tname;
	public int num;
	public long beginTime;
	public long time;
	public int endx;
	public int endY;
	public int wartype;
	public List<UnitBean> ulist = new List<UnitBean>();

	public static AssemblePopupData createData(int type,AssemblePosData posData,int x,int y)
	{
		AssemblePopupData apd = new AssemblePopupData();
		apd.type = type;
		apd.roleid = posData.roleid;
		apd.teamid = posData.teamid;
		apd.islandid = posData.islandid;
		apd.name = posData.name;
		apd.gname = posData.gname;
		apd.tname = posData.tname;
		apd.num = posData.num;
		apd.beginTime = posData.begintime;
		apd.time = posData.time;
		apd.endx = x;
		apd.endY = y;
		// A new list is built from unitList, so later changes to the source list do not reach this
		// copy.
		apd.ulist = new List<UnitBean>(posData.unitList);
		apd.wartype = 1;
		return apd;
	}
	
	public static AssemblePopupData createData(int type,YijiPosData posData,int x,int y)
	{
		AssemblePopupData apd = new AssemblePopupData();
		apd.type = type;
		apd.roleid = posData.roleid;
		apd.teamid = posData.teamid;
		apd.islandid = posData.islandid;
		apd.name = posData.name;
		// This source has no guild name, so gname is set empty; num comes from cnt and time from
		// endTime.
		apd.gname = string.Empty;
		apd.tname = posData.tname;
		apd.num = posData.cnt;
		apd.beginTime = posData.begintime;
		apd.time = posData.endTime;
		apd.endx = x;
		apd.endY = y;
		apd.ulist = new List<UnitBean>(posData.unitList);
		apd.wartype = 2;
		return apd;
	}
}
