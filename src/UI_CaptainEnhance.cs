/*
 * Drives a captain-enhancement screen with three tabs (experience items, quality promotion and
 * skill upgrades). CreateCaptainEnhance loads the UI bundle, builds a CaptainEnhanceData from
 * PlayerData (captains sorted by quality then level, requested captain moved to the front, plus an
 * item list) and hands it to Init. Init lays out a five-slot captain strip that Update recycles as
 * the scroll view moves, and a grid of exp items. Holding an item makes AddExp bank exp into the
 * selected captain's addExp, and the StartLvup coroutine started in Start turns it into levels and
 * bar animations. Selecting a captain runs RefreshCaptainData, which rebuilds the details,
 * property rows, quality panel and skill rows; m_CurIndex ties all of these to one entry of
 * m_Data.captainList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every widget is reached through transform.Find with fixed child paths, so renaming or moving a
/// child in the prefab breaks the lookup that uses it.
/// </summary>
public class UI_CaptainEnhance : MonoBehaviour {
	
	/// <summary>
	/// Live captain-strip slots, at most five. Each slot's name is the captainList index it
	/// currently shows, and click handlers, StartLvup and the skill callbacks parse it back with
	/// int.Parse.
	/// </summary>
	private List<GameObject> m_CaptainObjList = new List<GameObject>();
	/// <summary>
	/// Summary property rows cloned by RefreshCaptainShuju, one per addPropertyDict entry;
	/// RefreshCaptainData destroys and rebuilds them on every selection.
	/// </summary>
	private List<GameObject> m_PropertyObjList = new List<GameObject>();
	/// <summary>
	/// Matching rows in the quality panel's scroll view, created and destroyed together with
	/// m_PropertyObjList.
	/// </summary>
	private List<GameObject> m_ProQualityObjList = new List<GameObject>();
	/// <summary>
	/// Skill rows plus any header cloned from the "tab" template; RefreshCaptainData rebuilds them
	/// on every selection.
	/// </summary>
	private List<GameObject> m_SkillObjList = new List<GameObject>();
	
	/// <summary>
	/// Exp item buttons, one per itemList entry up to twelve, each named by its index into
	/// m_Data.itemList.
	/// </summary>
	private List<GameObject> m_ExpItemList = new List<GameObject>();
	
	/// <summary>
	/// Index into m_Data.captainList of the selected captain. It stays -1 until RefreshCaptainBar
	/// sets it, and StartLvup idles while it is negative.
	/// </summary>
	private int m_CurIndex = -1;
	
	/// <summary>
	/// Frame counter for Update. A press resets it to 0, so Update applies the held item again on
	/// its next frame and then on every tenth frame.
	/// </summary>
	private long m_ticks ;
	/// <summary>
	/// Index into m_Data.itemList of the item being held down, or -1 when none is held; AddExp does
	/// nothing while it is negative.
	/// </summary>
	private int m_Additem = -1;
	/// <summary>
	/// Last tab index passed to RefreshTabBtn, stored even for values the switch does not handle.
	/// </summary>
	private int m_type = 0;
	
	/// <summary>
	/// Shared model read by every handler and coroutine; Init sets it before anything else runs
	/// against it.
	/// </summary>
	private CaptainEnhanceData m_Data;
	
	/// <summary>
	/// Number of items applied during the current press. On release it is sent as the count to
	/// NetCmd.AddWujiangExp and then reset to 0.
	/// </summary>
	private int m_AddCnt = 0;
	
	// 下标 位置 参数
	private Vector3 m_FirstPos1 = new Vector3(0,0,0);
	/// <summary>
	/// m_IndexMin1..m_IndexMax1 is the window of captainList indices bound to the strip slots, kept
	/// as max = min + 4. The slot for index k sits at m_FirstPos1 + k * m_DeltaX1, so positions are
	/// absolute and do not depend on the window.
	/// </summary>
	private int m_IndexMin1 = 0;
	private int m_IndexMax1 = 0;
	/// <summary>
	/// Recycling bounds in ScrollView-local x: one spacing left of the template and four spacings
	/// right. Update compares a slot's x plus the view's current x against these bounds plus
	/// m_ScX1.
	/// </summary>
	private float m_MinX1 = 0f;
	private float m_MaxX1 = 0f;
	private float m_DeltaX1 = 0f;
	/// <summary>
	/// Rest x of the strip's ScrollView, captured in Awake before any refresh moves it.
	/// RefreshCaptainBar resets the view to it and offsets from it.
	/// </summary>
	private float m_ScX1 = 0f;
	
	
	/// <summary>
	/// Grid equivalents for the exp item list, filled in by Init: indices 0 to 11, column and row
	/// spacing, and a y band from one row above the first item to four rows below it.
	/// </summary>
	private Vector3 m_FirstPos2 = new Vector3(0,0,0);
	private int m_IndexMin2 = 0;
	private int m_IndexMax2 = 0;
	private float m_MinY2 = 0;
	private float m_MaxY2 = 0f;
	private float m_Deltax2 = 0f;
	private float m_DeltaY2 = 0f;
	private float m_ScY2 = 0f;
	
	/// <summary>
	/// Converts a server Captain into display data by joining it with the hero, level, skill and
	/// discount tables for its template id, quality and level.
	/// </summary>
	private static CaptainDetailData2 CreateHeroData(Captain data) {
		// db is the hero row at the current quality. db1 is the row for the next quality and is
		// only looked up below quality 4, so top-quality captains get no next-quality figures.
		HerosDB db = GameLocalData.GetHerosDBByID(data.tmpId,data.quality);
		HerosDB db1;
		if(data.quality < 4)
		   db1 = GameLocalData.GetHerosDBByID(data.tmpId,data.quality+1);
		else
		   db1 = null;
		CaptainDetailData2 data_ret = new CaptainDetailData2();
		data_ret.id = data.id;
		data_ret.tid = data.tmpId;
		// Fight power is not computed here and stays 0.
		data_ret.fightP = 0;
		data_ret.name = GameLocalData.GetLocalText(db.Name);
		data_ret.star = db.Star;
		data_ret.exp =  data.exp;
		// expAll is the table value for level lv + 1, used as the exp needed for the next level.
		// StartLvup and RefreshCaptainData treat a value of 0 or less as having no next level.
		data_ret.expAll = GameLocalData.GetHerosLevelDB(data.tmpId,data.lv+1);
		data_ret.icon1 = db.Paint;
		data_ret.icon2 = db.Icon;
		data_ret.lv = data.lv;
		data_ret.quality =  data.quality;
		
		// CommanderNumber holds "base|growth" as two '|'-separated integers. For example "120|5"
		// on this row and "150|6" on the next-quality row give i1 = [120, 5, 150, 6]; at quality 4
		// only [120, 5] is stored. RefreshCaptainShuju shows base + lv * growth, so 120 + 10 * 5 =
		// 170 at level 10.
		if(db.CommanderNumber != string.Empty){
		   List<string> s1 = new List<string>();
		   List<int> i1 = new List<int>();
		   s1.Add(GameLocalData.GetLocalText("CommanderNumber"));// 指挥官数量
		   s1.Add(GameLocalData.GetLocalText("CommanderNumberBase"));// 基数
		   s1.Add(GameLocalData.GetLocalText("CommanderNumberUp"));// 升星加成
		   string[] s = db.CommanderNumber.Split('|');
		   i1.Add(int.Parse(s[0]));
		   i1.Add(int.Parse(s[1]));
		   if(db1 != null){
		      string[] s2 = db1.CommanderNumber.Split('|');// 加成
		      i1.Add(int.Parse(s2[0]));
		      i1.Add(int.Parse(s2[1]));
			}
		   // The key is this new list of three localized labels. List keys compare by reference,
		   // so lookups elsewhere work only with key objects taken back out of Keys, which is how
		   // RefreshCaptainShuju gets them.
		   data_ret.addPropertyDict.Add(s1,i1);
		}
		
		// This lookup passes no quality and is used only for the hero Id given to SkillQuality.
		HerosDB herosdb = GameLocalData.GetHerosDBByID(data.tmpId);
		for(int i = 0 ; i < data.skillInfo.Count ; i++){// 技能列表
		   SkillDB skilldb = GameLocalData.GetSkillDBBySkillID(data.skillInfo[i].id,data.skillInfo[i].lv);
		   CpSkillData skill = new CpSkillData();
		   skill.skillid = data.skillInfo[i].id;
		   skill.name = GameLocalData.GetLocalText(skilldb.Name);
		   skill.icon = skilldb.Icon;
		   skill.lv = data.skillInfo[i].lv;
		   // Type is shifted down by one, so 0 marks the first group; RefreshCaptainData puts a
		   // header before the first skill with a type above 0 that follows a type-0 skill.
		   skill.type = skilldb.Type - 1;
		   skill.unlockQuality = GameLocalData.SkillQuality(herosdb.Id,skill.skillid);
		   // cost1 is the skill-point price of the next skill level, read from the row for lv + 1.
		   skill.cost1 = GameLocalData.GetSkillDBBySkillID(skill.skillid,skill.lv + 1).ConsumeSkillPoint;
		   ResourceDiscountDB _d = GameLocalData.GetResourceDiscountDBByType(12,skill.cost1);
		   // ParameterA is applied in ten-thousandths and ParameterB is added, then the result is
		   // rounded up. Example: ParameterA 5000, ParameterB 3 and cost1 7 give 0.5 * 7 + 3 =
		   // 6.5, so cost2 is 7. The skill-upgrade callbacks recompute it the same way.
		   skill.cost2 = Mathf.CeilToInt((float)_d.ParameterA/10000 * skill.cost1 + _d.ParameterB);
		   data_ret.skillList.Add(skill);
		}
		return data_ret;
	}
	
	/// <summary>
	/// Comparison for List.Sort that puts higher quality first and breaks ties by higher level
	/// first. For example (q3, lv5) sorts before (q2, lv30), and (q3, lv9) before (q3, lv5). Equal
	/// pairs return 0, and List.Sort is not stable, so their relative order may change.
	/// </summary>
	public static int SortCaptainDetail(CaptainDetailData2 d1,CaptainDetailData2 d2)
	{
		if(d1.quality < d2.quality)
		   return 1;
		else if(d1.quality == d2.quality)
		{
		   if(d1.lv < d2.lv)
			  return 1;
		   else if(d1.lv == d2.lv)
			  return 0;
		   else
			  return -1;
		}else
		  return -1;
	}
	
	// 生成武将列表
	public static List<CaptainDetailData2> CreateCaptainList(){
		// One entry per PlayerData.CaptainList item, in the same order and unsorted; callers sort
		// it themselves.
		List<CaptainDetailData2> ret = new List<CaptainDetailData2>();
		for(int i = 0 ; i < PlayerData.CaptainList.Count ; i++)
			ret.Add(CreateHeroData(PlayerData.CaptainList[i]));
		return ret;
	}
	
	
	// 创建武将 参数 武将ID
	public static void CreateCaptainEnhance(long id){
		// A static method has no MonoBehaviour of its own, so the bundle load runs on the shared
		// coroutine host.
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
	    List<string> s = new List<string>();
	    s.Add(UIFactory.GetResPath<UI_CaptainEnhance>());
        // Everything inside the callback runs only after the bundle has loaded: the UI is
        // instantiated first, then its data is built and passed to Init.
        host.StartCoroutine(ResourceMgr.LoadResBundle(s, new LoadAssetBundle_Callback(()=>{
	       UI_CaptainEnhance ui = UIFactory.CreateGetUI<UI_CaptainEnhance>(null);

		 // 生成武将列表
		   CaptainEnhanceData _data = new  CaptainEnhanceData();
		// curIndex stays 0 because the requested captain is moved to the front. If no id matches,
		// index 0 is simply the top-ranked captain. st_i is passed as the tab index, so the screen
		// opens on tab 0.
		int curIndex = 0;
		int st_i = 0;
		for(int i = 0 ; i < PlayerData.CaptainList.Count ; i ++)
		  _data.captainList.Add(CreateHeroData(PlayerData.CaptainList[i]));
		// Sorting comes before the move, so the requested captain ends up at index 0 and the rest
		// keep the sorted order.
		_data.captainList.Sort(SortCaptainDetail);
		for(int i = 0 ;  i < _data.captainList.Count; i ++){
		  if(_data.captainList[i].id == id){
			curIndex = 0;
			CaptainDetailData2 _d = _data.captainList[i];
			_data.captainList.RemoveAt(i);
			_data.captainList.Insert(0,_d);
			break;
		  }
		}
		// 生成提升升级用物品列表
		List<ItemDB> _itemList = GameLocalData.GetItemByType(12);// 升级道具
		for(int i = 0 ; i < _itemList.Count; i++){
		   CpLvUpItem data = new CpLvUpItem();
		   data.id = _itemList[i].Id;
		   data.icon = _itemList[i].Icon1;
		   // num starts as the player's inventory count. AddExp then decrements this local copy as
		   // items are used.
		   data.num = PlayerData.GetItemInfoCnt(_itemList[i].Id);
		   // BuffE is split on '|' and its second field is taken as the exp per item, so "x|500"
		   // gives addexp 500. A BuffE with no '|' throws here.
		   data.addexp = int.Parse(_itemList[i].BuffE.Split('|')[1]);
		   _data.itemList.Add(data);
		}
	
		// Arguments are the data, tab 0, selected index 0 and a strip starting at index 0.
		ui.Init(_data,st_i,curIndex,0);
	
	   }),true));
	}
	
	private void Awake()
	{	
		// Adapts the root to the current screen size before any positions are read from children.
		UICommon.ScreenAutoFit(gameObject);
		
		// The back button destroys this UI and then returns; the hardware back key set in Start
		// does the same two steps in the opposite order.
		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = (GameObject _obj)=>{// 退出
			UIFactory.DestroyUI<UI_CaptainEnhance>();
			UITool.ReturnLastUI();
		};
		// 切换tab按钮
		UIEventListener.Get(transform.Find("anniu/dengji/anniu1").gameObject,"m_bookmark",true).onClick = (GameObject _obj)=>{
		   RefreshTabBtn(0);
		};
		UIEventListener.Get(transform.Find("anniu/pingzhi/anniu1").gameObject,"m_bookmark",true).onClick = (GameObject _obj)=>{
		   RefreshTabBtn(1);
		};
		UIEventListener.Get(transform.Find("anniu/jineng/anniu1").gameObject,"m_bookmark",true).onClick = (GameObject _obj)=>{
		   RefreshTabBtn(2);
		};
		// 品质说明
		UITool.AddBoxCollider(transform.Find("pinzhi/dishang/wenhao"));
		UIEventListener.Get(transform.Find("pinzhi/dishang/wenhao").gameObject).onClick = (GameObject _obj)=>{
			// 弹出提示
		   UI_CaptainQuality.Create(0,string.Empty);
		};
		// 晋升按钮
		UIEventListener.Get(transform.Find("pinzhi/wenzi/anniushengpin").gameObject).onClick = (GameObject _obj)=>{
			// Promotion needs costHeroUpQ spare copies of the same template and quality beyond the
			// captain itself (owned count - 1), and costItemUpQ of item 200000. For example,
			// owning 3 copies with a cost of 2 gives 2 spare and passes. Either shortfall shows
			// the cannotUpQuality hint; when both are met this handler only plays the sound.
			if(m_Data.captainList[m_CurIndex].costHeroUpQ > (PlayerData.GetCaptainNum(m_Data.captainList[m_CurIndex].tid,m_Data.captainList[m_CurIndex].quality) - 1) ||
			   m_Data.captainList[m_CurIndex].costItemUpQ > PlayerData.GetItemInfoCnt(200000)){
				UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("cannotUpQuality"));
				return;
			}else{
			   UITool.PlaySound("m_quaup");
			}
		};
		// 点击图鉴按钮
		UIEventListener.Get(transform.Find("tujian/huidi").gameObject).onClick = (GameObject _obj)=>{
			// The selected captain's id is pushed as the return parameter through AddLastUI before
			// the handbook opens in mode 0 and this screen is destroyed.
			List<string> s = new List<string>();
			s.Add(m_Data.captainList[m_CurIndex].id.ToString());
			UITool.AddLastUI<UI_CaptainEnhance>(s);
			UI_CaptainHandbook.CreateCaptainHandbook(0);
			UIFactory.DestroyUI<UI_CaptainEnhance>();
			};
		// 点击分解按钮
		UIEventListener.Get(transform.Find("fenjie/huidi").gameObject).onClick = (GameObject _obj)=>{
			  // Same return-parameter push as the handbook button, but the handbook opens in mode
			  // 1.
			  List<string> s = new List<string>();
			  s.Add(m_Data.captainList[m_CurIndex].id.ToString());
			  UITool.AddLastUI<UI_CaptainEnhance>(s);
			  UI_CaptainHandbook.CreateCaptainHandbook(1);
			  UIFactory.DestroyUI<UI_CaptainEnhance>();
		};
		// touxiang2 and touxiang3 stay in the strip as layout markers (RefreshCaptainBar takes the
		// slot spacing from touxiang2), so their colliders are turned off to keep them from taking
		// clicks.
		transform.Find("yingxiongbar/sc1/ScrollView/touxiang2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("yingxiongbar/sc1/ScrollView/touxiang3").GetComponent<BoxCollider>().enabled = false;
		// Must run before RefreshCaptainBar, which resets the view to this x and offsets from it.
		m_ScX1 = transform.Find("yingxiongbar/sc1/ScrollView").localPosition.x;
		
		// di2 is the spacing reference for skill rows and di3 is another static row, so neither
		// should take clicks.
		transform.Find("jineng/sc1/ScrollView/di2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("jineng/sc1/ScrollView/di3").GetComponent<BoxCollider>().enabled = false;
		// Templates for the floating "EXP +" and property-gain texts are hidden; StartAddexpAnim
		// and StartLvUpAnim activate clones of them.
		transform.Find("dengji/100").gameObject.SetActive(false);
		transform.Find("dengji/gognji100").gameObject.SetActive(false);
	}
	
	private void Start()
	{
		// StartLvup loops for the lifetime of the screen and waits until a selection exists.
		StartCoroutine(StartLvup());
		// BackKeyCallback is a single static slot, which OnDestroy clears so the back key stops
		// calling into this destroyed screen.
		UIFactory.BackKeyCallback = ()=>{
			UITool.ReturnLastUI();
			UIFactory.DestroyUI<UI_CaptainEnhance>();
		};
	}
	
	private void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}
	
	
	private void Update () {
		// m_ticks starts at 0, so AddExp is tried on frames 0, 10, 20 and so on. It has no effect
		// unless an item is held.
		if(m_ticks % 10 == 0) // 加经验
		  AddExp();
		m_ticks++;
		// 判断 武将列表
		for(int i = 0; i < m_CaptainObjList.Count; i++){
			Vector3 pos = m_CaptainObjList[i].transform.localPosition;
			if(pos.x + transform.Find("yingxiongbar/sc1/ScrollView").localPosition.x < m_MinX1 + m_ScX1){
			   // At the end of the list the slot stays where it is, so the strip stops filling
			   // past the last captain. With fewer than five captains m_IndexMax1 already meets
			   // this limit.
			   if(m_IndexMax1 >= (m_Data.captainList.Count - 1))
				  continue;
			   m_IndexMin1 ++;
			   m_IndexMax1 ++;
			   m_CaptainObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMax1 * m_DeltaX1,0,0);
			   // Rebinding renames the slot to its new index, and the choose flag moves the
			   // highlight with the index. A rebound selected slot also triggers
			   // RefreshCaptainData again.
			   setCaptainIcon(m_CaptainObjList[i],m_Data.captainList[m_IndexMax1],m_IndexMax1,m_IndexMax1 == m_CurIndex);
			}else if(m_CaptainObjList[i].transform.localPosition.x + transform.Find("yingxiongbar/sc1/ScrollView").localPosition.x > m_MaxX1 + m_ScX1){
			   // Index 0 is already bound, so nothing moves on the left side.
			   if(m_IndexMin1 <= 0)
			      continue;
			   m_IndexMin1 --;
			   m_IndexMax1 --;
			   m_CaptainObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMin1*m_DeltaX1,0,0);
			   setCaptainIcon(m_CaptainObjList[i],m_Data.captainList[m_IndexMin1],m_IndexMin1,m_IndexMin1 == m_CurIndex);
			}
		}
	}
	
	// 初始化
	private void Init(CaptainEnhanceData data,int type,int curIndex,int startIndex){
		// Must be set first: the click closures, StartLvup and RefreshCaptainData's handlers all
		// read m_Data rather than the data argument.
		m_Data = data;
		RefreshCaptainBar(data.captainList,curIndex,startIndex);
		
		RefreshTabBtn(type);
		
		// 创建提升物品列表
		for(int i = 0 ; i < m_ExpItemList.Count ; i++)
		   GameObject.Destroy(m_ExpItemList[i]);
		m_ExpItemList.Clear();
		// "an" is the hidden template, and children "1" and "2" mark the column and row spacing.
		GameObject _obj1 = transform.Find("dengji/sc1/an").gameObject;
		_obj1.SetActive(false);
		float deltaX = transform.Find("dengji/sc1/1").localPosition.x - _obj1.transform.localPosition.x;
		float deltaY = transform.Find("dengji/sc1/2").localPosition.y - _obj1.transform.localPosition.y;
		// At most twelve items are laid out in two columns: item i goes to column i % 2 and row i
		// / 2. Item 5, for example, lands at +deltaX and +2 * deltaY. Entries past the twelfth get
		// no button.
		for(int i = 0; i < data.itemList.Count && i < 12;i++){
		   GameObject obj1 = GameObject.Instantiate(_obj1) as GameObject;
		   obj1.transform.parent = _obj1.transform.parent;
		   obj1.transform.localScale = new Vector3(1,1,1);
		   obj1.transform.localPosition = _obj1.transform.localPosition + new Vector3(deltaX * (i % 2),deltaY * (i/2),0);
		   obj1.SetActive(true);
		   m_ExpItemList.Add(obj1);
		   SetExpItem(obj1,data.itemList[i],i);
		}
		// 滑动设置
		m_FirstPos2 = transform.Find("dengji/sc1/an").localPosition;
		m_IndexMin2 = 0;
		m_IndexMax2 = 11;
		m_MinY2 = m_FirstPos2.y - deltaY;
		m_MaxY2 = m_FirstPos2.y + deltaY * 4;
		m_Deltax2 = deltaX;
		m_DeltaY2 = deltaY;
		
	}
	
	private void RefreshTabBtn(int type){
		// Shows exactly one of the three panels and swaps each tab's "anniu"/"anniu1" pair, so
		// only the unselected tabs show their clickable "anniu1". Other values change nothing
		// visible.
		switch(type){
		case 0:// 等级
		    transform.Find("dengji").gameObject.SetActive(true);
		    transform.Find("pinzhi").gameObject.SetActive(false);
		    transform.Find("jineng").gameObject.SetActive(false);
		    
		    transform.Find("anniu/dengji/anniu").gameObject.SetActive(true);
		    transform.Find("anniu/dengji/anniu1").gameObject.SetActive(false);
		    transform.Find("anniu/pingzhi/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/pingzhi/anniu1").gameObject.SetActive(true);
		    transform.Find("anniu/jineng/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/jineng/anniu1").gameObject.SetActive(true);
			break;
		case 1:// 品质 
		    transform.Find("dengji").gameObject.SetActive(false);
		    transform.Find("pinzhi").gameObject.SetActive(true);
		    transform.Find("jineng").gameObject.SetActive(false);
		    
		    transform.Find("anniu/dengji/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/dengji/anniu1").gameObject.SetActive(true);
		    transform.Find("anniu/pingzhi/anniu").gameObject.SetActive(true);
		    transform.Find("anniu/pingzhi/anniu1").gameObject.SetActive(false);
		    transform.Find("anniu/jineng/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/jineng/anniu1").gameObject.SetActive(true);
			break;
		case 2:// 技能 
		    transform.Find("dengji").gameObject.SetActive(false);
		    transform.Find("pinzhi").gameObject.SetActive(false);
		    transform.Find("jineng").gameObject.SetActive(true);
		    
		    transform.Find("anniu/dengji/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/dengji/anniu1").gameObject.SetActive(true);
		    transform.Find("anniu/pingzhi/anniu").gameObject.SetActive(false);
		    transform.Find("anniu/pingzhi/anniu1").gameObject.SetActive(true);
		    transform.Find("anniu/jineng/anniu").gameObject.SetActive(true);
		    transform.Find("anniu/jineng/anniu1").gameObject.SetActive(false);
			break;
		default:
			break;
		}
		m_type = type;
	}
	
	private void AddExp(){
		// An item is applied only while one is held, its local count is above 0, and CheckHeroExp
		// accepts the captain's level, current exp plus the still-unapplied addExp, and the item's
		// exp. Counting addExp makes exp that StartLvup has not yet applied count against the
		// limit.
		if(m_Additem >= 0 && m_Data.itemList[m_Additem].num > 0 && GameLocalData.CheckHeroExp(m_Data.captainList[m_CurIndex].tid,
		   m_Data.captainList[m_CurIndex].lv,m_Data.captainList[m_CurIndex].exp + m_Data.captainList[m_CurIndex].addExp,m_Data.itemList[m_Additem].addexp)){
		   // The server is told nothing here; the count is sent in one request when the press
		   // ends.
		   m_AddCnt ++;
		   StartCoroutine(StartAddexpAnim(m_Data.itemList[m_Additem].addexp));
				m_Data.itemList[m_Additem].num --;
				// StartLvup picks up addExp and turns it into exp and levels.
				m_Data.captainList[m_CurIndex].addExp += m_Data.itemList[m_Additem].addexp;
				m_ExpItemList[m_Additem].transform.Find("10").GetComponent<UILabel>().text = m_Data.itemList[m_Additem].num.ToString();
				Debug.LogError("item num: "+m_Data.itemList[m_Additem].num.ToString());
				Debug.LogError("hero lv: "+m_Data.captainList[m_CurIndex].lv.ToString());
				Debug.LogError("hero exp: "+m_Data.captainList[m_CurIndex].exp.ToString());
				Debug.LogError("hero addexp: "+m_Data.captainList[m_CurIndex].addExp.ToString());
		}
	}
	
	// 增加经验动画
	private IEnumerator StartAddexpAnim(int exp){
		// Clones the hidden template for each gain, so several floating texts can be on screen at
		// once.
		GameObject _obj = transform.Find("dengji/100").gameObject;
		GameObject obj = GameObject.Instantiate(_obj) as GameObject;
		obj.transform.parent = _obj.transform.parent;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = _obj.transform.localPosition;
		obj.SetActive(true);
		obj.GetComponent<UILabel>().text = "EXP +"+exp;
		
		UITool.PlaySound("m_experience");
		
		// The move and fade both last 1.5 seconds, matching the wait before the clone is
		// destroyed.
		iAction.AddAction(obj,new ActionMoveBy(1.5f,new Vector3(0,75,0)));
		iAction.AddAction(obj,new ActionFadeOutNGUI(1.5f,-1f));
		
		yield return new WaitForSeconds(1.5f);
		
		GameObject.Destroy(obj);
	}
	
	private IEnumerator StartLvup(){
		// Checks the selected captain once per frame for banked or overflowing exp.
		while(true){
		if(m_CurIndex < 0)
		  yield return null;
		else{
		// Work starts only when a next level exists (expAll > 0) and there is either banked addExp
		// or exp above expAll.
		if(m_Data.captainList[m_CurIndex].expAll > 0 && ( m_Data.captainList[m_CurIndex].addExp > 0
			 || m_Data.captainList[m_CurIndex].exp > m_Data.captainList[m_CurIndex].expAll)){
			// Levels stop at 30. Any addExp that arrives during the waits below is folded in on
			// the next pass of this loop.
			while(m_Data.captainList[m_CurIndex].lv < 30 && (m_Data.captainList[m_CurIndex].addExp > 0
			 || m_Data.captainList[m_CurIndex].exp > m_Data.captainList[m_CurIndex].expAll)){
			m_Data.captainList[m_CurIndex].exp = m_Data.captainList[m_CurIndex].exp + m_Data.captainList[m_CurIndex].addExp;
			m_Data.captainList[m_CurIndex].addExp =0;
			
			// Each pass removes one level's worth of exp. Example: lv 5, exp 80, expAll 100 and
			// addExp 250 give exp 330. That becomes lv 6 with 230 left (if expAll is then 120),
			// then lv 7 with 110 left (if expAll is then 150), and stops because 110 is not above
			// 150. The test is strict, so exp exactly equal to expAll does not level up.
			if(m_Data.captainList[m_CurIndex].exp > m_Data.captainList[m_CurIndex].expAll){
			   while(m_Data.captainList[m_CurIndex].lv < 30 && m_Data.captainList[m_CurIndex].exp > m_Data.captainList[m_CurIndex].expAll){
				   // Fills the bar to full and then snaps it to empty through the callback before
				   // the next fill.
				   if(m_Data.captainList[m_CurIndex].expAll > 0 && m_Data.captainList[m_CurIndex].exp > m_Data.captainList[m_CurIndex].expAll)
				      iAction.AddAction(transform.Find("shuju2/jindutiao/chang").gameObject,new ActionSequence(
					            new ActionScaleTo(1,new Vector3(1,1,1)),
					            new ActionCallback(()=>{transform.Find("shuju2/jindutiao/chang").localScale = new Vector3(0,1,1);})));
				   m_Data.captainList[m_CurIndex].exp -= m_Data.captainList[m_CurIndex].expAll;
				   m_Data.captainList[m_CurIndex].lv ++;
				   // Fetches the threshold for the new level + 1. If it comes back 0 or less, the
				   // checks at the top of this loop and before the bar fill leave the bar alone.
				   m_Data.captainList[m_CurIndex].expAll = GameLocalData.GetHerosLevelDB(m_Data.captainList[m_CurIndex].tid,m_Data.captainList[m_CurIndex].lv + 1);
					transform.Find("shuju2/jindutiao/dengji").GetComponent<UILabel>().text = m_Data.captainList[m_CurIndex].lv.ToString();
					transform.Find("shuju2/jindutiao/16").GetComponent<UILabel>().text = m_Data.captainList[m_CurIndex].exp+"/"+m_Data.captainList[m_CurIndex].expAll;
					// Updates the strip label only if the selected captain's slot is currently
					// bound; otherwise the next rebind shows the new level.
					for(int i = 0; i < m_CaptainObjList.Count; i++){
			           int index = int.Parse(m_CaptainObjList[i].name);
			           if(index == m_CurIndex){
				           m_CaptainObjList[i].transform.Find("cnt").GetComponent<UILabel>().text = "Lv. "+m_Data.captainList[m_CurIndex].lv;
						   break;
					  }
					}
					UITool.PlaySound("m_vipup");
					// Property-gain texts run in parallel while this loop waits 1.2 seconds per
					// level.
					StartCoroutine(StartLvUpAnim1());
					yield return new WaitForSeconds(1.2f);
				}
			}
			
			if(m_Data.captainList[m_CurIndex].expAll > 0){
			   // The bar scales to exp / expAll, and the duration 0.5 * sc keeps the fill speed
			   // constant. For exp 110 and expAll 150, sc ≈ 0.733, the animation takes about 0.37
			   // s and the wait about 0.67 s.
			   float sc =(float)m_Data.captainList[m_CurIndex].exp/m_Data.captainList[m_CurIndex].expAll ;
			   iAction.AddAction(transform.Find("shuju2/jindutiao/chang").gameObject,new ActionScaleTo(0.5f *sc,new Vector3(sc,1,1)));
			   yield return new WaitForSeconds(0.5f * sc + 0.3f);
			}
			}
			// Re-selects the current slot so RefreshCaptainData redraws labels, properties and
			// skills for the new level.
			for(int i = 0; i < m_CaptainObjList.Count; i++){
			   int index = int.Parse(m_CaptainObjList[i].name);
			   if(index == m_CurIndex){
				  setCaptainIconIsSelect(m_CaptainObjList[i],m_Data.captainList[m_CurIndex],true);
				  break;
			   }
			}
		}
			yield return null;
		}
	  }
	}
	
	private IEnumerator StartLvUpAnim1(){
		// Plays the level-up effect on the bar background, then shows one floating gain per
		// property entry, 0.45 seconds apart.
		UITool.CreateAnim(transform.Find("shuju2/jindutiao/changbg"),"SE_herolvup",5,null,true,true,5);
		// Keys and Values of one Dictionary enumerate in matching order, so keys[i] and values[i]
		// belong to the same entry.
		List<List<string>> keys = new List<List<string>>(m_Data.captainList[m_CurIndex].addPropertyDict.Keys);
		List<List<int>> values = new List<List<int>>(m_Data.captainList[m_CurIndex].addPropertyDict.Values);
        for(int i = 0 ; i < keys.Count; i ++){
			// The first entry's growth is shown as an integer, and later entries as growth / 100
			// with a percent sign. For example, 5 shows "+5" and 250 shows "+2.5%".
			if(i == 0)
			   StartCoroutine(StartLvUpAnim(keys[i][0],values[i][1]+string.Empty));
			   else
			   StartCoroutine(StartLvUpAnim(keys[i][0],values[i][1]/100.0f+"%"));
			  yield return new WaitForSeconds(0.45f);
		}
      
	}
	
	private IEnumerator StartLvUpAnim(string addName,string add){
		// Same floating-text pattern as StartAddexpAnim, using the gognji100 template with a
		// "name: +value" text.
		GameObject _obj = transform.Find("dengji/gognji100").gameObject;
		GameObject obj = GameObject.Instantiate(_obj) as GameObject;
		obj.transform.parent = _obj.transform.parent;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = _obj.transform.localPosition;
		obj.SetActive(true);
		obj.GetComponent<UILabel>().text = addName+": +"+add;
		
		iAction.AddAction(obj,new ActionMoveBy(1.5f,new Vector3(0,75,0)));
		iAction.AddAction(obj,new ActionFadeOutNGUI(1.5f,-1f));
		
		yield return new WaitForSeconds(1.5f);
		
		GameObject.Destroy(obj);
	}
	
	// 设置 提升物品列表item
	private void SetExpItem(GameObject obj,CpLvUpItem data,int index){
		// The button name carries its item index, which the press handler reads back.
		obj.name = index.ToString();
		UITool.ChangeSprIcon(obj.transform.Find("icon1").GetComponent<UISprite>(),data.icon);
		obj.transform.Find("10").GetComponent<UILabel>().text = data.num.ToString();
		obj.transform.Find("di/60").GetComponent<UILabel>().text = "+"+data.addexp.ToString();
		UITool.AddBoxCollider(obj.transform);
		// Press down selects the item, resets the tick counter and applies one item at once.
		// Release sends the applied count for that item if any were used, then clears the held
		// item and the count.
		UIEventListener.Get(obj).onPress = (GameObject _obj,bool state)=>{
		  int index1 = int.Parse(_obj.name);
			if(state){
				// 播放增加经验动画
				m_Additem = index1;
				m_ticks = 0;
				// 第一次单击 增加1
				AddExp();
			}else{
				//发送消息
				if(m_AddCnt > 0)
				StartCoroutine(NetCmd.AddWujiangExp(m_Data.captainList[m_CurIndex].id, m_Data.itemList[m_Additem].id, m_AddCnt,new Action(()=>{
					  for(int i = 0 ; i < m_CaptainObjList.Count; i ++){
					    int j = int.Parse(m_CaptainObjList[i].name);
					    if(j == m_CurIndex){
						    break;	
					    }
					   }
				   })));
				m_Additem = -1;
				m_AddCnt = 0;
			}
		};
	}

	// 刷新武将列表 用给技能升级
	public void RefreshCaptainBar(){
	   // Rebuilds the list from PlayerData, re-sorts it and redraws the strip with index 0
	   // selected and scrolled to the start. The front captain is then whichever sorts highest.
	   // The item list is not touched.
	   m_Data.captainList = CreateCaptainList();
	   m_Data.captainList.Sort(SortCaptainDetail);
	   RefreshCaptainBar(m_Data.captainList,0,0);
	}
	
	// 创建 武将列表
	private void RefreshCaptainBar(List<CaptainDetailData2> dlist,int curIndex,int startIndex){
		// Old slots are destroyed and the scroll view and clip offset return to rest before new
		// slots are placed.
		for(int i = 0 ; i < m_CaptainObjList.Count; i++)
		   GameObject.Destroy(m_CaptainObjList[i]);
		m_CaptainObjList.Clear();
		// 滚动条恢复到初始位置
		transform.Find("yingxiongbar/sc1/ScrollView").localPosition = new Vector3(m_ScX1,transform.Find("yingxiongbar/sc1/ScrollView").localPosition.y,0);
		transform.Find("yingxiongbar/sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0,transform.Find("yingxiongbar/sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y);
		// Set before the slots are made so setCaptainIcon can highlight the matching slot. If
		// curIndex is outside the five-slot window, no slot is highlighted and no details are
		// drawn here.
		m_CurIndex = curIndex;
		// touxiang1 is the hidden slot template, and touxiang2 gives the spacing.
		GameObject _obj = transform.Find("yingxiongbar/sc1/ScrollView/touxiang1").gameObject;
		_obj.SetActive(false);
		float deltaX = transform.Find("yingxiongbar/sc1/ScrollView/touxiang2").localPosition.x - _obj.transform.localPosition.x;
		// At most five slots are created, starting at startIndex; Update rebinds them for the rest
		// of the list.
		for(int i = startIndex; i < dlist.Count && i < startIndex + 5 ;i ++){
			GameObject obj = GameObject.Instantiate(_obj) as GameObject; 
			obj.transform.parent = _obj.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			// Placed at the absolute i * deltaX, the same formula Update uses, so rebinding stays
			// aligned.
			obj.transform.localPosition = _obj.transform.localPosition + new Vector3(deltaX * i,0,0);
			obj.SetActive(true);
			setCaptainIcon(obj,dlist[i],i,m_CurIndex == i);// 设置武将icon
			UITool.AddBoxCollider(obj.transform);
			// A click selects the clicked index and un-highlights every other bound slot.
			// Selecting goes through setCaptainIconIsSelect, which redraws the details.
			UIEventListener.Get(obj).onClick = (GameObject _obj1)=>{
			    int index = int.Parse(_obj1.name);
			    for(int j = 0; j < m_CaptainObjList.Count; j++){
			        int k = int.Parse(m_CaptainObjList[j].name);
			        if(k == index)
				       m_CurIndex = k;
			        setCaptainIconIsSelect(m_CaptainObjList[j],m_Data.captainList[k],k == index);
			    }
			};
			m_CaptainObjList.Add(obj);
		}
		// 移动 滚动视图到 指定下标
		transform.Find("yingxiongbar/sc1/ScrollView").localPosition =new Vector3(m_ScX1,transform.Find("yingxiongbar/sc1/ScrollView").localPosition.y,
		transform.Find("yingxiongbar/sc1/ScrollView").localPosition.z) - new Vector3(deltaX * startIndex,0,0);
		transform.Find("yingxiongbar/sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(deltaX * startIndex,0);
		
		m_FirstPos1 = _obj.transform.localPosition;
		// Bounds are one spacing before and four after the template, and the window starts at
		// [startIndex, startIndex + 4].
		m_MinX1 = _obj.transform.localPosition.x - deltaX;
		m_MaxX1 = _obj.transform.localPosition.x + deltaX * 4;
		m_IndexMin1 = startIndex;
		m_IndexMax1 = startIndex + 4;
		m_DeltaX1 = deltaX;
	}
	
	private void setCaptainIcon(GameObject obj,CaptainDetailData2 data,int index,bool choose){
		// Renamed to its captainList index so click and refresh code can find it.
		obj.name = index.ToString();
		// A star block from an earlier binding is removed first, because Update rebinds the same
		// slot to other captains.
		if(obj.transform.Find("starInstantiate") != null)
		   GameObject.Destroy(obj.transform.Find("starInstantiate").gameObject);
		UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(),data.icon2);
		obj.transform.Find("cnt").GetComponent<UILabel>().text = "Lv. "+data.lv.ToString();
		obj.transform.Find("s5").gameObject.SetActive(false);
		obj.transform.Find("s4").gameObject.SetActive(false);
		GameObject _obj1 = null;
		// An even star count uses the s4 layout and an odd one s5. The clone is named
		// starInstantiate so the next binding can find and remove it.
		if(data.star%2 == 0){
			_obj1 = GameObject.Instantiate(obj.transform.Find("s4").gameObject) as GameObject;
			_obj1.transform.parent = obj.transform;
			_obj1.transform.localScale = new Vector3(1,1,1);
			_obj1.transform.localPosition =  obj.transform.Find("s4").localPosition;
		}else{
		    _obj1 = GameObject.Instantiate(obj.transform.Find("s5").gameObject) as GameObject;
			_obj1.transform.parent = obj.transform;
			_obj1.transform.localScale = new Vector3(1,1,1);
			_obj1.transform.localPosition =  obj.transform.Find("s5").localPosition;
		}
		_obj1.name = "starInstantiate";
		_obj1.SetActive(true);
		GameObject _obj2 = _obj1.transform.Find("xing1").gameObject;
		// One copy of xing1 is placed at each marker xing1..xingN, so the layout must contain a
		// marker for every star the data can have.
		for(int i = 0; i < data.star;i ++){
			GameObject obj3 = GameObject.Instantiate(_obj2) as GameObject;
			obj3.transform.parent = _obj2.transform.parent;
			obj3.transform.localScale = new Vector3(1,1,1);
			obj3.transform.localPosition = _obj1.transform.Find("xing"+(i + 1).ToString()).localPosition;
		}
		obj.transform.Find("touxiangkuang4").gameObject.SetActive(false);
		// Qualities 1 to 4 each show one frame; other values leave the frames as they were.
		switch(data.quality){
		   case 1:
			  obj.transform.Find("touxiangkuang").gameObject.SetActive(true);
			  obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 2:
			  obj.transform.Find("touxiangkuang").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang1").gameObject.SetActive(true);
			  obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 3:
			  obj.transform.Find("touxiangkuang").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang2").gameObject.SetActive(true);
			  obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 4:
			  obj.transform.Find("touxiangkuang").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			  obj.transform.Find("touxiangkuang3").gameObject.SetActive(true);
			  break;
		}
		
		setCaptainIconIsSelect(obj,data,choose);
	}
	
	private void setCaptainIconIsSelect(GameObject obj,CaptainDetailData2 data,bool choose){
		// Turning the highlight on also redraws the whole detail area for this captain.
		if(choose){
		   obj.transform.Find("xuanzhong").gameObject.SetActive(true);
		   RefreshCaptainData(data);
		}else{
		   obj.transform.Find("xuanzhong").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds one summary row in a two-column grid (column index % 2, row index / 2) and one
	/// quality-panel row stacked by deltaY1. The value list holds [0] base, [1] growth per level
	/// and, below quality 4, [2] from the next quality's row. Entry 0 is shown as an integer and
	/// later entries as value / 100 percent.
	/// </summary>
	private void RefreshCaptainShuju(GameObject propertyObj,GameObject proQualityObj,float deltaX,float deltaY,float deltaY1,List<string> propertyData,CaptainDetailData2 data,int index){
		GameObject obj = GameObject.Instantiate(propertyObj) as GameObject;
		obj.transform.parent = propertyObj.transform.parent;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = propertyObj.transform.localPosition + new Vector3(index%2 * deltaX,index/2 * deltaY,0);
		obj.SetActive(true);
		m_PropertyObjList.Add(obj);
		
		GameObject proQuaObj = GameObject.Instantiate(proQualityObj) as GameObject;
		proQuaObj.transform.parent = proQualityObj.transform.parent;
		proQuaObj.transform.localScale = new Vector3(1,1,1);
		proQuaObj.transform.localPosition = proQualityObj.transform.localPosition + new Vector3(0,index * deltaY1,0);
		proQuaObj.SetActive(true);
		m_ProQualityObjList.Add(proQuaObj);
		
		obj.transform.Find("zhihuili").GetComponent<UILabel>().text = propertyData[0]+":";
		proQuaObj.transform.Find("zhihuichengz").GetComponent<UILabel>().text = propertyData[1]+":";
		proQuaObj.transform.Find("zhihuijic").GetComponent<UILabel>().text =propertyData[2]+":";
		
		// Below quality 4 the list has four values, so the next-quality figure [2] is shown.
		if(data.quality < 4){
		  if(index > 0){
		     // Shows the current value as (base + lv * growth) / 100 percent. Example: base 1200,
		     // growth 50, lv 10 give 1700 / 100 = 17%.
		     obj.transform.Find("99999").GetComponent<UILabel>().text = ((data.addPropertyDict[propertyData][0] + data.lv * data.addPropertyDict[propertyData][1])/100f)+"%";
		     proQuaObj.transform.Find("99.9").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][0]/100f+"%";
		     proQuaObj.transform.Find("99.99").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][2]/100f+"%";
		     proQuaObj.transform.Find("99999").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][1]/100f+"%";
		  }else{
		     obj.transform.Find("99999").GetComponent<UILabel>().text = (data.addPropertyDict[propertyData][0] + data.lv * data.addPropertyDict[propertyData][1])+"";
		     proQuaObj.transform.Find("99.9").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][0]+"";
		     proQuaObj.transform.Find("99.99").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][2]+"";
		     proQuaObj.transform.Find("99999").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][1]+"";
		  }
		}else{
		  // At quality 4 and above the list has two values, so the next-quality label and the
		  // xingzhuang widget are hidden after these are set.
		  if(index > 0){// 指挥官
		     obj.transform.Find("99999").GetComponent<UILabel>().text = ((data.addPropertyDict[propertyData][0] + data.lv * data.addPropertyDict[propertyData][1])/100f)+"%";
		     proQuaObj.transform.Find("99.9").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][0]/100f+"%";
		     proQuaObj.transform.Find("99999").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][1]/100f+"%";
		  }else{
		     obj.transform.Find("99999").GetComponent<UILabel>().text = (data.addPropertyDict[propertyData][0] + data.lv * data.addPropertyDict[propertyData][1])+"";
		     proQuaObj.transform.Find("99.9").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][0]+"";
		     proQuaObj.transform.Find("99999").GetComponent<UILabel>().text = data.addPropertyDict[propertyData][1]+"";
		  }
		  proQuaObj.transform.Find("99.99").gameObject.SetActive(false);
		  proQuaObj.transform.Find("xingzhuang").gameObject.SetActive(false);
		}
	}
	
	private void RefreshCaptainData(CaptainDetailData2 data){
		transform.Find("meitou/chuanzhangming").GetComponent<UILabel>().text = data.name;
		transform.Find("shuju2/jindutiao/dengji").GetComponent<UILabel>().text = data.lv.ToString();
		// A left pivot makes the x scale grow the bar from its left edge.
		transform.Find("shuju2/jindutiao/chang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		if(data.expAll > 0){
			// Display is clamped when exp exceeds expAll (such as while StartLvup is still
			// catching up). For example, 130 and 100 show "100/100" with a full bar.
			if(data.exp > data.expAll){
			   transform.Find("shuju2/jindutiao/16").GetComponent<UILabel>().text = data.expAll+"/"+data.expAll;
			   transform.Find("shuju2/jindutiao/chang").localScale = new Vector3((float)data.expAll/(float)data.expAll,1,1);
			}else{
			   transform.Find("shuju2/jindutiao/16").GetComponent<UILabel>().text = data.exp+"/"+data.expAll;
			   transform.Find("shuju2/jindutiao/chang").localScale = new Vector3((float)data.exp/(float)data.expAll,1,1);
			}
		}else{
			// With no next level, exp on the shared data object is reset to 0 and the bar shown
			// full.
			data.exp = 0;
			transform.Find("shuju2/jindutiao/16").GetComponent<UILabel>().text = data.exp+"/"+data.expAll;
			transform.Find("shuju2/jindutiao/chang").localScale = new Vector3(1,1,1);
		}
		
		// Qualities 1 to 5 each show one portrait frame with the paint icon; any other value
		// leaves all five hidden.
		transform.Find("yingxiong/baise").gameObject.SetActive(false);
		transform.Find("yingxiong/lanse").gameObject.SetActive(false);
		transform.Find("yingxiong/zise").gameObject.SetActive(false);
		transform.Find("yingxiong/hongse").gameObject.SetActive(false);
		transform.Find("yingxiong/jinse").gameObject.SetActive(false);
		switch(data.quality){
		case 1:
		   transform.Find("yingxiong/baise").gameObject.SetActive(true);
		   UITool.ChangeSprIcon(transform.Find("yingxiong/baise/yingxiong").GetComponent<UISprite>(),data.icon1);
		   break;
		   case 2:
		   transform.Find("yingxiong/lanse").gameObject.SetActive(true);
		   UITool.ChangeSprIcon(transform.Find("yingxiong/lanse/yingxiong").GetComponent<UISprite>(),data.icon1);
		   break;
		   case 3:
		   transform.Find("yingxiong/zise").gameObject.SetActive(true);
		   UITool.ChangeSprIcon(transform.Find("yingxiong/zise/yingxiong").GetComponent<UISprite>(),data.icon1);
		   break;
		   case 4:
		   transform.Find("yingxiong/hongse").gameObject.SetActive(true);
		   UITool.ChangeSprIcon(transform.Find("yingxiong/hongse/yingxiong").GetComponent<UISprite>(),data.icon1);
		   break;
		   case 5:
		   transform.Find("yingxiong/jinse").gameObject.SetActive(true);
		   UITool.ChangeSprIcon(transform.Find("yingxiong/jinse/yingxiong").GetComponent<UISprite>(),data.icon1);
		   break;
		}
		// Same star-block rebuild as setCaptainIcon, applied to the large portrait.
		transform.Find("yingxiong/s5").gameObject.SetActive(false);
		transform.Find("yingxiong/s4").gameObject.SetActive(false);
		if(transform.Find("yingxiong/starInstantiate") != null)
		  GameObject.Destroy(transform.Find("yingxiong/starInstantiate").gameObject);
		GameObject _obj1 = null;
		if(data.star%2 == 0){
			_obj1 = GameObject.Instantiate(transform.Find("yingxiong/s4").gameObject) as GameObject;
			_obj1.transform.parent = transform.Find("yingxiong");
			_obj1.transform.localScale = new Vector3(1,1,1);
			_obj1.transform.localPosition =  transform.Find("yingxiong/s4").localPosition;
		}else{
		    _obj1 = GameObject.Instantiate(transform.Find("yingxiong/s5").gameObject) as GameObject;
			_obj1.transform.parent = transform.Find("yingxiong");
			_obj1.transform.localScale = new Vector3(1,1,1);
			_obj1.transform.localPosition =  transform.Find("yingxiong/s5").localPosition;
		}
		_obj1.name = "starInstantiate";
		_obj1.SetActive(true);
		GameObject _obj2 = _obj1.transform.Find("xing1").gameObject;
		for(int i = 0; i < data.star;i ++){
			GameObject obj3 = GameObject.Instantiate(_obj2) as GameObject;
			obj3.transform.parent = _obj2.transform.parent;
			obj3.transform.localScale = new Vector3(1,1,1);
			obj3.transform.localPosition = _obj1.transform.Find("xing"+(i + 1).ToString()).localPosition;
		}
		// 刷新属性信息
		//先删除原来的大小
	    for(int i = 0 ; i < m_PropertyObjList.Count ; i ++)
		   GameObject.Destroy(m_PropertyObjList[i]);
		m_PropertyObjList.Clear();
		for(int i = 0; i < m_ProQualityObjList.Count;i++)
		   GameObject.Destroy(m_ProQualityObjList[i]);
		m_ProQualityObjList.Clear();
		// aaa is the summary row template, and aaa2 and aaa3 mark the column and row spacing.
		GameObject _obj01 = transform.Find("shuju/aaa").gameObject;
		_obj01.SetActive(false);
		transform.Find("shuju/aaa2").gameObject.SetActive(false);
		transform.Find("shuju/aaa3").gameObject.SetActive(false);
        float deltax = transform.Find("shuju/aaa2").localPosition.x - _obj01.transform.localPosition.x;
        float deltay =transform.Find("shuju/aaa3").localPosition.y - _obj01.transform.localPosition.y;
        // 创建 评级属性的显示
        GameObject _obj02 = transform.Find("pinzhi/wenzi/sc1/ScrollView/shu1").gameObject;
        _obj02.SetActive(false);
        float deltay1 = transform.Find("pinzhi/wenzi/sc1/ScrollView/shu2").localPosition.y - _obj02.transform.localPosition.y;
        // 隐藏 横线
        transform.Find("pinzhi/wenzi/sc1/ScrollView/shu2").GetComponent<UISprite>().enabled = false;
        transform.Find("pinzhi/wenzi/sc1/ScrollView/shu5").GetComponent<UISprite>().alpha = 0.01f;
        
		// The loop position decides the order and whether RefreshCaptainShuju formats an entry as
		// an integer (position 0) or a percentage.
		List<List<string>> keys = new List<List<string>>(data.addPropertyDict.Keys);
		for(int i = 0; i < keys.Count; i++){
		   RefreshCaptainShuju(_obj01,_obj02,deltax,deltay,deltay1,keys[i],data,i);
		}
		//左侧品质
		UITool.SetLblColorByQuailty(transform.Find("pinzhi/dishang/zise").GetComponent<UILabel>(),data.quality);
		UITool.SetLblColorByQuailty(transform.Find("pinzhi/dishang/hongse").GetComponent<UILabel>(),data.quality + 1);
		// Qualities 1 to 3 set the current and next names and re-enable the promotion widgets
		// through setLeftQuality. Quality 4 hides them. Quality 5 matches no case, so those
		// widgets keep their previous state.
		switch(data.quality){
		case 1:
		   transform.Find("pinzhi/dishang/zise").GetComponent<UILabel>().text = GameLocalData.GetLocalText("White");
		   transform.Find("pinzhi/dishang/hongse").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Blue"); 
		   setLeftQuality(data);
		   break;
		case 2:
		   transform.Find("pinzhi/dishang/zise").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Blue");
		   transform.Find("pinzhi/dishang/hongse").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Violient");
		   setLeftQuality(data);
		   break;
		case 3:
		   transform.Find("pinzhi/dishang/zise").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Violient");
		   transform.Find("pinzhi/dishang/hongse").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Red");
		   setLeftQuality(data);
		   break;
		case 4:
		   transform.Find("pinzhi/dishang/zise").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Red");
		   transform.Find("pinzhi/dishang/hongse").gameObject.SetActive(false);
		   transform.Find("pinzhi/dishang/xingzhuang").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/2").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/10020002").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/1").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/10020001").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/anniushengpin").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/queren").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/spcl").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/ryjs").gameObject.SetActive(false);
		   transform.Find("pinzhi/wenzi/cmmc").gameObject.SetActive(false);
		   break;
		}
		
		for(int i = 0 ; i < m_SkillObjList.Count ; i ++)
		   GameObject.Destroy(m_SkillObjList[i]);
		m_SkillObjList.Clear();
		
		// di1 is the row template, di2 gives row spacing, and deltay3 is the offset from di1 to
		// the header template.
		GameObject _obj03 = transform.Find("jineng/sc1/ScrollView/di1").gameObject;
		_obj03.SetActive(false);
		float deltay2 = transform.Find("jineng/sc1/ScrollView/di2").localPosition.y - _obj03.transform.localPosition.y;
		float deltay3 = _obj03.transform.localPosition.y - transform.Find("jineng/sc1/ScrollView/tab").localPosition.y;
		for(int i = 0 ; i < data.skillList.Count; i ++){
		   GameObject obj = GameObject.Instantiate(_obj03) as GameObject;
		   // The row name is the skill index, which the icon and "jia" handlers read back from
		   // their parent.
		   obj.name = i.ToString();
		   obj.transform.parent = _obj03.transform.parent;
		   obj.transform.localScale = new Vector3(1,1,1);
		   obj.SetActive(true);
		   obj.GetComponent<BoxCollider>().enabled = false;
		   // Skills with type above 0 shift down by deltay3, and a header is inserted before the
		   // first of them when it is first or follows a type-0 skill. Types [0, 0, 1, 1] put a
		   // header before row 2 and shift rows 2 and 3.
		   if(data.skillList[i].type > 0)
		   {
		      if(i == 0 || data.skillList[i-1].type == 0){
			     GameObject obj1 = GameObject.Instantiate(transform.Find("jineng/sc1/ScrollView/tab").gameObject) as GameObject;
			     obj1.transform.parent = _obj03.transform.parent;
			     obj1.transform.localScale = new Vector3(1,1,1);
			     obj1.transform.localPosition = transform.Find("jineng/sc1/ScrollView/tab").localPosition +  new Vector3(0,i * deltay2+deltay3,0);
			     m_SkillObjList.Add(obj1);
			     obj1.transform.Find("putong").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GuardSkill");
			  }
			   obj.transform.localPosition = _obj03.transform.localPosition + new Vector3(0,i * deltay2 + deltay3,0);
		   }
		   else
			   obj.transform.localPosition = _obj03.transform.localPosition + new Vector3(0,i * deltay2 ,0);
		   	
		   m_SkillObjList.Add(obj);
		   obj.transform.Find("jinengming").GetComponent<UILabel>().text = data.skillList[i].name;
		   UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(),data.skillList[i].icon);
		   UITool.AddBoxCollider(obj.transform.Find("tu"));
		   UIEventListener.Get(obj.transform.Find("tu").gameObject).onClick = (GameObject _clickObj)=>{
			  // Reads the skill from m_Data for the currently selected captain rather than from
			  // the captured data.
			  int idex = int.Parse(_clickObj.transform.parent.name);
			  SkillDB _data = GameLocalData.GetSkillDBBySkillID(m_Data.captainList[m_CurIndex].skillList[idex].skillid,m_Data.captainList[m_CurIndex].skillList[idex].lv);
			  UI_CaptianSkillDetail.Create(m_Data.captainList[m_CurIndex].skillList[idex].name+" Lv."+m_Data.captainList[m_CurIndex].skillList[idex].lv,_data.Desc1,_data.Desc2);
		   };
		   // A skill is upgradeable once the captain's quality reaches its unlockQuality; locked
		   // skills show the requirement and hide the level, cost and button.
		   if(data.skillList[i].unlockQuality <= data.quality){
		     obj.transform.Find("jiesuo").gameObject.SetActive(false);
		     obj.transform.Find("120").GetComponent<UILabel>().text = "Lv."+data.skillList[i].lv;
		     obj.transform.Find("9999").GetComponent<UILabel>().text = data.skillList[i].cost1.ToString();
		     
		     UIEventListener.Get(obj.transform.Find("jia").gameObject).onClick = (GameObject _clickObj1)=>{
		        int index = int.Parse(_clickObj1.transform.parent.name);
		        // A skill level may not reach past the captain's level.
		        if(m_Data.captainList[m_CurIndex].skillList[index].lv >= m_Data.captainList[m_CurIndex].lv){
					UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("captainUpSkillErr"));
					return;
				}
		        // The popup's first callback pays cost1 in science points (mode 0 to UpSkill), and
		        // the second pays cost2 in diamonds (mode 1).
		        UI_BuildingPopup1.CreateBuildingPopup1(BuildingPopupData.CreateData(4,
		        	                              m_Data.captainList[m_CurIndex].skillList[index].name,
		        	                              0,m_Data.captainList[m_CurIndex].skillList[index].cost1,0,m_Data.captainList[m_CurIndex].skillList[index].lv + 1,0,0,0,m_Data.captainList[m_CurIndex].skillList[index].cost2,0,0),()=>{
		        	                              	if(m_Data.captainList[m_CurIndex].skillList[index].cost1 <= PlayerData.SciencePoint)
	                                                {
													   UITool.PlaySound("m_clickskills");
		        	                                //for free
		        	                              	StartCoroutine(NetCmd.UpSkill(m_Data.captainList[m_CurIndex].id,m_Data.captainList[m_CurIndex].skillList[index].skillid,0,()=>{
		        	                              		m_Data.captainList[m_CurIndex].skillList[index].lv += 1;
		        	                                    m_Data.captainList[m_CurIndex].skillList[index].cost1 = GameLocalData.GetSkillDBBySkillID(m_Data.captainList[m_CurIndex].skillList[index].skillid,
		        	                              		                                                          m_Data.captainList[m_CurIndex].skillList[index].lv + 1).ConsumeSkillPoint;
		        	                              		ResourceDiscountDB _d = GameLocalData.GetResourceDiscountDBByType(12,m_Data.captainList[m_CurIndex].skillList[index].cost1);
		        	                              		m_Data.captainList[m_CurIndex].skillList[index].cost2 = Mathf.CeilToInt((float)_d.ParameterA/10000 *  m_Data.captainList[m_CurIndex].skillList[index].cost1 + _d.ParameterB);
						       // 刷新显示 不刷新选中
						                                	for(int k = 0 ; k < m_CaptainObjList.Count; k ++){
					                                        int j = int.Parse(m_CaptainObjList[k].name);
					                                            if(j == m_CurIndex){
						                                            setCaptainIconIsSelect(m_CaptainObjList[k],m_Data.captainList[m_CurIndex],true);
						                                         break;
					                                        }
				                                        }
		        	                              	}));
		        	                                }else{
	                                                   // Shows the Lack text filled with the localized name
	                                                   // of typedef 4.
	                                                   UI_Tips.MessageHint(gameObject,string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(4).Name)));
		        	                                }
		        	                              },()=>{
		        	                              	//for diamond
		        	                              	if(m_Data.captainList[m_CurIndex].skillList[index].cost2 <= PlayerData.RoleInfo.diamond){
													   UITool.PlaySound("m_clickskills");
		        	                              	StartCoroutine(NetCmd.UpSkill(m_Data.captainList[m_CurIndex].id,m_Data.captainList[m_CurIndex].skillList[index].skillid,1,()=>{
		        	                              		m_Data.captainList[m_CurIndex].skillList[index].lv += 1;
		        	                                    m_Data.captainList[m_CurIndex].skillList[index].cost1 = GameLocalData.GetSkillDBBySkillID(m_Data.captainList[m_CurIndex].skillList[index].skillid,
		        	                              		                                                          m_Data.captainList[m_CurIndex].skillList[index].lv + 1).ConsumeSkillPoint;
		        	                              		ResourceDiscountDB _d = GameLocalData.GetResourceDiscountDBByType(12,m_Data.captainList[m_CurIndex].skillList[index].cost1);
		        	                              		m_Data.captainList[m_CurIndex].skillList[index].cost2 = Mathf.CeilToInt((float)_d.ParameterA/10000 *  m_Data.captainList[m_CurIndex].skillList[index].cost1 + _d.ParameterB);
						       // 刷新显示 不刷新选中
						                                	for(int k = 0 ; k < m_CaptainObjList.Count; k ++){
					                                        int j = int.Parse(m_CaptainObjList[k].name);
					                                            if(j == m_CurIndex){
						                                            setCaptainIconIsSelect(m_CaptainObjList[k],m_Data.captainList[m_CurIndex],true);
						                                         break;
					                                        }
				                                        }
		        	                              	}));
		        	                                }else{
													  //  not enough diamond
													  UI_Tips.MessageHint(gameObject,string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(1).Name)));
												}
		        	                              });
		     };
		   }else{
		      // Shows the required quality name for unlock levels 1 to 4; other values leave the
		      // template's text.
		      switch(data.skillList[i].unlockQuality){
		      case 1:
		        obj.transform.Find("jiesuo").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("skillUnlock"),GameLocalData.GetLocalText("White"));
		        break;
		      case 2:
		        obj.transform.Find("jiesuo").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("skillUnlock"),GameLocalData.GetLocalText("Blue"));
		        break;
		      case 3:
		        obj.transform.Find("jiesuo").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("skillUnlock"),GameLocalData.GetLocalText("Violient"));
		        break;
		      case 4:
		        obj.transform.Find("jiesuo").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("skillUnlock"),GameLocalData.GetLocalText("Red"));
		        break;
		      }
		      obj.transform.Find("120").gameObject.SetActive(false);
		      obj.transform.Find("9999").gameObject.SetActive(false);
		      obj.transform.Find("KeJiDianIcon").gameObject.SetActive(false);
		      obj.transform.Find("jia").gameObject.SetActive(false);
		   }
		}
	}
	private void setLeftQuality(CaptainDetailData2 data){
		    // Re-enables the promotion widgets that quality 4 hides in RefreshCaptainData.
		    transform.Find("pinzhi/dishang/hongse").gameObject.SetActive(true);
		    transform.Find("pinzhi/dishang/xingzhuang").gameObject.SetActive(true);
			transform.Find("pinzhi/wenzi/2").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/10020002").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/1").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/10020001").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/anniushengpin").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/queren").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/spcl").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/ryjs").gameObject.SetActive(true);
		    transform.Find("pinzhi/wenzi/cmmc").gameObject.SetActive(true);
		    // item
		    ItemDB db = GameLocalData.GetItemDBByID(200000);// 晋升道具
		    UITool.ChangeSprIcon(transform.Find("pinzhi/wenzi/2/tu").GetComponent<UISprite>(),data.icon2);
		    transform.Find("pinzhi/wenzi/2/touxiangkuang4").gameObject.SetActive(false);
		   switch(data.quality){
		   case 1:
			  transform.Find("pinzhi/wenzi/2/touxiangkuang").gameObject.SetActive(true);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang1").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang2").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 2:
			  transform.Find("pinzhi/wenzi/2/touxiangkuang").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang1").gameObject.SetActive(true);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang2").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 3:
			  transform.Find("pinzhi/wenzi/2/touxiangkuang").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang1").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang2").gameObject.SetActive(true);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang3").gameObject.SetActive(false);
			  break;
		   case 4:
			  transform.Find("pinzhi/wenzi/2/touxiangkuang").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang1").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang2").gameObject.SetActive(false);
			  transform.Find("pinzhi/wenzi/2/touxiangkuang3").gameObject.SetActive(true);
			  break;
		}
		    // Shows spare copies (owned - 1) over costHeroUpQ and item 200000's count over
		    // costItemUpQ, the same figures the promotion button in Awake checks.
		    transform.Find("pinzhi/wenzi/10020001").GetComponent<UILabel>().text = (PlayerData.GetCaptainNum(data.tid,data.quality) - 1)+"/"+data.costHeroUpQ;
		    UITool.ChangeSprIcon(transform.Find("pinzhi/wenzi/1/icon").GetComponent<UISprite>(),db.Icon1);
		    // The name comes from the hero row looked up without a quality.
		    transform.Find("pinzhi/wenzi/cmmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(GameLocalData.GetHerosDBByID(data.tid).Name);
		    UITool.SetLblColorByQuailty(transform.Find("pinzhi/wenzi/cmmc").GetComponent<UILabel>(),data.quality);
		    transform.Find("pinzhi/wenzi/10020002").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(200000)+"/"+data.costItemUpQ;
	}
	
}
