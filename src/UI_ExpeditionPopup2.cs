/*
 * Builds and shows a detail popup for a map point, in one of three layouts chosen by the point's
 * kind. CreateExpeditionPopup2 gathers the data, then loads the popup's bundle, creates the UI and
 * passes the data to the matching Init overload. Point types below 2 first ask the server for
 * details, and the returned count picks the layout. Gather points with a positive count go to
 * UI_CollectionInfo instead of this popup. Each Init fills its panel, sets m_type and stores its
 * data, which Refresh reads every fifth frame to update the time and amount labels.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// type is 0 for resource, 1 for item and 2 for ship, each using its own icon table; cnt is filled
/// only for items on the gather path.
/// </summary>
public class LootInfo
{
	public int id;
	public int icon;
	public int type;
	public int cnt;
	public bool special;
}

/// <summary>
/// Built on the gather path: capacity holds the server's count, and collectSpe is parsed from the
/// text after '|' in the player name.
/// </summary>
public class CaijiData
{
	public int id;
	public string name;
	public string des;
	public int icon;
	public int capacity;
	public float collectSpe;
	public string playerName;
	public long playertime;
	public Dictionary<int,LootInfo> lootList = new Dictionary<int, LootInfo>();
}


/// <summary>
/// Used both for server-backed points and for monster groups; on the monster path, playerName stays
/// null and secAll stays 0.
/// </summary>
public class TansuoData
{
	public string name;
	public string des;
	public int secAll;
	public string playerName;
	public long playertime;
	public int restKillCount;
	public Dictionary<int,LootInfo> lootList = new Dictionary<int, LootInfo>();
}

/// <summary>
/// Holds only text and an end time, shown in the gather panel.
/// </summary>
public class FeixuData
{
	public string name;
	public string des;
	public long endtime;
}



public class UI_ExpeditionPopup2 : MonoBehaviour {



	/// <summary>
	/// 0 = gather, 1 = explore, 2 = the FeixuData layout; Refresh reads it together with the
	/// matching data field.
	/// </summary>
	int m_type;
	/// <summary>
	/// Frame counter that limits Refresh to one call every five frames.
	/// </summary>
	long m_ticks;
	CaijiData m_data1;
	TansuoData m_data2;
	FeixuData m_data3;


	/// <summary>
	/// The callback runs right after the work is started, not from inside the request or the load,
	/// so it does not wait for the popup.
	/// </summary>
	public static void CreateExpeditionPopup2(long id,int type,string pointname,int tid, Action callback=null)
	{
		if(type<2)
		{
			// The callback's count is a code: -1 means an explore point, -2 means a FeixuData
			// point, and any other value is a gather capacity.
			CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPointDetailInfo(id,(name,begintime,endtime,cnt)=>{
				if(cnt==-1)
				{
					var npcdb = GameLocalData.GetCreatureDBByID(tid);
					var explorer = GameLocalData.GetExploreDBByID(npcdb.GroupId);

					var data = new TansuoData();
					data.name = pointname;
					data.playerName = name;
					data.des = npcdb.Dsc;
					data.playertime = begintime;
					data.secAll = explorer.Time;

					var dropDB = GameLocalData.GetDropDBByID(explorer.DropGroupId);
					// Each entry is an id, optionally followed by '|' and more fields; for example
					// "101|5,102|3" yields ids 101 and 102. Empty entries are dropped.
					foreach(var rr in dropDB.Resource.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries))
					{
						var rrinfo = rr.Split('|');
						var linfo = new LootInfo();
						linfo.id = int.Parse(rrinfo[0]);
						linfo.icon = GameLocalData.GetTypedefDBByID(linfo.id).icon;
						linfo.type =0;							
						// Loot is keyed by id alone, so a later entry with an id already present
						// is skipped, even if it has a different type. Resources are read first,
						// then items, then ships.
						if(!data.lootList.ContainsKey(linfo.id))
						data.lootList.Add(linfo.id,linfo);
					}
					foreach(var rr in dropDB.Item.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries))
					{
						var rrinfo = rr.Split('|');
						var linfo = new LootInfo();
						linfo.id = int.Parse(rrinfo[0]);
						linfo.icon = GameLocalData.GetItemDBByID(linfo.id).Icon1;
						linfo.type =1;							
						if(!data.lootList.ContainsKey(linfo.id))
						data.lootList.Add(linfo.id,linfo);
					}
					foreach(var rr in dropDB.Ship.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries))
					{
						var rrinfo = rr.Split('|');
						var linfo = new LootInfo();
						linfo.id = int.Parse(rrinfo[0]);
						linfo.icon = GameLocalData.GetUnitsDBByID(linfo.id).Icon;
						linfo.type =2;							
						if(!data.lootList.ContainsKey(linfo.id))
						data.lootList.Add(linfo.id,linfo);
					}

					var coroutinehost = CoroutineHost.GetCoroutineHost();
					var resPaths = new List<string> { UIFactory.GetResPath<UI_ExpeditionPopup2>() };
					coroutinehost.StartCoroutine(
						ResourceMgr.LoadResBundle(resPaths, delegate() {
							var group = UIFactory.CreateGetUI<UI_ExpeditionPopup2>();
						group.Init(data);

					}, isGroup: true));
				}
				else if (cnt==-2)
				{
					// Only the name, the description and the end time are kept; no loot is read.
					var npcdb = GameLocalData.GetCreatureDBByID(tid);
					var data = new FeixuData();
					
					data.name = pointname;
					data.endtime = endtime;
					data.des = npcdb.Dsc;
					var coroutinehost = CoroutineHost.GetCoroutineHost();
					var resPaths = new List<string> { UIFactory.GetResPath<UI_ExpeditionPopup2>() };
					coroutinehost.StartCoroutine(
						ResourceMgr.LoadResBundle(resPaths, delegate() {
							var group = UIFactory.CreateGetUI<UI_ExpeditionPopup2>();
							group.Init(data);
							
						}, isGroup: true));
				}
				else{
					var npcdb = GameLocalData.GetCreatureDBByID(tid);
					var gatherDB = GameLocalData.GetGatherDBByID(npcdb.GroupId);
					var data = new CaijiData();
					data.name = pointname;
					// The server's name field carries the player name, then '|', then the collect
					// speed; a name without '|' makes namesplit[1] out of range.
					var namesplit = name.Split('|');
					data.playerName =namesplit[0];
					data.des = npcdb.Dsc;
					data.playertime = begintime;
					data.capacity = cnt;

					// The first '|' field of the gather value serves as both the resource id and
					// the icon lookup key.
					var valuesplit = gatherDB.value.Split('|');
					data.icon = GameLocalData.GetTypedefDBByID(int.Parse(valuesplit[0])).icon;
					data.id = int.Parse(valuesplit[0]);
					data.collectSpe = float.Parse(namesplit[1]);

					// Several drop groups can be listed, separated by '|'; each section is parsed
					// only when its string is not empty.
					if(gatherDB.DropGroupId!=string.Empty)
					{
						foreach(var i in gatherDB.DropGroupId.Split('|'))
						{
							var dropDB =  GameLocalData.GetDropDBByID(int.Parse(i));
							if(dropDB.Resource!=string.Empty)
							{
								foreach(var rr in dropDB.Resource.Split(','))
								{
									var rrinfo = rr.Split('|');
									var linfo = new LootInfo();
									linfo.id = int.Parse(rrinfo[0]);
									linfo.icon = GameLocalData.GetTypedefDBByID(linfo.id).icon;
									linfo.type =0;
									
									if(!data.lootList.ContainsKey(linfo.id))
									data.lootList.Add(linfo.id,linfo);
								}
							}
							if(dropDB.Item!=string.Empty)
							{
								foreach(var rr in dropDB.Item.Split(','))
								{
									var rrinfo = rr.Split('|');
									var linfo = new LootInfo();
									linfo.id = int.Parse(rrinfo[0]);
									linfo.icon = GameLocalData.GetItemDBByID(linfo.id).Icon1;
									linfo.type =1;
									// Only this branch reads the second field as a count; the
									// other branches leave cnt at 0.
									linfo.cnt = int.Parse(rrinfo[1]);
									if(!data.lootList.ContainsKey(linfo.id))
									data.lootList.Add(linfo.id,linfo);
								}
							}
							if(dropDB.Ship!=string.Empty)
							{
								foreach(var rr in dropDB.Ship.Split(','))
								{
									var rrinfo = rr.Split('|');
									var linfo = new LootInfo();
									linfo.id = int.Parse(rrinfo[0]);
									linfo.icon = GameLocalData.GetUnitsDBByID(linfo.id).Icon;
									linfo.type =2;
									if(!data.lootList.ContainsKey(linfo.id))
									data.lootList.Add(linfo.id,linfo);
								}
							}
						}

					}

					// Gather points open a different UI here, so this class's CaijiData Init is
					// not reached from this method.
					UI_CollectionInfo.OpenUICollectionInfo(data);
				}



			}));
		}
		else{

			// Types 2 and up skip the server and take the description and loot from the monster
			// group's drop groups.
			var npcdb = GameLocalData.GetCreatureDBByID(tid);
			var monsterDB = GameLocalData.GetMonsterGroupDBByID(npcdb.GroupId);

			var data = new TansuoData();
			data.name = pointname;
			data.des = npcdb.Dsc;

			if(monsterDB.DropGroupId!=string.Empty)
			{
				foreach(var i in monsterDB.DropGroupId.Split('|'))
				{
					var dropDB =  GameLocalData.GetDropDBByID(int.Parse(i));

					if(dropDB.Resource!=string.Empty)
					{
						foreach(var rr in dropDB.Resource.Split(','))
						{
							var rrinfo = rr.Split('|');
							var linfo = new LootInfo();
							linfo.id = int.Parse(rrinfo[0]);
							linfo.icon = GameLocalData.GetTypedefDBByID(linfo.id).icon;
							linfo.type =0;
							
							if(!data.lootList.ContainsKey(linfo.id))
							data.lootList.Add(linfo.id,linfo);
						}
					}
					if(dropDB.Item!=string.Empty)
					{
						foreach(var rr in dropDB.Item.Split(','))
						{
							var rrinfo = rr.Split('|');
							var linfo = new LootInfo();
							linfo.id = int.Parse(rrinfo[0]);
							linfo.icon = GameLocalData.GetItemDBByID(linfo.id).Icon1;
							linfo.type =1;
							
							if(!data.lootList.ContainsKey(linfo.id))
							data.lootList.Add(linfo.id,linfo);
						}
					}
					if(dropDB.Ship!=string.Empty)
					{
						foreach(var rr in dropDB.Ship.Split(','))
						{
							var rrinfo = rr.Split('|');
							var linfo = new LootInfo();
							linfo.id = int.Parse(rrinfo[0]);
							linfo.icon = GameLocalData.GetUnitsDBByID(linfo.id).Icon;
							linfo.type =2;
							
							if(!data.lootList.ContainsKey(linfo.id))
							data.lootList.Add(linfo.id,linfo);
						}
					}

				}
			}
			
			var coroutinehost = CoroutineHost.GetCoroutineHost();
			var resPaths = new List<string> { UIFactory.GetResPath<UI_ExpeditionPopup2>() };
			coroutinehost.StartCoroutine(
				ResourceMgr.LoadResBundle(resPaths, delegate() {
					var group = UIFactory.CreateGetUI<UI_ExpeditionPopup2>();
					group.Init(data);

				}, isGroup: true));

		}


		// Runs in every branch, including before the asynchronous request returns.
		if(callback!=null)
		{
			callback();
		}

	}

	static UIEventListener.VoidDelegate listenDelegate; 

	void Awake () 
	{
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade (-1, gameObject);
		UIEventListener li;
		// A top-left pivot with height resizing lets long descriptions grow downward instead of
		// spilling in both directions.
		transform.Find("caiji/wenzi2/tisheng").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
		transform.Find("caiji/wenzi2/tisheng").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("tansuo/wenzi2/tisheng").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
		transform.Find("tansuo/wenzi2/tisheng").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			li = UIEventListener.Get(transform.Find("anniu/an1").gameObject);
			li.onClick = delegate(GameObject _obj) {
			UIFactory.DestroyUI<UI_ExpeditionPopup2>();			
		};

		UITool.UIPopUp(this.gameObject);
	}
	
	void Start()
	{

	}

	void Update () 
	{
		// m_ticks starts at 0, so the first frame refreshes, then every fifth frame after it.
		if(m_ticks%5==0)
		{
				Refresh();
		}
		m_ticks++;
	}

	void Refresh()
	{
		// Each branch also checks its data field, so a frame before Init does nothing.
		if(m_type==0&&m_data1!=null)
		{
			var timespan = TimeTools.GetSpanTime(m_data1.playertime);
			timespan = timespan/10;
			// The span is divided by 10, negated and scaled by the speed; for example a reduced
			// span of -120 at speed 0.5 shows 60.
			transform.Find("caiji/shiu2").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hasCollect"),(int)-(timespan*(m_data1.collectSpe)));
		}
		else if(m_type==1&&m_data2!=null)
		{
			var timespan = TimeTools.GetSpanTime(m_data2.playertime);
			timespan = timespan/10;
			transform.Find("tansuo/shiu2").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hasExpTime"),UITool.ChangeSecToTime(-timespan));
		}
		else if(m_type==2 &&m_data3!=null)
		{
			// Unlike the other branches, this span is divided by 10 but not negated.
			transform.Find("caiji/shiu3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("feixurefreshTime")+UITool.ChangeSecToTime(TimeTools.GetSpanTime(m_data3.endtime)/10);

		}
	}
	/// <summary>
	/// Reuses the gather panel but hides the player, amount and speed rows, leaving only shiu3 for
	/// the refresh time.
	/// </summary>
	void Init(FeixuData data)
	{
		m_type=2;
		transform.Find("tansuo").gameObject.SetActive(false);
		transform.Find("caiji").gameObject.SetActive(true);
		transform.Find("caiji/shiu").GetComponent<UILabel>().text =data.name;
		transform.Find("caiji/wenzi2/tisheng").GetComponent<UILabel>().text = data.des;
		transform.Find("caiji/shiu4").gameObject.SetActive(false);
		transform.Find("caiji/shiu2").gameObject.SetActive(false);
		transform.Find("caiji/shiu1").gameObject.SetActive(false);
		transform.Find("caiji/shiu3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("feixurefreshTime")+UITool.ChangeSecToTime(TimeTools.GetSpanTime(data.endtime)/10);
		UITool.ChangeSprIcon(transform.Find("caiji/tubiao").GetComponent<UISprite>(),GameLocalData.GetTypedefDBByID(1002).icon);
		m_data3 = data;
	}
	void Init(CaijiData data)
	{
		m_type=0;
		transform.Find("tansuo").gameObject.SetActive(false);
		transform.Find("caiji").gameObject.SetActive(true);
		transform.Find("caiji/shiu").GetComponent<UILabel>().text =data.name;
		transform.Find("caiji/wenzi2/tisheng").GetComponent<UILabel>().text = data.des;
		UITool.ChangeSprIcon(transform.Find("caiji/tubiao").GetComponent<UISprite>(),data.icon);
		transform.Find("caiji/shiu3").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("totalRes"),data.capacity);
		transform.Find("caiji/shiu4").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("collectSpeed"),data.collectSpe);
		// Only an exactly empty name hides the player rows; on the gather path the name comes from
		// Split, which never yields null.
		if(data.playerName==string.Empty)
		{
			transform.Find("caiji/shiu1").gameObject.SetActive(false);
			transform.Find("caiji/shiu2").gameObject.SetActive(false);
		}
		else
		transform.Find("caiji/shiu1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("collectPlayer"),data.playerName);
		m_data1 = data;	
	}

	void Init(TansuoData data)
	{
		m_type=1;
		transform.Find("caiji").gameObject.SetActive(false);
		transform.Find("tansuo").gameObject.SetActive(true);
		transform.Find("tansuo/shiu").GetComponent<UILabel>().text =data.name;
		transform.Find("tansuo/wenzi2/tisheng").GetComponent<UILabel>().text = data.des;
		string sectime=string.Empty;
		// A secAll of 0 or below hides the total-time row, which is always the case for monster
		// groups.
		if(data.secAll>0)
		{
			// Above one day the time shows as days plus hh:mm:ss, so 90061 gives "1d 01:01:01";
			// exactly 86400 falls to the next branch and shows "24:00:00".
			if(data.secAll>3600*24)
			{
				sectime = data.secAll/(3600*24)+"d "+((data.secAll/3600)%24).ToString("00")+":"+((data.secAll/60)%60).ToString("00")+":"+(data.secAll%60).ToString("00");				
			}
			else if(data.secAll>3600)
			{
				sectime = (data.secAll/3600).ToString("00")+":"+((data.secAll/60)%60).ToString("00")+":"+(data.secAll%60).ToString("00");
			}
			else if(data.secAll>60)
			{
				// Between 61 and 3600 seconds the time shows as mm:ss, so 125 gives "02:05" and
				// exactly 3600 gives "60:00".
				int a = data.secAll/60;
				sectime = a.ToString("00")+":"+ (data.secAll%60).ToString("00");
			}	
			else
			{
				// 60 seconds or less uses the localized seconds text.
				sectime = string.Format(GameLocalData.GetLocalText("Sceond"),data.secAll);
			}
			
			transform.Find("tansuo/shiu4").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("totalExpiTime"),sectime);		
		}
		else
		{
			transform.Find("tansuo/shiu4").gameObject.SetActive(false);
		}
		var obj = transform.Find("tansuo/tu").gameObject;
		// The gap between the two template icons sets the step between loot icons.
		var distance = transform.Find("tansuo/tu1").localPosition.x-transform.Find("tansuo/tu").localPosition.x;
		var keylist = new List<int>(data.lootList.Keys);
		for(var i=0;i<keylist.Count;i++)
		{
			var obj2 = Instantiate(obj) as GameObject;
			obj2.transform.parent = obj.transform.parent;
			obj2.transform.localScale = new Vector3(1,1,1);
			// Copy i sits i steps to the right of the template, so copy 0 lands on the template's
			// own position.
			obj2.transform.localPosition = new Vector3(i*distance,0,0)+ obj.transform.localPosition; 
			UITool.ChangeSprIcon(obj2.GetComponent<UISprite>(),data.lootList[keylist[i]].icon);
		}

		// Checks for null as well as empty, because monster-group data never sets the player name.
		if(data.playerName==null ||data.playerName==string.Empty)
		{
			transform.Find("tansuo/shiu1").gameObject.SetActive(false);
			transform.Find("tansuo/shiu2").gameObject.SetActive(false);
		}else
		transform.Find("tansuo/shiu1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("collectPlayer"),data.playerName);
		// The data is stored last, so Refresh starts updating this panel only once it has been
		// filled.
		m_data2 = data;	
	}
}
