/*
 * Runs a factory screen for the player's main island, built from one Factory01Data snapshot:
 * resource totals, up to three production queues and recipe lists keyed by workshop*10+subclass.
 * The left side shows either a grid of ship or part recipes or a detail view of one recipe. The
 * top bar shows the current queue, and a helper list holds recipe dropdowns. Holding an add or
 * remove button only stores a recipe id. Update then polls every m_RefreshAddF frames, where
 * AddItem and MinsItem change the local queue in growing steps and send the built-up num delta to
 * the server once the press ends. Init (reached through the second Create) must run first, because
 * most refreshers return early while m_Data is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Factory01 : MonoBehaviour {
	/// <summary>
	/// Shared by every refresher. productList and prodctListStartTime are keyed by queue number 1
	/// to 3, and partRecipelist by workshop*10+subclass.
	/// </summary>
	private Factory01Data m_Data;

	/// <summary>
	/// RefreshMid switches the whole left layout on this value, and Update's RefreshMidCntAndState
	/// branches on it to choose between refreshing grid cell counts and refreshing detail stock
	/// counts.
	/// </summary>
	private int m_type;//1表示建造界面 2表示飞船详情界面
	/// <summary>
	/// Index into m_Data.productList and prodctListStartTime. AddItem, MinsItem and the top-bar
	/// slot handlers all work on this queue, and RefreshWorkShop is what changes it.
	/// </summary>
	private int m_CurTopWorkShop;//掠夺飞船 大型军工厂的类型
	/// <summary>
	/// Together with m_CurWorkShop2 it forms the partRecipelist key m_CurWorkShop*10 +
	/// m_CurWorkShop2. The ship navigation sets the subclass to 0, so ships resolve to key 10.
	/// </summary>
	private int m_CurWorkShop;//工厂2个最上边那2个tab1,2 表示工厂类型1 2
	private int m_CurWorkShop2;//工厂1下边5个tab的类型1,2
	/// <summary>
	/// Awake reads m_ScY1 and m_ClipY1 from the "ljfj" scroll view and m_ScY2 and m_ClipY2 from the
	/// "feichuan" one. _RefreshFactoryList passes the matching pair back so the scroll position is
	/// restored on rebuild.
	/// </summary>
	public float m_ScY1;//工厂1的刻度
	public float m_ScY2;//工厂2的刻度
	public float m_ClipY1;//工厂1的裁剪
	public float m_ClipY2;//工厂2的裁剪
	/// <summary>
	/// The name of m_xialaObjIns1 is the bare recipe id, while m_xialaObjIns2 is named
	/// "pid|needcnt". RefreshXiala parses each name in its own format to find the recipe it
	/// refreshes.
	/// </summary>
	private GameObject m_xialaObjIns1;//第一个界面的下拉框的实例
	private GameObject m_xialaObjIns2;//第二个界面的下拉框的实例
	private GameObject detailObj;
	/// <summary>
	/// Frame counter that gates Update through m_ticks % m_RefreshAddF. Starting a press resets it
	/// to 0, so the first step fires on the next Update instead of waiting up to ten frames.
	/// </summary>
	private long m_ticks;
	/// <summary>
	/// Nonzero while an add button is held. AddItem reads it each polled frame and clears it when a
	/// step fails, when the AddMax cap is reached or when the button is released.
	/// </summary>
	private int m_AddPId;//正在增加的id
	private int m_MinsPId;//正在减少的id
	private int m_CurIndex;
	private int m_CurDetailPid;
	/// <summary>
	/// Set when a press has changed a queue locally. Once the matching id returns to 0, AddItem or
	/// MinsItem sends the pending num deltas, clears the flag and restores the ten-frame interval.
	/// </summary>
	private bool m_IsAddSendMsg;
	private bool m_IsMinsSendMsg;
	/// <summary>
	/// Written by refreshRes with the amounts shown after pending queue costs are subtracted.
	/// RefreshXialaObj colours dropdown costs against these values, not against the stored totals.
	/// </summary>
	private long m_ShowOre;
	private long m_ShowGas;
	private long m_ShowOil;
	/// <summary>
	/// Upper limit for one queue entry's showNum in AddItem. A step that would pass it is trimmed
	/// to reach exactly this value, and the press then ends.
	/// </summary>
	public int AddMax = 999;

	/// <summary>
	/// While true, both back buttons ignore clicks. PlayUnlockAnim sets it before each unlock and
	/// waits until UnlockAnim clears it.
	/// </summary>
	private bool m_IsPlayingAnim = false;

	private List<GameObject> m_PopupCostObjSlots = new List<GameObject>();
	/// <summary>
	/// Slots of the current detail clone, filled in cost-dictionary key order by RefreshObjDetail.
	/// RefreshObjDetailNum and CostObjSlotsClicked both index it by that same key position.
	/// </summary>
	private List<GameObject> m_CostObjSlots = new List<GameObject>();
	/// <summary>
	/// Star copies made for the detail view. RefreshObjDetail destroys and clears them before each
	/// rebuild.
	/// </summary>
	private List<GameObject> m_StarObjList = new List<GameObject>();
	/// <summary>
	/// Grid cells of the current recipe list. Each cell's name is its index in that list, which the
	/// click handlers, RefreshMidCntAndState and PlayUnlockAnim parse back.
	/// </summary>
	private List<GameObject> m_FactoryObjList = new List<GameObject>();
	private Dictionary<int,GameObject> m_FactoryTabDict = new Dictionary<int, GameObject>();//飞船旁边的tab的key 是飞船数量

	/// <summary>
	/// Base step that AddItem multiplies by the truncated m_RefreshAddP.
	/// </summary>
	private int m_AddCnt = 1;//每次增加的 减少的数量
	/// <summary>
	/// Polling interval in frames. Each held step halves it down to 1, and it resets to 10 after
	/// the release sync. From rest the steps fire at ticks 0, 5, 6 and then every frame.
	/// </summary>
	private int m_RefreshAddF = 10;//增加间隔
	/// <summary>
	/// Grows by 0.1 per held add step and is capped at 30 for existing entries. Because (int)
	/// truncates, the step stays 1 until it climbs to about 2, then grows by one every ten steps or
	/// so.
	/// </summary>
	private float m_RefreshAddP = 1;//增加的幂次
	/// <summary>
	/// Counts down by one per remove step from 100. Once it is negative, MinsItem switches from
	/// removing 1 per step to removing showNum - num at once.
	/// </summary>
	private float m_RefreshMinsP = 100;//减少幂次
	/// <summary>
	/// Header rows that createFactoryType1 adds before each group of five ships after the first,
	/// destroyed on the next rebuild.
	/// </summary>
	private List<GameObject> tabObjlist = new List<GameObject>();
	/// <summary>
	/// Original colour of the "chuanwu" label, captured in Awake so RefreshSpace can restore it
	/// after showing red.
	/// </summary>
	private Color m_lblCol;
	/// <summary>
	/// Keyed by "itemId|localized name". SetObjType1 fills it with unlocked ships not yet flagged
	/// in GameLocalFlag, and PlayUnlockAnim consumes it and splits the key on '|'.
	/// </summary>
	private Dictionary<string,GameObject> m_UnlockList = new Dictionary<string, GameObject>();//解锁列表

	//加载数据
	private static void refreshProductListFromPlayerDate(Factory01Data data){
		// Rebuilds queues 1 to 3 in place from PlayerData. Each queue first gets an empty list and
		// start time 0, so every key exists even if the server reports nothing. The start time is
		// copied only for non-empty queues, entries with count 0 are skipped, and the icon comes
		// from UnitsDB for workshop 1 recipes and from ItemDB Icon1 otherwise.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		// Clearing first is what lets the speed-up callback call this again without Add throwing
		// on duplicate keys.
		data.productList.Clear ();
		data.prodctListStartTime.Clear ();
		for(int i = 1;i < 4;i++){ 
			int workshop = -1;//4造飞船 5造零件
			switch (i) {
			case 1:
				workshop = 5;
				break;
			case 2:
				workshop = 4;
				break;
			default:
				break;
			}	
			data.productList.Add (i,new List<ProductData>());
			data.prodctListStartTime.Add (i,0L);
			ProductList productList = PlayerData.GetProductInfo(islandId,i);//自己建造中的飞船
			if(productList != null){
				if(productList.info.Count > 0){
					data.prodctListStartTime[i] = productList.startTime;
				}
				for (int j = 0; j < productList.info.Count; j++) {
					if(productList.info[j].count > 0){
						PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (productList.info[j].templateId);
						if(partData.WorkShop == 1){
							data.productList[i].Add (ProductData.CreateData (GameLocalData.GetUnitsDBByID (partData.ItemId).Icon, partData.ItemId, partData.Id, productList.info[j].count,partData.Time));
						}else{
							data.productList[i].Add (ProductData.CreateData (GameLocalData.GetItemDBByID (partData.ItemId).Icon1, partData.ItemId, partData.Id, productList.info[j].count,partData.Time));
						}
					}
				}
			}
		}
	}

	//加载【数据】
	public static Factory01Data CreateData(){
		// Builds a fresh snapshot of the island's resources, storage, dock counts and queues. It
		// then adds seven recipe lists under keys 30, 21 to 25 and 10, and these keys are the
		// workshop*10+subclass values that the grid, detail and validation code look up.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		Factory01Data data = new Factory01Data ();
		data.oreCnt = PlayerData.GetIslandOre (islandId);
		data.oreCntMax = PlayerData.GetOreMaxNum(islandId);
		data.gasCnt = PlayerData.GetIslandGas (islandId);
		data.gasCntMax = PlayerData.GetGasMaxNum(islandId);
		data.oilCnt = PlayerData.GetIslandOil (islandId);
		data.oilCntMax = PlayerData.GetOilMaxNum(islandId);
		data.popCntMax = PlayerData.GetPeopleAll(islandId);
		data.popCnt = PlayerData.GetIslandPop (islandId);
		data.diamond = (int)PlayerData.RoleInfo.diamond;
		data.storageNum = PlayerData.GetStorage (islandId, -1);
		data.storageMax = PlayerData.GetStorageAll(islandId);
		data.shipNum = PlayerData.GetDockyard (islandId);//现有的
		data.shipMax = PlayerData.GetPlayerDockyardAll (islandId);//照最大的
		refreshProductListFromPlayerDate (data);//加载productlist timelist

		data.partRecipelist.Add (30,GameLocalData.GetPartRecipeDBListBytype (3, 0));//零件合成配方
		data.partRecipelist.Add (21,GameLocalData.GetPartRecipeDBListBytype (2, 1));
		data.partRecipelist.Add (22,GameLocalData.GetPartRecipeDBListBytype (2, 2));
		data.partRecipelist.Add (23,GameLocalData.GetPartRecipeDBListBytype (2, 3));
		data.partRecipelist.Add (24,GameLocalData.GetPartRecipeDBListBytype (2, 4));
		data.partRecipelist.Add (25,GameLocalData.GetPartRecipeDBListBytype (2, 5));
		data.partRecipelist.Add (10,GameLocalData.GetPartRecipeDBListBytype (1, 0));//飞船合成配方
		return data;
		
	}

	//生成界面
	public static void Create(System.Action callback,System.Action callback2 = null){
		// Loads the UI bundle, runs callback2 before the UI is created and callback after it. This
		// overload does not call Init, so m_Data stays null and the refreshers skip their work
		// until something else initialises the screen.
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost ();
		List<string> resList = new List<string> ();
		resList.Add (UIFactory.GetResPath<UI_Factory01> ());
		coroutineHost.StartCoroutine (ResourceMgr.LoadResBundle (resList, () => {

			if(callback2 != null){
				callback2.Invoke();
			}

			UI_Factory01 ui = UIFactory.CreateGetUI<UI_Factory01> ();
			callback.Invoke ();
		}, true));
	}

	//生成界面
	public static void Create(int type,int topworkshoptype,int workshoptype,int workshoptype2,int workshopIndex,int curpid){
		// Loads the bundle, creates the UI and calls Init with a fresh CreateData snapshot. The
		// scroll and clip values passed in are the ones the new instance's Awake read from its own
		// layout, and workshopIndex becomes Init's curindex.
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost ();
		List<string> resList = new List<string> ();
		resList.Add (UIFactory.GetResPath<UI_Factory01> ());
		coroutineHost.StartCoroutine (ResourceMgr.LoadResBundle (resList, () => {
			UI_Factory01 ui = UIFactory.CreateGetUI<UI_Factory01> ();
			ui.Init(CreateData(),type,topworkshoptype,workshoptype,workshoptype2,ui.m_ScY1,ui.m_ScY2,ui.m_ClipY1,ui.m_ClipY2,curpid,workshopIndex);
		}, true));
	}

	/// <summary>
	/// Fixes anchors, pivots and scroll settings, records the layout values later used for
	/// restoring, and attaches every static button listener. Handlers created here read the m_
	/// fields when clicked, so they follow whatever state Init and later navigation set.
	/// </summary>
	private void Awake () {	

		List<UIAnchor> anchorList = new List<UIAnchor>();
		anchorList.Add(transform.Find("toubu").GetComponent<UIAnchor>());

		UICommon.SetAnchorPosByScreen(anchorList , gameObject);

		//宽度箭头修正
		(transform.Find("toubu/toubu/kuangshi/ziyuan_di_jindutiao1").GetComponent<UISprite>() as UISprite).pivot = UIWidget.Pivot.Left;		
		(transform.Find("toubu/toubu/qiti/ziyuan_di_jindutiao2").GetComponent<UISprite>() as UISprite).pivot = UIWidget.Pivot.Left;
		(transform.Find("toubu/toubu/shiyou/ziyuan_di_jindutiao3").GetComponent<UISprite>() as UISprite).pivot = UIWidget.Pivot.Left;
		(transform.Find("toubu/toubu/renkou/di_jindutiao2").GetComponent<UISprite>() as UISprite).pivot = UIWidget.Pivot.Left;

		(transform.Find("xiangxi/miaosu/miaosu").GetComponent<UILabel> () as UILabel).overflowMethod = UILabel.Overflow.ResizeHeight;
		// The "xiangxi" node is only a template. RefreshObjDetail clones it and shows the clone,
		// and the dropdown code reads the original's child positions for offsets.
		transform.Find("xiangxi").gameObject.SetActive (false);
		(transform.Find("toubu/shangtiao/zhizao1/jindu/jindu2").GetComponent<UISprite> () as UISprite).pivot = UIWidget.Pivot.Left;

		//刻度控制 裁剪控制
		m_ScY1 = transform.Find ("ljfj/sc/ScrollView").localPosition.y;
		// Captured before any rebuild so createFactoryType2 can shift the clip back to this
		// offset.
		m_ClipY1 = (transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel> () as UIPanel).clipOffset.y;
		(transform.Find ("ljfj/sc/ScrollView").GetComponent<UIScrollView> () as UIScrollView)._movement = UIScrollView.Movement.Vertical;//只允许垂直滑动
		//置灰按钮
		(transform.Find ("ljfj/sc/ScrollView/feiji2").GetComponent<BoxCollider> () as BoxCollider).enabled = false;
		(transform.Find ("ljfj/sc/ScrollView/feiji3").GetComponent<BoxCollider> () as BoxCollider).enabled = false;
		(transform.Find ("ljfj/sc/ScrollView/feiji4").GetComponent<BoxCollider> () as BoxCollider).enabled = false;
		// Hidden template cloned by CreateXiala1.
		transform.Find ("ljfj/sc/ScrollView/xiala").gameObject.SetActive(false);
		m_ScY2 = transform.Find ("feichuan/sc/ScrollView").localPosition.y;
		m_ClipY2 = (transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel> () as UIPanel).clipOffset.y;
		(transform.Find ("feichuan/sc/ScrollView").GetComponent<UIScrollView> () as UIScrollView)._movement = UIScrollView.Movement.Vertical;//只允许垂直滑动
		//置灰按钮
		(transform.Find ("feichuan/sc/ScrollView/feiji2").GetComponent<BoxCollider> () as BoxCollider).enabled = false;

		// Saved before RefreshSpace can turn the label red.
		m_lblCol = (transform.Find ("toubu/shangtiao/chuanwu").GetComponent<UILabel>() as UILabel).color;
		//灰色背景可隐藏下拉框
		UIEventListener.Get((transform.Find ("ljfj/sc/Bg").gameObject)).onPress = delegate(GameObject _obj, bool _state) {
			if(m_xialaObjIns1 != null){
				Destroy(m_xialaObjIns1);
			}
			m_xialaObjIns1 = null;
		};

		//返回按钮
		UIEventListener.Get((transform.Find ("fanhui/fanhui").gameObject)).onClick = delegate(GameObject _obj) {
			// Ignored while the unlock animation runs, so the screen is not left in the middle of
			// PlayUnlockAnim.
			if(m_IsPlayingAnim){
				return;
			}
			UITool.ReturnLastUI();
		};

		//详细界面***材料不足需求数量 问号按钮
		UIEventListener.Get (transform.Find ("xiangxi/feichuan/wenhao").gameObject).onClick = delegate (GameObject _obj) {
			GotoDetail(m_CurDetailPid);
		};

		//造飞船tab
		UIEventListener.Get (transform.Find ("toubu/shangtiao/feichuanchejian/tabhui").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj) {
			RefreshWorkShop(1);
		};

		//造零件tab
		UIEventListener.Get (transform.Find ("toubu/shangtiao/lingjianchejian/tabhui").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			RefreshWorkShop(2);
		};

		//大型军工厂6 (右边4) 仅拥有一个
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao5/yuan").gameObject).onPress = delegate(GameObject _obj, bool state) {
			// Each of the five top slots maps to queue index 4, 3, 2, 1 and 0 here and below. A
			// press on an occupied slot stores that entry's pid as the remove target and restarts
			// the countdown at 100. A release or an empty slot clears it. m_ticks is reset only
			// when no remove was already running.
			if(m_Data.productList[m_CurTopWorkShop].Count > 4 && m_Data.productList[m_CurTopWorkShop][4].showNum > 0){
				if(m_MinsPId <= 0){
					m_ticks = 0;
				}
				if(state){
					m_MinsPId = m_Data.productList[m_CurTopWorkShop][4].pid;//id 传入减少状态
					m_RefreshMinsP = 100;
				}else{
					m_MinsPId = 0;
				}
			}else{
				m_MinsPId = 0;
			}
		};

		//大型军工厂5 (右边3) 仅拥有一个
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao4/yuan").gameObject).onPress = delegate(GameObject _obj, bool state) {
			// Same press handling for queue index 3.
			if(m_Data.productList[m_CurTopWorkShop].Count > 3 && m_Data.productList[m_CurTopWorkShop][3].showNum > 0){
				if(m_MinsPId <= 0){
					m_ticks = 0;
				}
				if(state){
					m_MinsPId = m_Data.productList[m_CurTopWorkShop][3].pid;//id 传入减少状态
					m_RefreshMinsP = 100;
				}else{
					m_MinsPId = 0;
				}
			}else{
				m_MinsPId = 0;
			}
		};
		
		//大型军工厂4 (右边2) 仅拥有2个
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao3/yuan").gameObject).onPress = delegate(GameObject _obj, bool state) {
			// Same press handling for queue index 2.
			if(m_Data.productList[m_CurTopWorkShop].Count > 2 && m_Data.productList[m_CurTopWorkShop][2].showNum > 0){
				if(m_MinsPId <= 0){
					m_ticks = 0;
				}
				if(state){
					m_MinsPId = m_Data.productList[m_CurTopWorkShop][2].pid;//id 传入减少状态
					m_RefreshMinsP = 100;
				}else{
					m_MinsPId = 0;
				}
			}else{
				m_MinsPId = 0;
			}
		};
		
		//大型军工厂3 (右边1) 仅拥有2个
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao2/yuan").gameObject).onPress = delegate(GameObject _obj, bool state) {
			// Same press handling for queue index 1.
			if(m_Data.productList[m_CurTopWorkShop].Count > 1 && m_Data.productList[m_CurTopWorkShop][1].showNum > 0){
				if(m_MinsPId <= 0){
					m_ticks = 0;
				}
				if(state){
					m_MinsPId = m_Data.productList[m_CurTopWorkShop][1].pid;//id 传入减少状态
					m_RefreshMinsP = 100;
				}else{
					m_MinsPId = 0;
				}
			}else{
				m_MinsPId = 0;
			}
		};
		
		//大型军工厂2 (左)3个
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao1/yuan").gameObject).onPress = delegate(GameObject _obj, bool state) {
			// Same press handling for queue index 0, the entry the progress bar belongs to.
			if(m_Data.productList[m_CurTopWorkShop].Count > 0 && m_Data.productList[m_CurTopWorkShop][0].showNum > 0){
				if(m_MinsPId <= 0){
					m_ticks = 0;
				}
				if(state){
					m_MinsPId = m_Data.productList[m_CurTopWorkShop][0].pid;//id 传入减少启动状态
					m_RefreshMinsP = 100;
				}else{
					m_MinsPId = 0;
				}
			}else{
				m_MinsPId = 0;
			}
		};

		//大型军工厂1 一键完成
		UIEventListener.Get (transform.Find ("toubu/shangtiao/anniu/jiasuanniu").gameObject).onClick = delegate(GameObject _obj) {
			// Finishes the whole current queue at once. The template and sprite ids are chosen per
			// queue 1 to 3 and are 1 for any other queue.
			int templateid = -1;
			int spriteid = -1;
			switch (m_CurTopWorkShop) {
			case 1:
				templateid = 11;
				spriteid = 4;
				break;
			case 2:
				templateid = 10;
				spriteid = 3;
				break;
			case 3:
				templateid = 9;
				spriteid = 2;
				break;
			default:
				break;
			}
			long startTime = m_Data.prodctListStartTime[m_CurTopWorkShop];
			int sumShowTime = 0;
			int sumSpace = 0;
			int i;
			PartRecipeDB partRecipe;
			// Totals production time times showNum and the space each entry takes. For example,
			// entries of 50×3 and 20×2 give sumShowTime 190, and the popup receives 190/10 = 19,
			// the same division by 10 the time labels use.
			for ( i = 0; i < m_Data.productList[m_CurTopWorkShop].Count; i++) {
				sumShowTime += PlayerData.GetProductTime(m_Data.productList[m_CurTopWorkShop][i].pid) * m_Data.productList[m_CurTopWorkShop][i].showNum;
				partRecipe = GameLocalData.GetPartRecipeDBByID(m_Data.productList[m_CurTopWorkShop][i].pid);
				if(partRecipe.WorkShop==1){
					sumSpace += GameLocalData.GetUnitsDBByID (m_Data.productList[m_CurTopWorkShop][i].tid).Space * m_Data.productList[m_CurTopWorkShop][i].showNum;
				}else{
					sumSpace += GameLocalData.GetItemDBByID (m_Data.productList[m_CurTopWorkShop][i].tid).Space * m_Data.productList[m_CurTopWorkShop][i].showNum;
				}
			}
			//**用钻石刷新完成时间
			long finishTime = TimeTools.GetTimeAfterSubSecs (startTime,sumShowTime);
			UI_SpeedUpPopup.CreateSpeedUpPopup(0L,finishTime,sumShowTime/10,templateid,spriteid,(long id, int itemid,int cost)=>{//cost 传入cost值
				// Confirming is refused with a "Lack" popup only when the player has none of the
				// chosen item and also too few diamonds for the cost.
				if(PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost){
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText("Diamond")),string.Empty,null,0));
					return;
				}		
				// The server reply replaces PlayerData's queue for the island, and
				// refreshProductListFromPlayerDate then rebuilds m_Data's queues and start times
				// from it.
				StartCoroutine(NetCmd.SpeUpProductList(PlayerData.IslandList [PlayerData.MainLandIndex].id, m_CurTopWorkShop, itemid, cost, (int)id, (iid, plist) => {
					PlayerData.SetProductInfo(PlayerData.IslandList [PlayerData.MainLandIndex].id,plist);
					refreshProductListFromPlayerDate(m_Data);//刷新startTime productList
				}));
			}); 
		};

		//导航到飞机工厂
		UIEventListener.Get (transform.Find ("yeqian/fczz/yeqian2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj) {
			// The ship grid uses subclass 0 so the recipe key is 10, and the top queue switches to
			// the same number as the workshop.
			m_CurWorkShop = 1;
			m_CurWorkShop2 = 0;
			RefreshWorkShop (m_CurWorkShop);
			RefreshMid (m_type);
		};
		//导航到零件工厂
		UIEventListener.Get (transform.Find ("yeqian/ljzz/yeqian2").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			// The parts grid opens on subclass 1 so its key starts at 21.
			m_CurWorkShop = 2;
			m_CurWorkShop2 = 1;
			RefreshWorkShop(m_CurWorkShop);
			RefreshMid(m_type);
		};

		//跳转钻石商城
		UIEventListener.Get (transform.Find ("toubu/toubu/zuanshi/jia_anniu").gameObject).onClick = delegate(GameObject _obj) {
			UIFactory.FindUI<UI_Bottom>().Init(40);//钻石充值类型40

		};

		//解锁状态下的 工厂内的6个下级切换

		//飞船船体
		UIEventListener.Get (transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			// Each sub-tab stores its subclass (1 to 5, keys 21 to 25), swaps the tab highlight
			// and rebuilds the left side.
			m_CurWorkShop2 = 1;
			RefreshFactoryList2(m_CurWorkShop2);
			RefreshMid (m_type);
		};
		//飞船武器
		UIEventListener.Get (transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			m_CurWorkShop2 = 2;
			RefreshFactoryList2(m_CurWorkShop2);
			RefreshMid (m_type);
		};
		//飞船防御
		UIEventListener.Get (transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			m_CurWorkShop2 = 3;
			RefreshFactoryList2(m_CurWorkShop2);
			RefreshMid (m_type);
		};
		//飞船动力
		UIEventListener.Get (transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject, "m_bookmark", true).onClick = delegate(GameObject _obj) {
			m_CurWorkShop2 = 4;
			RefreshFactoryList2(m_CurWorkShop2);
			RefreshMid (m_type);
		};
		//飞船设备
		UIEventListener.Get (transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject).onClick = delegate(GameObject _obj) {
			m_CurWorkShop2 = 5;
			RefreshFactoryList2(m_CurWorkShop2);
			RefreshMid (m_type);
		};

		//掠夺界面 （4个资源跳转 战士 矿石为第一个 气体第二个 石油第三个）
		UIEventListener.Get (transform.Find ("toubu/toubu/kuangshi/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) {
			// addLastUI records this screen's state before navigating away, so returning can
			// rebuild it. The resource headers open UI_MainPopup2 on tabs 1, 2 and 3, and the
			// population header opens it on tab 4.
			addLastUI();
			UIFactory.FindUI<UI_Bottom>().Init(17,()=>
			{
				UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),1);
			});
		};
		UIEventListener.Get (transform.Find ("toubu/toubu/qiti/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) {
			addLastUI();
			UIFactory.FindUI<UI_Bottom>().Init(17,()=>
			{
				UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),2);
			});
		};
		UIEventListener.Get (transform.Find ("toubu/toubu/shiyou/ziyuan_di").gameObject).onClick = delegate(GameObject _obj) {
			addLastUI();
			UIFactory.FindUI<UI_Bottom>().Init(17,()=>
			{
				UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),3);
			});
		};	
		//跳转至规则说明
		UITool.AddBoxCollider (transform.Find ("toubu/toubu/renkou/renkoudi"));
		UIEventListener.Get (transform.Find ("toubu/toubu/renkou/renkoudi").gameObject).onClick = delegate(GameObject _obj) {
			addLastUI();
			UIFactory.FindUI<UI_Bottom> ().Init (17,()=>{
				UIFactory.FindUI<UI_MainPopup2> ().Init (UI_MainPopup2.CreateData (), 4);
			});
			 
		};
		//停工3舰队
		UITool.AddBoxCollider (transform.Find ("toubu/shangtiao/zhizao4k/shizi"));
		// Buys another queue slot. The setting value is read as "count|price" pairs separated by
		// commas, and the price is taken from the pair whose count equals the current count plus
		// one. With "4|100,5|200" and 4 owned, num is 5 and consumeNum 200. With no match the
		// price shown is 0, and a malformed pair makes int.Parse throw.
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao4k/shizi").gameObject).onClick = delegate(GameObject _obj) {
			int _type = 0;
			int consumeNum = 0;
			int num = 0;
			// Queue type 5 is used when the top workshop is 1, and type 4 for every other top
			// workshop.
			if(m_CurTopWorkShop == 1){
				_type = 5;
				string[] SettingDBDict = GameLocalData.GetSettingDBByParam("ManufacturingShop").Value.Split(',');
				num = PlayerData.GetFactoryProduct(_type).count+1;
				for (int i = 0; i < SettingDBDict.Length; i++) {
					string[] SettingDBList = SettingDBDict[i].Split('|');
					if (int.Parse(SettingDBList[0]) == num) {
						consumeNum = int.Parse(SettingDBList[1]);
					} 
				}
			}else{
				_type = 4;
				string[] SettingDBDict = GameLocalData.GetSettingDBByParam("ComposingRoom").Value.Split(',');
				num = PlayerData.GetFactoryProduct(_type).count+1;
				for (int i = 0; i < SettingDBDict.Length; i++) {
					string[] SettingDBList = SettingDBDict[i].Split('|');
					if (int.Parse(SettingDBList[0]) == num) {
						consumeNum = int.Parse(SettingDBList[1]);
					} 
				}
			}

			// The purchase request goes out only after the confirm popup's callback, and success
			// shows a hint.
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,string.Format(GameLocalData.GetLocalText("AddShopList"),consumeNum,num),string.Empty,()=>{
				StartCoroutine(NetCmd.AddFactoryList(PlayerData.GetMotherIslandID(),_type,()=>{
					UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("AddFactorySuccess"));
				}));
					
			},0));
		};

		//停工4舰队
		UITool.AddBoxCollider (transform.Find ("toubu/shangtiao/zhizao5k/shizi"));
		// Same purchase flow for the fifth slot's button.
		UIEventListener.Get (transform.Find ("toubu/shangtiao/zhizao5k/shizi").gameObject).onClick = delegate(GameObject _obj) {
			int _type = 0;
			int consumeNum = 0;
			int num = 0;
			if(m_CurTopWorkShop == 1){
				_type = 5;
				string[] SettingDBDict = GameLocalData.GetSettingDBByParam("ManufacturingShop").Value.Split(',');
				num = PlayerData.GetFactoryProduct(_type).count+1;
				for (int i = 0; i < SettingDBDict.Length; i++) {
					string[] SettingDBList = SettingDBDict[i].Split('|');
					if (int.Parse(SettingDBList[0]) == num) {
						consumeNum = int.Parse(SettingDBList[1]); 
					} 
				}
			}else{
				_type = 4;
				string[] SettingDBDict = GameLocalData.GetSettingDBByParam("ComposingRoom").Value.Split(',');
				num = PlayerData.GetFactoryProduct(_type).count+1;
				for (int i = 0; i < SettingDBDict.Length; i++) {
					string[] SettingDBList = SettingDBDict[i].Split('|');
					if (int.Parse(SettingDBList[0]) == num) {
						consumeNum = int.Parse(SettingDBList[1]); 
					} 
				}
			}
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,string.Format(GameLocalData.GetLocalText("AddShopList"),consumeNum,num),string.Empty,()=>{
				StartCoroutine(NetCmd.AddFactoryList(PlayerData.GetMotherIslandID(),_type,()=>{
					UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("AddFactorySuccess"));
				}));
			},0));
		};

	}

	private void Start () {

	}

	/// <summary>
	/// Saves nine values as strings in a fixed order, and the list carries nothing else to tell
	/// them apart. The public overload below appends the same nine in the same order and adds
	/// m_CurIndex as a tenth.
	/// </summary>
	private void addLastUI(){
		List<string> returnvalue = new List<string>();
		returnvalue.Add (m_type.ToString());//主菜单类型  1建造飞船 2飞船详情/或零件详情
		returnvalue.Add (m_CurWorkShop.ToString());//1飞船工厂 2零件工厂
		returnvalue.Add (m_CurWorkShop2.ToString());//1船体 2武器 3防护 4动力 5设备 2飞船时。。。
		returnvalue.Add (m_ScY1.ToString());//飞船工厂位置
		returnvalue.Add (m_ScY2.ToString());//零件工厂位置
		returnvalue.Add (m_ClipY1.ToString());//飞船裁剪位置
		returnvalue.Add (m_ClipY2.ToString());//零件裁剪位置
		returnvalue.Add (m_CurTopWorkShop.ToString());//建造列表选择  1军工厂5-10个 2军工厂4-8个 3 军工厂3-6个 
		returnvalue.Add (m_CurDetailPid.ToString());//当前零配置的序号
		UITool.AddLastUI<UI_Factory01> (returnvalue);
	}

	public void addLastUI(List < string > returnvalue){
		returnvalue.Add (m_type.ToString());//主菜单类型  1建造飞船 2飞船详情/或零件详情
		returnvalue.Add (m_CurWorkShop.ToString());//1飞船工厂 2零件工厂
		returnvalue.Add (m_CurWorkShop2.ToString());//1船体 2武器 3防护 4动力 5设备 2飞船时。。。
		returnvalue.Add (m_ScY1.ToString());//飞船工厂位置
		returnvalue.Add (m_ScY2.ToString());//零件工厂位置
		returnvalue.Add (m_ClipY1.ToString());//飞船裁剪位置
		returnvalue.Add (m_ClipY2.ToString());//零件裁剪位置
		returnvalue.Add (m_CurTopWorkShop.ToString());//建造列表选择  1军工厂5-10个 2军工厂4-8个 3 军工厂3-6个 
		returnvalue.Add (m_CurDetailPid.ToString());//当前零配置的序号
		returnvalue.Add (m_CurIndex.ToString());//process
	}

	/// <summary>
	/// At rest the interval is 10, so the refresh block runs every tenth frame. While a button is
	/// held the interval shrinks to 1. AddItem and MinsItem run first so the refreshers show their
	/// changes in the same frame. refreshRes writes the m_Show values inside RefreshResTrueNum, so
	/// that call must come before RefreshXiala.
	/// </summary>
	private void Update () {
		if (m_ticks % m_RefreshAddF == 0) {
			AddItem ();
			MinsItem ();

			//刷新数字
			if(PlayerData.DataChange){
				RefreshResFromPlayerData();
				PlayerData.DataHasRefresh();
			}
			RefreshResTrueNum();
			RefreshProductList(m_CurTopWorkShop);
			RefreshMidCntAndState();
			RefreshXiala();
		}
		m_ticks ++;
	}

	//刷新【资源】剩余数量
	private void RefreshResFromPlayerData(){
		// Copies the same resource, storage and dock fields as CreateData into the existing
		// snapshot, leaving queues and recipe lists untouched.
		if (m_Data == null) {
			return;
		}
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		m_Data.oreCnt = PlayerData.GetIslandOre (islandId);
		m_Data.oreCntMax = PlayerData.GetOreMaxNum(islandId);
		m_Data.gasCnt = PlayerData.GetIslandGas (islandId);
		m_Data.gasCntMax = PlayerData.GetGasMaxNum(islandId);
		m_Data.oilCnt = PlayerData.GetIslandOil (islandId);
		m_Data.oilCntMax = PlayerData.GetOilMaxNum(islandId);
		m_Data.popCntMax = PlayerData.GetPeopleAll(islandId);
		m_Data.popCnt = PlayerData.GetIslandPop (islandId);
		m_Data.diamond = (int)PlayerData.RoleInfo.diamond;
		m_Data.storageNum = PlayerData.GetStorage (islandId, -1);
		m_Data.storageMax = PlayerData.GetStorageAll(islandId);
		m_Data.shipNum = PlayerData.GetDockyard (islandId);//现有的
		m_Data.shipMax = PlayerData.GetPlayerDockyardAll (islandId);//照最大的
	}

	//刷新下拉框
	private void RefreshXiala(){
		// Each name must still be in the format its creator set (a bare id, or "pid|needcnt"),
		// otherwise int.Parse throws.
		if(m_xialaObjIns1 != null){
			RefreshXialaObj(m_xialaObjIns1,GameLocalData.GetPartRecipeDBByID(int.Parse(m_xialaObjIns1.name)));
		}
		if(m_xialaObjIns2 != null){
			RefreshXialaObj(m_xialaObjIns2,GameLocalData.GetPartRecipeDBByID(int.Parse(m_xialaObjIns2.name.Split('|')[0])));
		}
	}

	/// <summary>
	/// Shows resources after the cost of the first queue entry with a nonzero num, since the loop
	/// stops after that entry. A positive num lowers the shown amounts and a negative one raises
	/// them: cost {5:10} with num 3 shows 30 less ore, and num -2 shows 20 more. Cost keys 5, 6, 7
	/// and 1001 map to ore, gas, oil and population, and other keys are ignored.
	/// </summary>
	private void RefreshResTrueNum(){
		if (m_Data == null) {
			return;
		}
		long ore = m_Data.oreCnt;
		long gas = m_Data.gasCnt;
		long oil = m_Data.oilCnt;
		int num = m_Data.popCnt;
		long storageNum = m_Data.storageNum;
		List<ProductData> productList = m_Data.productList [m_CurTopWorkShop];
		for (int i = 0; i < productList.Count; i++) {
			if (productList [i].num == 0) {
				continue;
			}
			Dictionary<int, int> costs = GameLocalData.GetPartRecipeCostDict (productList [i].pid);
			// Storage is adjusted only for queues other than 1. Queue 1 shows dock counts
			// unchanged below.
			if (m_CurTopWorkShop != 1) {//飞船时不减少
				storageNum = m_Data.storageNum - GameLocalData.GetCostStorageSpace (costs) * productList [i].num;
			}
			List<int> list = new List<int> (costs.Keys);
			for (int j = 0; j < list.Count; j++) {
				if (list [j] == 5) {
					ore -= costs [list [j]] * productList [i].num;
				} else if (list [j] == 6) {
					gas -= costs [list [j]] * productList [i].num;
				} else if (list [j] == 7) {
					oil -= costs [list [j]] * productList [i].num;
				} else if (list [j] == 1001) {
					num -= costs [list [j]] * productList [i].num;
				}
			}
			break;
		}
		if (m_CurTopWorkShop != 1) {
			RefreshSpace (m_CurTopWorkShop, storageNum, m_Data.storageMax);
		} else {
			RefreshSpace (m_CurTopWorkShop, m_Data.shipNum, m_Data.shipMax);
		}
		refreshRes (ore, m_Data.oreCntMax, gas, m_Data.gasCntMax, oil, m_Data.oilCntMax, num, m_Data.popCntMax, m_Data.diamond);
	}

	//刷新仓位
	private void RefreshSpace(int shoptype,long cnt,long max){
		// The label turns red at or above capacity. Its prefix comes from the "UIMain_cw" text for
		// queue 1 and from the "UIMain_cangku" text for any other queue.
		if (cnt >= max) {
			(transform.Find ("toubu/shangtiao/chuanwu").GetComponent<UILabel>() as UILabel).color = new Color (1f, 0f, 0f);
		} else {
			(transform.Find ("toubu/shangtiao/chuanwu").GetComponent<UILabel>() as UILabel).color = m_lblCol;
		}
		if (shoptype == 1) {
			(transform.Find ("toubu/shangtiao/chuanwu").GetComponent<UILabel>() as UILabel).text = GameLocalData.GetLocalText("UIMain_cw") + cnt + "/" + max;
		} else {
			(transform.Find ("toubu/shangtiao/chuanwu").GetComponent<UILabel>() as UILabel).text = GameLocalData.GetLocalText("UIMain_cangku") + cnt + "/" + max;
		}
	}

	//刷新顶部
	private void RefreshWorkShop(int shoptype){
		// StartCoroutine runs the body up to its first yield before returning, so m_CurTopWorkShop
		// and the product list are already updated when this returns. onPressAddButton and Init
		// rely on that.
		StartCoroutine(_RefreshWorkShop(shoptype));
	}

	private IEnumerator _RefreshWorkShop(int shoptype){
		Debug.LogError("RefreshWorkShop");
		// Any value is accepted, but only 1 and 2 swap tab highlights. Other values still change
		// the queue.
		m_CurTopWorkShop = shoptype;
		if(shoptype == 1){
			RefreshSpace(shoptype,m_Data.shipNum,m_Data.shipMax);
		}else{
			RefreshSpace(shoptype,m_Data.storageNum,m_Data.storageMax);
		}
		RefreshProductList (m_CurTopWorkShop);
		switch (shoptype) {
		case 1:
			transform.Find ("toubu/shangtiao/feichuanchejian/tabliang").gameObject.SetActive (true);
			transform.Find ("toubu/shangtiao/lingjianchejian/tabhui").gameObject.SetActive (true);
			// The new highlight is turned on first and the old one is turned off a frame later, so
			// the tab objects are never both hidden in the same frame.
			yield return null;
			transform.Find ("toubu/shangtiao/feichuanchejian/tabhui").gameObject.SetActive (false);
			transform.Find ("toubu/shangtiao/lingjianchejian/tabliang").gameObject.SetActive (false);
			break;
		case 2:
			transform.Find ("toubu/shangtiao/feichuanchejian/tabhui").gameObject.SetActive (true);
			transform.Find ("toubu/shangtiao/lingjianchejian/tabliang").gameObject.SetActive (true);
			yield return null;
			transform.Find ("toubu/shangtiao/feichuanchejian/tabliang").gameObject.SetActive (false);
			transform.Find ("toubu/shangtiao/lingjianchejian/tabhui").gameObject.SetActive (false);
			break;
		default:
			break;
		}
	}

	//刷新left中间
	private void RefreshMidCntAndState(){
		// In the build view each grid cell's name is parsed back to its index in the current
		// recipe list. In the detail view the stock counts are refreshed instead.
		if (m_Data == null) {
			return;
		}
		if (m_type == 1) {//建造界面
			for (int i = 0; i < m_FactoryObjList.Count; i++) {
				int index = int.Parse (m_FactoryObjList [i].name);
				RefreshObjType2 (m_FactoryObjList [i], m_Data.partRecipelist [m_CurWorkShop*10 + m_CurWorkShop2] [index]);
			}
		} else {//详细界面
			RefreshObjDetailNum ();
		}
	}

	/// <summary>
	/// Ship recipes count docked ships and part recipes count stored items. The label is hidden
	/// when the count is zero.
	/// </summary>
	private void RefreshObjType2(GameObject obj,PartRecipeDB data){
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		int num = 0;
		if (m_CurWorkShop == 1) {
			num = PlayerData.GetSpaceShipInfoCnt (islandId, data.ItemId);
		} else {
			num = PlayerData.GetStorageInfoCnt (islandId, data.ItemId);
		}
		if (num > 0) {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).text = num + "";
		} else {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).gameObject.SetActive(false);
		}

		if (num > 0) {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).text = num + "";
		} else {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).gameObject.SetActive(false);
		}
	}

	//刷新productlist
	private void RefreshProductList(int shoptype){
		// Draws the five top slots against the number of open queue slots. An open slot with an
		// entry shows its icon and showNum. An open slot without one shows the empty "k" state
		// with ts1. A slot past the open count shows the "k" state with the purchase button
		// "shizi".
		if (m_Data == null) {
			return;
		}
		int sumShowTime = 0;
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		List<ProductData> childData = m_Data.productList[shoptype];
		long startTime = m_Data.prodctListStartTime [shoptype];
		int limitNum = PlayerData.GetOpenCnt(shoptype);//自身生产队列数量
		for (int i = 0; i < 5; i++) {
			if(i < limitNum){
				// Slots at or beyond the base factory count were bought, so their purchase button
				// stays hidden while they are open.
				if(i >= GameLocalData.GetBaseFactoryNum()){
					transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k/shizi").gameObject.SetActive (false);//隐藏币
				}
				if (i < childData.Count) {
					transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k").gameObject.SetActive (false);//隐藏停工舰队
					int _time = PlayerData.GetProductTime (childData [i].pid);
					GameObject addObj = transform.Find ("toubu/shangtiao/zhizao" + (i + 1)).gameObject;
					addObj.SetActive (true);//遍历刷新currentbuilding
					// Only the head entry gets a progress bar. With _time 100 and a span of 25 the
					// bar scale is 1 - 25/100 = 0.75. A zero or negative span leaves the previous
					// scale, and an unstarted queue shows a full bar.
					if (i == 0) {//第一个
						if (startTime > 0) {
							int spanTime = TimeTools.GetSpanTime (startTime, _time);

							if (spanTime > 0) {
								addObj.transform.Find ("jindu/jindu2").localScale = new Vector3 (1 - (float)spanTime / _time, 1, 1);
							}
						} else {
							addObj.transform.Find ("jindu/jindu2").localScale = new Vector3 (1, 1, 1);
						}
					}
					UITool.ChangeSprIcon((addObj.transform.Find ("zzicon").GetComponent<UISprite> () as UISprite), childData [i].icon);
					(addObj.transform.Find ("cnt").GetComponent<UILabel>() as UILabel).text = childData [i].showNum.ToString ();
					// Adds every visible entry's full build time toward the total label below.
					sumShowTime += _time * childData [i].showNum;
				} else {//生成停工舰队
					transform.Find ("toubu/shangtiao/zhizao" + (i + 1)).gameObject.SetActive (false);
					transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k").gameObject.SetActive (true);
					transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k/ts1").gameObject.SetActive (true);
				}
			}else{
				transform.Find ("toubu/shangtiao/zhizao" + (i + 1)).gameObject.SetActive (false);
				transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k").gameObject.SetActive (true);
				transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k/shizi").gameObject.SetActive (true);
				transform.Find ("toubu/shangtiao/zhizao" + (i + 1) + "k/ts1").gameObject.SetActive (false);
			}
		}
		// A started queue shows the span GetSpanTime returns for the whole total, divided by 10.
		// An unstarted one shows the raw total divided by 10, so a sum of 600 is passed to
		// ChangeSecToTime as 60. An empty queue shows "0".
		if (childData.Count > 0) {
			if (startTime > 0) {
				int spantime = TimeTools.GetSpanTime (startTime, sumShowTime);
				if (spantime > 0) {
					(transform.Find ("toubu/shangtiao/shijian").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText ("AllTime") + ": " + UITool.ChangeSecToTime (spantime / 10);
				} else {
					(transform.Find ("toubu/shangtiao/shijian").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText ("AllTime") + ": " + "0";
				}
			} else {
				(transform.Find ("toubu/shangtiao/shijian").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText ("AllTime") + ": " + UITool.ChangeSecToTime (sumShowTime / 10);
			}
		} else {
			(transform.Find ("toubu/shangtiao/shijian").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText ("AllTime") + ": " + "0";
		}
	}

	//传参刷新资源
	private void refreshRes(long ore,long oreMax,long gas,long gasMax,long oil,long oilMax,int pop,int popMax,int diamond){
		// The shown amounts are stored for RefreshXialaObj. Each resource bar's x scale is clamped
		// at 1 when the count exceeds its maximum, and the population bar is not clamped.
		m_ShowOre = ore;
		(transform.Find ("toubu/toubu/kuangshi/ks_neirong").GetComponent<UILabel> () as UILabel).text = UITool.ChangeNumToStr(ore);
		transform.Find ("toubu/toubu/kuangshi/ziyuan_di_jindutiao1").localScale = new Vector3 ((float)ore / oreMax > 1 ? 1 : (float)ore / oreMax, 1, 1);
		m_ShowGas = gas;
		(transform.Find ("toubu/toubu/qiti/qt_neirong").GetComponent<UILabel> () as UILabel).text = UITool.ChangeNumToStr(gas);
		transform.Find ("toubu/toubu/qiti/ziyuan_di_jindutiao2").localScale = new Vector3 ((float)gas / gasMax > 1 ? 1 : (float)gas / gasMax, 1, 1);
		m_ShowOil = oil;
		(transform.Find ("toubu/toubu/shiyou/sy_neirong").GetComponent<UILabel> () as UILabel).text = UITool.ChangeNumToStr(oil);
		transform.Find ("toubu/toubu/shiyou/ziyuan_di_jindutiao3").localScale = new Vector3 ((float)oil / oilMax > 1 ? 1 : (float)oil / oilMax, 1, 1);
		(transform.Find ("toubu/toubu/renkou/renkou1").GetComponent<UILabel> () as UILabel).text = pop + "/" + popMax;
		transform.Find ("toubu/toubu/renkou/di_jindutiao2").localScale = new Vector3 ((float)pop / (float)popMax, 1, 1);
		(transform.Find ("toubu/toubu/zuanshi/neir1ong1").GetComponent<UILabel> () as UILabel).text = diamond.ToString();
	}

	/// <summary>
	/// Destroys the detail clone and the grid dropdown before switching layouts, so no earlier
	/// instance is left behind. View 1 rebuilds the grid, and view 2 hides the grid side and builds
	/// the detail clone.
	/// </summary>
	private void RefreshMid(int type){
		Debug.LogError("RefreshMid");
		m_type = type;
		if (detailObj != null) {
			Destroy (detailObj);
		}
		detailObj = null;
		if (m_xialaObjIns1 != null) {
			Destroy (m_xialaObjIns1);
		}
		m_xialaObjIns1 = null;
		if (type == 1) {
			transform.Find ("fanhui").gameObject.SetActive (true);
			transform.Find ("yeqian").gameObject.SetActive (true);
			transform.Find ("dadidi").gameObject.SetActive (true);
			transform.Find ("dadi").gameObject.SetActive (true);
			RefreshFactoryList (m_CurWorkShop, m_CurWorkShop2);
		} else if (type == 2) {//详细
			transform.Find ("fanhui").gameObject.SetActive (false);
			transform.Find ("dadidi").gameObject.SetActive (true);

			transform.Find ("dadi").gameObject.SetActive (false);
			transform.Find ("ljfj").gameObject.SetActive (false);
			transform.Find ("feichuan").gameObject.SetActive (false);
			transform.Find ("yeqian").gameObject.SetActive (false);

			// While the detail view is open, the back key returns to the grid. The detail back
			// button and OnDestroy clear the callback.
			UIFactory.BackKeyCallback = () => {
				m_type = 1;
				RefreshMid (1);
			};
			RefreshObjDetail (m_CurDetailPid);
		}
	}

	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

	/// <summary>
	/// Runs every polled frame while the detail view is open. Negative cost keys are read as
	/// negated part recipe ids, and their slots are addressed by position in the same key order
	/// RefreshObjDetail used. A slot's labels turn white when stock covers the need and red when it
	/// does not.
	/// </summary>
	private void RefreshObjDetailNum(){
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		int detailPid = m_CurDetailPid;
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (detailPid);
		if(partData.WorkShop == 2){
			(transform.Find ("xiangxi/feichuan/dafeichuang/yy").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText("has") + ": " + PlayerData.GetStorageInfoCnt (islandId,partData.ItemId);
		}else{
			(transform.Find ("xiangxi/feichuan/dafeichuang/yy").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText("has") + ": " + PlayerData.GetSpaceShipInfoCnt (islandId,partData.ItemId);
		}
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (detailPid);
		List<int> list = new List<int>(costDict.Keys);
		int resourceCnt = 0;
		for (int i = 0; i < list.Count; i++) {
			if(list[i] < 0){
				resourceCnt ++;
			}
		}
		// Only the first resourceCnt key positions are visited, one for each negative key.
		for (int i = 0; i < resourceCnt; i++) {
			if(i < list.Count){
				PartRecipeDB partRecipeData = GameLocalData.GetPartRecipeDBByID(-list[i]);
				int num = PlayerData.GetStorageInfoCnt(islandId,partRecipeData.ItemId);
				if(num >= costDict[list[i]]){
					(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).color = new Color(1f,1f,1f);
					(m_CostObjSlots [i].transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).color = new Color(1f,1f,1f);
				}else{
					(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).color = new Color(1f,0f,0f);
					(m_CostObjSlots [i].transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).color = new Color(1f,0f,0f);
				}
				if(num > 0){
					m_CostObjSlots [i].transform.Find ("cnt").gameObject.SetActive (true);
					(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
				}else{
					m_CostObjSlots [i].transform.Find ("cnt").gameObject.SetActive (false);
				}
			}
		}
	}

	//刷新中间详细界面
	private void RefreshObjDetail(int pid){
		// Rebuilds the detail view for one recipe in a fresh clone of the "xiangxi" template, so
		// every listener and star copy belongs to the clone and goes away with it. The arrows step
		// through the current recipe list, and the assemble buttons start or stop the same
		// hold-to-add flow as the grid dropdowns.
		if (m_xialaObjIns2 != null) {
			Destroy (m_xialaObjIns2);
		}
		m_xialaObjIns2 = null;
		for (int i = 0; i < m_StarObjList.Count; i++) {
			Destroy(m_StarObjList [i]);//4 5星销毁
		}
		m_StarObjList.Clear ();
		if (detailObj != null) {
			Destroy (detailObj);
		}
		detailObj = null;
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		detailObj = Instantiate ((transform.Find ("xiangxi").gameObject)) as GameObject;
		detailObj.transform.parent = transform;
		detailObj.transform.localScale = new Vector3 (1, 1, 1);
		detailObj.transform.localPosition = transform.Find ("xiangxi").localPosition;
		detailObj.SetActive (true);
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (pid);
		m_CostObjSlots.Clear ();

		// Each arrow is hidden at its end of the list. Because the arrow handlers only step
		// m_CurIndex, this hiding is what keeps the index inside the list.
		if (m_CurIndex <= 0) {
			detailObj.transform.Find("zuo").gameObject.SetActive(false);
		} else {
			detailObj.transform.Find("zuo").gameObject.SetActive(true);
		}
		if (m_CurIndex >= m_Data.partRecipelist [m_CurWorkShop*10 + m_CurWorkShop2].Count - 1) {
			detailObj.transform.Find("you").gameObject.SetActive(false);
		} else {
			detailObj.transform.Find("you").gameObject.SetActive(true);
		}

		UIEventListener.Get (detailObj.transform.Find("feichuan/wenhao").gameObject).onClick = delegate (GameObject _obj) {
			GotoDetail(m_CurDetailPid);
		};

		// The arrow handlers move m_CurIndex, take the recipe id at that position and rebuild the
		// whole clone.
		UIEventListener.Get (detailObj.transform.Find("zuo").gameObject).onClick = delegate (GameObject clickObj) {
			#region Debug Code
			Debug.LogError("zuo");
			#endregion
			m_CurIndex --;
			m_CurDetailPid = m_Data.partRecipelist[m_CurWorkShop*10 + m_CurWorkShop2][m_CurIndex].Id;
			RefreshObjDetail(m_CurDetailPid);
		};
		
		UIEventListener.Get (detailObj.transform.Find("you").gameObject).onClick = delegate (GameObject clickObj) {
			#region Debug Code
			Debug.LogError("you");
			#endregion
			m_CurIndex ++;
			m_CurDetailPid = m_Data.partRecipelist[m_CurWorkShop*10 + m_CurWorkShop2][m_CurIndex].Id;
			RefreshObjDetail(m_CurDetailPid);
		};

		// Ship data fills the dock, population and time lines along with the base recipe time.
		// Part data blanks the first two lines and shows only the recipe time.
		FactoryDetailData datax = UI_FactoryDetail.CreateData (pid);
		if (datax != null) {
			if(detailObj){
				(detailObj.transform.Find ("miaosu/miaosu").GetComponent<UILabel> () as UILabel ).text = datax.des;
				(detailObj.transform.Find ("zzxx/renkou").GetComponent<UILabel> () as UILabel).pivot = UIWidget.Pivot.Left;
				(detailObj.transform.Find ("zzxx/space").GetComponent<UILabel> () as UILabel).pivot = UIWidget.Pivot.Left;
				(detailObj.transform.Find ("zzxx/time").GetComponent<UILabel> () as UILabel).pivot = UIWidget.Pivot.Left;
				if(datax.feichuanData != null){
					(detailObj.transform.Find ("zzxx/renkou").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("Dockyard2") + datax.feichuanData.dockyard;
					(detailObj.transform.Find ("zzxx/space").GetComponent<UILabel> () as UILabel ).text = string.Format(GameLocalData.GetLocalText("Pop2"),string.Empty) + datax.feichuanData.pop;
					(detailObj.transform.Find ("zzxx/time").GetComponent<UILabel> () as UILabel ).text = string.Format(GameLocalData.GetLocalText("BuildTime"),string.Empty) + UITool.ChangeSecToTime(datax.feichuanData.time);
					PartRecipeDB pList = GameLocalData.GetPartRecipeDBByID(pid);
					ItemDB newPList = GameLocalData.GetItemDBByID(pList.ItemId);
					int oldTime = pList.Time;
					(detailObj.transform.Find ("zzxx/time22").GetComponent<UILabel> () as UILabel ).text =	string.Format(GameLocalData.GetLocalText("oldtime"),UITool.ChangeSecToTime(oldTime));
					detailObj.transform.Find("zzxx/renkou1").gameObject.SetActive(true);
					detailObj.transform.Find("zzxx/space1").gameObject.SetActive(true);
					detailObj.transform.Find("zzxx/time1").gameObject.SetActive(true);
				}else if(datax.componentData != null){
					(detailObj.transform.Find ("zzxx/renkou").GetComponent<UILabel> () as UILabel ).text = string.Empty;
					(detailObj.transform.Find ("zzxx/space").GetComponent<UILabel> () as UILabel ).text = string.Empty;
					(detailObj.transform.Find ("zzxx/time").GetComponent<UILabel> () as UILabel ).text = string.Format(GameLocalData.GetLocalText("BuildTime"),string.Empty) + UITool.ChangeSecToTime(partData.Time);
					detailObj.transform.Find("zzxx/renkou1").gameObject.SetActive(false);
					detailObj.transform.Find("zzxx/space1").gameObject.SetActive(false);
					detailObj.transform.Find("zzxx/time1").gameObject.SetActive(true);
				}
			}
		}

		//点击介绍关闭
		UITool.AddBoxCollider (detailObj.transform.Find ("xqnd"));
		UIEventListener.Get (detailObj.transform.Find ("xqnd").gameObject).onClick = delegate(GameObject clickObj) {
			if(m_xialaObjIns2 != null){
				Destroy(m_xialaObjIns2);
			}
		};

		//显示icon
		UITool.ChangeSprIcon ((detailObj.transform.Find ("feichuan/dafeichuang/feichuang").GetComponent<UISprite> () as UISprite), partData.Icon);
		//显示恢复值
		if (m_CurWorkShop == 1) {
			(detailObj.transform.Find ("zuzhuang").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("Assemble");
			UnitsDB unitData = GameLocalData.GetUnitsDBByID (partData.ItemId);
			(detailObj.transform.Find ("fjmz").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText(partData.Name) + " (" + unitData.UnitPosition + ")";
			(detailObj.transform.Find ("feichuan/dafeichuang/yy").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("has") + ": " + PlayerData.GetSpaceShipInfoCnt (islandId,partData.ItemId);
			(detailObj.transform.Find ("feichuan/zhandouli").GetComponent<UILabel> () as UILabel ).gameObject.SetActive (true);
			(detailObj.transform.Find ("feichuan/zhandouli").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText ("fightP") + ":" + unitData.FightScore;
			// An even Star value uses the "4xing" row and an odd one the "5xing" row. The xing1
			// star is copied into xing2 up to xingStar: Star 3 is odd and adds copies at xing2 and
			// xing3, while Star 4 is even and adds xing2 to xing4.
			if(unitData.Star % 2 == 0){
				detailObj.transform.Find ("feichuan/4xing").gameObject.SetActive(true);
				detailObj.transform.Find ("feichuan/5xing").gameObject.SetActive(false);
				GameObject obj = detailObj.transform.Find("feichuan/4xing/xing1").gameObject;
				for (int i = 1; i < 4; i++) {
					if(i < unitData.Star){
						GameObject insObj = Instantiate(obj) as GameObject;
						insObj.transform.parent = detailObj.transform.Find("feichuan/4xing/xing" + (i+1));
						insObj.transform.localScale = new Vector3(1,1,1);
						insObj.transform.localPosition = new Vector3(0,0,0);
						m_StarObjList.Add(insObj);
					}
				}
			}else{
				detailObj.transform.Find ("feichuan/5xing").gameObject.SetActive(true);
				detailObj.transform.Find ("feichuan/4xing").gameObject.SetActive(false);
				GameObject obj = detailObj.transform.Find("feichuan/5xing/xing1").gameObject;
				for (int i = 1; i < 5; i++) {
					if(i < unitData.Star){
						GameObject insObj = Instantiate(obj) as GameObject;
						insObj.transform.parent = detailObj.transform.Find("feichuan/5xing/xing" + (i+1));
						insObj.transform.localScale = new Vector3(1,1,1);
						insObj.transform.localPosition = new Vector3(0,0,0);
						m_StarObjList.Add(insObj);
					}
				}
			}			
		}else{
			(detailObj.transform.Find ("zuzhuang").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("Make");
			(detailObj.transform.Find ("fjmz").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText(partData.Name);
			(detailObj.transform.Find ("feichuan/dafeichuang/yy").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("has") + ": " + PlayerData.GetStorageInfoCnt (islandId,partData.ItemId);
			detailObj.transform.Find ("feichuan/5xing").gameObject.SetActive(false);
			detailObj.transform.Find ("feichuan/4xing").gameObject.SetActive(false);
			detailObj.transform.Find ("feichuan/zhandouli").gameObject.SetActive (false);
		}

		//解锁状态色值及显示/未解锁界面的锁
		bool unlock = GameLocalData.GetIsUnlockConditionByPId (islandId,pid);
		// Runs after the workshop branch, so the button text ends as "Assemble" or "Lock"
		// whichever text that branch set.
		if (unlock) {
			(detailObj.transform.Find ("feichuan/dafeichuang/feichuang").GetComponent<UISprite> () as UISprite).color = new Color(1f,1f,1f);
			(detailObj.transform.Find ("zuzhuang").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("Assemble");
		} else {
			(detailObj.transform.Find ("feichuan/dafeichuang/feichuang").GetComponent<UISprite> () as UISprite).color = new Color(0.3f,0.3f,0.3f);
			(detailObj.transform.Find ("zuzhuang").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText("Lock");
		}

		//显示建造所需材料
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (pid);
		// Cost keys below zero are part recipes, shown as icon slots. Positive keys get no slot of
		// their own here.
		List<int> list = new List<int>(costDict.Keys);
		int limitNum = 0;
		int resourceNum = 0;
		for (int i = 0; i < list.Count; i++) {
			if(list[i] < 0){
				resourceNum ++;
			}
		}
		detailObj.transform.Find("lingjkuang/xiala").gameObject.SetActive(false);
		// Four or fewer part costs use slots 1 to 4 and hide 5 and 6. Five or six use all six.
		// More than six leave limitNum at 0 and no slot is filled. For example, costs {5:100,
		// -12:2} with two part keys use four slots: slot 0 is hidden for key 5, slot 1 shows
		// recipe 12 needing 2, and slots 2 and 3 are hidden past the key count.
		if (resourceNum <= 4) {//道具icon数量的显示 不超过4个无里模糊框 且在第二行显示
			detailObj.transform.Find("lingjkuang/icon5").gameObject.SetActive(false);
			detailObj.transform.Find("lingjkuang/icon6").gameObject.SetActive(false);
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon1").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon2").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon3").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon4").gameObject));
			limitNum = 4;
		} else if(resourceNum <= 6) {//超过4个且不超过6个的显示
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon1").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon2").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon3").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon4").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon5").gameObject));
			m_CostObjSlots.Add((detailObj.transform.Find("lingjkuang/icon6").gameObject));
			limitNum = 6;
		}
		for (int i = 0; i < limitNum; i++) {
			if(i < list.Count){
				if(list[i] > 0){//隐藏待造模糊图
					m_CostObjSlots [i].SetActive (false);
				}else{//显示待造模糊图
					m_CostObjSlots [i].SetActive (true);
					PartRecipeDB partRecipeData = GameLocalData.GetPartRecipeDBByID(-list[i]);
					int num = PlayerData.GetStorageInfoCnt(islandId,partRecipeData.ItemId);
					int cost = costDict[list[i]];
					UITool.ChangeSprIcon((m_CostObjSlots [i].transform.Find ("aaa").GetComponent<UISprite> () as UISprite),partRecipeData.Icon);
					(m_CostObjSlots [i].transform.Find ("thj1").GetComponent<UILabel> () as UILabel).text = GameLocalData.GetLocalText(partRecipeData.Name) + " x" + cost;
					if(num > 0){
						(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).gameObject.SetActive(true);
						(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
					}else{
						(m_CostObjSlots [i].transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).gameObject.SetActive(false);
					}
					// The name line turns red when the stock is below the cost.
					if(cost > num){
						(m_CostObjSlots [i].transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).color = new Color(1f,0f,0f);
					}else{
						(m_CostObjSlots [i].transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).color = new Color(1f,1f,1f);
					}
					m_CostObjSlots [i].transform.Find ("suo").gameObject.SetActive(!GameLocalData.GetIsUnlockConditionByPId (islandId,partRecipeData.Id));
					m_CostObjSlots [i].transform.Find ("xuanzhongkuang").gameObject.SetActive(false);

					// The click lands on the slot's "kuang" child, which is why
					// CostObjSlotsClicked compares the clicked object's parent with the slots.
					UITool.AddBoxCollider (m_CostObjSlots [i].transform.Find ("kuang"));
					UIEventListener.Get (m_CostObjSlots [i].transform.Find ("kuang").gameObject).onClick = CostObjSlotsClicked;
				}
			}else{
				m_CostObjSlots [i].SetActive (false);
			}
		}

		// For an unlocked recipe, pressing starts adding and releasing stops it. For a locked one,
		// the release opens the unlock frame. The unlock state is checked on each event, not when
		// the clone was built.
		UIEventListener.Get (detailObj.transform.Find("zuzhuang").gameObject).onPress = delegate(GameObject clickObj,bool state){
			long islandId1 = PlayerData.IslandList [PlayerData.MainLandIndex].id;
			bool ck = GameLocalData.GetIsUnlockConditionByPId(islandId1,m_CurDetailPid);
			if(ck){
				if (state) {
					onPressAddButton (m_CurDetailPid, 1);
				} else {
					m_AddPId = 0;
				}
			}else if(!state){
				GotoUnlockFrame(m_CurDetailPid);
			}			
		};

		//zzanniu
		UIEventListener.Get (detailObj.transform.Find ("zzanniu").gameObject).onPress = delegate(GameObject _obj, bool state) {
			bool ck = GameLocalData.GetIsUnlockConditionByPId(PlayerData.IslandList [PlayerData.MainLandIndex].id,m_CurDetailPid);
			if(ck){
				if (state) {
					onPressAddButton (m_CurDetailPid, 1);
				} else {
					m_AddPId = 0;
				}
			}else if(!state){
				GotoUnlockFrame(m_CurDetailPid);
			}
		};

		//详细界面返回按钮
		UIEventListener.Get (detailObj.transform.Find ("fanhui").gameObject).onClick = delegate (GameObject _obj) {
			// Going back also clears the back-key callback that RefreshMid(2) installed.
			if(m_IsPlayingAnim){
				return;
			}
			m_type = 1;
			RefreshMid (m_type);
			UIFactory.BackKeyCallback = null;
		};
	}

	//误点到median 弹出使用材料框 下拉框
	private void CostObjSlotsClicked(GameObject clickObj){
		// Finds which slot was clicked by matching the clicked object's parent. Its position
		// selects the cost key, and that key's negation gives the part recipe. Unlocked parts open
		// a dropdown with the required count, and locked ones open the unlock frame.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (m_CurDetailPid);
		List<int> list = new List<int>(costDict.Keys);
		for (int i = 0; i < m_CostObjSlots.Count; i++) {
			if(m_CostObjSlots[i] == clickObj.transform.parent.gameObject){
				GameObject resourceSourceObj = transform.Find ("xiangxi").gameObject;
				PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID(-list[i]);
				bool unlock = GameLocalData.GetIsUnlockConditionByPId(islandId,partData.Id);
				if(unlock){
					RefreshPopupCostXiala(clickObj,partData.Id,costDict[list[i]]);
				}else{
					GotoUnlockFrame(partData.Id);
				}
				break;
			}
		}
	}

	//弹出**pop 弹出框生成 pid为具体某军舰 而材料框 先只用kuang物品内容框来显示 缺货 零件使用
	private void SetPopupCost1(GameObject obj,int pid,int needCnt){
		// The name stores "pid|needCnt" so the click handlers can read both values back from the
		// clicked object alone.
		obj.name = pid.ToString () + "|" + needCnt;
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (pid);
		bool unlock = GameLocalData.GetIsUnlockConditionByPId (islandId,pid);
		UITool.AddBoxCollider (obj.transform);
		if (unlock) {
			// Clicking an unlocked material opens its dropdown with the stored count. Clicking a
			// locked one opens the unlock frame for the stored pid.
			UIEventListener.Get (obj).onClick = delegate(GameObject clickobj) {//夹杂材料缺货时的弹出框 材料框 可点击变灰 pid
				int id = int.Parse (clickobj.name.Split ('|') [0]);
				int cnt = int.Parse (clickobj.name.Split ('|') [1]);
				RefreshPopupCostXiala(clickobj,id,cnt);
			};
			obj.transform.Find ("suo").gameObject.SetActive (false);
			obj.transform.Find ("zhezhao").gameObject.SetActive (false);
		} else {//未解锁的零件在材料中使用显示
			UIEventListener.Get (obj).onClick = delegate(GameObject clickobj) {
				int id = int.Parse (clickobj.name.Split ('|') [0]);
				GotoUnlockFrame(id);
			};
			obj.transform.Find ("suo").gameObject.SetActive (true);
			obj.transform.Find ("zhezhao").gameObject.SetActive (true);
		}
		int num = PlayerData.GetStorageInfoCnt(islandId,partData.ItemId);
		if(num > 0){
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
		}else{			
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel ).gameObject.SetActive(false);
		}
		UITool.ChangeSprIcon ((obj.transform.Find ("icon").GetComponent<UISprite> () as UISprite), partData.Icon);
		(obj.transform.Find ("pinz").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText(partData.Name) + " x" + needCnt;
	}

	//材料构建预设体 pid 零件id needcnt
	private void RefreshPopupCostXiala(GameObject parentObj,int pid,int needcnt){
		// Opens a single material dropdown under a detail slot, replacing any earlier one. It is
		// placed at the vertical offset between the template dropdown and icon1, parented to the
		// clicked slot, and named "pid|needcnt" for RefreshXiala and the an1 handler.
		if (m_xialaObjIns2 != null) {
			Destroy (m_xialaObjIns2);
		}
		m_xialaObjIns2 = null;
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;
		float aa = (transform.Find ("xiangxi/lingjkuang/xiala").localPosition.y - transform.Find ("xiangxi/lingjkuang/icon1").localPosition.y);
		GameObject obj = Instantiate ((transform.Find ("xiangxi/lingjkuang/xiala").gameObject)) as GameObject;
		obj.name = pid.ToString() + "|" + needcnt;
		obj.transform.parent = parentObj.transform;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = new Vector3 (0, aa, 0);
		obj.SetActive (true);
		m_xialaObjIns2 = obj;

		// The depth is set one frame later, after the new object has been added to the hierarchy.
		StartCoroutine(SetDepth (m_xialaObjIns2));
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (pid);
		UITool.ChangeSprIcon (obj.transform.Find ("icon/icon").GetComponent<UISprite> () as UISprite, partData.Icon);
		UITool.AddBoxCollider (obj.transform.Find ("icon/icon"));
		UIEventListener.Get (obj.transform.Find ("icon/icon").gameObject).onClick = delegate(GameObject clickobj) {
			if(m_xialaObjIns2 != null){
				Destroy(m_xialaObjIns2);
			}
			m_xialaObjIns2 = null;
		};
			
		int num = PlayerData.GetStorageInfoCnt(islandId,partData.ItemId);
		if(num > 0){
			(obj.transform.Find ("icon/cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
		}else{			
			(obj.transform.Find ("icon/cnt").GetComponent<UILabel> () as UILabel ).gameObject.SetActive(false);
		}

		

		// cost1 is hidden and used as the row template, with rows spaced by the cost1 to cost2
		// distance. Each row is named "costRes" plus its index so RefreshXialaObj can find it.
		GameObject cost1 = obj.transform.Find ("cost1").gameObject;
		cost1.SetActive (false);
		float lvanniuY = obj.transform.Find ("cost2").localPosition.y - cost1.transform.localPosition.y;
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (pid);
		List<int> list = new List<int>(costDict.Keys);
		for (int i = 0; i < list.Count; i++) {
			GameObject insObj = Instantiate (cost1) as GameObject;
			insObj.transform.parent = cost1.transform.parent;
			insObj.transform.localScale = new Vector3 (1, 1, 1);
			insObj.transform.localPosition = cost1.transform.localPosition + new Vector3 (0, lvanniuY*i, 0);
			insObj.SetActive (true);
			insObj.name = "costRes" + i;
			// Icons are looked up for every cost key, including the negative part keys.
			UITool.ChangeSprIcon ((insObj.transform.Find ("ks_tubiao").GetComponent<UISprite> () as UISprite), GameLocalData.GetTypedefDBByID (list [i]).icon);
			(insObj.transform.Find ("ks_neirong").GetComponent<UILabel> () as UILabel).text = costDict [list [i]].ToString ();
		}

		(obj.transform.Find ("xiaodi").GetComponent<UISprite> () as UISprite).pivot = UIWidget.Pivot.Top;
		(obj.transform.Find ("xiaodi").GetComponent<UISprite> () as UISprite).height = (obj.transform.Find ("xiaodi").GetComponent<UISprite> () as UISprite).height - (3 - list.Count) * 26;
		// Adapts the layout to three cost rows at 26 units each. With one row the background
		// shrinks by 52 and the buttons move up 52. With three nothing moves, and with more the
		// shift goes the other way.
		obj.transform.Find ("an1").localPosition = obj.transform.Find ("an1").localPosition + new Vector3 (0, (3 - list.Count) * 26, 0);
		obj.transform.Find ("jiagong").localPosition = obj.transform.Find ("jiagong").localPosition + new Vector3 (0, (3 - list.Count) * 26, 0);

		// Reads the pid from the dropdown's own name so the handler stays correct even though it
		// is created per dropdown.
		UIEventListener.Get (obj.transform.Find ("an1").gameObject).onPress = delegate(GameObject clickobj,bool state){
			int id = int.Parse(clickobj.transform.parent.name.Split('|')[0]);
			if (state) {
				onPressAddButton (id, 1);
			} else {
				m_AddPId = 0;
			}
		};

	}

	//传入参数都为当前选中 cnt为个数//或者m_pid
	private void onPressAddButton(int pid,int addCnt = 1){
		// Switches the top queue to the recipe's workshop first, which takes effect right away as
		// RefreshWorkShop notes. The press is accepted when that queue has a free slot or already
		// holds this recipe. Otherwise a "queue full" hint shows and any running add stops.
		bool isValid = false;
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (pid);
		RefreshWorkShop(partData.WorkShop);
		if (m_Data.productList [m_CurTopWorkShop].Count < PlayerData.GetOpenCnt(partData.WorkShop)) {
			isValid = true;
		} else {
			for (int i = 0; i < m_Data.productList [m_CurTopWorkShop].Count; i++) {
				if (m_Data.productList [m_CurTopWorkShop] [i].pid == pid) {
					isValid = true;//核对id显示～；
					break;
				}
			}

		}
		if (!isValid) {
			m_AddPId = 0;
			UI_Tips.MessageHint (gameObject,GameLocalData.GetLocalText ("productListFull"));
			return;
		}
		// The tick counter is reset only when no add was running, so a press that replaces a
		// running one keeps the current timing.
		if (m_AddPId <= 0) {
			m_ticks = 0;
		}
		m_AddPId = pid;
		m_AddCnt = addCnt;
		m_RefreshAddP = 1;
	}

	//生成工厂下的飞机 系列 workshoptype(造飞船1) workshoptype2(1,2,3,4,5)分别为 船体 武器 防御 动力 设备 m_FactoryTabDict
	private void CreateFactoryObj(int workshoptype,int workshoptype2,float scy,float clipy){
		// Destroys every cell from the previous list and clears the unlock queue before
		// rebuilding, so SetObjType1 refills it only with ships from the new list. Workshop 2
		// builds the parts grid for its subclass, and any other value builds the ship grid from
		// key workshoptype*10.
		List<GameObject> tabListIns = new List<GameObject> (m_FactoryTabDict.Values);
		for (int i = 0; i < tabListIns.Count; i++) {
			Destroy (tabListIns[i]);
		}
		m_FactoryTabDict.Clear ();
		//移除数据列表
		for (int i = 0; i < m_FactoryObjList.Count; i++) {
			Destroy (m_FactoryObjList[i]);
		}
		m_FactoryObjList.Clear ();
		m_UnlockList.Clear();
		if (workshoptype == 2) {//零件
			transform.Find ("ljfj").gameObject.SetActive (true);
			transform.Find ("feichuan").gameObject.SetActive (false);
			createFactoryType2 (m_Data.partRecipelist [workshoptype * 10 + workshoptype2], workshoptype, scy, clipy);
		} else {//飞船
			transform.Find ("ljfj").gameObject.SetActive (false);
			transform.Find ("feichuan").gameObject.SetActive (true);
			createFactoryType1 (m_Data.partRecipelist [workshoptype * 10], workshoptype, scy, clipy);
		}
	} 

	//生成飞船 pidlist
	private void createFactoryType1(List<PartRecipeDB> plist,int workshop,float scy,float clipy){
		// Shifts the scroll view and its clip offset by the difference from the saved values, so
		// both end up exactly at scy and clipy.
		transform.Find ("feichuan/sc/ScrollView").localPosition = transform.Find ("feichuan/sc/ScrollView").localPosition + new Vector3 (0, scy - transform.Find ("feichuan/sc/ScrollView").localPosition.y, 0);//设置过位置
		(transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset = (transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset + new Vector2 (0, clipy - (transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset.y);//设置过裁剪
		GameObject obj = transform.Find ("feichuan/sc/ScrollView/taitou1").gameObject;
		GameObject obj2 = transform.Find ("feichuan/sc/ScrollView/feiji1").gameObject;
		obj2.SetActive (false);
		// bb is the vertical gap between the header and the first ship cell, and cc is the column
		// width, both measured from template children.
		float bb = (transform.Find ("feichuan/sc/ScrollView/feiji1").localPosition.y - obj.transform.localPosition.y);//初始化y坐标
		float cc = (transform.Find ("feichuan/sc/ScrollView/feiji2").localPosition.x - transform.Find ("feichuan/sc/ScrollView/feiji1").localPosition.x);//初始化x坐标
		for (int i = 0; i < tabObjlist.Count; i++) {
			Destroy(tabObjlist[i]);
		}
		tabObjlist.Clear ();
		for (int i = 0; i < plist.Count; i++) {
			// Each group of five ships after the first gets a new header placed bb below the last
			// cell. The label counts groups, so i = 5 shows 2. Cells then sit in column i%5 under
			// the latest header: i = 7 lands in column 2 under the second header.
			if (i % 5 == 0 && i > 0) {//生成tab类型1号标签的显示数量
				obj = Instantiate ((transform.Find ("feichuan/sc/ScrollView/taitou1").gameObject)) as GameObject;
				obj.transform.parent = transform.Find ("feichuan/sc/ScrollView");
				obj.transform.localScale = new Vector3 (1, 1, 1);
				obj.transform.localPosition = new Vector3 (transform.Find ("feichuan/sc/ScrollView/taitou1").localPosition.x,m_FactoryObjList[m_FactoryObjList.Count-1].transform.localPosition.y + bb,0);
				(obj.transform.Find ("xingji11").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("starBattleShip"),i / 5 + 1);
				tabObjlist.Add (obj);
			}
			GameObject objIns = Instantiate (obj2) as GameObject;
			objIns.transform.parent = obj2.transform.parent;
			objIns.transform.localScale = new Vector3 (1, 1, 1);
			objIns.transform.localPosition = new Vector3 (obj2.transform.localPosition.x + (i % 5) * cc, obj.transform.localPosition.y + bb, 0);
			SetObjType1 (objIns, plist [i],i);
			objIns.SetActive (true);
			// A click opens the detail view for this index, and the cell name carries the index.
			UIEventListener.Get (objIns).onClick = delegate(GameObject clickobj) {//点到具体飞机内容详情
				int index = int.Parse (clickobj.name);
				m_CurIndex = index;
				m_CurDetailPid = m_Data.partRecipelist[m_CurWorkShop*10 + m_CurWorkShop2][index].Id;
				m_type = 2;
				RefreshMid (m_type);
			};
			m_FactoryObjList.Add(objIns);
		}
		// Unlock animations start only after the whole grid exists, because PlayUnlockAnim
		// searches m_FactoryObjList.
		if (m_UnlockList.Count > 0) {
			StartCoroutine(PlayUnlockAnim());
		}
	}

	//设置飞船按钮
	private void SetObjType1(GameObject obj,PartRecipeDB data,int index){
		// The cell name is the index into the recipe list. An unlocked ship without the "lv" flag
		// is still drawn locked and queued for the unlock animation, and that animation sets the
		// flag so the ship is queued only once.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		obj.name = "" + index;
		bool unlock = GameLocalData.GetIsUnlockConditionByPId (islandId,data.Id);
		if (unlock) {
			if(GameLocalFlag.GetValue("Unit" + data.ItemId,"lv") == string.Empty){
				obj.transform.Find ("suo").gameObject.SetActive (true);
				obj.transform.Find ("zhezhao").gameObject.SetActive (true);
				string key = data.ItemId + "|" + GameLocalData.GetLocalText(data.Name);
				if(!m_UnlockList.ContainsKey(key)){
					m_UnlockList.Add(key,obj.transform.Find ("aaa").gameObject);
				}
			}else{
				obj.transform.Find ("suo").gameObject.SetActive (false);
				obj.transform.Find ("zhezhao").gameObject.SetActive (false);
			}
		} else {
			obj.transform.Find ("suo").gameObject.SetActive (true);
			obj.transform.Find ("zhezhao").gameObject.SetActive (true);
		}
		UITool.ChangeSprIcon (obj.transform.Find ("aaa").GetComponent<UISprite> () as UISprite, data.Icon);
		UnitsDB unitData = GameLocalData.GetUnitsDBByID (data.ItemId);
		(obj.transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText(data.Name);
		GameObject xingobj = null;
		// Same even/odd star row choice as the detail view, with xing1 copied into xing2 up to
		// xingStar.
		if(unitData.Star % 2 == 0){
			xingobj = obj.transform.Find("4xing").gameObject;
			obj.transform.Find ("5xing").gameObject.SetActive(false);
			obj.transform.Find ("4xing").gameObject.SetActive(true);
		}else{
			xingobj = obj.transform.Find("5xing").gameObject;
			obj.transform.Find ("5xing").gameObject.SetActive(true);
			obj.transform.Find ("4xing").gameObject.SetActive(false);
		}
		if (unitData.UnitTypeIcon > 0) {//战舰icon
			UITool.ChangeSprIcon ((obj.transform.Find ("jiaobiao1").GetComponent<UISprite> () as UISprite),unitData.UnitTypeIcon);
		}
		for (int i = 1; i < unitData.Star; i++) {
			GameObject insObj = Instantiate(xingobj.transform.Find("xing1").gameObject) as GameObject;
			insObj.transform.parent = xingobj.transform.Find("xing" + (i+1));
			insObj.transform.localScale = new Vector3(1,1,1);
			insObj.transform.localPosition = new Vector3(0,0,0);
		}
		// The count label appears only when at least one of this ship is docked.
		int num = PlayerData.GetSpaceShipInfoCnt(islandId,data.ItemId);
		if (num > 0) {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).gameObject.SetActive(true);
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).text = num + "";
		} else {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Lays out parts five per row: i%5 columns of width cc and i/5 rows of height bb, so i = 7
	/// goes to column 2, row 1.
	/// </summary>
	private void createFactoryType2(List<PartRecipeDB> plist,int workshop,float scy,float clipy){
		transform.Find ("ljfj/sc/ScrollView").localPosition = transform.Find ("ljfj/sc/ScrollView").localPosition + new Vector3 (0, scy - transform.Find ("ljfj/sc/ScrollView").localPosition.y, 0);//设置过位置
		(transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset = (transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset + new Vector2 (0, clipy - (transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel>() as UIPanel).clipOffset.y);//设置过裁剪
		GameObject obj = transform.Find ("ljfj/sc/ScrollView/feiji1").gameObject;
		obj.SetActive (false);
		float bb = (transform.Find ("ljfj/sc/ScrollView/feiji3").localPosition.y - transform.Find ("ljfj/sc/ScrollView/feiji1").localPosition.y);
		float cc = (transform.Find ("ljfj/sc/ScrollView/feiji2").localPosition.x - transform.Find ("ljfj/sc/ScrollView/feiji1").localPosition.x);
		for (int i = 0; i < plist.Count; i++) {
			GameObject objIns = Instantiate (obj) as GameObject;
			objIns.transform.parent = obj.transform.parent;
			objIns.transform.localScale = new Vector3 (1, 1, 1);
			objIns.transform.localPosition = obj.transform.localPosition + new Vector3 (i % 5 * cc, i / 5 * bb, 0);
			objIns.SetActive (true);
			m_FactoryObjList.Add (objIns);
			SetObjType2 (objIns, plist [i],i);//创建后打开下拉框框
			UITool.AddBoxCollider(objIns.transform);

			// If the remembered detail recipe is in this list, its dropdown opens again, which
			// restores the state saved before leaving the screen.
			if(m_CurDetailPid == plist[i].Id){
				CreateXiala1(m_CurDetailPid,objIns.transform);
			}

			// A click closes any open dropdown first. It then opens this part's dropdown when
			// unlocked, or the unlock frame when not.
			UIEventListener.Get (objIns).onClick = delegate(GameObject clickobj) {//点击对应某工厂可造物体的[i]
				if(m_xialaObjIns1 != null){
					Destroy(m_xialaObjIns1);
				}
				m_xialaObjIns1 = null;
				int index = int.Parse (clickobj.name);
				long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
				int curpid = m_Data.partRecipelist[m_CurWorkShop*10 + m_CurWorkShop2][index].Id;
				bool unlock = GameLocalData.GetIsUnlockConditionByPId(islandId,curpid);

				//**没解锁的
				if (!(unlock)) {
					GotoUnlockFrame (curpid);
				} else {//解锁了				

					CreateXiala1 (curpid, clickobj.transform);
				}
			};
		}
	}

	//创建物体后增加
	private void CreateXiala1(int pid,Transform p){
		// Places the dropdown at the template's offset below the clicked cell, then reparents it
		// to the scroll view while keeping its position, so it draws above the neighbouring cells.
		// The name holds only the pid.
		if (m_xialaObjIns1 != null) {
			Destroy (m_xialaObjIns1);
		}
		m_xialaObjIns1 = null;
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		float aa = (transform.Find ("ljfj/sc/ScrollView/xiala").localPosition.y - transform.Find ("ljfj/sc/ScrollView/feiji1").localPosition.y);
		m_xialaObjIns1 = Instantiate ((transform.Find ("ljfj/sc/ScrollView/xiala").gameObject)) as GameObject;
		m_xialaObjIns1.name = pid.ToString();
		m_xialaObjIns1.transform.parent = p;
		m_xialaObjIns1.transform.localScale = new Vector3 (1, 1, 1);
		m_xialaObjIns1.transform.localPosition = new Vector3 (0, aa, 0);
		m_xialaObjIns1.transform.parent = transform.Find ("ljfj/sc/ScrollView");//下拉框在 更改父类后放到最顶层了
		m_xialaObjIns1.SetActive (true);
		StartCoroutine(SetDepth (m_xialaObjIns1));
		PartRecipeDB partData = GameLocalData.GetPartRecipeDBByID (pid);
		
		UITool.ChangeSprIcon (m_xialaObjIns1.transform.Find ("icon/icon").GetComponent<UISprite> () as UISprite, partData.Icon);
		UITool.AddBoxCollider (m_xialaObjIns1.transform.Find ("icon/icon"));
		UIEventListener.Get (m_xialaObjIns1.transform.Find ("icon/icon").gameObject).onClick = delegate(GameObject clickobj) {
			if(m_xialaObjIns1 != null){
				Destroy(m_xialaObjIns1);
			}
			m_xialaObjIns1 = null;
		};
		
		int num = PlayerData.GetStorageInfoCnt(islandId,partData.ItemId);
		if(num > 0){
			(m_xialaObjIns1.transform.Find ("icon/cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
		}else{			
			(m_xialaObjIns1.transform.Find ("icon/cnt").GetComponent<UILabel> () as UILabel ).gameObject.SetActive(false);
		}

		// The dropdown shows stars from the recipe's own Star value, with the same even/odd row
		// rule.
		GameObject xingobj = null;
		if(partData.Star % 2 == 0){
			xingobj = m_xialaObjIns1.transform.Find("4xing").gameObject;
			m_xialaObjIns1.transform.Find ("5xing").gameObject.SetActive(false);
			m_xialaObjIns1.transform.Find ("4xing").gameObject.SetActive(true);
		}else{
			xingobj = m_xialaObjIns1.transform.Find("5xing").gameObject;
			m_xialaObjIns1.transform.Find ("5xing").gameObject.SetActive(true);
			m_xialaObjIns1.transform.Find ("4xing").gameObject.SetActive(false);
		}
		for (int i = 1; i < partData.Star; i++) {
			GameObject insObj = Instantiate(xingobj.transform.Find("xing1").gameObject) as GameObject;
			insObj.transform.parent = xingobj.transform.Find("xing" + (i+1));
			insObj.transform.localScale = new Vector3(1,1,1);
			insObj.transform.localPosition = new Vector3(0,0,0);
		}
		// Cost rows repeat the layout in RefreshPopupCostXiala, one per cost key at the cost1 to
		// cost2 spacing.
		GameObject cost1 = m_xialaObjIns1.transform.Find ("cost1").gameObject;
		cost1.SetActive (false);
		float lvanniuY = m_xialaObjIns1.transform.Find ("cost2").localPosition.y - cost1.transform.localPosition.y;
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (pid);
		List<int> list = new List<int>(costDict.Keys);
		for (int i = 0; i < list.Count; i++) {
			GameObject insObj = Instantiate (cost1) as GameObject;
			insObj.transform.parent = cost1.transform.parent;
			insObj.transform.localScale = new Vector3 (1, 1, 1);
			insObj.transform.localPosition = cost1.transform.localPosition + new Vector3 (0, lvanniuY*i, 0);
			insObj.SetActive (true);
			insObj.name = "costRes" + i;
			UITool.ChangeSprIcon ((insObj.transform.Find ("ks_tubiao").GetComponent<UISprite> () as UISprite), GameLocalData.GetTypedefDBByID (list [i]).icon);
			(insObj.transform.Find ("ks_neirong").GetComponent<UILabel> () as UILabel).text = costDict [list [i]].ToString ();
		}
		
		(m_xialaObjIns1.transform.Find ("fuchukuang").GetComponent<UISprite> () as UISprite).pivot = UIWidget.Pivot.Top;
		(m_xialaObjIns1.transform.Find ("fuchukuang").GetComponent<UISprite> () as UISprite).height = (m_xialaObjIns1.transform.Find ("fuchukuang").GetComponent<UISprite> () as UISprite).height - (3 - list.Count)*26;
		// Four buttons move up by 26 for each cost row fewer than three.
		m_xialaObjIns1.transform.Find ("lvanniu").localPosition = m_xialaObjIns1.transform.Find ("lvanniu").localPosition + new Vector3(0,(3 - list.Count)*26,0);
		m_xialaObjIns1.transform.Find ("jiagong").localPosition = m_xialaObjIns1.transform.Find ("jiagong").localPosition + new Vector3 (0, (3 - list.Count) * 26, 0);
		m_xialaObjIns1.transform.Find ("xiangqing").localPosition = m_xialaObjIns1.transform.Find ("xiangqing").localPosition + new Vector3 (0, (3 - list.Count) * 26, 0);
		m_xialaObjIns1.transform.Find ("lananniu").localPosition = m_xialaObjIns1.transform.Find ("lananniu").localPosition + new Vector3 (0, (3 - list.Count) * 26, 0);

		// Split('|')[0] also works on a bare pid name, so the handler can read this dropdown's
		// name.
		UIEventListener.Get (m_xialaObjIns1.transform.Find ("lvanniu").gameObject).onPress = delegate(GameObject clickobj,bool state) {
			int curpid = int.Parse(clickobj.transform.parent.name.Split('|')[0]);
			if (state) {
				onPressAddButton (curpid, 1);
			} else {
				m_AddPId = 0;
			}
		};
		// This handler parses the whole name, which works because this dropdown's name is a bare
		// pid.
		UIEventListener.Get (m_xialaObjIns1.transform.Find ("lananniu").gameObject).onClick = delegate(GameObject clickobj) {
			int curpid = int.Parse(clickobj.transform.parent.name);
			GotoDetail (curpid);
		};


		// The scroll adjustment runs after the delay inside moveanim, once the dropdown has
		// settled.
		StartCoroutine (moveanim ());
	}

	/// <summary>
	/// After 0.2 s, py is the dropdown's offset from the clip centre and h is the clip height. If
	/// its bottom edge falls below the clip, the view scrolls by py + h/2 - xlh/2: with h 400, py
	/// -150 and height 200 that is -50. If its top edge rises past the clip, it scrolls by py +
	/// xlh/2 - h/2.
	/// </summary>
	private IEnumerator moveanim(){
		yield return new WaitForSeconds (0.2f);
		Vector3 xialaPos = m_xialaObjIns1.transform.localPosition;
		float py = xialaPos.y - this.transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel> ().clipOffset.y;
		float h = this.transform.Find ("ljfj/sc/ScrollView").GetComponent<UIPanel> ().baseClipRegion.w;
		float xlh = NGUIMath.CalculateRelativeWidgetBounds (m_xialaObjIns1.transform,true).size.y;
		if (py - xlh /2 < -h / 2) {
			Vector3 vp = UIFactory.GetUICamera().WorldToViewportPoint(m_xialaObjIns1.transform.position);
			iAction.AddAction (transform.Find ("ljfj/sc/ScrollView").gameObject,new ActionScrvMoveBy(0.5f,new Vector3(0,py + h / 2 - xlh / 2,0)));
		} else if (py + xlh /2 > h / 2) {
			Vector3 vp = UIFactory.GetUICamera().WorldToViewportPoint(m_xialaObjIns1.transform.position);
			iAction.AddAction (transform.Find ("ljfj/sc/ScrollView").gameObject,new ActionScrvMoveBy(0.5f,new Vector3(0,py + xlh / 2 - h / 2,0)));
		}
	}

	//设置零件按钮
	private void SetObjType2(GameObject obj,PartRecipeDB data,int index){
		// The cell name is the index into the recipe list, and the locked overlay follows the
		// unlock condition.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		obj.name = "" + index;
		UITool.ChangeSprIcon (obj.transform.Find ("aaa").GetComponent<UISprite> () as UISprite, data.Icon);
		bool unlock = GameLocalData.GetIsUnlockConditionByPId (islandId,data.Id);
		if (unlock) {
			obj.transform.Find ("zhezhao").gameObject.SetActive(false);
			obj.transform.Find ("suo").gameObject.SetActive(false);
		} else {
			obj.transform.Find ("zhezhao").gameObject.SetActive(true);
			obj.transform.Find ("suo").gameObject.SetActive(true);
		}
		//零件名称
		(obj.transform.Find ("thj1").GetComponent<UILabel> () as UILabel ).text = GameLocalData.GetLocalText(data.Name);
		int num = 0;
		if (m_CurWorkShop == 1) {
			num = PlayerData.GetSpaceShipInfoCnt (islandId, data.ItemId);
		} else {
			num = PlayerData.GetStorageInfoCnt (islandId, data.ItemId);
		}
		if (num > 0) {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).text = num + "";
		} else {
			(obj.transform.Find ("cnt").GetComponent<UILabel> () as UILabel).gameObject.SetActive(false);
		}
		GameObject xingobj = null;
		if(data.Star % 2 == 0){
			xingobj = obj.transform.Find("4xing").gameObject;
			obj.transform.Find ("5xing").gameObject.SetActive(false);
			obj.transform.Find ("4xing").gameObject.SetActive(true);
		}else{
			xingobj = obj.transform.Find("5xing").gameObject;
			obj.transform.Find ("5xing").gameObject.SetActive(true);
			obj.transform.Find ("4xing").gameObject.SetActive(false);
		}
		for (int i = 1; i < data.Star; i++) {
			GameObject insObj = Instantiate(xingobj.transform.Find("xing1").gameObject) as GameObject;
			insObj.transform.parent = xingobj.transform.Find("xing" + (i+1));
			insObj.transform.localScale = new Vector3(1,1,1);
			insObj.transform.localPosition = new Vector3(0,0,0);
		}
	}

	/// <summary>
	/// Ships add their unit position to the displayed name, while parts use the localized name
	/// alone.
	/// </summary>
	public void GotoUnlockFrame(int pid,bool isAddLast = true){
		string name = string.Empty;
		PartRecipeDB data = GameLocalData.GetPartRecipeDBByID (pid);
		if(data.WorkShop == 1){//飞船
			UnitsDB unitData = GameLocalData.GetUnitsDBByID(data.ItemId);
			name = GameLocalData.GetLocalText(data.Name) + "(" + unitData.UnitPosition + ")";
		}else{
			name = GameLocalData.GetLocalText(data.Name);
		}
		UI_FactoryUnlock.Crefate (data.WorkShop,data.Id,name);
	}

	/// <summary>
	/// Waits one frame before UIFactory assigns the depth, so the object is placed in the hierarchy
	/// first.
	/// </summary>
	private IEnumerator SetDepth(GameObject obj){
		yield return null;
		UIFactory.SetDepth (obj);
	}

	//刷新材料下拉框逐个
	private void RefreshXialaObj(GameObject objIns,PartRecipeDB data){
		// Refreshes the stock count and colours each positive cost row: red when the cost exceeds
		// the shown amount, yellow otherwise. Keys 5, 6 and 7 compare against m_ShowOre, m_ShowGas
		// and m_ShowOil. Any other positive key compares against 0, so it is red unless it costs
		// nothing.
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		int num = PlayerData.GetStorageInfoCnt(islandId,data.ItemId);
		if(num > 0){
			objIns.transform.Find ("icon/cnt").gameObject.SetActive(true);
			(objIns.transform.Find ("icon/cnt").GetComponent<UILabel> () as UILabel ).text = num.ToString();
		}else{			
			objIns.transform.Find ("icon/cnt").gameObject.SetActive(false);
		}
		Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (data.Id);
		List<int> list = new List<int>(costDict.Keys);
		// Index i matches the "costRes" row names because both loops walk the keys of the same
		// cost dictionary.
		for (int i = 0; i < list.Count; i++) {
			if(list[i] > 0){
				long myValue = 0;
				switch (list[i]) {
				case 5:
					myValue = m_ShowOre;
					break;
				case 6:
					myValue = m_ShowGas;
					break;
				case 7:
					myValue = m_ShowOil;
					break;
				default:
					break;
				}
				if(costDict[list [i]] > myValue){
					(objIns.transform.Find ("costRes" + i + "/ks_neirong").GetComponent<UILabel> () as UILabel).color = new Color(1,0,0);
				}else{
					(objIns.transform.Find ("costRes" + i + "/ks_neirong").GetComponent<UILabel> () as UILabel).color = new Color(1,1,0);
				}
			}
		}
	}

	public void GotoDetail(int pid){
		UI_FactoryDetail.Create (pid);
	}

	//下边WorkShopChild Tab(type2)
	private void RefreshFactoryList2(int workshopType2){
		StartCoroutine(_RefreshFactoryList2(workshopType2));
	}

	//下边WorkShopChild Tab selected_unselect
	private IEnumerator _RefreshFactoryList2(int workshopType2){
		// Same one-frame highlight swap as the workshop tabs, for the five subclass tabs. Values
		// outside 1 to 5 change nothing.
		Debug.LogError("RefreshFactoryList2");
		switch (workshopType2) {
		case 1:
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabliang").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject.SetActive (true);
			yield return null;
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabliang").gameObject.SetActive (false);
			break;
		case 2:
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabliang").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject.SetActive (true);
			yield return null;
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabliang").gameObject.SetActive (false);
			break;
		case 3:
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabliang").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject.SetActive (true);
			yield return null;
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabliang").gameObject.SetActive (false);
			break;
		case 4:
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabliang").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject.SetActive (true);
			yield return null;
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabliang").gameObject.SetActive (false);
			break;
		case 5:
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabhui").gameObject.SetActive (true);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabliang").gameObject.SetActive (true);
			yield return null;
			transform.Find ("ljfj/xbiaoqian/chuanti/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/wuqi/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/fangyu/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/dongli/xtabliang").gameObject.SetActive (false);
			transform.Find ("ljfj/xbiaoqian/shebei/xtabhui").gameObject.SetActive (false);
			break;
		default:
			break;
		}
	}

	//刷新左边基本信息 workshoptype和child
	private void RefreshFactoryList(int workshoptype,int workshopType2){
		StartCoroutine (_RefreshFactoryList (workshoptype,workshopType2));
	}

	/// <summary>
	/// The ship grid gets the "feichuan" scroll values (m_ScY2, m_ClipY2) and the parts grid the
	/// "ljfj" ones, matching what Awake captured. Only the parts grid shows the sub-tabs.
	/// </summary>
	private IEnumerator _RefreshFactoryList(int workshoptype,int workshopType2){
		switch (workshoptype) {
		case 1:
			CreateFactoryObj (workshoptype, workshopType2, m_ScY2, m_ClipY2);
			transform.Find ("yeqian/fczz/yeqian1").gameObject.SetActive (true);//飞船工厂tab的后round
			transform.Find ("yeqian/ljzz/yeqian2").gameObject.SetActive (true);//零件工厂选择项
			yield return null;
			transform.Find ("ljfj/xbiaoqian").gameObject.SetActive (false);//隐藏唯一的子标签
			transform.Find ("yeqian/fczz/yeqian2").gameObject.SetActive (false);//隐藏中间对比项
			transform.Find ("yeqian/ljzz/yeqian1").gameObject.SetActive (false);//零件工厂tab后的顶层
			break;
		case 2:
			//无子项时显示船体子项
			if (workshopType2 < 1) {
				// A parts grid needs a subclass of at least 1, since keys 21 to 25 are the only
				// parts lists.
				workshopType2 = 1;
				m_CurWorkShop2 = workshopType2;
			}
			RefreshFactoryList2 (workshopType2);
			CreateFactoryObj (workshoptype, workshopType2, m_ScY1, m_ClipY1);
			transform.Find ("ljfj/xbiaoqian").gameObject.SetActive (true);//子标签显示
			transform.Find ("yeqian/fczz/yeqian2").gameObject.SetActive (true);
			transform.Find ("yeqian/ljzz/yeqian1").gameObject.SetActive (true);
			yield return null;
			transform.Find ("yeqian/fczz/yeqian1").gameObject.SetActive (false);//tab2个不同迁移
			transform.Find ("yeqian/ljzz/yeqian2").gameObject.SetActive (false);
			break;
		default:
			break;
		}
	}

	//设置type
	public void Init(Factory01Data data,int type,int topworkshoptype,int workshoptype,int workshoptype2,float scY1, float scY2,float clipY1,float clipY2,int curPid = 0,int curindex = 0){
		// Fills the state fields, draws the resource bars from the snapshot and then rebuilds the
		// top bar and left side. RefreshWorkShop(workshoptype) sets m_CurTopWorkShop again right
		// away, so after Init the top queue equals workshoptype, not topworkshoptype.
		m_type = type;
		m_CurTopWorkShop = topworkshoptype;
		m_CurWorkShop = workshoptype;
		m_CurWorkShop2 = workshoptype2;
		m_CurDetailPid = curPid;
		m_Data = data;
		m_CurIndex = curindex;
		// When curPid also resolves as a unit id, m_CurIndex becomes curPid - 1 and replaces
		// curindex.
		UnitsDB unitDB = GameLocalData.GetUnitsDBByID(curPid);
		if( unitDB != null) {
			m_CurIndex = curPid - 1;
		}
		m_ScY1 = scY1;
		m_ScY2 = scY2;
		m_ClipY1 = clipY1;
		m_ClipY2 = clipY2;
		// Uses the raw snapshot here. Pending queue costs are subtracted from the next polled
		// Update on.
		refreshRes (data.oreCnt,data.oreCntMax,data.gasCnt,data.gasCntMax,data.oilCnt,data.oilCntMax,data.popCnt,data.popCntMax,data.diamond);
		RefreshWorkShop (workshoptype);
		RefreshMid (type);
	}

	/// <summary>
	/// Checks whether cnum more of a recipe can be afforded. The recipe must appear in its
	/// workshop*10+subclass list, or the result is false. Missing resources show the text
	/// GetNotEnoughRes returned, and a population shortfall shows a "Lack" popup unless a common
	/// popup is already open.
	/// </summary>
	private bool checkIsValid(int cnum,int pid){
		PartRecipeDB plist = GameLocalData.GetPartRecipeDBByID (pid);
		int workshop = plist.WorkShop;
		int subclass = plist.SubClass;
		List<PartRecipeDB> cplist = m_Data.partRecipelist [workshop * 10 + subclass];
		for (int i = 0; i < cplist.Count; i++) {
			if(cplist[i].Id == pid){
				string sign = GameLocalData.GetNotEnoughRes (PlayerData.IslandList [PlayerData.MainLandIndex].id, GameLocalData.GetPartRecipeCostDict (cplist [i].Id), cnum);

				if(sign != string.Empty){
					UnityEngine.Debug.LogError("aaaa");
					UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (2, sign, string.Empty, null, 0));
					return false;
				}
				// For example, Pop 2 with cnum 5 needs at least 10 population.
				if(GameLocalData.GetPartRecipeDBByID(pid).Pop > 0 && m_Data.popCnt < GameLocalData.GetPartRecipeDBByID(pid).Pop * cnum){
					if (!(UIFactory.FindUI<UI_CommonPopup>())){
						UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (2, string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText("Pop")), string.Empty, null, 0));
					}
					return false;
				}
				return true;
			}
		}
		return false;
	}

	//add cmd
	private IEnumerator sendAddUnit(int workType,int pid,int addcnt,ProductData data,System.Action callback = null)
	{
		// Nothing is sent for a count of 0 or less. The reply sets the queue's start time,
		// replaces showNum with the server's count and zeroes num, so the entry has no unsent
		// delta left.
		if (addcnt > 0) {
			Debug.LogError ("addcnt: " + addcnt);
			yield return StartCoroutine (NetCmd.AddUnit (PlayerData.IslandList [PlayerData.MainLandIndex].id,workType,pid,0,
				addcnt,(startTime,tid,obj)=>{
					m_Data.prodctListStartTime[workType] = startTime;
					data.showNum = obj;
					data.num = 0;
					if(callback != null){
						callback();
					}
				}));
		}
	}

	//生成零件时增加与减少改变的数据 并发送至服务器
	private void AddItem()//增加最多999
	{
		// While the add id is set, each polled step speeds up the interval and multiplier. An
		// entry already holding the item grows by the largest affordable step. A new item is
		// appended only if a queue slot is free. After the release, every entry with a positive
		// num is sent to the server.
		if (m_Data == null) {
			return;
		}
		List<ProductData> childData = m_Data.productList [m_CurTopWorkShop];
		if (m_AddPId > 0) {
			UITool.PlaySound("m_make");
			m_RefreshAddF /= 2;
			m_RefreshAddP += 0.1f;
			if (m_RefreshAddF < 1) {
				m_RefreshAddF = 1;
			}
			bool isExist = false;
			PartRecipeDB pList = GameLocalData.GetPartRecipeDBByID (m_AddPId);//PartRecipe  PartRecipe.xls
				for (int i = 0; i < childData.Count; i++) {
					if (childData [i].tid == pList.ItemId) {
						isExist = true;//已存在 更改productlist
						// The step multiplier is capped only here, on the path for an item already
						// in the queue.
						if (m_RefreshAddP > 30) {
							m_RefreshAddP = 30;
						}
						int tempCnt = m_AddCnt * (int)m_RefreshAddP;
						int cnum = childData [i].num;
						// Tries the full step first and then smaller ones, keeping the largest j
						// for which num + j still passes checkIsValid.
						for (int j = tempCnt; j >= 0; j--) {
							if (!checkIsValid (cnum + j, m_AddPId)) {//valide 验证
								continue;
							}else{
								tempCnt = j;
								break;
							}
						}
						// num holds the unsent delta and showNum the displayed total. For example,
						// showNum 995 with a step of 10 is trimmed to 4, reaching AddMax, and the
						// press ends.
						if (tempCnt > 0) {
							if(childData[i].showNum + tempCnt > AddMax){//最多999
								tempCnt = AddMax - childData[i].showNum;
								m_AddPId = 0;
							}
							childData [i].num += tempCnt;
							childData [i].showNum += tempCnt;
							long startTime = 0;
							startTime = m_Data.prodctListStartTime [m_CurTopWorkShop];
							RefreshProductList (m_CurTopWorkShop);
							RefreshResTrueNum ();
							m_IsAddSendMsg = true;
							break;
						}else{
							m_AddPId = 0;
							return;
						}
					}
				}
				//不存在
				if (!isExist && childData.Count < PlayerData.GetOpenCnt(m_CurTopWorkShop)) {
					int tempCnt = m_AddCnt * (int)m_RefreshAddP;
					if (checkIsValid (tempCnt, m_AddPId)) {
						ProductData insData = null;
						if(pList.WorkShop == 1){
							insData = ProductData.CreateData (GameLocalData.GetUnitsDBByID (pList.ItemId).Icon, pList.ItemId, pList.Id, tempCnt,pList.Time);
						}else{
							insData = ProductData.CreateData (GameLocalData.GetItemDBByID(pList.ItemId).Icon1,pList.ItemId,pList.Id, tempCnt,pList.Time);
						}
						childData.Add (insData);
						// The first entry in an empty queue starts the local clock now, until the
						// server reply replaces the start time.
						if(childData.Count == 1){
							m_Data.prodctListStartTime [m_CurTopWorkShop] = TimeTools.GetTimeNow();
						}
						RefreshProductList (m_CurTopWorkShop);
						// A new entry is sent right away unless a sync is already pending. The
						// flag then holds further sends until the release branch.
						if(!m_IsAddSendMsg){
							StartCoroutine(sendAddUnit(m_CurTopWorkShop,pList.Id,tempCnt,insData));
							m_IsAddSendMsg = true;
						}
					} else {
						m_AddPId = 0;
						return;
					}
				}

		} else if (m_IsAddSendMsg) {
			// Runs on the first polled frame after the release. Every entry with a positive delta
			// is sent, then the interval returns to 10.
			for (int i = 0; i < childData.Count; i++) {
				if (childData [i].num > 0) {
					StartCoroutine(sendAddUnit(m_CurTopWorkShop,childData [i].pid, childData[i].num,childData[i]));
				}
			}
			m_IsAddSendMsg = false;
			m_RefreshAddF = 10;
		}
	}

	/// <summary>
	/// A storage check for a count change: it fails with a hint when current storage plus the
	/// cost's space times cnum would pass the maximum. A recipe missing from its list passes.
	/// </summary>
	private bool checkIsValid2(int cnum,int pid){
		PartRecipeDB plist = GameLocalData.GetPartRecipeDBByID (pid);
		int workshop = plist.WorkShop;
		int subclass = plist.SubClass;
		List<PartRecipeDB> cplist = m_Data.partRecipelist [workshop * 10 + subclass];
		for (int i = 0; i < cplist.Count; i++) {
			if(cplist[i].Id == pid){
				Dictionary<int,int> costDict = GameLocalData.GetPartRecipeCostDict (cplist [i].Id);
				if (m_Data.storageNum + GameLocalData.GetCostStorageSpace (costDict) * cnum > m_Data.storageMax) {
					UI_Tips.MessageHint (this.gameObject,GameLocalData.GetLocalText("StorageNotEnough"));
					return false;
				}
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Deducts cost times num from PlayerData. Keys 5, 6, 7 and 1001 lower ore, gas, oil and
	/// population, and negative keys lower the stored count of the part recipe -key when that item
	/// exists. The snapshot is then reloaded.
	/// </summary>
	private void addResAndStorage(int pid,int num){
		long islandId = PlayerData.IslandList [PlayerData.MainLandIndex].id;//母星
		Dictionary<int,int> costList = GameLocalData.GetPartRecipeCostDict (pid);
		List<int> list = new List<int>(costList.Keys);
		for (int i = 0; i < list.Count; i++) {
			if (list [i] > 0) {
				switch (list[i]) {
				case 5:
					PlayerData.SetIslandOre(islandId,PlayerData.GetIslandOre(islandId) - costList[list[i]]*num);
					break;
				case 6:
					PlayerData.SetIslandGas(islandId,PlayerData.GetIslandGas(islandId) - costList[list[i]]*num);
					break;
				case 7:
					PlayerData.SetIslandOil(islandId,PlayerData.GetIslandOil(islandId) - costList[list[i]]*num);
					break;
				case 1001:
					PlayerData.SetIslandPop(islandId,PlayerData.GetIslandPop(islandId) - costList[list[i]]*num);
					break;
				}
			} else {
				PartRecipeDB plist = GameLocalData.GetPartRecipeDBByID (-list [i]);
				StorageInfo nplist = PlayerData.GetStorageInfo (islandId, plist.ItemId);//当零件等存在时
				if(nplist != null){
					nplist.count = nplist.count - costList[list[i]]*num;
				}
			}
		}
		RefreshResFromPlayerData ();
	}

	//sendcmd
	private IEnumerator sendMinsUnit(int tid,int index,int minscnt,ProductData data)
	{
		// The queue entry's pid is passed as the index argument. The reply sets the start time and
		// updates the matching entry's showNum, removing the entry when the server returns 0, and
		// then clears the local delta.
		yield return StartCoroutine (NetCmd.MinsUnit(PlayerData.IslandList[PlayerData.MainLandIndex].id,0,
			index,m_CurTopWorkShop,minscnt,(startTime, index1,__tid,obj)=>{
			Debug.LogError("obj: " + obj);
			m_Data.prodctListStartTime [m_CurTopWorkShop] = startTime;
			for (int i = 0; i < m_Data.productList [m_CurTopWorkShop].Count; i++) {
				if(m_Data.productList [m_CurTopWorkShop][i].pid == __tid){
					m_Data.productList [m_CurTopWorkShop][i].showNum = obj;
					if(obj == 0){
						m_Data.productList[m_CurTopWorkShop].RemoveAt(i);
					}
					break;
				}
			}
			data.num = 0;
		}));
	}

	//减少零件 按钮 
	private void MinsItem()
	{
		// Mirrors AddItem for removal. Each polled step takes 1 from the held entry, and after
		// about a hundred steps it takes showNum - num at once. num goes negative to record the
		// pending removal, and after the release only the first entry with a negative num is sent.
		if (m_Data == null) {
			return;
		}
		List<ProductData> childData = m_Data.productList [m_CurTopWorkShop];
		if (m_MinsPId > 0) {
			m_RefreshAddF /= 2;
			if (m_RefreshAddF < 1) {
				m_RefreshAddF = 1;
			}
			m_RefreshMinsP -- ;
			PartRecipeDB plist = GameLocalData.GetPartRecipeDBByID (m_MinsPId);
			for (int i = 0; i < childData.Count; i++) {
				if (childData [i].tid == plist.ItemId && childData[i].showNum > 0) {
					int tempCnt = 1;
					if (m_RefreshMinsP < 0) {
						tempCnt = childData [i].showNum - childData[i].num;
					}
					int cnum = childData [i].num;
					// The candidate amount is passed to checkIsValid2 as j - num, so the storage
					// check sees the removal together with what is already pending.
					for (int j = tempCnt; j >= 0; j--) {
						if (!checkIsValid2 (0-(cnum-j), m_MinsPId)) {//valide
							continue;
						}else {
							tempCnt = j;
							break;
						}
					}
					if (tempCnt > 0) {
						// A step that would empty the entry is trimmed to its showNum, and the
						// press ends. For example, showNum 5 and num 0 become 4 and -1 after one
						// step.
						if(childData[i].showNum <= tempCnt){
							tempCnt = childData[i].showNum;
							m_MinsPId = 0;
						}
						childData [i].num -= tempCnt;
						childData [i].showNum -= tempCnt;
						long startTime = 0;
						startTime = m_Data.prodctListStartTime [m_CurTopWorkShop];
						RefreshProductList (m_CurTopWorkShop);
						RefreshResTrueNum ();
						m_IsMinsSendMsg = true;
						break;
					} else {
						m_MinsPId = 0;
					}
				}
			}
		} else if (m_IsMinsSendMsg) {
			// The loop stops at the first entry with a negative num, so one remove request is sent
			// per release.
			for (int i = 0; i < childData.Count; i++) {
				if (childData [i].num < 0) {
					StartCoroutine(sendMinsUnit(childData [i].tid,childData [i].pid, 0-childData[i].num,childData [i]));
					break;
				}
			}
			m_IsMinsSendMsg = false;
			m_RefreshAddF = 10;
		}
	}

	//刷新每次变化的 currentstartTime 服务器时间直接影响本地timelist时间
	public void RefreshCurStarrTime(long startTime,int workshoptype){
		// Only queues already present in the snapshot (1 to 3 after a refresh) are updated.
		if (m_Data.prodctListStartTime.ContainsKey (workshoptype)) {
			m_Data.prodctListStartTime [workshoptype] = startTime;
		}
	}

	//离开界面前把[0]的增减发送到服务器
	public IEnumerator SendAddUnitBeforeEnd(int workType){
		// Flushes the head entry's unsent delta, adding or removing, and waits for the request
		// before zeroing num.
		if (m_Data.productList.ContainsKey (workType) && m_Data.productList [workType].Count > 0) {
			if(m_Data.productList [workType][0].num > 0){
				ProductData pd = m_Data.productList [workType][0];
				yield return StartCoroutine(sendAddUnit(workType,pd.pid,pd.num,pd));
				pd.num = 0;
			} else if(m_Data.productList [workType][0].num < 0){
				ProductData pd = m_Data.productList [workType][0];
				yield return StartCoroutine(sendMinsUnit(pd.tid,pd.pid,0-pd.num,pd));
				pd.num = 0;
			}
		}
	}

	//刷新生产队列第一项的数量
	public void RefreshProductListItem(int workType,int cnt){
		// The head entry is removed once its count reaches zero, so the next entry becomes the
		// head.
		if (m_Data.productList.ContainsKey (workType)) {
			if (m_Data.productList [workType].Count > 0) {
				m_Data.productList [workType] [0].showNum = cnt;
				if (m_Data.productList [workType] [0].showNum == 0) {
					m_Data.productList [workType].RemoveAt (0);
				}
			}
		}
	}

	/// <summary>
	/// Public entry point that ends the current wait in PlayUnlockAnim.
	/// </summary>
	public void PlayUnlockAnmi(GameObject obj){
		StartCoroutine (UnlockAnim (obj));
	}

	//解锁动画
	private IEnumerator UnlockAnim(GameObject obj){
		// Clears the flag before the single yield, which lets PlayUnlockAnim move on to the next
		// ship.
		m_IsPlayingAnim = false;
		yield return null;
	}

	/// <summary>
	/// Plays each queued ship unlock in turn behind a waiting overlay. For each one it finds the
	/// ship's grid cell by ItemId in the ship list (key m_CurWorkShop*10), scrolls if the cell is
	/// below the clip and removes the lock. It then plays the effect, opens UI_Unlock, sets the
	/// "lv" flag and waits until UnlockAnim clears m_IsPlayingAnim.
	/// </summary>
	private IEnumerator PlayUnlockAnim(){
		UI_Waiting.ShowWaiting (int.MaxValue);
		List<string> kList = new List<string>(m_UnlockList.Keys);
		int i = 0;
		while (i < kList.Count) {
			m_IsPlayingAnim = true;
			string[] arr = kList[i].Split('|');
			GameObject icon = null;
			for (int j = 0; j < m_FactoryObjList.Count; j++) {
				if(m_Data.partRecipelist[m_CurWorkShop*10][int.Parse(m_FactoryObjList[j].name)].ItemId == int.Parse(arr[0])){
					Vector3 pos = m_FactoryObjList [j].transform.localPosition;
					float py = pos.y - this.transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel> ().clipOffset.y;
					float h = this.transform.Find ("feichuan/sc/ScrollView").GetComponent<UIPanel> ().baseClipRegion.w;
					float xlh = m_FactoryObjList[j].GetComponent<BoxCollider>().size.y;
					// When the cell's bottom edge is below the clip, the view scrolls by py + h/2
					// - xlh + 40.
					if (py - xlh /2 < -h / 2) {
						Vector3 vp = UIFactory.GetUICamera().WorldToViewportPoint(m_FactoryObjList[j].transform.position);
						iAction.AddAction (transform.Find ("feichuan/sc/ScrollView").gameObject,new ActionScrvMoveBy(0.5f,new Vector3(0,py + h / 2 - xlh + 40,0)));
					}
					icon = m_FactoryObjList[j];
					yield return new WaitForSeconds(0.5f);
					break;
				}
			}
			if(icon != null){
				icon.transform.Find ("suo").gameObject.SetActive (false);
				icon.transform.Find ("zhezhao").gameObject.SetActive (false);
			}
			UITool.CreateAnim(m_UnlockList[kList[i]].transform,"SE_jiesuo2",10,null,true,true,5);
			yield return new WaitForSeconds (1f);
			UI_Unlock.CreateUnits(m_UnlockList[kList[i]],arr[1]);
			// Setting the flag makes the next SetObjType1 draw this ship unlocked instead of
			// queuing it again.
			GameLocalFlag.SetValue("Unit" + arr[0],"lv",1.ToString());
			while (m_IsPlayingAnim) {
				yield return null;
			}
			i++;	
		}
		// The list is cleared only after every entry has played, then the overlay is removed.
		m_UnlockList.Clear ();
		UI_Waiting.DestroyWaiting ();
	}
}
