/*
 * Shows the team list for one assembly site at given map coordinates. Create fetches the site's
 * info from the server, loads the panel's resource bundle, builds the panel and hands the parsed
 * data to Init, which fills the header, the rows and the unit total and shows button groups by
 * type. Rows are cloned from a hidden template and only a window of twenty exists at once. Update
 * recycles rows that scroll past either end and redraws every row each frame so countdowns
 * advance. Public methods let other code add, remove or retime teams in the shared m_Data, and
 * RefreshZhansun refetches the whole list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_Yiji : MonoBehaviour {
	/// <summary>
	/// Live row objects, at most twenty, each named by the posList index it shows.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();
	private long m_Ticks = 0;
	private YijiData m_Data;
	/// <summary>
	/// m_IndexMin and m_IndexMax bound the posList indexes currently held by rows; they start at 0
	/// and 19 and move together by one each time Update recycles a row.
	/// </summary>
	private int m_IndexMin;
	private int m_IndexMax;
	private Vector3 m_FirstPos;
	/// <summary>
	/// Scroll limits in the row container's space, set by refreshMain: m_MinY is one row step
	/// beyond the first slot and m_MaxY is the twentieth slot.
	/// </summary>
	private float m_MinY;
	private float m_MaxY;
	private float m_DeltaY;
	private float m_ScY;
	/// <summary>
	/// Order matters: the site info is fetched first, then the bundle is loaded, and only then is
	/// the panel created and filled, so the callback runs after Init.
	/// </summary>
	public static void Create(int type, int x, int y, Action callback = null)
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetYijiInfo(x, y, obj =>
			{
				List<string> reslist = new List<string>();
				reslist.Add(UIFactory.GetResPath<UI_Yiji>());
				CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(reslist, () =>
					{
						UI_Yiji ui = UIFactory.CreateGetUI<UI_Yiji>(null);
						ui.Init(YijiData.CreateData(type, obj));
						if(callback != null)
							callback();

					}, true
					));
			}
		));
	}
	void Awake()
	{
		//屏幕自适应
		UICommon.ScreenAutoFit(gameObject, true);

		//背景黑色透明shade
		UIFactory.GrayShade(-1, this.gameObject, 0.7f);

		//底部有2条线  2中间间隔一样一个模子滚动    3  禁用  不然会自动缩小
		gameObject.transform.Find ("sc/ScrollView/line2").gameObject.SetActive (false);
		gameObject.transform.Find ("sc/ScrollView/line3").GetComponent<BoxCollider> ().enabled = false;
		gameObject.transform.Find ("sc/ScrollView/line3").GetComponent<UISprite> ().enabled = false;
		// Starting y of the scroll view; Update adds the current scroll y to each row and compares
		// against limits shifted by this value, so only movement since opening counts.
		m_ScY = gameObject.transform.Find ("sc/ScrollView").localPosition.y;
		UIEventListener.Get (gameObject.transform.Find ("fanhui").gameObject).onClick = (GameObject clickObj) => {
			UIFactory.DestroyUI<UI_Yiji>();
		};
		UIEventListener.Get (gameObject.transform.Find ("bgroup1/an").gameObject).onClick = (GameObject clickObj) => {
			// Dissolving asks for confirmation first; the panel closes only after the server call
			// completes.
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("yijijiesanconfirm"), string.Empty,()=>{
				StartCoroutine(NetCmd.JiesanYiji(m_Data.self.x, m_Data.self.y, ()=>{
						UIFactory.DestroyUI<UI_Yiji>();
				}));
			}, 0));
		};
		UIEventListener.Get (gameObject.transform.Find ("bgroup2/zzanniu").gameObject).onClick = (GameObject clickObj) => {
			long myitid = PlayerData.GetMotherIslandID();

			//小队内容组织
			List<FleetData> flist = new List<FleetData>();
			List<TeamInfo> listtmp = PlayerData.TeamDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
			

			// Each team of the main island becomes one fleet entry: unit counts are summed, and
			// carry is count times the unit type's Carry, then raised by the mother island's carry
			// buff.
			for(int i=0;i<listtmp.Count;i++)
			{
				int cnt = 0;
				int oresCnt = 0;
				for(int j=0;j<listtmp[i].info.Count;j++)
				{
					cnt += listtmp[i].info[j].count;
					int carry = listtmp[i].info[j].count *GameLocalData.GetUnitsDBByID(listtmp[i].info[j].tempId).Carry;
					oresCnt += carry;
				}
				TeamInfo tinfo = PlayerData.GetTeamInfo(listtmp[i].id);
				// Fleets without a leader keep this default icon; otherwise the captain's hero
				// icon is used.
				int icon = 51000;
				if(tinfo.leaderId > 0)
				{
					Captain captain = PlayerData.GetCaptain(tinfo.leaderId);
					HerosDB hdb = GameLocalData.GetHerosDBByID(captain.tmpId);
					icon = hdb.Icon;
				}

				flist.Add(FleetData.CreateData(listtmp[i].id, icon, listtmp[i].name, cnt, listtmp[i].status, listtmp[i].action, listtmp[i].endTime, new Vector2(0f, 0f), false, (int)PlayerData.GetTrueNumByBuff(oresCnt, GameLocalData.BUFFTYPE.AddCarryPer, myitid)));
			}

			//距离内容组织
			int destX = 0;
			int destY = 0;
			destX = PlayerData.IslandList [PlayerData.MainLandIndex].x;
			destY = PlayerData.IslandList [PlayerData.MainLandIndex].y;
			
			// Straight-line distance between this site and the main island, scaled by the
			// PerPointDistance setting and truncated; e.g. site (3,4) and island (0,0) give 5, and
			// a setting of 10 gives a range of 50.
			int range = (int)(Mathf.Sqrt ((m_Data.self.x- destX) * (m_Data.self.x- destX) + (m_Data.self.y- destY) * (m_Data.self.y- destY)) * int.Parse (GameLocalData.GetSettingDBByParam ("PerPointDistance").Value));
			
			UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(15, string.Empty, PlayerData.RoleInfo.name, new Vector2(m_Data.self.x, m_Data.self.y), range, 0, 0, 0, 0, flist, null, 0, 0, -1, -1));
		};
		// Starting window of twenty rows, indexes 0 to 19, matching the rows refreshMain creates.
		m_IndexMin = 0;
		m_IndexMax = 19;
		UITool.UIPopUp(gameObject);
	}

	void Start () {
	}

	void Update () {
		for (int i = 0; i < m_ObjList.Count; i++) 
		{
			//后面的对象拉回来
			if (m_ObjList [i].transform.localPosition.y + transform.Find ("sc/ScrollView").localPosition.y > m_MinY+m_ScY) {
				if (m_IndexMax >= m_Data.posList.Count - 1)
					continue;
				m_IndexMin++;
				m_IndexMax++;
				m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0f, m_IndexMax * m_DeltaY, 0f);
				setObjData (m_ObjList [i], m_Data.posList [m_IndexMax], m_IndexMax);
			} 
			else if (m_ObjList [i].transform.localPosition.y + transform.Find ("sc/ScrollView").localPosition.y < m_MaxY+m_ScY) 
			{
				if(m_IndexMin <= 0)
					continue;
				m_IndexMin--;
				m_IndexMax--;
				m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0f, m_IndexMin * m_DeltaY, 0f);
				setObjData (m_ObjList [i], m_Data.posList [m_IndexMin], m_IndexMin);
			} 
			else 
			{
				// Rows inside the limits are put back at their own index and redrawn every frame,
				// which keeps their countdown and progress bar current.
				int ind = int.Parse(m_ObjList [i].name);
				m_ObjList [i].transform.localPosition = m_FirstPos + new Vector3 (0f, ind * m_DeltaY, 0f);
				setObjData (m_ObjList [i], m_Data.posList [ind], ind);
			}
		}
	}

	private void Init(YijiData data)
	{
		m_Data = data;
		
		refreshTop(data.self);
		
		refreshMain(data);
		
		refreshUnitsCnt(data.maxUnits);
		
		// Type 1 shows both button groups, type 2 only the gather group and any other type
		// neither, so the handlers wired in Awake are reachable only when their group is shown.
		if(data.type == 1)
		{
			transform.Find("bgroup1").gameObject.SetActive(true);
			transform.Find("bgroup2").gameObject.SetActive(true);
		}
		else if(data.type == 2)
		{
			transform.Find("bgroup1").gameObject.SetActive(false);
			transform.Find("bgroup2").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("bgroup1").gameObject.SetActive(false);
			transform.Find("bgroup2").gameObject.SetActive(false);
		}
	}

	//删除对象
	private IEnumerator desObj(GameObject obj)
	{
		// Old rows are moved under a del_obj child of their parent and hidden before Destroy, so
		// they stop showing at once; del_obj is created on first use.
		if(obj.transform.parent.Find("del_obj") == null)
		{
			GameObject del = new GameObject();
			del.name = "del_obj";
			del.transform.parent = obj.transform.parent;
		}
		obj.transform.parent = obj.transform.parent.Find ("del_obj");
		obj.SetActive (false);
		Destroy (obj);
		yield return null;
	}

	private void refreshMain(YijiData data)
	{
		//初始清空
		for(int i=0;i<m_ObjList.Count;i++)
		{
			// Existing rows are removed first, so calling this again rebuilds the list rather than
			// adding to it.
			StartCoroutine(desObj(m_ObjList[i]));
		}
		m_ObjList.Clear ();
		data.curUnits = 0;
		GameObject orignobj = transform.Find ("sc/ScrollView/zu1").gameObject;
		orignobj.SetActive (false);
		// Row step is the distance from the template row to the line2 marker; row i sits at the
		// template position plus i steps.
		m_DeltaY = transform.Find("sc/ScrollView/line2").localPosition.y - orignobj.transform.localPosition.y;
		// Rows start at the current m_IndexMin, so after RemoveTeam the window keeps its place; at
		// most twenty rows, never more than posList holds.
		for (int i = m_IndexMin; i < m_IndexMin+20 && i< data.posList.Count; i++) {
			GameObject tmpobj = Instantiate(orignobj) as GameObject;
			tmpobj.transform.parent = orignobj.transform.parent;
			tmpobj.transform.localScale = new Vector3(1f, 1f, 1f);
			tmpobj.transform.localPosition = orignobj.transform.localPosition + new Vector3(0f, i * m_DeltaY, 0f);
			tmpobj.SetActive(true);
			// Left pivots make the progress bars shrink toward their left edge when their x scale
			// changes.
			tmpobj.transform.Find ("lvjd/zjdu").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			tmpobj.transform.Find ("lvjd/jindu11").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			setObjData(tmpobj, data.posList[i], i);
			m_ObjList.Add(tmpobj);
			// The index is read from the row's name, so it stays correct after Update recycles the
			// row. Type is 1 when the viewer owns the site, 2 when the viewer owns this row, 3
			// when the viewer's alliance matches the site's, otherwise 4.
			UIEventListener.Get(tmpobj).onClick=(GameObject clickObj)=>{
				int ind = int.Parse(clickObj.name);
				int type = 4;
				if(m_Data.self.roleid == PlayerData.Roleid)
				{
					type = 1;
				}else if(m_Data.posList[ind].roleid == PlayerData.Roleid)
				{
					type = 2;
				}else if(PlayerData.MyAlliance != null && PlayerData.MyAlliance.info.id == m_Data.self.gid)
				{
					type = 3;
				}
				UI_AssemblePopup.Create(type, m_Data.posList[ind], m_Data.self.x, m_Data.self.y);
			};
		}
		// Set after the rows exist; Update relies on these and on m_DeltaY to place and recycle
		// rows.
		m_FirstPos = orignobj.transform.localPosition;
		m_MinY = orignobj.transform.localPosition.y - m_DeltaY;
		m_MaxY = orignobj.transform.localPosition.y + 19*m_DeltaY;
	}

	private void setObjData(GameObject obj,YijiPosData data,int index)
	{
		// The name carries the index that Update and the click handler parse back.
		obj.name = index.ToString ();
		UITool.ChangeSprIcon(obj.transform.Find("touxiang11").GetComponent<UISprite>(), data.icon);
		obj.transform.Find ("wjmc").GetComponent<UILabel> ().text = data.name;
		obj.transform.Find ("cdmc").GetComponent<UILabel> ().text = data.tname;

		//部队
		data.cnt = 0;
		for (int j = 0; j < data.unitList.Count; j++) {
			data.cnt+= data.unitList[j].c;
		}
		obj.transform.Find ("shuliang").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("Allteam") + data.cnt.ToString();
		//倒计时
		int totalTime = TimeTools.GetSpanTime (data.begintime, data.endTime);
		int curTime = TimeTools.GetSpanTime (data.endTime);
			if (curTime > 0) {
				obj.transform.Find ("lvjd/zjdu").gameObject.SetActive (false);
				obj.transform.Find ("lvjd/jindu11").gameObject.SetActive (true);
				obj.transform.Find ("lvjd/jindu11").localScale = new Vector3((1-(float)curTime / totalTime),1f,1f);
				obj.transform.Find ("lvjd/daojishi11").GetComponent<UILabel> ().text = UITool.ChangeSecToTime (curTime / 10);
			} else {
				obj.transform.Find ("lvjd/zjdu").gameObject.SetActive (true);
				obj.transform.Find ("lvjd/jindu11").gameObject.SetActive (false);
				obj.transform.Find ("lvjd/daojishi11").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("hasjijie");
			}
	}

	private void refreshUnitsCnt(int maxcnt)
	{
		// Sums cnt over every entry and shows it as current/maximum.
		int curcnt = 0;
		for (int i = 0; i < m_Data.posList.Count; i++) {
			curcnt += m_Data.posList[i].cnt;
		}
		gameObject.transform.Find("jijieduiwu11").GetComponent<UILabel>().text=GameLocalData.GetLocalText("jijieUnitsMax") +curcnt +"/"+maxcnt;
	}

	//载入船长或者图腾信息
	private void refreshTop(YijiIslandeInfo info)
	{
		UITool.ChangeSprIcon(gameObject.transform.Find("toubu/lmtubiao").GetComponent<UISprite>(), info.guildIcon);
		gameObject.transform.Find("toubu/mingc").GetComponent<UILabel>().text="["+info.guildName+"]"+info.name;
		gameObject.transform.Find("toubu/zuobiao").GetComponent<UILabel>().text="X:" + info.x+" Y:"+info.y;
		gameObject.transform.Find("toubu/touxiang/cnt").GetComponent<UILabel>().text="LV." + info.heroLv;
		UITool.ChangeKuang(gameObject.transform.Find("toubu/touxiang/touxiangkuang").GetComponent<UISprite>(), info.heroQuailty);
		Transform tmobj = null;
		// An even star count uses the 4xing group and an odd one the 5xing group, hiding the
		// other; xing1 is then cloned into slots xing2 up to the star count, so heroStar 3 fills
		// xing2 and xing3 of the 5xing group.
		if(info.heroStar %2 == 0)
		{
			tmobj = transform.Find("toubu/touxiang/4xing");
			transform.Find("toubu/touxiang/5xing").gameObject.SetActive(false);
		}
		else
		{
			tmobj = transform.Find("toubu/touxiang/5xing");
			transform.Find("toubu/touxiang/4xing").gameObject.SetActive(false);
		}
		for(int i=1;i<info.heroStar;i++)
		{
			GameObject orignobj = Instantiate(tmobj.Find("xing1").gameObject) as GameObject;
			orignobj.transform.parent = tmobj.Find("xing"+(i+1));
			orignobj.transform.localScale = new Vector3(1f, 1f, 1f);
			orignobj.transform.localPosition = new Vector3(0f,0f,0f);
		}
		
		// The portrait block is shown only when a hero is set.
		if(info.heroId > 0)
		{
			transform.Find("toubu/touxiang").gameObject.SetActive(true);
			HerosDB hdb = GameLocalData.GetHerosDBByID(info.heroId);
			transform.Find("toubu/touxiang/chuanzmc").GetComponent<UILabel>().text=GameLocalData.GetLocalText(hdb.Name);
			UITool.ChangeSprIcon(transform.Find("toubu/touxiang/tu").GetComponent<UISprite>(), hdb.Icon);
		}
		else
		{
			transform.Find("toubu/touxiang").gameObject.SetActive(false);
		}
	}

	public  bool CheckXY(int x, int y)
	{
		// Tells whether this panel is showing the site at the given coordinates.
		if(m_Data.self.x == x && m_Data.self.y == y)
			return true;
		return false;
	}

	public void AddTeam(YijiPosData pd)
	{
		m_Data.posList.Add (pd);
		// A new row is created only while the list has twenty entries or fewer; later entries get
		// a row only through Update's recycling.
		if(m_Data.posList.Count <= 20)
		{
			GameObject orignobj = transform.Find ("sc/ScrollView/zu1").gameObject;
			GameObject tmpobj = Instantiate(orignobj) as GameObject;
			tmpobj.transform.parent = orignobj.transform.parent;
			tmpobj.transform.localScale = new Vector3(1f, 1f, 1f);
			tmpobj.transform.localPosition = orignobj.transform.localPosition + new Vector3(0f, (m_Data.posList.Count-1) * m_DeltaY, 0f);
			tmpobj.SetActive(true);
			tmpobj.transform.Find ("lvjd/zjdu").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			tmpobj.transform.Find ("lvjd/jindu11").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			setObjData(tmpobj, m_Data.posList[m_Data.posList.Count-1], m_Data.posList.Count-1);
			m_ObjList.Add(tmpobj);
			UIEventListener.Get(tmpobj).onClick=(GameObject clickObj)=>{
				int ind = int.Parse(clickObj.name);
				int type = 4;
				if(m_Data.self.roleid == PlayerData.Roleid)
				{
					type = 1;
				}else if(m_Data.posList[ind].roleid == PlayerData.Roleid)
				{
					type = 2;
				}else if(PlayerData.MyAlliance != null && PlayerData.MyAlliance.info.id == m_Data.self.gid)
				{
					type = 3;
				}
				UI_AssemblePopup.Create(type, m_Data.posList[ind], m_Data.self.x, m_Data.self.y);
			};
		}
	}

	public void SetTeamArr(long tid)
	{
		for (int i = 0; i < m_Data.posList.Count; i++) {
			if(m_Data.posList[i].teamid == tid)
			{
				// The next Update redraws the first matching team's row from these zeroed times.
				m_Data.posList[i].begintime = 0;
				m_Data.posList[i].endTime = 0;
				break;
			}
		}
	}

	public void RemoveTeam(long tid)
	{
		for (int i = 0; i < m_Data.posList.Count; i++) {
			if(m_Data.posList[i].teamid == tid)
			{
				// Only the first matching team is removed, then all rows are rebuilt from the kept
				// window start.
				m_Data.posList.RemoveAt(i);
				refreshMain(m_Data);
				break;
			}
		}
	}

	public void RefreshZhansun()
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetYijiInfo(m_Data.self.x, m_Data.self.y, obj =>
		       {
					
					// The fetched info replaces m_Data, keeping the current type; rows are
					// rebuilt, while the header and unit total are left as they were.
					m_Data = YijiData.CreateData(m_Data.type, obj);
					refreshMain(m_Data);
		       }));	
	}
	
	public void RefreshTeamTime(long tid, long begin, long end)
	{
		// Every matching entry gets the new span; its row picks it up on the next Update, since
		// rows are redrawn each frame.
		for (int i = 0; i < m_Data.posList.Count; i++) {
			if(m_Data.posList[i].teamid == tid)
			{
				m_Data.posList[i].begintime = begin;
				m_Data.posList[i].endTime = end;
			}
		}
	}
}
