/*
 * Builds and drives a Unity popup that shows the main island's four stored resources and a tabbed
 * list of shop items for the selected resource. CreateData takes a snapshot from PlayerData and
 * GameLocalData into a MainPopup2Data, keyed 1 to 4 in every dictionary. Init, or the periodic
 * refresh in Update, passes that snapshot to refreshRes (top bars), refreshType (tab buttons and
 * the summary row) and refreshItem (list rows). refreshType records the current tab in m_Type, and
 * UseItem and SendUseItem later index m_Data.itemDict[m_Type] by row, so m_Data, m_Type and
 * m_ObjList must stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Snapshot of one island's resources and shop items, where every dictionary uses the resource type
/// 1 to 4 as its key.
/// </summary>
public class MainPopup2Data
{
	public long cashNum;
	public long cashMax;
	public long diamond;
	/// <summary>
	/// Production per hour, shown with a "/h" suffix in refreshType.
	/// </summary>
	public Dictionary<int, int> productCnt = new Dictionary<int, int>();//产量
	public Dictionary<int, long> storageNum = new Dictionary<int, long>();//库存
	public Dictionary<int, long> storageMax = new Dictionary<int, long>();//最大值
	/// <summary>
	/// Shop entries per resource type; the list order is the row index used by refreshItem, setObj
	/// and UseItem.
	/// </summary>
	public Dictionary<int, List<ItemData>> itemDict = new Dictionary<int, List<ItemData>>();

}
/// <summary>
/// One shop row: the shop entry id, the item it sells, its price, how many the player owns, and
/// what the item drops.
/// </summary>
public class ItemData
{
	public int shopid;
	public int itemid;
	public int icon;
	public string name;
	public string des;
	public int cost;
	/// <summary>
	/// Owned count; setObj shows the use button when this is above zero and the price otherwise.
	/// </summary>
	public int cnt;
	public int dropType;
	public int dropCnt;
}
/// <summary>
/// Popup controller that caches a data snapshot and rebuilds its widgets from it.
/// </summary>
public class UI_MainPopup2 : MonoBehaviour {
	/// <summary>
	/// Frame counter used by Update to poll for data changes only on every fifth frame.
	/// </summary>
	long m_ticks = 0;
	MainPopup2Data m_Data;
	/// <summary>
	/// Currently selected tab (1 to 4); it is written only by refreshType.
	/// </summary>
	int m_Type;
	//function
	List<GameObject> m_ObjList = new List<GameObject>();


	#region request
	//request
	public static MainPopup2Data CreateData()
	{
		// Reads everything for the island at PlayerData.MainLandIndex, so the result describes the
		// main island only.
		MainPopup2Data data = new MainPopup2Data();

		long islandid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
		data.cashNum = PlayerData.GetIslandCash(islandid);
		data.cashMax = PlayerData.GetCashMaxNum(islandid);
		data.diamond = PlayerData.RoleInfo.diamond;


		// The second argument 2 is passed unchanged to all four production getters.
		data.productCnt.Add(1,PlayerData.GetOreProduct(islandid,2));
		data.productCnt.Add(2,PlayerData.GetGasProduct(islandid,2));
		data.productCnt.Add(3,PlayerData.GetOilProduct(islandid,2));
		data.productCnt.Add(4,PlayerData.GetpopProduct(islandid,2));

		data.storageNum.Add(1,PlayerData.GetIslandOre(islandid));
		data.storageNum.Add(2,PlayerData.GetIslandGas(islandid));
		data.storageNum.Add(3,PlayerData.GetIslandOil(islandid));
		data.storageNum.Add(4,PlayerData.GetIslandPop(islandid));

		data.storageMax.Add(1,PlayerData.GetOreMaxNum(islandid));
		data.storageMax.Add(2,PlayerData.GetGasMaxNum(islandid));
		data.storageMax.Add(3,PlayerData.GetOilMaxNum(islandid));
		// For type 4 the capacity is the total population from GetPeopleAll, not a storage
		// maximum.
		data.storageMax.Add(4,PlayerData.GetPeopleAll(islandid));

		// Every key from 1 to 4 is added up front so later lookups by tab succeed even when a shop
		// subtype has no entries.
		data.itemDict.Add(1,new List<ItemData>());
		data.itemDict.Add(2,new List<ItemData>());
		data.itemDict.Add(3,new List<ItemData>());
		data.itemDict.Add(4,new List<ItemData>());

		List<ShopDB> shopdblist;
		shopdblist = GameLocalData.GetShopDBBySubType(1);
		for(int i=0;i<shopdblist.Count;i++ )
		{
			ItemData itemdata = new ItemData();
			// Commodity is split on '|' and its second field is parsed as the item id; a field
			// missing or not numeric throws here and stops the whole build.
			ItemDB itemdb = GameLocalData.GetItemDBByID( int.Parse(shopdblist[i].Commodity.Split('|')[1]));
			itemdata.shopid = shopdblist[i].Id;
			itemdata.icon = itemdb.Icon1;
			itemdata.name = GameLocalData.GetLocalText(itemdb.Name);
			itemdata.des = GameLocalData.GetLocalText(shopdblist[i].Desc);
			itemdata.cost = shopdblist[i].Price;
			itemdata.cnt = PlayerData.GetItemInfoCnt(itemdb.Id);
			itemdata.itemid = itemdb.Id;

			// The item's drop record gives dropType from the first '|' field of Resource and
			// dropCnt from the second.
			DropDB dropdb = GameLocalData.GetDropDBByID(itemdb.DropId);
			string[] dropsplit = dropdb.Resource.Split('|');
			itemdata.dropType =int.Parse(dropsplit[0]);
			itemdata.dropCnt = int.Parse(dropsplit[1]);
			

			data.itemDict[1].Add(itemdata);
		
		}

		// Same steps as subtype 1, filling list 2.
		shopdblist = GameLocalData.GetShopDBBySubType(2);
		for(int i=0;i<shopdblist.Count;i++ )
		{
			ItemData itemdata = new ItemData();
			ItemDB itemdb = GameLocalData.GetItemDBByID( int.Parse(shopdblist[i].Commodity.Split('|')[1]));
			itemdata.shopid = shopdblist[i].Id;
			itemdata.icon = itemdb.Icon1;
			itemdata.name = GameLocalData.GetLocalText(itemdb.Name);
			itemdata.des = GameLocalData.GetLocalText(shopdblist[i].Desc);
			itemdata.cost = shopdblist[i].Price;
			itemdata.cnt = PlayerData.GetItemInfoCnt(itemdb.Id);
			itemdata.itemid = itemdb.Id;
			
			DropDB dropdb = GameLocalData.GetDropDBByID(itemdb.DropId);
			string[] dropsplit = dropdb.Resource.Split('|');
			itemdata.dropType =int.Parse(dropsplit[0]);
			itemdata.dropCnt = int.Parse(dropsplit[1]);

			data.itemDict[2].Add(itemdata);
			
		}
		
		// Same steps again for subtype 3, filling list 3.
		shopdblist = GameLocalData.GetShopDBBySubType(3);
		for(int i=0;i<shopdblist.Count;i++ )
		{
			ItemData itemdata = new ItemData();
			ItemDB itemdb = GameLocalData.GetItemDBByID( int.Parse(shopdblist[i].Commodity.Split('|')[1]));
			itemdata.shopid = shopdblist[i].Id;
			itemdata.icon = itemdb.Icon1;
			itemdata.name = GameLocalData.GetLocalText(itemdb.Name);
			itemdata.des = GameLocalData.GetLocalText(shopdblist[i].Desc);
			itemdata.cost = shopdblist[i].Price;
			itemdata.cnt = PlayerData.GetItemInfoCnt(itemdb.Id);
			itemdata.itemid = itemdb.Id;

			DropDB dropdb = GameLocalData.GetDropDBByID(itemdb.DropId);
			string[] dropsplit = dropdb.Resource.Split('|');
			itemdata.dropType =int.Parse(dropsplit[0]);
			itemdata.dropCnt = int.Parse(dropsplit[1]);

			data.itemDict[3].Add(itemdata);
			
		}
		
		// Subtype 4 entries skip the drop lookup, so their dropType and dropCnt stay at the
		// default 0.
		shopdblist = GameLocalData.GetShopDBBySubType(4);
		for(int i=0;i<shopdblist.Count;i++ )
		{
			ItemData itemdata = new ItemData();
			ItemDB itemdb = GameLocalData.GetItemDBByID( int.Parse(shopdblist[i].Commodity.Split('|')[1]));
			itemdata.shopid = shopdblist[i].Id;
			itemdata.icon = itemdb.Icon1;
			itemdata.name = GameLocalData.GetLocalText(itemdb.Name);
			itemdata.des = GameLocalData.GetLocalText(shopdblist[i].Desc);
			itemdata.cost = shopdblist[i].Price;
			itemdata.cnt = PlayerData.GetItemInfoCnt(itemdb.Id);
			itemdata.itemid = itemdb.Id;
			
			data.itemDict[4].Add(itemdata);
			
		}



	
		
		return data;
	}
	//create
	static public void Create(Action callback, Action callback2 =null)
	{
		// The resource bundle is loaded on a shared coroutine host because the popup does not
		// exist yet to run a coroutine itself.
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> reslist = new List<string>();
		reslist.Add(UIFactory.GetResPath<UI_MainPopup2>());
		// Once the bundle loads, callback2 runs before the UI is created and callback runs after
		// it; both are optional.
		host.StartCoroutine(ResourceMgr.LoadResBundle(reslist,delegate()
		                                              {
			if(callback2!=null)
				callback2();

			// The instance is created but not initialized here; m_Data and m_Type are set only by
			// Init or by Update's refresh.
			UI_MainPopup2 ui = UIFactory.CreateGetUI<UI_MainPopup2>(null,false);

			if(callback!=null)
				callback();

		}, true));
		


	}

    #endregion

    #region mono
    /// <summary>
    /// One-time setup of layout, progress bars and tab handlers, done before any data is shown.
    /// </summary>
    void Awake()
	{

		List<UIAnchor> anchorlist = new List<UIAnchor>();		
		anchorlist.Add(transform.Find("top").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(anchorlist, gameObject, null, true);


		// diyi2 and diyi4 are kept only as layout references: their colliders are off and they are
		// hidden below, while refreshItem reads diyi2's position for row spacing.
		transform.Find("sc/ScrollView/diyi2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("sc/ScrollView/diyi4").GetComponent<BoxCollider>().enabled = false;
		// With a left pivot, scaling x in refreshRes shrinks each bar toward its left edge, so a
		// scale of 0.25 shows the left quarter of the bar.
		transform.Find("top/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("top/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("top/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("top/ziyuan/renkou/di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

        UIEventListener.Get(transform.Find("shengji/fanhui").gameObject).onClick = delegate(GameObject obj) {

            UITool.ReturnLastUI(null);
        };

        // Each tab's "anniu1" button selects one type: disan is 1, dier is 2, diyi is 3 and disi
        // is 4, matching refreshType.
        UIEventListener.Get(transform.Find("top/disan/anniu1").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj)
        {

            // Both handlers read m_Data when clicked, so Init must have run first or the lookups
            // fail on a null snapshot.
            refreshType(1, m_Data);
            refreshItem(1, m_Data);

        };
        UIEventListener.Get(transform.Find("top/dier/anniu1").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj)
        {

            refreshType(2, m_Data);
            refreshItem(2, m_Data);
        
        };
	    UIEventListener.Get(transform.Find("top/diyi/anniu1").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj)
	    {

	        refreshType(3, m_Data);
	        refreshItem(3, m_Data);

	    };
	    UIEventListener.Get(transform.Find("top/disi/anniu1").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj)
	    {

	        refreshType(4, m_Data);
	        refreshItem(4, m_Data);

	    };

	    transform.Find("sc/ScrollView/diyi2").gameObject.SetActive(false);
	    transform.Find("sc/ScrollView/diyi4").gameObject.SetActive(false);



	}
	// Use this for initialization
	void Start () {

        // The added panel draws the "shengji" subtree, which holds the back button, two depth
        // levels above the popup's own panel so it renders on top.
        UIPanel panel = transform.Find("shengji").gameObject.AddComponent<UIPanel>();

        panel.depth = gameObject.GetComponent<UIPanel>().depth + 2;


	}
	// Update is called once per frame
	void Update () {




		// The data is rebuilt only when PlayerData reports a change, and the check runs only on
		// ticks 0, 5, 10 and so on, limiting how often CreateData runs.
		if(m_ticks %5==0  && PlayerData.DataChange)
		{

			m_Data = CreateData();
			refreshRes(m_Data);

			//setup data finish
			PlayerData.DataHasRefresh();

			// The current tab is redrawn from the new snapshot; this needs m_Type to be 1 to 4,
			// since refreshItem looks up itemDict[m_Type].
			refreshType(m_Type, m_Data);
			refreshItem(m_Type, m_Data);

            
		}
		m_ticks++;

   
	}

	#endregion
	//interface
	public void Init(MainPopup2Data data, int type)
	{
		m_Data = data;
		refreshRes(data);
		refreshType(type, data);
		refreshItem(type,data);
	}
	//logic

	void refreshRes(MainPopup2Data data)
	{
		//资源
		transform.Find("top/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[1]);
		// Fill ratio is stock divided by capacity, clamped to 1. For example 1500 of 1000 gives
		// 1.5, then 1. A zero capacity with some stock gives infinity, which the clamp also turns
		// into 1.
		float percent = (float)data.storageNum[1]/(float)data.storageMax[1];
		percent = percent > 1 ? 1: percent;
		transform.Find("top/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3(percent,1,1);
		
		transform.Find("top/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[2]);
		percent = (float)data.storageNum[2]/(float)data.storageMax[2];
		percent = percent > 1 ? 1 : percent;
		transform.Find("top/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(percent,1,1);
		
		transform.Find("top/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[3]);
		percent = (float)data.storageNum[3]/(float)data.storageMax[3];
		percent = percent > 1 ? 1 : percent;
		transform.Find("top/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3(percent,1,1);
		
		// Population is read live from the island's popNow and GetPeopleAll rather than from the
		// snapshot, so this bar can differ from storageNum[4].
		transform.Find("top/ziyuan/renkou/renkou1").GetComponent<UILabel>().text = PlayerData.IslandList[PlayerData.MainLandIndex].popNow + "/"+ PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		percent = (float)PlayerData.IslandList[PlayerData.MainLandIndex].popNow/(float)PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id);
		percent = percent > 1 ? 1 : percent;
		transform.Find("top/ziyuan/renkou/di_jindutiao2").localScale = new Vector3(percent,1,1);

		// The diamond count comes from the snapshot taken in CreateData.
		transform.Find("top/zuanshi/neir1ong1").GetComponent<UILabel>().text = data.diamond.ToString();
	}

	/// <summary>
	/// Marks one tab as selected and fills the summary row for that type. Values other than 1 to 4
	/// change no widgets but are still stored in m_Type.
	/// </summary>
	void refreshType(int type, MainPopup2Data data)
	{

		switch(type)
		{
		// Pattern for every case: the chosen tab shows "anniu" and hides "anniu1", and the other
		// three tabs do the reverse.
		case 1:
			transform.Find("top/disan/anniu").gameObject.SetActive(true);
			transform.Find("top/disan/anniu1").gameObject.SetActive(false);
			
			transform.Find("top/dier/anniu").gameObject.SetActive(false);
			transform.Find("top/dier/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/diyi/anniu").gameObject.SetActive(false);
			transform.Find("top/diyi/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/disi/anniu").gameObject.SetActive(false);
			transform.Find("top/disi/anniu1").gameObject.SetActive(true);


			transform.Find("top/diyi0/chanliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Yieldnew");
			transform.Find("top/diyi0/rongliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("capacitynew");
			// Typedef ids 5, 6 and 7 give the icons for types 1, 2 and 3; type 4 uses id 1001.
			UITool.ChangeSprIcon( transform.Find("top/diyi0/icon").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(5).icon);
			transform.Find("top/diyi0/shuzi1").GetComponent<UILabel>().text = data.productCnt[1] + "/h";
			transform.Find("top/diyi0/shuzi2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[1]) + "/" +  UITool.ChangeNumToStr(data.storageMax[1]) ;

			break;
		case 2:
			transform.Find("top/disan/anniu").gameObject.SetActive(false);
			transform.Find("top/disan/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/dier/anniu").gameObject.SetActive(true);
			transform.Find("top/dier/anniu1").gameObject.SetActive(false);
			
			transform.Find("top/diyi/anniu").gameObject.SetActive(false);
			transform.Find("top/diyi/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/disi/anniu").gameObject.SetActive(false);
			transform.Find("top/disi/anniu1").gameObject.SetActive(true);


			transform.Find("top/diyi0/chanliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Yieldnew");
			transform.Find("top/diyi0/rongliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("capacitynew");
			UITool.ChangeSprIcon( transform.Find("top/diyi0/icon").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(6).icon);
			transform.Find("top/diyi0/shuzi1").GetComponent<UILabel>().text = data.productCnt[2] + "/h";
			transform.Find("top/diyi0/shuzi2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[2]) + "/" +  UITool.ChangeNumToStr(data.storageMax[2]) ;

			break;
		case 3:
			transform.Find("top/disan/anniu").gameObject.SetActive(false);
			transform.Find("top/disan/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/dier/anniu").gameObject.SetActive(false);
			transform.Find("top/dier/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/diyi/anniu").gameObject.SetActive(true);
			transform.Find("top/diyi/anniu1").gameObject.SetActive(false);
			
			transform.Find("top/disi/anniu").gameObject.SetActive(false);
			transform.Find("top/disi/anniu1").gameObject.SetActive(true);


			transform.Find("top/diyi0/chanliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Yieldnew");
			transform.Find("top/diyi0/rongliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("capacitynew");
			UITool.ChangeSprIcon( transform.Find("top/diyi0/icon").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(7).icon);
			transform.Find("top/diyi0/shuzi1").GetComponent<UILabel>().text = data.productCnt[3] + "/h";
			transform.Find("top/diyi0/shuzi2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[3]) + "/" +  UITool.ChangeNumToStr(data.storageMax[3]) ;

			break;
		case 4:
			transform.Find("top/disan/anniu").gameObject.SetActive(false);
			transform.Find("top/disan/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/dier/anniu").gameObject.SetActive(false);
			transform.Find("top/dier/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/diyi/anniu").gameObject.SetActive(false);
			transform.Find("top/diyi/anniu1").gameObject.SetActive(true);
			
			transform.Find("top/disi/anniu").gameObject.SetActive(true);
			transform.Find("top/disi/anniu1").gameObject.SetActive(false);



			// The population tab uses its own localized captions in place of the yield and
			// capacity texts.
			transform.Find("top/diyi0/chanliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("renkoukey");
			transform.Find("top/diyi0/rongliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("renkoukey1");
			UITool.ChangeSprIcon( transform.Find("top/diyi0/icon").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(1001).icon);
			transform.Find("top/diyi0/shuzi1").GetComponent<UILabel>().text = data.productCnt[4] + "/h";
			transform.Find("top/diyi0/shuzi2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.storageNum[4]) + "/" +  UITool.ChangeNumToStr(data.storageMax[4]) ;
			break;
		}


		// Stored last, so UseItem and SendUseItem index the same list that refreshItem just drew.
		m_Type = type;

	}


	/// <summary>
	/// Rebuilds the list rows for one type by cloning the hidden template "diyi" once per entry.
	/// </summary>
	void refreshItem(int type, MainPopup2Data data)
	{

		//删除之前刷出来的item
		for (int i=0; i<m_ObjList.Count; ++i)
		{
			// Old rows are destroyed first so m_ObjList holds only rows of the current type, in
			// the same order as itemDict[type].
			GameObject.Destroy(m_ObjList[i]);
		}
		m_ObjList.Clear();



		GameObject item = transform.Find("sc/ScrollView/diyi").gameObject;
		item.SetActive(false);
		
		float h;//条偏移值
		// Row step is the y distance from the template to the hidden reference diyi2. For example,
		// diyi at y=0 and diyi2 at y=-120 give h=-120, which places row 2 at y=-240.
		h = ( transform.Find("sc/ScrollView/diyi2").localPosition.y ) - item.transform.localPosition.y;
		
		if(data.itemDict[type].Count >0)
		{
			for (int i=0; i<data.itemDict[type].Count ; ++i)
			{
				GameObject obj = GameObject.Instantiate(item) as GameObject;
				// Clones are parented next to the template, and their scale is reset to 1 after
				// reparenting.
				obj.transform.parent = item.transform.parent;
				obj.transform.localScale = new Vector3(1,1,1);
				obj.transform.localPosition = item.transform.localPosition + new Vector3(0,i*h,0);
				obj.SetActive(true);
				
				m_ObjList.Add(obj);
				
				// setObj also renames the row to its index, which the click handler below depends
				// on.
				setObj(obj,data.itemDict[type][i],i);
				UIEventListener.Get(obj.transform.Find("anniu").gameObject).onClick = delegate(GameObject __obj){
					

					
					// The row index is recovered from the button's parent name, so row names must
					// stay numeric and match positions in m_ObjList.
					int index = int.Parse(__obj.transform.parent.name);
					
					long islandid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
					
					UseItem(index );
				};
				

			}
		
		}



	}

	/// <summary>
	/// A row click either opens the use dialog for an owned item or buys and uses one unit with
	/// diamonds.
	/// </summary>
	void UseItem(int index)
	{

		if(m_Data.itemDict[m_Type][index].cnt > 0)
		{

			ItemInfo info = PlayerData.GetItemInfo(m_Data.itemDict[m_Type][index].itemid);

			// The dialog's callback reports how many were used; that amount is subtracted from the
			// cached count, and the row is redrawn in place.
			UI_StoragePopup2.CreateStoragePopup2(info.itemId,delegate(int cnt ) {

				if(m_Data.itemDict[m_Type][index].cnt > 0)
				{
					m_Data.itemDict[m_Type][index].cnt-=cnt;
					setObj(m_ObjList[index], m_Data.itemDict[m_Type][index],index);
				}


			});



		}
		else
		{

			// Buying is allowed when the price is at most the current diamonds; with cost 50 and
			// 40 diamonds the shortage hint is shown instead.
			if(m_Data.itemDict[m_Type][index].cost <= PlayerData.RoleInfo.diamond)
			{
				SendUseItem(index,1);

			}
			else
			{
					   
						

                UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText("Diamond")));
						
	

			}



		}

	}

	/// <summary>
	/// Sends a quick-use request for the row's item on the main island and updates the row when the
	/// request completes.
	/// </summary>
	void SendUseItem(int index,int cnt)
	{
		// m_Type and index are read when the reply arrives, not when the request is sent.
		StartCoroutine( NetCmd.UseItemQuick(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.itemDict[m_Type][index].itemid,cnt, delegate() {


			// An owned count above zero means items were used, so the count is lowered. At zero
			// the request was a purchase, and only a purchase message is shown.
			if(m_Data.itemDict[m_Type][index].cnt > 0)
			{
				m_Data.itemDict[m_Type][index].cnt-=cnt;
				setObj(m_ObjList[index], m_Data.itemDict[m_Type][index],index);
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("UseSuc"));
			}
			else
			{
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("BuySuc"));
			}
			
		}));

	}

	/// <summary>
	/// Fills one row widget from an ItemData and switches it between the use view and the buy view.
	/// </summary>
	void setObj(GameObject obj, ItemData data, int index)
	{
		// The name is set to the row index so the click handler can map the button back to its
		// list entry.
		obj.name = index.ToString();

		UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), data.icon);

		obj.transform.Find("9999").GetComponent<UILabel>().text = data.cnt.ToString();
		obj.transform.Find("wenzi1").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("wenzi").GetComponent<UILabel>().text = data.des;

		// With stock the row shows the use label and the "di4" background; without stock it shows
		// the diamond price, the diamond icon and "di44".
		if(data.cnt > 0)//显示数量
		{
			obj.transform.Find("zuanshi").gameObject.SetActive(false);
			obj.transform.Find("zuan-tubiao").gameObject.SetActive(false);
			obj.transform.Find("shiyong").gameObject.SetActive(true);
			
			obj.transform.Find("di4").gameObject.SetActive(true);
			obj.transform.Find("di44").gameObject.SetActive(false);
		}
		else
		{
			obj.transform.Find("zuanshi").gameObject.SetActive(true);
			obj.transform.Find("zuanshi").GetComponent<UILabel>().text = data.cost.ToString();
			obj.transform.Find("zuan-tubiao").gameObject.SetActive(true);
			obj.transform.Find("shiyong").gameObject.SetActive(false);
			
			obj.transform.Find("di4").gameObject.SetActive(false);
			obj.transform.Find("di44").gameObject.SetActive(true);
		}
		
		
	}
}
