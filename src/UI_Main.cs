/*
 * Builds and keeps current the main island screen: player header, resource bars, city stats,
 * captain badge, task tip, chat line, shop and sale timers, and a column of build and research
 * queue rows. CreateMainUIData reads PlayerData once into a UI_Main_Data snapshot, and
 * CreateMainUI loads the bundle, creates the component and passes that snapshot to Init, which
 * fills every part of the screen. Awake wires the fixed buttons before Init runs. Countdown labels
 * are stored with their end time in m_CountDownDic, and every fifth frame Update rewrites them,
 * moves the queue progress rings and rebuilds the stats whenever PlayerData flags a change. Queue
 * rows are cloned from hidden template rows and are destroyed and rebuilt on each RefreshBuildList
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UI_Main : MonoBehaviour
{
    /// <summary>
    /// Frame counter used by Update so its refresh work runs on every fifth frame only.
    /// </summary>
    private long ticks = 0;

	
	
	
	/// <summary>
	/// Every queue row cloned by RefreshBuildList: build rows, the optional add-queue row and
	/// research rows. Init and RefreshBuildList destroy all of them before building new ones.
	/// </summary>
	private List<GameObject> m_BuildObjList = new List<GameObject> ();
	
	/// <summary>
	/// Maps each countdown label to the absolute end time it counts toward. refreshTime redraws
	/// every label in it, so a label must be removed here before its row is destroyed or its timer
	/// is reused.
	/// </summary>
	private Dictionary<UILabel,long> m_CountDownDic = new Dictionary<UILabel, long>();
	// build 和 science
	private Dictionary<GameObject, BuildListData> m_BuildList = new Dictionary<GameObject, BuildListData> ();
	
	/// <summary>
	/// Research rows whose timer was still running when they were created, used with m_BuildList by
	/// refreshBuildButton to fill the progress rings. Idle rows are never added.
	/// </summary>
	private Dictionary<GameObject, ScienceListData> m_ScienceList = new Dictionary<GameObject, ScienceListData> ();
	
	/// <summary>
	/// Gathers everything the screen shows into one UI_Main_Data. All island values come from the
	/// island at PlayerData.MainLandIndex, and the build and research queues come from
	/// PlayerData.GetBuildList and GetScienceListData.
	/// </summary>
	public static UI_Main_Data CreateMainUIData ()
	{
		int tid = 0;
		string taskStr = string.Empty;
		// The loop does not break, so if several tasks have type 1 the last one in list order
		// supplies tid and taskStr. With none, tid stays 0 and the name stays empty.
		for (int i = 0; i < PlayerData.TaskList.Count; i++) {
			if (PlayerData.TaskList [i].type == 1) {
				tid = PlayerData.TaskList [i].id;
				taskStr = GameLocalData.GetTaskDBByID (PlayerData.TaskList [i].id).Name;
			}
		}
				
		string chatstr = string.Empty;
		// Picks the chat preview according to the chat panel's current page. On INIT the
		// alliance's last line is preferred when the player has an alliance with info, and world
		// chat is used otherwise. In both cases the text stays empty unless the sender name is
		// non-empty, giving "name:content".
		if (UI_MainChat.CurPage == UI_MainChat.PAGE_STATE.INIT) {
			if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null) {
				
				if( PlayerData.MyAlliance.chatinfo.lastContentroleName != null&&PlayerData.MyAlliance.chatinfo.lastContentroleName!=string.Empty)
				{
					chatstr = PlayerData.MyAlliance.chatinfo.lastContentroleName+":"+ PlayerData.MyAlliance.chatinfo.lastContent;
				}
				
			} else {
				if(  PlayerData.WorldChat.lastContentroleName !=null && PlayerData.WorldChat.lastContentroleName !=string.Empty)
				{
					chatstr =  PlayerData.WorldChat.lastContentroleName+":"+  PlayerData.WorldChat.lastContent ;
				}
				
			}
		} else if (UI_MainChat.CurPage == UI_MainChat.PAGE_STATE.ALLIANCE) {
			// On the ALLIANCE and WORLD pages the line is built with no check for an empty sender,
			// so the result can be ":" followed by the content.
			chatstr = PlayerData.MyAlliance.chatinfo.lastContentroleName+":"+ PlayerData.MyAlliance.chatinfo.lastContent;
		} else if (UI_MainChat.CurPage == UI_MainChat.PAGE_STATE.WORLD) {
			chatstr = PlayerData.WorldChat.lastContentroleName+":"+  PlayerData.WorldChat.lastContent ;
		}
		
						
		// Argument order must match UI_Main_Data.CreateData exactly: header, four island
		// resources, diamonds, task, chat, island stats, used/total pairs for people, build space,
		// dockyard and storage, then the three timers, sale count and the two queue lists.
		return UI_Main_Data.CreateData (PlayerData.Name, PlayerData.Icon, PlayerData.Viplv, PlayerData.Power, 
		                               PlayerData.GetIslandOre (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetIslandGas (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetIslandOil (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetIslandCash (PlayerData.IslandList [PlayerData.MainLandIndex].id), 
		                               PlayerData.RoleInfo.diamond, tid, taskStr, chatstr,PlayerData.IslandList [PlayerData.MainLandIndex].area, GameLocalData.GetCreatureDBByID (PlayerData.IslandList [PlayerData.MainLandIndex].tpId).Geology, PlayerData.IslandList [PlayerData.MainLandIndex].pre, PlayerData.IslandList [PlayerData.MainLandIndex].pop2, PlayerData.IslandList [PlayerData.MainLandIndex].pop, PlayerData.GetPeopleAll (PlayerData.IslandList [PlayerData.MainLandIndex].id),
		                                 PlayerData.GetBuildSpace (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetBuildSpaceAll (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetDockyard (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetPlayerDockyardAll (PlayerData.IslandList [PlayerData.MainLandIndex].id), PlayerData.GetStorage (PlayerData.IslandList [PlayerData.MainLandIndex].id, -1), PlayerData.GetStorageAll (PlayerData.IslandList [PlayerData.MainLandIndex].id)
		                                 ,  PlayerData.IslandList [PlayerData.MainLandIndex].protectendtime, PlayerData.IslandList [PlayerData.MainLandIndex].goumailiRefreshDate, PlayerData.SSRefreshTime, PlayerData.GetSaleCnt (), PlayerData.GetBuildList (), PlayerData.GetScienceListData ());
	}
	
	
	/// <summary>
	/// Creating the screen is asynchronous. The prefab bundle is loaded on the shared coroutine
	/// host, and only after it arrives is the UI created, initialised with data, and then callback
	/// invoked, so callers must not touch UI_Main before callback runs.
	/// </summary>
	public static void CreateMainUI (UI_Main_Data data, Action callback = null)
	{
		
		CoroutineHost ctncnt = CoroutineHost.GetCoroutineHost ();
		List<string> resourcesNameList = new List<string> ();
		
		resourcesNameList.Add (UIFactory.GetResPath <UI_Main> ());
		
		// The final true is passed through to ResourceMgr.LoadResBundle unchanged.
		ctncnt.StartCoroutine (ResourceMgr.LoadResBundle (resourcesNameList, delegate {
			UI_Main ui = UIFactory.CreateGetUI<UI_Main> (null, false);
			ui.Init (data);
			if (callback != null) {
				callback ();
			}
		}, true));
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Runs when the prefab is instantiated, before Init. It anchors the five screen panels, wires
	/// the fixed buttons, lines up the city info labels and hides the three queue row templates
	/// that RefreshBuildList later clones.
	/// </summary>
	void Awake ()
	{
		List<UIAnchor> attachWidget = new List<UIAnchor> ();
		attachWidget.Add (transform.Find ("gongneng").GetComponent<UIAnchor> ());
		attachWidget.Add (transform.Find ("dingbu").GetComponent<UIAnchor> ());
		attachWidget.Add (transform.Find ("kuangshi").GetComponent<UIAnchor> ());
		
		attachWidget.Add (transform.Find ("dibudaohang").GetComponent<UIAnchor> ());
		attachWidget.Add (transform.Find ("chengshiixinxi").GetComponent<UIAnchor> ());
		
		// The five anchored panels are placed against the screen edges through
		// UICommon.SetAnchorPosByScreen, so any new top-level panel must be added to this list to
		// follow screen size.
		UICommon.SetAnchorPosByScreen (attachWidget, gameObject);


		
		//维修按钮
		transform.Find("gongneng/weixiuc/gantan11").gameObject.SetActive(false);
		// Repair button. If building type 18 exists on the main island with status above 1, the
		// repair panel opens directly. Otherwise a popup offers to open the build panel and point
		// at that building.
		UIEventListener.Get(transform.Find("gongneng/weixiuc/gongneng_di").gameObject).onClick = (GameObject _obj) =>
		{
			BuildingInfo repair=PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id,18);
			if(repair!=null&&repair.status>1)
			{
				UIFactory.FindUI<UI_Bottom>().Init(20,null);
				return;
			}
			// The confirm action looks up level 1 of building 18 so UI_Building_New can point at
			// its BudlingId after the bottom panel has opened.
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(CommonPopup.BUTTON_TYPE.BUTTON, string.Format(GameLocalData.GetLocalText("servicetips"),1),string.Empty,()=>{
				BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(18, 1);
				// _type is computed but not used by the rest of this handler.
				int _type = UI_Building1.GetFrameBuildType(bdb);
				UIFactory.FindUI<UI_Bottom>().Init(3, delegate {
					UIFactory.FindUI<UI_Building_New>().PointAt(bdb.BudlingId);
				});
			}));
		};
		
		//商店按钮
		UIEventListener.Get (transform.Find("gongneng/shangdian/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			// Each function button opens a bottom panel by mode number through UI_Bottom.Init.
			// Where the panel needs data, it is filled in the completion callback, after the panel
			// exists.
			UIFactory.FindUI<UI_Bottom> ().Init (12, null);
		};
		
		// Plays SE_iconhr on the secret shop icon; passing -1 here, as in the other CreateAnim
		// calls in this file, is handed through unchanged.
		UITool.CreateAnim(transform.Find("gongneng/shenmi/gongneng_di/Background"),"SE_iconhr",-1,null);
		//神密商店按钮
		UIEventListener.Get (transform.Find("gongneng/shenmi/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (13, null);
		};
		
		//科技科技
		UIEventListener.Get (transform.Find("gongneng/keji/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (5, null);
		};
		//背包
		UIEventListener.Get (transform.Find("gongneng/beibao/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (11, null);
		};
		//任务
		UIEventListener.Get (transform.Find("gongneng/renwu/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (14, null);
		};
		//舰长
		UIEventListener.Get (transform.Find("gongneng/chuanz/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			// The captain list is initialised inside the callback because FindUI only finds it
			// once UI_Bottom has opened mode 18.
			UIFactory.FindUI<UI_Bottom> ().Init (18, () => {
				UIFactory.FindUI<UI_CaptainList> ().Init (UI_CaptainList.CreateData (), 0);
			});
			
		};
		//工厂
		UIEventListener.Get (transform.Find("gongneng/gongchang/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (6, () => {
				UI_Factory01 uiAlliance = UIFactory.FindUI<UI_Factory01> ();
				// The factory panel receives its own stored scroll and clip values back, so it
				// opens at its previous scroll position.
				uiAlliance.Init (UI_Factory01.CreateData (), 1, 1, 1, 0, uiAlliance.m_ScY1, uiAlliance.m_ScY2, uiAlliance.m_ClipY1, uiAlliance.m_ClipY2);
			});
		};
		//邮件
		UIEventListener.Get (transform.Find("gongneng/youjian/gongneng_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom> ().Init (9, () => {
				UI_MailMain uiAlliance = UIFactory.FindUI<UI_MailMain> ();
				// The mail panel is null-checked here, unlike the other panels, and is asked for
				// the first page of mail using the values 0, 0 and 9.
				if (uiAlliance != null)
					uiAlliance.Init (UI_MailMain.GetMailData (0, 0, 9), 0, 9, uiAlliance.m_ScY, 0);
			});
		};
		
		//货币边买入
		UIEventListener.Get (transform.Find("dingbu/huobi/hudun/jia-anniu").gameObject).onClick = (GameObject _obj) => {};
		// The plus buttons on the shield and diamond counters are given empty handlers, so clicks
		// on them do nothing.
		UIEventListener.Get (transform.Find("dingbu/huobi/zuanshi/jia-anniu").gameObject).onClick = (GameObject _obj) => {};
		
		//资源rect
		UITool.AddBoxCollider (transform.Find ("dingbu/ziyuan/diamond/ziyuan_di"));
		UIEventListener.Get (transform.Find("dingbu/ziyuan/diamond/ziyuan_di").gameObject).onClick = (GameObject _obj) => {
			
			
			UIFactory.FindUI<UI_Bottom>().Init(17,delegate{
				UIFactory.FindUI<UI_MainPopup2>().Init (UI_MainPopup2.CreateData (), 1);
			});
		};
		UITool.AddBoxCollider (transform.Find ("dingbu/ziyuan/qiti/ziyuan_di"));
		UIEventListener.Get (transform.Find("dingbu/ziyuan/qiti/ziyuan_di").gameObject).onClick = (GameObject _obj) => {
			UIFactory.FindUI<UI_Bottom>().Init(17,delegate{
				UIFactory.FindUI<UI_MainPopup2>().Init (UI_MainPopup2.CreateData (), 2);

			});
		};
		UITool.AddBoxCollider (transform.Find ("dingbu/ziyuan/qiyou/ziyuan_di"));
		UIEventListener.Get (transform.Find("dingbu/ziyuan/qiyou/ziyuan_di").gameObject).onClick = (GameObject _obj) => {
			
			
			UIFactory.FindUI<UI_Bottom>().Init(17,delegate{
				UIFactory.FindUI<UI_MainPopup2>().Init (UI_MainPopup2.CreateData (), 3);
			});
		};
		
		//英雄排行RECT
		UITool.AddBoxCollider (transform.Find ("yingxiong"));
		// Clicking the captain badge opens mode 19 and then fills UI_CaptainProtecter, starting at
		// index 0.
		UIEventListener.Get(transform.Find("yingxiong").gameObject).onClick = (GameObject _obj) =>
		{
			
			UIFactory.FindUI<UI_Bottom>().Init(19, delegate {
				UIFactory.FindUI<UI_CaptainProtecter>().Init(UI_CaptainProtecter.CreateData(),0);
			});
		};

		//体力Rect
		transform.Find ("dingbu/tili/tips").gameObject.SetActive (false);
		UITool.AddBoxCollider (transform.Find ("dingbu/tili/ziyuan_di"));
		// onPress fires on both press and release, so the stamina tip shows only while the finger
		// or mouse is held down.
		UIEventListener.Get (transform.Find("dingbu/tili/ziyuan_di").gameObject).onPress = (GameObject _obj,bool _state) =>
		{
			transform.Find ("dingbu/tili/tips").gameObject.SetActive (_state);
		};
		
		
		
		// Every city info line is moved to the x of the territory line "mian" while keeping its
		// own y and z, so all lines share one left edge whatever the prefab holds.
		float cityInfoX = transform.Find ("chengshiixinxi/mian").localPosition.x;
		transform.Find ("chengshiixinxi/dizhi").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/dizhi").localPosition.y, transform.Find ("chengshiixinxi/dizhi").localPosition.z);
		transform.Find ("chengshiixinxi/pj").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/pj").localPosition.y, transform.Find ("chengshiixinxi/pj").localPosition.z);
		transform.Find ("chengshiixinxi/ls").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/ls").localPosition.y, transform.Find ("chengshiixinxi/ls").localPosition.z);
		transform.Find ("chengshiixinxi/gz").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/gz").localPosition.y, transform.Find ("chengshiixinxi/gz").localPosition.z);

		transform.Find ("chengshiixinxi/jianzhu").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/jianzhu").localPosition.y, transform.Find ("chengshiixinxi/jianzhu").localPosition.z);
		transform.Find ("chengshiixinxi/chuanwu").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/chuanwu").localPosition.y, transform.Find ("chengshiixinxi/chuanwu").localPosition.z);
		transform.Find ("chengshiixinxi/cangku").localPosition = new Vector3 (cityInfoX, transform.Find ("chengshiixinxi/cangku").localPosition.y, transform.Find ("chengshiixinxi/cangku").localPosition.z);

		//默认隐藏
		transform.Find ("kuangshi/kuangshi1").gameObject.SetActive (false);
		transform.Find ("kuangshi/kuangshi2").gameObject.SetActive (false);
		transform.Find ("kuangshi/kuangshi3").gameObject.SetActive (false);
		
		
		// The bar pivots are set to Left because refreshRes shows fill by scaling each bar's x,
		// and a left pivot keeps the bar's left edge fixed while it shrinks.
		transform.Find ("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UIWidget> ().pivot = UIWidget.Pivot.Left;
		transform.Find ("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UIWidget> ().pivot = UIWidget.Pivot.Left;
		transform.Find ("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UIWidget> ().pivot = UIWidget.Pivot.Left;
		transform.Find ("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").GetComponent<UIWidget> ().pivot = UIWidget.Pivot.Left;
		
		//玩家信息
		UITool.AddBoxCollider (transform.Find ("dingbu/touxiang"));
		UIEventListener.Get (transform.Find ("dingbu/touxiang").gameObject).onClick = (GameObject _obj) => {
			
			UI_PlayerInfo.Create();
		};
		
		UITool.AddBoxCollider (transform.Find ("dibudaohang/tishi/tishi_di"));
		// The task tip uses TaskClick, which decides between going to the task and claiming its
		// reward.
		UIEventListener.Get (transform.Find ("dibudaohang/tishi/tishi_di").gameObject).onClick = TaskClick;
		
		transform.Find ("dibudaohang/tishi/ts_neirong").GetComponent<UILabel> ().pivot = UIWidget.Pivot.Left;
		
		
		//购买试炼商店道具闪烁
		UITool.CreateAnim(transform.Find("dingbu/huobi/zuanshi/zuan-tubiao"),"SE_icongg2",-1,null);
	}

	/// <summary>
	/// Acts on the first PLAYER-type task in list order. Its target count is field 2 of the
	/// '|'-split Condition, or of Purchase when Condition is empty. A task whose status is FINISH
	/// or higher counts as reaching the target. Below target, the player is sent to the task; at or
	/// above target and not yet in TOGETPRIZE, the reward is requested.
	/// </summary>
	private void TaskClick(GameObject clickobj)
	{
		int tid = 0;
		string condition = string.Empty;
		int goalCount = -1;
		int curCount = -1;
		bool finish = false;
		for (int i = 0; i < PlayerData.TaskList.Count; i++) {
			if (PlayerData.TaskList [i].type == (int)TaskType.PLAYER) {
				tid = PlayerData.TaskList [i].id;
				curCount = PlayerData.TaskList [i].count;
				
				TaskDB _task = GameLocalData.GetTaskDBByID (PlayerData.TaskList [i].id);
				if (_task.Condition != string.Empty) {
					// Example: Condition "x|y|5" gives goalCount 5. With count 3 and a status
					// below FINISH, 3 < 5 so GotoTask runs. Once the status reaches FINISH,
					// curCount becomes 5 and the reward request is sent instead.
					goalCount = int.Parse (_task.Condition.Split ('|') [2]);
					condition = _task.Condition;
				} else if (_task.Purchase != string.Empty) {
					goalCount = int.Parse(_task.Purchase.Split ('|') [2]);
					// Purchase conditions get a "100" prefix before they are handed to
					// UI_Task.GotoTask.
					condition = "100" + _task.Purchase;
				}
				if (PlayerData.TaskList [i].status >= (int)TaskStatus.FINISH) {
					if (PlayerData.TaskList [i].status == (int)TaskStatus.TOGETPRIZE) {
						finish = true;
					}
					curCount = goalCount;
				}
				break;
			}
		}
		if (curCount < goalCount) {
			UI_Task.GotoTask (tid, condition, delegate() {
			});
		} else if (finish == false) {
			StartCoroutine (NetCmd.GetTaskReward (tid, delegate() {
			}));
		}
	}
		
	/// <summary>
	/// Shows the bobbing exclamation mark on the task button when any task has status exactly
	/// FINISH, and hides it otherwise.
	/// </summary>
	public void RefreshTaskTip2 ()
	{
		bool finish = false;
		for (int i = 0; i < PlayerData.TaskList.Count; i++) {
			if ((int)PlayerData.TaskList [i].status == (int)TaskStatus.FINISH) {
				finish = true;
				break;
			}
		}
		
		GameObject gantan = transform.Find ("gongneng/renwu/gantan").gameObject;
		if (finish) {
			gantan.SetActive (true);
			// The endless loop moves the mark 3 units up in 0.2 s and back down in 0.3 s. Both
			// targets are taken from the position at the moment this call runs.
			iAction.AddAction (gantan, new ActionForever (new ActionSequence (new ActionAcceleratedMoveTo (0.2f, gantan.transform.localPosition + new Vector3 (0, 3, 0), false),
				                                                  new ActionAcceleratedMoveTo (0.3f, gantan.transform.localPosition - new Vector3 (0, 3, 0), true))));
		}else
		{
			gantan.SetActive (false);
		}
		
		
		
	}
	
	/// <summary>
	/// Redraws the bottom task tip for the task with the given id. It uses the same target rules as
	/// TaskClick and also refreshes the exclamation mark on the task button.
	/// </summary>
	public void RefreshTaskTip (int id)
	{
		RefreshTaskTip2 ();
		
		int tid = 0;
		string condition = string.Empty;
		int goalCount = -1;
		int curCount = -1;
		string taskname = string.Empty;
		bool finish = false;
		for (int i = 0; i < PlayerData.TaskList.Count; i++) {
			if (PlayerData.TaskList [i].id == id) {
				tid = PlayerData.TaskList [i].id;
				curCount = PlayerData.TaskList [i].count;
				
				TaskDB _task = GameLocalData.GetTaskDBByID (PlayerData.TaskList [i].id);
				if (_task.Condition != string.Empty) {
					goalCount = int.Parse (_task.Condition.Split ('|') [2]);
					condition = _task.Condition;
				} else if (_task.Purchase != string.Empty) {
					goalCount = int.Parse(_task.Purchase.Split ('|') [2]);
					condition = "100" + _task.Purchase;
				}
				if (PlayerData.TaskList [i].status >= (int)TaskStatus.FINISH) {
					if (PlayerData.TaskList [i].status == (int)TaskStatus.TOGETPRIZE) {
						finish = true;
					}
					curCount = goalCount;
				}
				
				
				taskname = _task.Name;
				break;
			}
		}
		// The plain style is used while the task is under target or already in TOGETPRIZE. The
		// gold style with the sweeping highlight is used only when the target is reached and the
		// reward has not yet been marked.
		if (curCount < goalCount || finish == true) {
			transform.Find ("dibudaohang/tishi/tishi_di").gameObject.SetActive (true);
			transform.Find ("dibudaohang/tishi/jinsedi").gameObject.SetActive (false);
			transform.Find ("dibudaohang/tishi/anniu").gameObject.SetActive (true);
			transform.Find ("dibudaohang/tishi/anniu2").gameObject.SetActive (false);
			transform.Find ("dibudaohang/tishi/gaoguang1").gameObject.SetActive (false);
		} else {
			transform.Find ("dibudaohang/tishi/jinsedi").gameObject.SetActive (true);
			transform.Find ("dibudaohang/tishi/anniu").gameObject.SetActive (false);
			transform.Find ("dibudaohang/tishi/anniu2").gameObject.SetActive (true);
			transform.Find ("dibudaohang/tishi/gaoguang1").gameObject.SetActive (true);
			ActionHandler act = transform.Find ("dibudaohang/tishi/gaoguang1").GetComponent<ActionHandler> ();
			// The highlight loop is only added when gaoguang1 carries no ActionHandler yet. Each
			// cycle snaps it to x -150 and then moves it to x 150 over one second.
			if (act == null) {
				iAction.AddAction (transform.Find ("dibudaohang/tishi/gaoguang1").gameObject, new ActionForever (new ActionSequence			(new ActionCallback (delegate() {
					transform.Find ("dibudaohang/tishi/gaoguang1").localPosition = new Vector3 (-150, 0, 0);
				}), new ActionMoveTo (1f, new Vector3 (150, 0, 0)))));
			}
		}
		if (finish) {
			// Tasks in TOGETPRIZE get the localised HasFinish text appended in brackets after
			// their name.
			taskname = taskname + "(" + GameLocalData.GetLocalText("HasFinish") + ")";
		}
		transform.Find ("dibudaohang/tishi/ts_neirong").GetComponent<UILabel> ().text = taskname;
	}
	
	
	/// <summary>
	/// Shows the bobbing mark on the repair button when any entry in the main island's RepairList
	/// has count above 0. Because RepairList is indexed by the island id directly, an entry for
	/// that island must exist.
	/// </summary>
	void refreshRepairAnim ()
	{
		long islandid = PlayerData.IslandList [PlayerData.MainLandIndex].id;
		bool isok = false;
		for (int i = 0; i < PlayerData.RepairList[islandid].Count; i++) {
			if (PlayerData.RepairList[islandid][i].count > 0) {
				isok = true;
				break;
			}
		}
		GameObject repiarGongj = transform.Find ("gongneng/weixiuc/gantan11").gameObject;
		if (isok) {
			repiarGongj.SetActive (true);
			iAction.AddAction (repiarGongj, new ActionForever (new ActionSequence 
			                                                 (new ActionAcceleratedMoveTo (0.2f, repiarGongj.transform.localPosition + new Vector3 (0, 3, 0), false),
			                                                  new ActionAcceleratedMoveTo (0.3f, repiarGongj.transform.localPosition - new Vector3 (0, 3, 0), true))));
		} else {
			repiarGongj.SetActive (false);
		}
		
	}
	
	/// <summary>
	/// Fills the whole screen from data. It first drops every countdown and destroys the old queue
	/// rows, so it can be called again on an existing screen without leaving stale timers or rows.
	/// </summary>
	void Init (UI_Main_Data data)
	{
		m_CountDownDic.Clear();
		for (int i = 0; i < m_BuildObjList.Count; i++) {
			Destroy (m_BuildObjList [i]);
		}
		m_BuildObjList.Clear ();
		
		refreshRepairAnim ();
		
		//默认显示最低ID成就
		for (int i = 0; i < PlayerData.TaskList.Count; i++) {
			if (PlayerData.TaskList [i].type == (int)TaskType.PLAYER) {
				RefreshTaskTip (PlayerData.TaskList [i].id);
				break;
			}
		}
		
		
		
		
		// refreshRes plays the gain animations and resets the island's add* counters, so it must
		// run before anything else reads those counters.
		refreshRes ();
		
		RefreshPlayerIcon ();
		// A captainID above 0 means a captain guards the main island. Stars s1 to s5 are shown for
		// indices below c.star, so star 3 shows s1 to s3 and hides s4 and s5.
		if (PlayerData.IslandList [PlayerData.MainLandIndex].captainID > 0) {
			Captain c = PlayerData.GetCaptain (PlayerData.IslandList [PlayerData.MainLandIndex].captainID);
			for (int i = 0; i < 5; i++) {
				if (i < c.star) {
					transform.Find ("yingxiong/s" + (i + 1)).gameObject.SetActive (true);
				} else {
					transform.Find ("yingxiong/s" + (i + 1)).gameObject.SetActive (false);
				}
			}
			transform.Find ("yingxiong/shouhu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText(GameLocalData.GetHerosDBByID(c.tmpId).Name);

			int quality = c.quality;
			// Quality 1 to 5 selects one coloured frame (baise, lanse, zise, hongse, jinse), hides
			// the other four and draws the hero portrait inside the chosen frame. Any other
			// quality leaves the frames as they were.
			switch (quality) {
			case 1:
				transform.Find ("yingxiong/baise").gameObject.SetActive (true);
				transform.Find ("yingxiong/hongse").gameObject.SetActive (false);
				transform.Find ("yingxiong/zise").gameObject.SetActive (false);
				transform.Find ("yingxiong/lanse").gameObject.SetActive (false);
				transform.Find ("yingxiong/jinse").gameObject.SetActive (false);
				UITool.ChangeSprIcon (transform.Find ("yingxiong/baise/yingxiong").GetComponent<UISprite> (), GameLocalData.GetHerosDBByID (c.tmpId).Paint);
				break;
			case 2:
				transform.Find ("yingxiong/lanse").gameObject.SetActive (true);
				transform.Find ("yingxiong/hongse").gameObject.SetActive (false);
				transform.Find ("yingxiong/zise").gameObject.SetActive (false);
				transform.Find ("yingxiong/baise").gameObject.SetActive (false);
				transform.Find ("yingxiong/jinse").gameObject.SetActive (false);
				UITool.ChangeSprIcon (transform.Find ("yingxiong/lanse/yingxiong").GetComponent<UISprite> (), GameLocalData.GetHerosDBByID (c.tmpId).Paint);
				break;
			case 3:
				transform.Find ("yingxiong/zise").gameObject.SetActive (true);
				transform.Find ("yingxiong/hongse").gameObject.SetActive (false);
				transform.Find ("yingxiong/lanse").gameObject.SetActive (false);
				transform.Find ("yingxiong/baise").gameObject.SetActive (false);
				transform.Find ("yingxiong/jinse").gameObject.SetActive (false);
				UITool.ChangeSprIcon (transform.Find ("yingxiong/zise/yingxiong").GetComponent<UISprite> (), GameLocalData.GetHerosDBByID (c.tmpId).Paint);
				break;
			case 4:
				transform.Find ("yingxiong/hongse").gameObject.SetActive (true);
				transform.Find ("yingxiong/zise").gameObject.SetActive (false);
				transform.Find ("yingxiong/lanse").gameObject.SetActive (false);
				transform.Find ("yingxiong/baise").gameObject.SetActive (false);
				transform.Find ("yingxiong/jinse").gameObject.SetActive (false);
				UITool.ChangeSprIcon (transform.Find ("yingxiong/hongse/yingxiong").GetComponent<UISprite> (), GameLocalData.GetHerosDBByID (c.tmpId).Paint);
				break;
			case 5:
				transform.Find ("yingxiong/jinse").gameObject.SetActive (true);
				transform.Find ("yingxiong/hongse").gameObject.SetActive (false);
				transform.Find ("yingxiong/zise").gameObject.SetActive (false);
				transform.Find ("yingxiong/lanse").gameObject.SetActive (false);
				transform.Find ("yingxiong/baise").gameObject.SetActive (false);
				UITool.ChangeSprIcon (transform.Find ("yingxiong/jinse/yingxiong").GetComponent<UISprite> (), GameLocalData.GetHerosDBByID (c.tmpId).Paint);
				break;
			}
		} else {
			// With no captain, all stars are hidden, the protector placeholder text is shown and
			// the frames are switched off.
			for (int i = 0; i < 5; i++) {
				transform.Find ("yingxiong/s" + (i + 1)).gameObject.SetActive (false);
				
			}
			transform.Find ("yingxiong/shouhu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("protector");
			transform.Find ("yingxiong/jinse/yingxiong").gameObject.SetActive (false);
			transform.Find ("yingxiong/hongse").gameObject.SetActive (false);
			transform.Find ("yingxiong/zise").gameObject.SetActive (false);
			transform.Find ("yingxiong/lanse").gameObject.SetActive (false);
			transform.Find ("yingxiong/baise").gameObject.SetActive (false);
		}
		RefreshLine1 (data.playerName, data.viplv, data.power);
		RefreshBlock1 (data);
		// Queue rows are rebuilt from the snapshot. Their countdowns go into m_CountDownDic, which
		// was cleared above.
		RefreshBuildList (data.buildList, data.scienceList);
		
		Refreshportect(data.protectTime);
		
		//刷新按钮
		UITool.AddBoxCollider (transform.Find ("dibudaohang/shuaxing/shuaxing_di"));
		// The handler is reassigned on every Init, so calling Init again replaces it instead of
		// adding a second one.
		UIEventListener.Get (transform.Find ("dibudaohang/shuaxing/shuaxing_di").gameObject).onClick = (GameObject _cobj) => {
			UIFactory.FindUI<UI_Bottom> ().Init ((int)UI_MODE.MARKET, null);
		};
		
		RefreshSale (data.saleCnt, data.saleTime);
		// An island whose type is 1 is labelled with the mainland text; every other type gets the
		// subland text.
		transform.Find("dingbu/zhudaolei").GetComponent<UILabel>().text = PlayerData.IslandList [PlayerData.MainLandIndex].type == 1 ? GameLocalData.GetLocalText ("mainland") : GameLocalData.GetLocalText ("subland");
		RefreshSShop (data.secretTime);
		transform.Find ("dibudaohang/liaotian/wenzi").GetComponent<UILabel> ().pivot = UIWidget.Pivot.Left;
		RefreshChatInfo (data.lastChat);
		UITool.AddBoxCollider (transform.Find ("dibudaohang/liaotian/lt_di"));
		// Clicking the chat line does nothing.
		UIEventListener.Get (transform.Find ("dibudaohang/liaotian/lt_di").gameObject).onClick = (GameObject cObj) => {
			return;
		};
	}
	
	public void RefreshPlayerIcon ()
	{
		
		UITool.SetSpriteMask2 (transform.Find ("dingbu/touxiang/touxiang").GetComponent<UISprite> (), "mask_MainUI", PlayerData.Icon);
	}
	
	/// <summary>
	/// The VIP label text is still set even though the label is hidden just before.
	/// </summary>
	public void RefreshLine1 (string name, int viplv, long power)
	{
		transform.Find ("dingbu/mingzi/mingzi_lbl").GetComponent<UILabel> ().text = name;
		transform.Find ("dingbu/mingzi/dengji_lbl").gameObject.SetActive (false);
		transform.Find ("dingbu/mingzi/dengji_lbl").GetComponent<UILabel> ().text = "V." + viplv;
		transform.Find ("dingbu/zhandouli/zhanli_lbl").GetComponent<UILabel> ().text = power.ToString ();
	}

	/// <summary>
	/// Restarts the shield countdown. The old entry is removed first so an expired shield leaves no
	/// stale timer. GetSpanTime is treated as tenths of a second: 36650 becomes 3665 s, shown as
	/// 01:01:05. At zero or below, the label shows 00:00:00 and is not tracked.
	/// </summary>
	public void Refreshportect(long protectTime)
	{
		UILabel proctectTimeLabel = transform.Find ("dingbu/huobi/hudun/neirong2").GetComponent<UILabel> ();
		if(m_CountDownDic.ContainsKey(proctectTimeLabel))
		{
			m_CountDownDic.Remove(proctectTimeLabel);
		}
		int proctect = TimeTools.GetSpanTime (protectTime);
		if (proctect > 0) {
			// The same h:m:s expression appears in RefreshSale, initScienceObj, initBuildObj and
			// refreshTime, so a change to the display format must be made in all five places.
			proctectTimeLabel.text = (proctect / 10 / 3600).ToString ("00") + ":" + (proctect / 10 / 60 % 60).ToString ("00") + ":" + (proctect / 10 % 60).ToString ("00");
			if (!m_CountDownDic.ContainsKey (proctectTimeLabel)) {
				m_CountDownDic.Add (proctectTimeLabel, protectTime);
			} else {
				m_CountDownDic [proctectTimeLabel] = protectTime;
			}
		}
		else
		{
			proctectTimeLabel.text = "00:00:00";
		}
	}
	
	/// <summary>
	/// Restarts the secret shop countdown. Here the span is divided by 10 once and formatted by
	/// UITool.ChangeSecToTime. When time has run out the label keeps whatever text it had, because
	/// there is no else branch.
	/// </summary>
	public void RefreshSShop (long secretTime)
	{
		
		UILabel ssTimeLabel = transform.Find ("gongneng/shenmi/shijian").GetComponent<UILabel> ();
		if(m_CountDownDic.ContainsKey(ssTimeLabel))
		{
			m_CountDownDic.Remove(ssTimeLabel);
		}
		int ss = TimeTools.GetSpanTime (secretTime) / 10;
		if (ss > 0) {
			ssTimeLabel.text = UITool.ChangeSecToTime (ss);
			if (!m_CountDownDic.ContainsKey (ssTimeLabel)) {
				m_CountDownDic.Add (ssTimeLabel, secretTime);
			} else {
				m_CountDownDic [ssTimeLabel] = secretTime;
			}
		}
	}
	
	/// <summary>
	/// When sales are available, the sale label shows the localised "cansell" text and the button
	/// plays SE_gg3. Otherwise it counts down to saleTime. Its entry is removed first either way,
	/// so the label stops counting once sales are available.
	/// </summary>
	public void RefreshSale (int saleCnt, long saleTime)
	{
		
		
		UILabel saleButtonStr = transform.Find ("dibudaohang/shuaxing/goumai").GetComponent<UILabel> ();
		if (m_CountDownDic.ContainsKey (saleButtonStr)) {
			m_CountDownDic.Remove (saleButtonStr);
		}
		if (saleCnt > 0) {
			saleButtonStr.text = GameLocalData.GetLocalText("cansell");
			UITool.CreateAnim (transform.Find ("dibudaohang/shuaxing/shuaxing_di"), "SE_gg3", -1, null);
			
		} else {
			int span = TimeTools.GetSpanTime (saleTime);
			if (span > 0) {
				saleButtonStr.text = (span / 10 / 3600).ToString ("00") + ":" + (span / 10 / 60 % 60).ToString ("00") + ":" + (span / 10 % 60).ToString ("00");
				if (!m_CountDownDic.ContainsKey (saleButtonStr)) {
					m_CountDownDic.Add (saleButtonStr, saleTime);
				} else {
					m_CountDownDic [saleButtonStr] = saleTime;
				}
			}
		}
		
	}
	
	public void RefreshChatInfo (string lastChat)
	{
		UILabel chatlable = transform.Find("dibudaohang/liaotian/wenzi").GetComponent<UILabel>();
		// Init sets this label's pivot to Left, but this call changes it to TopLeft and shrinks
		// the text to fit before UILabel.dealPos adjusts its position.
		chatlable.pivot = UIWidget.Pivot.TopLeft; 
		chatlable.overflowMethod = UILabel.Overflow.ShrinkContent;
		chatlable.text = lastChat;
		UILabel.dealPos(chatlable,lastChat);
		
	}
	
	/// <summary>
	/// Writes the city info lines. Each used/total pair is wrapped in a colour tag, with [-]
	/// closing the colour. Red [ff0000] is used when usage has reached or passed the cap, and
	/// yellow otherwise. For example, 12/12 build space is red and 11/12 is yellow.
	/// </summary>
	void RefreshBlock1 (UI_Main_Data data)
	{
		transform.Find ("chengshiixinxi/mian").GetComponent<UILabel> ().text =string.Format(GameLocalData.GetLocalText("UIMain_territory"), data.territory);
		transform.Find ("chengshiixinxi/dizhi").GetComponent<UILabel> ().text = string.Format(GameLocalData.GetLocalText("UIMain_geology"),GameLocalData.GetLocalText(data.geology));
		transform.Find ("chengshiixinxi/pj").GetComponent<UILabel> ().text = string.Format(GameLocalData.GetLocalText("UIMain_airPressure"),data.airPressure);
		transform.Find ("chengshiixinxi/ls").GetComponent<UILabel> ().text = string.Format(GameLocalData.GetLocalText("UIMain_population1"), data.population1);
		// 工作
		if (data.workCnt >= data.totalPop) {
			transform.Find ("chengshiixinxi/gz").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_gz")+"[ff0000]" + data.workCnt + "/" + data.totalPop+"[-]";
		} else {
			transform.Find ("chengshiixinxi/gz").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_gz")+"[ffff00]" + data.workCnt + "/" + data.totalPop+"[-]";
		}
		// 建造
		if (data.buildSpace >= data.buildSpaceAll) {
			transform.Find ("chengshiixinxi/jianzhu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_jianzhu")+"[ff0000]" + data.buildSpace + "/" + data.buildSpaceAll+"[-]";
		} else {
			transform.Find ("chengshiixinxi/jianzhu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_jianzhu")+"[ffff00]" + data.buildSpace + "/" + data.buildSpaceAll+"[-]";
		}
		// 船坞
		if (data.dockyard >= data.dockyardAll) {
			transform.Find ("chengshiixinxi/chuanwu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_cw")+"[ff0000]" + data.dockyard + "/" + data.dockyardAll+"[-]";
		} else {
			transform.Find ("chengshiixinxi/chuanwu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_cw")+"[ffff00]" + data.dockyard + "/" + data.dockyardAll+"[-]";
		}
		
		// 仓储
		if (long.Parse (data.storage) >= long.Parse (data.storageAll)) {
			transform.Find ("chengshiixinxi/cangku").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_cangku") + "[ff0000]" + data.storage + "/" + data.storageAll+"[-]";
		} else {
			transform.Find ("chengshiixinxi/cangku").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("UIMain_cangku") + "[ffff00]" + data.storage + "/" + data.storageAll+"[-]";
		}
		
	}
	
	/// <summary>
	/// Sets up one research row. The row's GameObject name holds the research id so the click
	/// handler can read it back. Only rows with time left get a countdown, a white label and a
	/// place in m_ScienceList. Finished rows show the yellow "leisure" text.
	/// </summary>
	private void initScienceObj (GameObject obj, ScienceListData data)
	{
		obj.transform.Find ("kuangsh_tubiao").gameObject.SetActive (false);
		UITool.SetSpriteMask2 (obj.transform.Find ("keji1_tubiao").GetComponent<UISprite> (), "mask_MainUI2", data.icon);
		
		obj.name = data.id.ToString ();
		
		UILabel timeLabel = obj.transform.Find ("shijian_lbl").GetComponent<UILabel> ();
		int span = TimeTools.GetSpanTime (data.time);
		if (span > 0) {
			timeLabel.text = (span / 10 / 3600).ToString ("00") + ":" + (span / 10 / 60 % 60).ToString ("00") + ":" + (span / 10 % 60).ToString ("00");
			if (!m_CountDownDic.ContainsKey (timeLabel)) {
				m_CountDownDic.Add (timeLabel, data.time);
			} else {
				m_CountDownDic [timeLabel] = data.time;
			}
			timeLabel.color = new Color (1, 1, 1);
			m_ScienceList.Add (obj, data);
		} else {
			timeLabel.text = GameLocalData.GetLocalText("leisure");
			timeLabel.color = new Color (1, 1, 0);
		}
		
		UITool.AddBoxCollider (obj.transform);
		UIEventListener.Get (obj).onClick = (GameObject _obj) => {
			Transform _scLbl = _obj.transform;
			// The id is read back from the object name. An id of 0 makes the click do nothing.
			int id = int.Parse (_scLbl.name);
			if (id == 0) {
				return;
			}
			
			
			ScienceInfo sinfo = PlayerData.GetScienceInfoByTid (PlayerData.IslandList [PlayerData.MainLandIndex].id, id);
			int allsec = 0;
			// Status 1 uses the level 1 research time, and any other status uses the time of level
			// + 1. That value is passed to the speed-up popup as the full duration.
			if (sinfo.status == 1) {
				allsec = GameLocalData.GetTechnologyDBByTIDLV (sinfo.tmpId, 1).Time;
			} else {
				allsec = GameLocalData.GetTechnologyDBByTIDLV (sinfo.tmpId, sinfo.level + 1).Time;
			}
			UI_SpeedUpPopup.CreateSpeedUpPopup (sinfo.id, sinfo.endTime, allsec, 7, (int)GOLD_MAIN_TYPE.ACCELERATE, (_id, itemid, cost) => {
				// The request is refused only when the player has none of the chosen item and too
				// few diamonds to pay cost. Having either one lets it through.
				if (PlayerData.GetItemInfoCnt (itemid) <= 0 && PlayerData.RoleInfo.diamond < cost) {
					UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (CommonPopup.BUTTON_TYPE.CONFIRM, string.Format (GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
					return;
				}
				
				StartCoroutine (NetCmd.SpeUpTechnology (PlayerData.IslandList [PlayerData.MainLandIndex].id,_id  , itemid, cost, (__id, endtime) => {
					Debug.Log ("SpeUpTechnology success");
					ScienceInfo _sinfo = PlayerData.GetScienceInfo (PlayerData.IslandList [PlayerData.MainLandIndex].id, __id);
					_sinfo.endTime = endtime;
					// If the server's new end time has already passed (span below 0), the research
					// is taken as done locally: level goes up by one and it becomes SCIENCE_FREE
					// before the list is rebuilt.
					if (TimeTools.GetSpanTime (endtime) < 0) {
						_sinfo.level++;
						_sinfo.status = (int)ISLANDSTATUS.SCIENCE_FREE;
					}
					RefreshBuildList (PlayerData.GetBuildList (), PlayerData.GetScienceListData ());
				}));

			});
		};
	}
	
	
	/// <summary>
	/// Sets up one build row the same way as initScienceObj, using the building icon instead of the
	/// research icon. The click path splits on BudlingType: type 2 entries are defence production,
	/// and the others are ordinary buildings.
	/// </summary>
	private void initBuildObj (GameObject obj, BuildListData data)
	{
		obj.transform.Find ("keji1_tubiao").gameObject.SetActive (false);
		UITool.ChangeSprIcon (obj.transform.Find ("kuangsh_tubiao").GetComponent<UISprite> (), data.icon);
		obj.name = data.id.ToString ();
		
		UILabel timeLabel = obj.transform.Find ("shijian_lbl").GetComponent<UILabel> ();
		int span = TimeTools.GetSpanTime (data.time);
		if (span > 0) {
			timeLabel.text = (span / 10 / 3600).ToString ("00") + ":" + (span / 10 / 60 % 60).ToString ("00") + ":" + (span / 10 % 60).ToString ("00");
			if (!m_CountDownDic.ContainsKey (timeLabel)) {
				m_CountDownDic.Add (timeLabel, data.time);
			} else {
				m_CountDownDic [timeLabel] = data.time;
			}
			m_BuildList.Add (obj, data);
			timeLabel.color = new Color (1, 1, 1);
		} else {
			timeLabel.text = GameLocalData.GetLocalText("leisure");
			timeLabel.color = new Color (1, 1, 0);
		}
		
		UITool.AddBoxCollider (obj.transform);
		UIEventListener.Get (obj).onClick = (GameObject _obj) => {
			Transform _bcLbl = _obj.transform;
			int id = int.Parse (_bcLbl.name);
			if (id == 0) {
				return;
			}
			
			int uitype;
			long _id = 0;
			int allsec = 0;
			int _uiy = 0;
			BuildingDB bdb = GameLocalData.GetBuildingDBByBID(id);
			long endtime = 0;
			if (bdb.BudlingType == 2) {
				uitype = 8;
				_uiy = 10;
				BuildingInfo build = PlayerData.GetBuildingInfoByTid (PlayerData.IslandList [PlayerData.MainLandIndex].id, (int)BUILD.DEFENSE_SUPER_FACTORY);
				FangyuBuildingInfo fbi = PlayerData.GetFyBuilding (PlayerData.IslandList [PlayerData.MainLandIndex].id, id);
				var tembd = GameLocalData.GetDefenseBudlingDB (fbi.tmpId, build.level);
				long tmpTotal = tembd.MaxNumber;
				var bufflist = new List<GameLocalData.BUFFTYPE> ();
				bufflist.Add (GameLocalData.BUFFTYPE.Jianfangyu);
				var total = (int)PlayerData.GetTrueNumByBuff (tmpTotal, bufflist, PlayerData.IslandList [PlayerData.MainLandIndex].id, true);
				// Defence time is the per-unit Times multiplied by the units still to make (buffed
				// cap minus count), scaled by 10 into the speed buff and divided by 10 after it.
				// Example: Times 30, total 10, count 4 gives 30*6*10 = 1800 before the buff, which
				// is 180 s with no buff.
				allsec = (int)PlayerData.GetTrueNumByBuff (tembd.Times * (total - fbi.count) * 10, GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList [PlayerData.MainLandIndex].id, false) / 10;
				endtime = fbi.endTime;
				_id = id;
			} else {
				uitype = 8;
				_uiy = 1;
				BuildingInfo bi = PlayerData.GetBuildingInfoByTid (PlayerData.IslandList [PlayerData.MainLandIndex].id, id);
				// A building with status UPGRADE uses the level 1 build time, and otherwise the
				// next level's. Both are passed through the BuildSpeed buff with the same ×10 and
				// ÷10 scaling.
				if (bi.status == (int)BUILDSTATUS.UPGRADE) {
					allsec = (int)PlayerData.GetTrueNumByBuff (GameLocalData.GetBuildingDBByBIDLv (bi.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList [PlayerData.MainLandIndex].id, false) / 10;
				} else {
					allsec = (int)PlayerData.GetTrueNumByBuff (GameLocalData.GetBuildingDBByBIDLv (bi.tmpId, bi.level + 1).Time * 10, GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList [PlayerData.MainLandIndex].id, false) / 10;
				}
				endtime = bi.endTime;
				_id = bi.id;
			}
			
			UI_SpeedUpPopup.CreateSpeedUpPopup (_id,endtime, allsec, uitype, _uiy, (targetId, itemid, cost) => {
				if (PlayerData.GetItemInfoCnt (itemid) <= 0 && PlayerData.RoleInfo.diamond < cost) {
					UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (CommonPopup.BUTTON_TYPE.CONFIRM , string.Format (GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null));
					return;
				}
				if (bdb.BudlingType == 2) {
					// Defence speed-ups only store the new end time. Looking up the record uses
					// the DEFENSE_SUPER_FACTORY level, which is 0 when that building is missing,
					// and db is fetched but not used.
					StartCoroutine (NetCmd.JiasuFangyuBuilding (PlayerData.IslandList [PlayerData.MainLandIndex].id, (int)targetId, itemid, cost, (iid, _endtime, ___id) => {
						Debug.Log ("FangyuBuildSpeUp success");
						int level = 0;
						BuildingInfo build = PlayerData.GetBuildingInfoByTid (iid, (int)BUILD.DEFENSE_SUPER_FACTORY);
						if (build != null) {
							level = build.level;
						}
						DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB (___id, level);
						FangyuBuildingInfo fbi = PlayerData.GetFyBuilding (iid, ___id);
						fbi.endTime = _endtime;
						RefreshBuildList (PlayerData.GetBuildList (), PlayerData.GetScienceListData ());
					}));
				} else {
					StartCoroutine (NetCmd.BuildSpeUp (PlayerData.IslandList [PlayerData.MainLandIndex].id,targetId , itemid, cost, (__id, _endtime) => {
						Debug.Log ("BuildSpeUp success");
						BuildingInfo _bi = PlayerData.GetBuildingInfo (PlayerData.IslandList [PlayerData.MainLandIndex].id, __id);
						_bi.endTime = _endtime;
						// Unlike research, which checks for a span below 0, a build is treated as
						// finished when its span is 0 or less: level goes up by one and the status
						// is set to FACTORY_FREE.
						if (TimeTools.GetSpanTime (_endtime) <= 0) {
							_bi.level++;
							_bi.status = (int)ISLANDSTATUS.FACTORY_FREE;
						}
						RefreshBuildList (PlayerData.GetBuildList (), PlayerData.GetScienceListData ());
					}));
				}
			});
		};
	}
	
	/// <summary>
	/// Fills the progress ring of each running row as elapsed over total. Example: allSec 600 and
	/// span 1800 (180 s left) gives 1 - 180/600 = 0.7. Rows whose end time is at or before
	/// ServerData.SystemTime are left at their last fill.
	/// </summary>
	void refreshBuildButton ()
	{
		List<GameObject> buildobjList = new List<GameObject> (m_BuildList.Keys); 
		for (int i = 0; i < buildobjList.Count; i++) {
			if (m_BuildList [buildobjList [i]].time > ServerData.SystemTime) {
				int span = TimeTools.GetSpanTime (m_BuildList [buildobjList [i]].time);
				buildobjList [i].transform.Find ("yuanjindutiao").GetComponent<UISprite> ().invert = true;
				buildobjList [i].transform.Find ("yuanjindutiao").GetComponent<UISprite> ().fillAmount = ((float)1 - ((float)span / 10) / (float)m_BuildList [buildobjList [i]].allSec);
			}
		}
		List<GameObject> scienceobjList = new List<GameObject> (m_ScienceList.Keys); 
		for (int i = 0; i < scienceobjList.Count; i++) {
			if (m_ScienceList [scienceobjList [i]].time > ServerData.SystemTime) {
				int span = TimeTools.GetSpanTime (m_ScienceList [scienceobjList [i]].time);
				scienceobjList [i].transform.Find ("yuanjindutiao").GetComponent<UISprite> ().invert = true;
				scienceobjList [i].transform.Find ("yuanjindutiao").GetComponent<UISprite> ().fillAmount = ((float)1 - ((float)span / 10) / (float)m_ScienceList [scienceobjList [i]].allSec);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the queue column. Old rows lose their countdowns and are destroyed, and both row
	/// maps are cleared, before any clones are made, so row counts and timers always match the
	/// lists passed in.
	/// </summary>
	public void RefreshBuildList (List<BuildListData> buildList, List<ScienceListData> scienceList)
	{
		for (int i = 0; i < m_BuildObjList.Count; i++) {
			UILabel timelbl=m_BuildObjList [i].transform.Find("shijian_lbl").GetComponent<UILabel>();
			if(m_CountDownDic.ContainsKey(timelbl))
			{
				m_CountDownDic.Remove(timelbl);
			}
			Destroy (m_BuildObjList [i]);
		}
		m_BuildObjList.Clear ();
		m_BuildList.Clear ();
		m_ScienceList.Clear ();
		// Row spacing is the y distance from template kuangshi1 to kuangshi2. Row i is placed at
		// kuangshi1's position plus i times that spacing.
		float interval = transform.Find ("kuangshi/kuangshi2").localPosition.y - transform.Find ("kuangshi/kuangshi1").localPosition.y;
		for (int i = 0; i < buildList.Count; i++) {
			GameObject _obj = UnityEngine.Object.Instantiate (transform.Find ("kuangshi/kuangshi1").gameObject) as GameObject;
			_obj.transform.parent = transform.Find ("kuangshi");
			_obj.transform.localScale = new Vector3 (1, 1, 1);
			_obj.transform.localPosition = transform.Find ("kuangshi/kuangshi1").localPosition + new Vector3 (0, i * interval, 0);
			_obj.transform.Find ("yuanjindutiao").GetComponent<UISprite> ().type = UISprite.Type.Filled;
			_obj.SetActive (true);
			initBuildObj (_obj, buildList [i]);
			m_BuildObjList.Add (_obj);
		}
		
		
		// When the build queue is below GetBuildMaxCnt, one add-queue row cloned from kuangshi3 is
		// placed right after the build rows. It has no timer label and is never in m_BuildList.
		if (buildList.Count < GameLocalData.GetBuildMaxCnt ()) {
			GameObject _obj = UnityEngine.Object.Instantiate (transform.Find ("kuangshi/kuangshi3").gameObject) as GameObject;
			_obj.transform.parent = transform.Find ("kuangshi");
			_obj.transform.localScale = new Vector3 (1, 1, 1);
			_obj.transform.localPosition = transform.Find ("kuangshi/kuangshi3").localPosition + new Vector3 (0, buildList.Count * interval, 0);
			_obj.SetActive (true);
			_obj.transform.Find ("shijian_lbl").gameObject.SetActive (false);
			m_BuildObjList.Add (_obj);
			UITool.CreateAnim (_obj.transform.Find("kuangsh_tubiao1"), "SE_yuanguang",-1,null);
			UITool.AddBoxCollider (_obj.transform);
			UIEventListener.Get (_obj).onClick = (GameObject _clickObj) => {
				int jianzaoji = 0;
				// jianzaoji is the spare factory count above the base number and is used as an
				// index into the comma-split BuildQueue setting. Example: "a|100,b|200" with
				// jianzaoji 1 picks "b|200", so the popup shows 200 and queue number 3 (jianzaoji
				// + 2).
				jianzaoji = PlayerData.GetRestFactoryNum(1) - GameLocalData.GetBaseBuildingNum();
				
				string bqStr = GameLocalData.GetSettingDBByParam ("BuildQueue").Value;
				string[] totalsub = bqStr.Split (',');
				string[] temp = totalsub [jianzaoji].Split ('|');
				
				UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (CommonPopup.BUTTON_TYPE.CONFIRM, string.Format (GameLocalData.GetLocalText("AddBuildList"),temp[1],jianzaoji+2), string.Empty, () => {
					// After the server confirms, the data change flag is set for Update, a hint is
					// shown, and the column is rebuilt so the new queue slot appears.
					StartCoroutine (NetCmd.AddFactoryList (PlayerData.IslandList [PlayerData.MainLandIndex].id, 1, () => {
						Debug.Log ("AddFactoryList success");
						PlayerData.DataHasChanged ();
						UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("AddBuildListSuccess"));
						RefreshBuildList (PlayerData.GetBuildList (), PlayerData.GetScienceListData ());
					}));
				}));
			};
		}
		
		for (int i = 0; i < scienceList.Count; i++) {
			GameObject _obj = UnityEngine.Object.Instantiate (transform.Find ("kuangshi/kuangshi1").gameObject) as GameObject;
			_obj.transform.parent = transform.Find ("kuangshi");
			_obj.transform.localScale = new Vector3 (1, 1, 1);
			// Research rows are positioned by m_BuildObjList.Count, so they follow the build rows
			// and the add-queue row if it exists.
			_obj.transform.localPosition = transform.Find ("kuangshi/kuangshi1").localPosition + new Vector3 (0, m_BuildObjList.Count * interval, 0);
			_obj.SetActive (true);
			_obj.transform.Find ("yuanjindutiao").GetComponent<UISprite> ().type = UISprite.Type.Filled;
			initScienceObj (_obj, scienceList [i]);
			m_BuildObjList.Add (_obj);
		}
	}
	/// <summary>
	/// Redraws every tracked countdown from its stored end time. The keys are copied first so the
	/// loop never walks the dictionary itself. Labels whose time has run out keep their last text
	/// and stay in the dictionary until the owning refresh removes them.
	/// </summary>
	void refreshTime ()
	{
		
		List<UILabel> uilist = new List<UILabel>(m_CountDownDic.Keys); 
		for (int i = 0; i < uilist.Count; i++) {
			int span = TimeTools.GetSpanTime (m_CountDownDic[uilist[i]]);
			if (span > 0) {
				uilist[i].text = (span / 10 / 3600).ToString ("00") + ":" + (span / 10 / 60 % 60).ToString ("00") + ":" + (span / 10 % 60).ToString ("00");
			}
		}
		
	}
	
	// Use this for initialization
	void Start ()
	{
		//渲染层次
		UIFactory.SetDepth(transform.Find("dingbu/tili/tips").gameObject);
	}
	
	/// <summary>
	/// Updates the resource header for the main island. Each pending add* gain plays its increase
	/// effect once and is then reset to 0, so it does not play again on the next refresh.
	/// </summary>
	private void refreshRes()
	{
		long islandID = PlayerData.IslandList [PlayerData.MainLandIndex].id;
		
		if (PlayerData.IslandList [PlayerData.MainLandIndex].addcoin > 0) {
			UITool.ResAddAnim (transform.Find("dingbu/ziyuan/zijing/zj_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList [PlayerData.MainLandIndex].addcoin);
			PlayerData.IslandList [PlayerData.MainLandIndex].addcoin = 0;
		}
		if (PlayerData.IslandList [PlayerData.MainLandIndex].addkuangshi > 0) {
			UITool.ResAddAnim (transform.Find("dingbu/ziyuan/diamond/d_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList [PlayerData.MainLandIndex].addkuangshi);
			PlayerData.IslandList [PlayerData.MainLandIndex].addkuangshi = 0;
		}
		if (PlayerData.IslandList [PlayerData.MainLandIndex].addqiti > 0) {
			UITool.ResAddAnim (transform.Find("dingbu/ziyuan/qiti/qt_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList [PlayerData.MainLandIndex].addqiti);
			PlayerData.IslandList [PlayerData.MainLandIndex].addqiti = 0;
		}
		
		if (PlayerData.IslandList [PlayerData.MainLandIndex].addshiyou > 0) {
			UITool.ResAddAnim (transform.Find("dingbu/ziyuan/qiyou/qy_tubiao").GetComponent<UISprite>(), (int)PlayerData.IslandList [PlayerData.MainLandIndex].addshiyou);
			PlayerData.IslandList [PlayerData.MainLandIndex].addshiyou = 0;
		}
		//初始化货币
		transform.Find ("dingbu/huobi/zuanshi/neir1ong1").GetComponent<UILabel> ().text = PlayerData.RoleInfo.diamond.ToString ();
		
		//初始化资源视图
		transform.Find ("dingbu/ziyuan/diamond/d_neirong").GetComponent<UILabel> ().text =UITool.ChangeNumToStr(PlayerData.GetIslandOre (islandID));
		// Each bar's x scale is current over max, capped at 1. For example, 1500 ore with a 1000
		// cap gives 1.5, which is clamped to 1.
		float curProcess = (float)PlayerData.GetIslandOre (islandID) / (float)PlayerData.GetOreMaxNum (islandID);
		curProcess = curProcess > 1f ? 1f : curProcess;
		transform.Find ("dingbu/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3 (curProcess, 1, 1);
		
		transform.Find ("dingbu/ziyuan/qiti/qt_neirong").GetComponent<UILabel> ().text =UITool.ChangeNumToStr(PlayerData.GetIslandGas (islandID));
		curProcess = (float)PlayerData.GetIslandGas (islandID) / (float)PlayerData.GetGasMaxNum (islandID);
		curProcess = curProcess > 1f ? 1f : curProcess;
		transform.Find ("dingbu/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3 (curProcess, 1, 1);
		
		transform.Find ("dingbu/ziyuan/qiyou/qy_neirong").GetComponent<UILabel> ().text =UITool.ChangeNumToStr(PlayerData.GetIslandOil (islandID));
		curProcess = (float)PlayerData.GetIslandOil (islandID) / (float)PlayerData.GetOilMaxNum (islandID);
		curProcess = curProcess > 1f ? 1f : curProcess;
		transform.Find ("dingbu/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3 (curProcess, 1, 1);
		
		transform.Find ("dingbu/ziyuan/zijing/zj_neirong").GetComponent<UILabel> ().text =UITool.ChangeNumToStr(PlayerData.GetIslandCash (islandID));
		curProcess = (float)PlayerData.GetIslandCash (islandID) / (float)PlayerData.GetCashMaxNum (islandID);
		curProcess = curProcess > 1f ? 1f : curProcess;
		transform.Find ("dingbu/ziyuan/zijing/ziyuan_di_jindutiao4").localScale = new Vector3 (curProcess, 1, 1);
		
		// Stamina uses the same capped ratio for its bar, and its text shows current/max.
		transform.Find ("dingbu/tili/tl_neirong").GetComponent<UILabel> ().text = PlayerData.GetTili () + "/" + PlayerData.GetTiliMax ();
		curProcess = (float)PlayerData.GetTili () / (float)PlayerData.GetTiliMax ();
		curProcess = curProcess > 1f ? 1f : curProcess;
		transform.Find ("dingbu/tili/ziyuan_di_jindutiao5").localScale = new Vector3 (curProcess, 1, 1);
	}
	

	/// <summary>
	/// On every fifth frame, redraws countdowns and progress rings. When PlayerData reports a
	/// change it rebuilds the snapshot, redraws stats, resources, header and icon, then clears the
	/// flag with DataHasRefresh so the rebuild happens once per change.
	/// </summary>
	void Update ()
	{
		ticks++;
		if ((ticks % 5) != 0) {
			return;
		}
        refreshTime();
		
		refreshBuildButton ();
		
		if (PlayerData.DataChange) {
			UI_Main_Data data = CreateMainUIData ();
			RefreshBlock1 (data);
			refreshRes();
			// This refresh takes the name from RoleInfo.name, while Init used the snapshot's
			// PlayerData.Name.
			RefreshLine1 (PlayerData.RoleInfo.name, PlayerData.Viplv, PlayerData.Power);
			RefreshPlayerIcon ();
			PlayerData.DataHasRefresh ();
		}

		// The global notice is updated here on every fifth frame, whether or not player data
		// changed.
		UI_GlobalNotice.UpdateGlobalNotice ();
	}
	
	void OnDestroy ()
	{
	}
}
