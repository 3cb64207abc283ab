/*
 * Drives the technology main screen. Create loads the UI bundle, then builds a TechNewData
 * snapshot and passes it to Init, which draws the header, the current research panel and the
 * per-type markers. Awake wires the four type buttons, which open other screens through
 * UI_Bottom.Init codes 32 to 35, and the free, speed-up and cancel actions. Each of those actions
 * waits for its server callback, edits the local ScienceInfo, then rebuilds the snapshot and calls
 * Init again. Update refreshes the countdown every 10 frames, and UpdateendTime lets outside code
 * move the end time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UI_Tech_New : MonoBehaviour {
	/// <summary>
	/// Counts frames for Update; because 0 % 10 is 0, RefreshTime also runs on the very first
	/// frame.
	/// </summary>
	private long m_Ticks = 0;
	/// <summary>
	/// Snapshot replaced on every Init; the click handlers and RefreshTime read it when they run,
	/// so they depend on Init having run first.
	/// </summary>
	private TechNewData m_Data;
	public
	static void Create (Action callback=null,Action callback2=null)
	{
		CoroutineHost cr = CoroutineHost.GetCoroutineHost();		
		List<String> resList = new List<String>();		
		resList.Add(UIFactory.GetResPath<UI_Tech_New>());	
		
		cr.StartCoroutine(ResourceMgr.LoadResBundle(resList, new LoadAssetBundle_Callback(delegate() {				
			if (callback2 != null){
				callback2();
			}
			TechNewData data = TechNewData.CreateData();	
			UI_Tech_New ui = UIFactory.CreateGetUI<UI_Tech_New>();			
			ui.Init(data);			
			if (callback != null){
				callback();
			}
		}),true));
	}
	/// <summary>
	/// Scrolls the screen for show type 1 to 4 to technology tid. If that screen is not open,
	/// UI_Bottom.Init opens it with code 32 to 35, and the callback looks the screen up again
	/// before calling PointAt. Any other type does nothing.
	/// </summary>
	public static void GotoByShowbyType(int type,int tid)
	{
		switch(type)
		{
		case 1:
			UI_jingjikeji jj=UIFactory.FindUI<UI_jingjikeji>() as UI_jingjikeji;
			if(jj!=null)
			{
				jj.PointAt(tid);
			}else
			{
				UIFactory.FindUI<UI_Bottom>().Init(32,delegate() {
					UI_jingjikeji jj2=UIFactory.FindUI<UI_jingjikeji>() as UI_jingjikeji;
					if(jj2!=null)
					{
						jj2.PointAt(tid);
					}
				});
			}
			break;
		case 2:
			UI_FYKeji fy=UIFactory.FindUI<UI_FYKeji>() as UI_FYKeji;
			if(fy!=null)
			{
				fy.PointAt(tid);
			}else
			{
				UIFactory.FindUI<UI_Bottom>().Init(33,delegate() {
					UI_FYKeji fy2=UIFactory.FindUI<UI_FYKeji>() as UI_FYKeji;
					if(fy2!=null)
					{
						fy2.PointAt(tid);
					}
				});
			}
			break;
		case 3:
			UI_WarkEJI wa=UIFactory.FindUI<UI_WarkEJI>() as UI_WarkEJI;
			if(wa!=null)
			{
				wa.PointAt(tid);
			}else
			{
				UIFactory.FindUI<UI_Bottom>().Init(34,delegate() {
					UI_WarkEJI wa2=UIFactory.FindUI<UI_WarkEJI>() as UI_WarkEJI;
					if(wa2!=null)
					{
						wa2.PointAt(tid);
					}
				});
			}
			break;
		case 4:
			UI_GONGYEKEji gy=UIFactory.FindUI<UI_GONGYEKEji>() as UI_GONGYEKEji;
			if(gy!=null)
			{
				gy.PointAt(tid);
			}else
			{
				UIFactory.FindUI<UI_Bottom>().Init(35,delegate() {
					UI_GONGYEKEji gy2=UIFactory.FindUI<UI_GONGYEKEji>() as UI_GONGYEKEji;
					if(gy2!=null)
					{
						gy2.PointAt(tid);
					}
				});
			}
			break;
		}
	}
	void Awake()
	{
		//科技1 点击
		UIEventListener.Get(transform.Find("zhuye/rikou/keji1/keji1").gameObject).onClick=delegate(GameObject _obj) {
			// Each type button records this screen with UITool.AddLastUI and then opens codes 32,
			// 33, 34 and 35 in turn, the same codes GotoByShowbyType uses for types 1 to 4.
			UITool.AddLastUI<UI_Tech_New>();
			UIFactory.FindUI<UI_Bottom>().Init(32);
		};
		//科技2 点击
		UIEventListener.Get(transform.Find("zhuye/rikou/keji2/keji2").gameObject).onClick=delegate(GameObject _obj) {
			UITool.AddLastUI<UI_Tech_New>();
			UIFactory.FindUI<UI_Bottom>().Init(33);
		};
		//科技3 点击
		UIEventListener.Get(transform.Find("zhuye/rikou/keji3/keji3").gameObject).onClick=delegate(GameObject _obj) {
			UITool.AddLastUI<UI_Tech_New>();
			UIFactory.FindUI<UI_Bottom>().Init(34);
		};
		//科技4 点击
		UIEventListener.Get(transform.Find("zhuye/rikou/keji4/keji4").gameObject).onClick=delegate(GameObject _obj) {
			UITool.AddLastUI<UI_Tech_New>();
			UIFactory.FindUI<UI_Bottom>().Init(35);
		};
		// Free finish: after the server accepts the VIP free request for curTid, the local entry
		// gets status 3 and endTime 0 and its level goes up by one; then the panel is hidden and
		// the screen rebuilt.
		UIEventListener.Get(transform.Find("zhuye/tishitishi/mianfei/mfjs").gameObject).onClick=delegate(GameObject _obj) {
			long iid=PlayerData.GetMotherIslandID();
			StartCoroutine (NetCmd.VIPFree (2, m_Data.curTid, delegate() {
				ScienceInfo scienceinfo=PlayerData.GetScienceInfoByTid(iid,m_Data.curTid);
				scienceinfo.status=3;
				scienceinfo.endTime=0;
				transform.Find("zhuye/tishitishi").gameObject.SetActive(false);
				scienceinfo.level=scienceinfo.level+1;
				TechNewData data=TechNewData.CreateData();
				this.Init(data);
			}));

		};
		UIEventListener.Get (transform.Find ("zhuye/tishitishi/jiasu/an").gameObject).onClick = delegate(GameObject _obj) {
			// Opens the speed-up popup for the current research; its callback receives the
			// research id, the chosen item and the diamond cost.
			UI_SpeedUpPopup.CreateSpeedUpPopup (m_Data.curid, m_Data.curEndTime, m_Data.curSecAll, 7, 5, delegate(long id, int itemid, int cost){
				//物品和钻石都不足  弹窗 
				if(PlayerData.GetItemInfoCnt(itemid)<=0 && PlayerData.RoleInfo.diamond<cost)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
					                                                        string.Format(GameLocalData.GetLocalText("Lack"),GameLocalData.GetLocalText("Diamond")),"",null));
					return;
				}
				StartCoroutine(NetCmd.SpeUpTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, delegate(long _id, long endtime) {
					Debug.Log("SpeUpTechnology success");
					ScienceInfo sinfo=PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id,_id);
					
					sinfo.endTime=endtime;
					// When the returned end time has already passed, the research is treated as
					// done: level plus one and status 3. Otherwise only endTime changes.
					if (TimeTools.GetSpanTime(endtime) < 0){
						sinfo.level++;
						sinfo.status=3;
					}
					TechNewData data=TechNewData.CreateData();
					this.Init(data);
				}));
			});
		};
		//t取消
		UIEventListener.Get(transform.Find("zhuye/tishitishi/qiansan").gameObject).onClick=delegate(GameObject _obj) {
			long iid=PlayerData.GetMotherIslandID();
			// On a successful cancel, an entry with status 1 is removed from the island's list.
			// Any other status is set to 3 with endTime 0. Both paths rebuild the screen.
			StartCoroutine(NetCmd.CancelTechnology(iid,m_Data.curid, delegate(long id) {
				ScienceInfo sinfo=PlayerData.GetScienceInfo(iid,id);
				sinfo.endTime=0;
				if(sinfo.status==1)
				{
					PlayerData.ScienceInfoDic[iid].Remove(sinfo);
				}else
				{
					sinfo.status=3;
				}
				TechNewData data=TechNewData.CreateData();
				this.Init(data);
			}));
		};
		UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick=delegate(GameObject _obj) {
			UITool.ReturnLastUI();
		};
		// A left pivot makes the x scale set in RefreshTime grow the progress bar from its left
		// edge.
		transform.Find("zhuye/tishitishi/jindu11/jindut11").GetComponent<UISprite>().pivot=UIWidget.Pivot.Left;
	}
	void Start () {
	}
	void Update () {
		if (m_Ticks % 10 == 0){
			RefreshTime();
		}
		m_Ticks++;
	}
	private void Init(TechNewData data)
	{
		long iid=PlayerData.GetMotherIslandID();
		m_Data = data;
		// A blv of 0 shows an empty level label and appends the NotBuild text to the title.
		if (data.blv > 0){
			transform.Find("zhuye/toubu/dengji_lbl").GetComponent<UILabel>().text = "LV." + data.blv;
			transform.Find("zhuye/toubu/biaoti").GetComponent<UILabel>().text = data.bname;
		}else{
			transform.Find("zhuye/toubu/dengji_lbl").GetComponent<UILabel>().text = string.Empty;
			transform.Find("zhuye/toubu/biaoti").GetComponent<UILabel>().text = data.bname + "(" + GameLocalData.GetLocalText("NotBuild") + ")";
		}
		//科技信息
		if(data.curTid>0)
		{
			transform.Find("zhuye/tishitishi").gameObject.SetActive(true);
			transform.Find("zhuye/tishitishi/jindu11/jd").GetComponent<UILabel>().text = data.curTidName ;
			// Called here so the countdown is right straight away instead of on a later Update.
			RefreshTime();
		}else
		{
			transform.Find("zhuye/tishitishi").gameObject.SetActive(false);
		}
		// Each type's max marker is shown or hidden from the table check for that show type 1 to
		// 4.
		transform.Find("zhuye/rikou/keji1/keji1max").gameObject.SetActive(GameLocalData.GetTechShowTypeIsMaxLv(1));
		transform.Find("zhuye/rikou/keji2/keji2max").gameObject.SetActive(GameLocalData.GetTechShowTypeIsMaxLv(2));
		transform.Find("zhuye/rikou/keji3/keji3max").gameObject.SetActive(GameLocalData.GetTechShowTypeIsMaxLv(3));
		transform.Find("zhuye/rikou/keji4/keji4max").gameObject.SetActive(GameLocalData.GetTechShowTypeIsMaxLv(4));
		if(data.curTid>0)
		{
			// The show type comes from the table row for curTid at data.lv. Only the matching gear
			// is shown, and it gets an endless rotation of -10 on z every 0.1 seconds. A show type
			// outside 1 to 4 leaves every gear as it was.
			TechnologyDB techdb=GameLocalData.GetTechnologyDBByTIDLV(data.curTid,data.lv);
			int type=techdb.ShowType;
			switch(type)
			{
			case 1:
				transform.Find("zhuye/rikou/keji1/chilun").gameObject.SetActive(true);
				transform.Find("zhuye/rikou/keji2/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji3/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji4/chilun").gameObject.SetActive(false);
				iAction.AddAction(transform.Find("zhuye/rikou/keji1/chilun").gameObject,new ActionForever(new ActionRotateBy(0.1f,new Vector3(0,0,-10))));
				break;
				
			case 2:
				transform.Find("zhuye/rikou/keji1/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji2/chilun").gameObject.SetActive(true);
				transform.Find("zhuye/rikou/keji3/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji4/chilun").gameObject.SetActive(false);
				iAction.AddAction(transform.Find("zhuye/rikou/keji2/chilun").gameObject,new ActionForever(new ActionRotateBy(0.1f,new Vector3(0,0,-10))));
				
				break;
				
			case 3:
				transform.Find("zhuye/rikou/keji1/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji2/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji3/chilun").gameObject.SetActive(true);
				transform.Find("zhuye/rikou/keji4/chilun").gameObject.SetActive(false);
				iAction.AddAction(transform.Find("zhuye/rikou/keji3/chilun").gameObject,new ActionForever(new ActionRotateBy(0.1f,new Vector3(0,0,-10))));
				
				break;
				
			case 4:
				transform.Find("zhuye/rikou/keji1/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji2/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji3/chilun").gameObject.SetActive(false);
				transform.Find("zhuye/rikou/keji4/chilun").gameObject.SetActive(true);
				iAction.AddAction(transform.Find("zhuye/rikou/keji4/chilun").gameObject,new ActionForever(new ActionRotateBy(0.1f,new Vector3(0,0,-10))));
				
				break;
			}

		}else
		{
			// With no current research, all four gears are hidden.
			transform.Find("zhuye/rikou/keji1/chilun").gameObject.SetActive(false);
			transform.Find("zhuye/rikou/keji2/chilun").gameObject.SetActive(false);
			transform.Find("zhuye/rikou/keji3/chilun").gameObject.SetActive(false);
			transform.Find("zhuye/rikou/keji4/chilun").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The remaining span is divided by 10 before use. For example, curSecAll 600 and a span of 150
	/// give a bar scale of 1 - 150/600 = 0.75 and a label for 150. A span of 0 or less hides the
	/// panel.
	/// </summary>
	private void RefreshTime(){
		if(m_Data.curTid>0)
		{
			float spanTS = TimeTools.GetSpanTime(m_Data.curEndTime) / 10f;

			if (spanTS > 0f){
				transform.Find("zhuye/tishitishi/jindu11/jd1").GetComponent<UILabel>().text = UITool.ChangeSecToTime((int)spanTS);
				transform.Find("zhuye/tishitishi/jindu11/jindut11").localScale = new Vector3(1f-spanTS / m_Data.curSecAll, 1f, 1f);
			}else{
				transform.Find("zhuye/tishitishi").gameObject.SetActive(false);
			}
			// At or below the FreeTime of the player's VIP level, the free button replaces the
			// speed-up button and gets an endless pulse between scale 1.1 and 1 every 0.7 seconds.
			// This branch is also taken once the span is 0 or negative.
			if(spanTS<=GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime)
			{
				transform.Find("zhuye/tishitishi/mianfei").gameObject.SetActive(true);
				transform.Find("zhuye/tishitishi/jiasu").gameObject.SetActive(false);
				iAction.AddAction(transform.Find("zhuye/tishitishi/mianfei").gameObject,new ActionForever(new ActionSequence(new ActionScaleTo(0.7f,new Vector3(1.1f,1.1f,1.1f)),
				                                                                                                             new ActionScaleTo(0.7f,new Vector3(1f,1f,1f)))));
			}else
			{
				transform.Find("zhuye/tishitishi/mianfei").gameObject.SetActive(false);
				transform.Find("zhuye/tishitishi/jiasu").gameObject.SetActive(true);
			}
			
		}
	}
	/// <summary>
	/// Applies only when tid is the research currently shown; the new time appears on the next
	/// RefreshTime, at most 10 frames later.
	/// </summary>
	public void UpdateendTime(int tid,long endtime)
	{
		if(m_Data.curTid==tid)
		{
			m_Data.curEndTime=endtime;
		}
	}
}
