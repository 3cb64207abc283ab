/*
 * Shows the city buff screen: a list page of buffs built from the local CityBuffDB table, and a
 * detail page listing the items that can grant the chosen buff. GetDataList pairs each table row
 * with the main island's current end time and total span. Init builds one list row per entry, and
 * clicking a row or calling GoToPage2ByType fills the detail page and flips to it. ClickUse runs
 * purchase and override confirmations before the server request, whose reply triggers refreshdata,
 * and Update redraws every countdown and progress bar each frame from the stored end times.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//王者魔域技能
public class CityBuffData
{
	//类型
	public int type;
	public CityBuffDB db;
	//结束时间
	public long time;
	/// <summary>
	/// Total span from begin to end time as given by TimeTools.GetsecSpanTime; Update multiplies it
	/// by 100 to compare with GetSpanTime2. It stays 0 when the first item's type is neither 1 nor
	/// 3.
	/// </summary>
	public int alltime;

}

/// <summary>
/// One row of the detail page: an item id, the player's held count, and whether the row offers a
/// shop purchase instead of use.
/// </summary>
public class citybuffitem
{
	public int id;
	public int count;
	public bool isCanShoping;
}

public class UI_CityBuffList : MonoBehaviour {
	/// <summary>
	/// 0 shows the list page (shouye), and any other value shows the detail page (neiye); see
	/// setpage.
	/// </summary>
	public int m_page;

	//查看界面
	Dictionary< GameObject , CityBuffData> m_ObjDic = new Dictionary<GameObject , CityBuffData>() ;

	List<CityBuffData> m_Datalist;
	
	/// <summary>
	/// Entry shown on the detail page; it is null while on the list page, which also stops Update
	/// from drawing the detail countdown.
	/// </summary>
	CityBuffData m_ChooseData;
	/// <summary>
	/// List row of the chosen entry; refreshdata writes the reloaded data back under this key.
	/// </summary>
	GameObject m_ChooseObj;

	/// <summary>
	/// Pool of detail-page rows, reused across setdetailInfo calls and never shrunk.
	/// </summary>
	List<GameObject> m_ItemObjs = new List<GameObject>();

	/// <summary>
	/// Item id of the last clicked use button; it is kept across the ClickUse(null) re-entries made
	/// from popup confirmations.
	/// </summary>
	int m_ItemID;

	/// <summary>
	/// While true, ClickUse asks for purchase and override confirmation. It is set false only for
	/// the re-entry after an override warning is accepted, and reset to true before the request is
	/// sent.
	/// </summary>
	bool m_Isquestion = true;

	//获取城邦相关数据
	public static List<CityBuffData> GetDataList()
	{
		List<CityBuffData> stat = new List<CityBuffData>();
		
		List<CityBuffDB> list = GameLocalData.GetCityBuffDBAll();
		
		for(int i=0;i<list.Count;i++)
		{
			CityBuffData data = new CityBuffData();
			data.db =list[i];
			data.type = list[i].Type;
			
			// Only the first '|'-separated id picks the item that decides how time is read; e.g.
			// Id "101|102" uses item 101.
			string[] ids = list[i].Id.Split('|');
			int itemid;
			// A non-numeric first id logs an error and drops the whole entry from the result.
			if(!int.TryParse(ids[0],out itemid))
			{
				Debug.LogError("CityBuffDB itemid error");
				continue;
			}
			
			// All timings are read for the island at PlayerData.MainLandIndex.
			long landid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			ItemDB idb = GameLocalData.GetItemDBByID(itemid);
			
			//获取状态
			if(idb.Type == 1)
			{
				// For type 1 items, the end and begin times come from the island's buff of the
				// type named by the item's Buff field.
				data.time = PlayerData.GetBuff3TimeByID(landid,GameLocalData.GetBuffDBByID(int.Parse(idb.Buff)).Type);
				long begintime = PlayerData.GetBuff3BeginTimeByID(landid,GameLocalData.GetBuffDBByID(int.Parse(idb.Buff)).Type);
				int alltime = TimeTools.GetsecSpanTime(begintime,data.time);
				data.alltime = alltime;
			}
			else if(idb.Type == 3)
			{
				//type3是腐蚀buff来描述的
				data.time = PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime;
				long begintime = PlayerData.IslandList[PlayerData.MainLandIndex].protectbegintime;
				int alltime = TimeTools.GetsecSpanTime(begintime,data.time);
				data.alltime = alltime;
			}
			
			// Items of other types still add the entry, with time and alltime left at 0, so no
			// countdown is shown for it.
			stat.Add(data);
		}
		
		return stat;
	}

	/// <summary>
	/// Loads the screen's resource bundle on the shared coroutine host, then creates the UI and
	/// runs Init before either callback, so the callbacks can call GoToPage2ByType on the filled
	/// list. callback runs before callback2.
	/// </summary>
	public static void OpenUICityBuffList(System.Action callback = null, System.Action callback2 = null)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> names = new List<string>();
		names.Add(UIFactory.GetResPath<UI_CityBuffList>());

		
		
		host.StartCoroutine(ResourceMgr.LoadResBundle(names, () => {
			UI_CityBuffList ui = UIFactory.CreateGetUI<UI_CityBuffList>(null);
			ui.Init();
			
			if(callback != null)
			{
				callback();
			}
			
			if(callback2 != null)
			{
				callback2();
			}
		},true));
		
	
	}

	//翻页
	void setpage()
	{
		if(m_page == 0)
		{
			transform.Find("neiye").gameObject.SetActive(false);
			transform.Find("shouye").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("neiye").gameObject.SetActive(true);
			transform.Find("shouye").gameObject.SetActive(false);
		}
	}
	//设置详细数据
	void setdetailInfo(CityBuffData data)
	{
		// A top-left pivot with ResizeHeight lets the description grow downward as the text
		// lengthens.
		transform.Find("neiye/miaosu").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
		transform.Find("neiye/miaosu").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("neiye/miaosu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("citybufftips")+GameLocalData.GetLocalText(data.db.Desc);

		List<citybuffitem> itemlist = new List<citybuffitem>();

		// Each '|'-separated id becomes a row only if the player holds some or the item has a shop
		// entry; an unowned item with Shop 0 is left out.
		foreach(string str in data.db.Id.Split('|'))
		{
			int id = int.Parse(str);
			ItemDB idb = GameLocalData.GetItemDBByID(id);
			if(PlayerData.GetItemInfoCnt(id)>0)
			{
				citybuffitem temp = new citybuffitem();
				temp.id = id;
				temp.count = PlayerData.GetItemInfoCnt(id);
				temp.isCanShoping = false;
				itemlist.Add(temp);
			}
			else 
			{
				if(idb.Shop>0)
				{
					citybuffitem temp = new citybuffitem();
					temp.id = id;
					temp.count = PlayerData.GetItemInfoCnt(id);
					temp.isCanShoping = true;
					itemlist.Add(temp);
				}
			}
		}
		GameObject btn_temple = transform.Find("neiye/sc/ScrollView/tiao1").gameObject;

		// Row spacing is the vertical gap between the template tiao1 and the marker ckao1; row i
		// sits i spacings below the template.
		float height = btn_temple.transform.localPosition.y - transform.Find("neiye/sc/ScrollView/ckao1").localPosition.y;
		
		btn_temple.SetActive(false);

		// Loops over the larger of the item count and the pool size. E.g. 3 pooled rows and 1 item
		// hide rows 1 and 2, while 1 pooled row and 3 items instantiate two more.
		int count = itemlist.Count<m_ItemObjs.Count?m_ItemObjs.Count:itemlist.Count;

		for(int i=0;i<count;i++)
		{
			GameObject item = null; 
			
			if(i<m_ItemObjs.Count)
			{
				item = m_ItemObjs[i];
				if(i>itemlist.Count-1)
				{
					item.SetActive(false);
					continue;
				}
			}
			else
			{
				if(i>itemlist.Count-1)
				{
					break;
				}
				item = Instantiate(btn_temple) as GameObject;
				m_ItemObjs.Add(item);
			}
				
				
			
			// The row name holds the item id; ClickUse reads it back from the button's
			// grandparent.
			item.name = itemlist[i].id.ToString(); 
			
			item.transform.parent = btn_temple.transform.parent;
			item.transform.localScale = new Vector3(1,1,1);
			item.transform.localPosition = btn_temple.transform.localPosition - new Vector3(0,i*height,0);
			
			item.SetActive(true);

			//大图标
			ItemDB itemdb = GameLocalData.GetItemDBByID(itemlist[i].id);
			//Name
			item.transform.Find("miaosu").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
			item.transform.Find("miaosu").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			item.transform.Find("lxming").GetComponent<UILabel>().text = GameLocalData.GetLocalText(itemdb.Name);
			//Desc
			item.transform.Find("miaosu").GetComponent<UILabel>().text = GameLocalData.GetLocalText(itemdb.Desc);

			UITool.ChangeSprIcon(item.transform.Find("icon/tu").GetComponent<UISprite>(),itemdb.Icon1);

			if(itemlist[i].count>0)
			{
				item.transform.Find("icon/shuliang").gameObject.SetActive(true);
				item.transform.Find("icon/shuliang").GetComponent<UILabel>().text = "x"+itemlist[i].count;
			}
			else
			{
				item.transform.Find("icon/shuliang").gameObject.SetActive(false);
			}

			// Buyable rows show the diamond price from the shop table and hide the use label;
			// owned rows show the use label instead.
			if(itemlist[i].isCanShoping == true)
			{
				item.transform.Find("anniu/zuan-tubiao").gameObject.SetActive(true);
				item.transform.Find("anniu/zuanshi").gameObject.SetActive(true);
				
				ShopDB shop = GameLocalData.GetShopDBByID(itemdb.Shop);
				item.transform.Find("anniu/zuanshi").GetComponent<UILabel>().text = shop.Price.ToString();
				item.transform.Find("anniu/shiyong").gameObject.SetActive(false);
			}
			else
			{
				item.transform.Find("anniu/zuan-tubiao").gameObject.SetActive(false);
				item.transform.Find("anniu/zuanshi").gameObject.SetActive(false);
				item.transform.Find("anniu/shiyong").gameObject.SetActive(true);
			}
			
			UIEventListener.Get(item.transform.Find("anniu/anniu").gameObject).onClick = ClickUse;
		}
		
	}

	/// <summary>
	/// Runs once per click, and again with null after each accepted warning popup. Example:
	/// clicking an unowned buyable item while its buff runs first asks to buy, then warns about
	/// overriding. Accepting the warning sets m_Isquestion false and re-enters, which fails the
	/// first condition and goes through the else branch straight to the request.
	/// </summary>
	void ClickUse(GameObject go)
	{
		if(go != null)
		{
			m_ItemID = int.Parse(go.transform.parent.parent.name);
		}
		
		// The purchase prompt appears only when the item has a shop entry, the player holds none,
		// and this is not a confirmed re-entry.
		if(GameLocalData.GetItemDBByID(m_ItemID).Shop>0 && PlayerData.GetItemInfoCnt(m_ItemID)<=0 && m_Isquestion == true)
		{
			ShopDB shop = GameLocalData.GetShopDBByID(GameLocalData.GetItemDBByID(m_ItemID).Shop);
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,string.Format(GameLocalData.GetLocalText("buyuse"),shop.Price),string.Empty,()=>{
				
				ItemDB idb = GameLocalData.GetItemDBByID(m_ItemID);
				
				if(idb.Type == 3)
				{
					//腐蚀buff
					string id9str = idb.BuffE.Split('|')[1];
					
					// Type 3 items check the island's remaining protection time. min is that span
					// divided by 10, and any positive value triggers the warning.
					int sec = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime);
					int min = sec/10;
					//先判断是否购买过此类Buff
					if(min>0 && m_Isquestion == true)
					{
						UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("huduntishi"),string.Empty,()=>{
							m_Isquestion = false;
							ClickUse(null);
							
						},0));
						return;
					}
				}
				else
				{
					//先判断是否购买过此类Buff
					int sec = TimeTools.GetSpanTime(m_ChooseData.time);
					// Other item types compare against the detail page's chosen entry, so this
					// path expects m_ChooseData to be set.
					int min = sec/10;
					if(min>0 && m_Isquestion == true)
					{
						UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("fugaibuff"),string.Empty,()=>{
							m_Isquestion = false;
							ClickUse(null);
							
						},0));
						return;
					}
				}
				
				// Re-arms the prompts for the next click before sending the request.
				m_Isquestion = true;
				
				long landid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
				// The server callback shows the itemfin hint for UseType 2 items, then reloads the
				// data so the list and detail pages reflect the new times and counts.
				StartCoroutine(NetCmd.UseItemQuick(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_ItemID, 1, () => {
					
					
					ItemDB db = GameLocalData.GetItemDBByID(m_ItemID);
					if(db!=null&&db.UseType == 2){
						UI_Tips.MessageHint(null,GameLocalData.GetLocalText("itemfin"));
					}
					
					refreshdata();
				}));
				
			},0));
		}
		else
		{
			// Reached for owned items, for items without a shop entry, or for any re-entry with
			// m_Isquestion false. It runs the same override check as the purchase path, without
			// the purchase prompt.
			ItemDB idb = GameLocalData.GetItemDBByID(m_ItemID);
			
			if(idb.Type == 3)
			{
				//腐蚀buff
				string id9str = idb.BuffE.Split('|')[1];
				
				int sec = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime);
				int min = sec/10;
				//先判断是否购买过此类Buff
				if(min>0 && m_Isquestion == true)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("huduntishi"),string.Empty,()=>{
						m_Isquestion = false;
						ClickUse(null);
						
					},0));
					return;
				}
			}
			else
			{
				//先判断是否购买过此类Buff
				int sec = TimeTools.GetSpanTime(m_ChooseData.time);
				int min = sec/10;
				if(min>0 && m_Isquestion == true)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,GameLocalData.GetLocalText("fugaibuff"),string.Empty,()=>{
						m_Isquestion = false;
						ClickUse(null);
						
					},0));
					return;
				}
			}
			
			m_Isquestion = true;
			
			long landid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			StartCoroutine(NetCmd.UseItemQuick(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_ItemID, 1, () => {
				
				ItemDB db = GameLocalData.GetItemDBByID(m_ItemID);
				if(db!=null&&db.UseType == 2){
					UI_Tips.MessageHint(null,GameLocalData.GetLocalText("itemfin"));
				}
				
				
				refreshdata();
			}));
		}
		
	}

	/// <summary>
	/// Reloads all entries and, if the detail page is open, re-selects the chosen entry by type and
	/// redraws it. ToDictionary needs each type to appear once; a duplicate type throws.
	/// </summary>
	void refreshdata()
	{
		m_Datalist = GetDataList();
		
		if(m_ChooseData != null)
		{
			CityBuffData choosedata = null;
			
			Dictionary<int , CityBuffData> datadic = m_Datalist.ToDictionary(key=>key.type , value=>value);
			
			datadic.TryGetValue(m_ChooseData.type,out choosedata);
			m_ChooseData = choosedata;
			
			// Points the chosen list row at the fresh data, so its countdown uses the new end
			// time.
			m_ObjDic[m_ChooseObj] = choosedata;
			setdetailInfo(m_ChooseData);
		}
	}


	//初始化
	void Init()
	{
		//1,获取所有
		m_Datalist = GetDataList();
		//2,表现出来
		setMain();
		//3,跳转
		setpage();
	}

	/// <summary>
	/// Builds one list row per entry under the template's parent, names it by type, and records
	/// each row-to-data pair in m_ObjDic for Update and GoToPage2ByType.
	/// </summary>
	void setMain()
	{
		//模板
		GameObject btn_temple = transform.Find("shouye/sc/ScrollView/tiao1").gameObject;
		//间隔
		float height = btn_temple.transform.localPosition.y - transform.Find("shouye/sc/ScrollView/ckao1").localPosition.y;

		// The template stays hidden; only its clones are shown.
		btn_temple.SetActive(false);

		for(int i=0;i<m_Datalist.Count;i++)
		{
			GameObject item = Instantiate(btn_temple) as GameObject;

			item.name = m_Datalist[i].type.ToString();

			item.transform.parent = btn_temple.transform.parent;
			item.transform.localScale = new Vector3(1,1,1);
			item.transform.localPosition = btn_temple.transform.localPosition - new Vector3(0,i*height,0);

			setbuffinfo(item,m_Datalist[i]);
			
			item.SetActive(true);

			m_ObjDic.Add(item,m_Datalist[i]);

		}



	}

	/// <summary>
	/// Fills a list row and wires its click to open the detail page for the data captured here.
	/// </summary>
	void setbuffinfo(GameObject go , CityBuffData data)
	{
		go.transform.Find("lxming").GetComponent<UILabel>().text = GameLocalData.GetLocalText(data.db.Name);
		go.transform.Find("miaosu").GetComponent<UILabel>().text = GameLocalData.GetLocalText(data.db.Desc);
		UITool.ChangeSprIcon(go.transform.Find("icon/tu").GetComponent<UISprite>(),data.db.Icon);

		//状态
		int time = TimeTools.GetSpanTime(data.time);
		// The progress bar shows only when an end time exists and has not yet passed.
		if(data.time >0&& time>0)
		{
			go.transform.Find("jindu").gameObject.SetActive(true);
		}
		else
		{
			go.transform.Find("jindu").gameObject.SetActive(false);
		}


		UIEventListener.Get(go).onClick = (GameObject btn) => {
			m_page = 1;

			m_ChooseData = data;
			m_ChooseObj = go;
			
			setdetailInfo(m_ChooseData);
			setpage();
		};
	}
	//根据type切换相应的List
	public void GoToPage2ByType(int type)
	{
		// Picks the first entry and the first list row of the given type; if none matches, the
		// previous selection is kept.
		for(int i = 0; i < m_Datalist.Count; i++)
		{
			if(m_Datalist[i].type == type)
			{
				m_ChooseData = m_Datalist[i];
				break;
			}
		}
		
		foreach(GameObject obj in m_ObjDic.Keys)
		{
			if(m_ObjDic[obj].type == type)
			{
				m_ChooseObj = obj;
				break;
			}
		}
		
		m_page = 1;
		
		setdetailInfo(m_ChooseData);
		setpage();
	}
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{		
		List<UIAnchor> anchor = new List<UIAnchor>();
		anchor.Add(transform.Find("ding").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(anchor, gameObject);
		
		// ckao1 and ckao2 serve only as layout markers; disabling their colliders keeps them from
		// catching touches over the rows.
		transform.Find("shouye/sc/ScrollView/ckao1").GetComponent<BoxCollider>().enabled = false;
		transform.Find("shouye/sc/ScrollView/ckao2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("neiye/sc/ScrollView/ckao1").GetComponent<BoxCollider>().enabled = false;
		transform.Find("neiye/sc/ScrollView/ckao2").GetComponent<BoxCollider>().enabled = false;
		
		// On the detail page, Back returns to the list and clears the selection; on the list page
		// it leaves the screen.
		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = (GameObject btn) => {
			if(m_page == 1)
			{
				m_ChooseData = null;
				m_ChooseObj = null;
				
				m_page = 0;
				setpage();
			}
			else
			{	
				UITool.ReturnLastUI();
			}
		};
		

	}
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Reloads on every frame in which PlayerData.DataChange is true.
		if(PlayerData.DataChange)
		{
			refreshdata();
		}

		if(m_ChooseData != null)
		{
			// The code treats GetSpanTime2 as hundredths of a second, so times/100 gives whole
			// seconds.
			int times = TimeTools.GetSpanTime2(m_ChooseData.time);

			if(m_ChooseData.time >0&& times>0)
			{
				transform.Find("neiye/jindu").gameObject.SetActive(true);
				int sec = times/100;
				//大于一天时
				int day = sec/60/60/24;
				// Formats the text by size. E.g. times 9000000 gives sec 90000, day 1 and hour 1,
				// so the label reads 1d 01:00:00. Under a day the day part is dropped, and under
				// an hour only mm:ss is shown, each followed by the localized endend text.
				if(day>0)
					transform.Find("neiye/jindu/xingjunsj").GetComponent<UILabel>().text = day+"d "+(sec/60/60%24).ToString("00")+":"+(sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend");
					else if(sec/60/60%24>0)
						transform.Find("neiye/jindu/xingjunsj").GetComponent<UILabel>().text = (sec/60/60%24).ToString("00")+":"+(sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend");
					else
						transform.Find("neiye/jindu/xingjunsj").GetComponent<UILabel>().text = (sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend"); 
					
					
					// A left pivot makes the x scale shrink the bar toward its left edge.
					transform.Find("neiye/jindu/jindut1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
					
					float a = 0;
					// Fill is the elapsed fraction: alltime 3600 with times 90000 gives 1 -
					// 90000/360000 = 0.75. An alltime of 0 makes the float division infinite, and
					// the clamp then yields 0.
					a = 1-(float)times/(float)(m_ChooseData.alltime*100);
					if(a>=1)
						a=1;
					if(a<0)
						a=0;
					transform.Find("neiye/jindu/jindut1").localScale = new Vector3(a,1,1);
			}
			else
			{
				transform.Find("neiye/jindu").gameObject.SetActive(false);
			}
		}
		
		
		// Draws the same countdown and bar for every list row, using the data mapped in m_ObjDic.
		foreach(GameObject item in m_ObjDic.Keys)
		{
			int times = TimeTools.GetSpanTime2(m_ObjDic[item].time);

			if(m_ObjDic[item].time >0&& times>0)
			{
				item.transform.Find("jindu").gameObject.SetActive(true);
				int sec = times/100;
				//大于一天时
				int day = sec/60/60/24;
				if(day>0)
					item.transform.Find("jindu/xingjunsj").GetComponent<UILabel>().text = day+"d "+(sec/60/60%24).ToString("00")+":"+(sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend");
				else if(sec/60/60%24>0)
					item.transform.Find("jindu/xingjunsj").GetComponent<UILabel>().text = (sec/60/60%24).ToString("00")+":"+(sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend");
				else
					item.transform.Find("jindu/xingjunsj").GetComponent<UILabel>().text = (sec/60%60).ToString("00")+":"+(sec%60).ToString("00")+GameLocalData.GetLocalText("endend");
				
				item.transform.Find("jindu/jindut1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
				
				float a = 0;
				a = 1-(float)times/(float)(m_ObjDic[item].alltime*100);
				if(a>=1)
					a=1;
				if(a<0)
					a=0;
				item.transform.Find("jindu/jindut1").localScale = new Vector3(a,1,1);
			}
			else
			{
				item.transform.Find("jindu").gameObject.SetActive(false);
			}
		}

	}

}
