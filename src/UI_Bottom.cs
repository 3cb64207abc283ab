/*
 * Runs the bottom navigation bar and switches the main full-screen frame by an integer type.
 * CreateBottom loads the bar's bundle, and ShowUI creates it and opens the first frame. Init
 * starts the initFrame coroutine, which opens the requested frame through that frame's Create
 * helper and passes it two callbacks: one clears iswait once the frame has loaded, and the other
 * calls closeCurFrame to destroy the previous frame. initFrame records the new m_CurType only
 * after iswait goes false. Types 0 and 2 are the two home scenes; m_CurType2 tracks which one was
 * last shown, which decides the cloud transition and the scene camera. Button badges are refreshed
 * in Awake and then on every fifth Update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_Bottom : MonoBehaviour {
	public enum BottomMenu { PORT = 1, BUILDING = 3, LABRARTERY = 5, FACTORY1 = 6, SHOPPING = 10, SSHOP = 13, CHAT = 15, RESOURCEINFO = 17, TAVERN = 18, CAPTAIN = 19, REPAIR = 20, WIRELESS = 21, BATTLEBASE = 23, SETTING = 24, SEVENDAYACTIVTY = 31, ACTIVITY = 31, BATTLECENTE = 36, RECHARGE = 40 }
	public enum IDType { ORE = 17, SHOP = 40 }

	/// <summary>
	/// Counts Update calls. Only its remainder modulo 5 is read, which limits badge refreshes to
	/// one frame in five.
	/// </summary>
	private long m_Ticks;
	/// <summary>
	/// Resting local position of the renwu/gantan marker, captured in Awake before any animation
	/// moves it. RefreshTaskTip2 bobs the marker 3 units above and below this point.
	/// </summary>
	private Vector3 m_gantanPos;

	/// <summary>
	/// Type of the frame now shown, or -1 until the first initFrame finishes. Button handlers
	/// compare against it to skip reopening the current frame, and closeCurFrame uses it to choose
	/// what to destroy.
	/// </summary>
	private int m_CurType = -1;
	/// <summary>
	/// Last home scene shown: 0 or 2, or -1 before either. initFrame reads it to decide whether the
	/// cloud animation plays when moving between the two homes.
	/// </summary>
	private int m_CurType2 = -1;
	/// <summary>
	/// True while a frame is opening. initFrame loops on it after the switch and changes m_CurType
	/// only once a callback, or the public closeCurFrame(int), sets it back to false.
	/// </summary>
	private bool iswait;
	/// <summary>
	/// String arguments queued by AddInitParam for frames that need extra data: Protecter1,
	/// AllianceOtherInfo, MailChat and RelicMain. Those cases read the entries by position and then
	/// clear the list.
	/// </summary>
	private List<string> m_InitParam = new List<string>();

	/// <summary>
	/// Runs on the shared CoroutineHost, because no UI_Bottom instance exists yet to host the
	/// coroutine. ShowUI starts only after the bundle has finished loading.
	/// </summary>
	public static void CreateBottom(int type, Action callback = null)
	{
		CoroutineHost c = CoroutineHost.GetCoroutineHost();
		List<string> res = new List<string>();
		res.Add(UIFactory.GetResPath<UI_Bottom>());
		c.StartCoroutine(ResourceMgr.LoadResBundle(res, () => {
			CoroutineHost.GetCoroutineHost().StartCoroutine(ShowUI(type, callback));
		}, true));
	}
	
	/// <summary>
	/// Creates the bar, opens the frame of the given type, and then moves the login progress bar
	/// from 90 to 100 before ending the login wait.
	/// </summary>
	private static IEnumerator ShowUI(int type, Action callback = null)
	{
		UI_Bottom ui = UIFactory.CreateGetUI<UI_Bottom>();
		ui.Init(type, callback);
		
		// Lets one frame pass after Init has started initFrame, before the login progress is
		// touched.
		yield return null;
		
		UI_Login uiLogin = UIFactory.FindUI<UI_Login>();
		if (uiLogin != null)
		{
			uiLogin.SetAllProc(90, uiLogin.GetTips(), true);
		}
		// Adds 5 per second after the 90 step: k=1 sets 95 after one second, and k=2 sets 100
		// after two seconds.
		for (int k = 1; k <= 2; k++)
		{
			yield return new WaitForSeconds(1);
			if (uiLogin != null)
			{
				uiLogin.SetAllProc(90 + k * 5, uiLogin.GetTips(), true);
			}
		}

		UI_Login.WaitEnd();

		// Applied after the login wait ends, so the bar and all its children render on layer 9.
		UICommon.SetLayerWithChild(ui.gameObject, 9);

		if (!PlayerData.GetFlagValue((int)FLAG_TYPE.m_oneFlag))
		{

		}
		// 新手教程2
		GameCourse.CreateCourseObj();
	}

	/// <summary>
	/// Anchors the bar to the screen, gives its root its own UIPanel, and wires each button to Init
	/// with that button's frame type. It then captures the marker position and does a first badge
	/// refresh. Most handlers skip Init when their frame is already current.
	/// </summary>
	void Awake()
	{
		List<UIAnchor> b = new List<UIAnchor> (); 
		b.Add (transform.Find ("dibudaohang").GetComponent<UIAnchor> ());
		UICommon.SetAnchorPosByScreen (b, gameObject); 
		// initFrame later passes this same child to UIFactory.SetDepth.
		transform.Find ("dibudaohang").gameObject.AddComponent<UIPanel> ();

		//按钮------

		// 主岛
		UIEventListener.Get (transform.Find ("dibudaohang/anniu/zhudao/zhudao").gameObject).onClick = (GameObject obj) =>
		{
			// Reopening the current frame is skipped. Without this check, initFrame would rebuild
			// the frame and close it against itself.
			if (m_CurType != 0)
			{
				Init(0);
			}
		};
		// 征战
		UIEventListener.Get (transform.Find ("dibudaohang/anniu/zhengzhan/zhengzhan").gameObject).onClick = (GameObject obj) => {
			if (m_CurType != 2)
			{
				Init(2);
			}
		};
		// 建造
		UIEventListener.Get (transform.Find ("dibudaohang/anniu/jianzhu/jianzhu").gameObject).onClick = (GameObject obj) => {
			if (m_CurType != 3)
			{
				Init(3);
			}
		};
		// 联盟
        transform.Find("dibudaohang/anniu/lianmeng/hong").gameObject.SetActive(false);
		// This handler has no m_CurType check, so a click while the alliance frame is open runs
		// initFrame(4) again.
		UIEventListener.Get (transform.Find ("dibudaohang/anniu/lianmeng/lianmeng").gameObject).onClick = (GameObject obj) => {
			Init(4);
		};
		//邮件
        transform.Find("dibudaohang/anniu/youjian/hong").gameObject.SetActive(false);
		UIEventListener.Get(transform.Find("dibudaohang/anniu/youjian/youjian").gameObject).onClick = (GameObject obj) => {
			if (m_CurType != 9)
			{
                // The callback runs once the mail frame has loaded. It reinitialises the frame
                // with AllMail-filtered data and the frame's own m_ScY.
                Init(9, () =>
                {
                    UI_MailMain ui = UIFactory.FindUI<UI_MailMain>();
                    if (ui != null)
                    {
                        ui.Init(UI_MailMain.GetMailData((int)MAIL_FILTER_TYPE.AllMail, 0, 9), (int)MAIL_FILTER_TYPE.AllMail, 9, ui.m_ScY, 0);
                    }
                });
			}
		};
		//任务
        transform.Find("dibudaohang/anniu/renwu/gantan").gameObject.SetActive(false);
		UIEventListener.Get(transform.Find("dibudaohang/anniu/renwu/renwu").gameObject).onClick = (GameObject obj) => {
			if (m_CurType != 14)
			{
				Init(14);
			}
		};
		//仓库
		UIEventListener.Get(transform.Find("dibudaohang/anniu/beibao/beibao_tubiao").gameObject).onClick = (GameObject obj) => {
			if (m_CurType != 11)
			{
				Init(11);
			}
		};
		//帮助
		UIEventListener.Get (transform.Find ("dibudaohang/help/help").gameObject).onClick = OnHelpAllClick;
		//增益
		UIEventListener.Get(transform.Find("dibudaohang/zengyi/zengyitub").gameObject).onClick = (GameObject cObj) => {
			if (m_CurType != 39)
			{
				Init(39);
			}
		};

		// Started on the shared host, so it keeps running regardless of this component's
		// coroutines.
		CoroutineHost.GetCoroutineHost().StartCoroutine (UIFactory.TakeBgPhoto (null));
		UnityEngine.GameObject gantanObj = transform.Find("dibudaohang/anniu/renwu/gantan").gameObject;
		// Read before RefreshTaskTip2 can start the bobbing action, so the stored point is the
		// true rest position.
		m_gantanPos = gantanObj.transform.localPosition;

        // RefreshTaskTip2 runs here only once; Update repeats only the mail, guild and help
        // refreshes, and RefreshBuildingTips is not called by Update.
        RefreshMailTips();
        RefreshTaskTip2();
        RefreshHelp();
        RefreshGuildTips();
	}

	void Update()
	{
		m_Ticks++;
		// With m_Ticks counting frames, the refresh happens on frames 5, 10, 15 and so on.
		if (m_Ticks % 5 == 0)
		{
            RefreshMailTips();
            RefreshGuildTips();
            RefreshHelp();
		}
	}

    /// <summary>
    /// Shows the help button only while at least one request needs help. Unlike the other badges,
    /// the count label is not capped at 99.
    /// </summary>
    public void RefreshHelp()
    {
        int cnt = UI_AllianceHelp.GetneedHelpNum();
        if (cnt > 0)
        {

            transform.Find("dibudaohang/help").gameObject.SetActive(true);
            transform.Find("dibudaohang/help/hong/shuliangg").GetComponent<UILabel>().text = cnt.ToString();

        }
        else
        {
            transform.Find("dibudaohang/help").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The gift icon and the red badge are decided independently: the gift icon by the guild gift
    /// count, the badge by UI_AllianceMain.GetAllRedPoint.
    /// </summary>
    public void RefreshGuildTips()
    {
        int tipNum = UI_AllianceMain.GetAllRedPoint();
        if (PlayerData.GetGuildGiftsNum() > 0)
        {
            transform.Find("dibudaohang/anniu/lianmeng/gift").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("dibudaohang/anniu/lianmeng/gift").gameObject.SetActive(false);
        }
        if (tipNum > 0)
        {
            transform.Find("dibudaohang/anniu/lianmeng/hong").gameObject.SetActive(true);
            // Counts above 99 display as "99". For example, 150 shows "99" and 42 shows "42".
            transform.Find("dibudaohang/anniu/lianmeng/hong/shuliangg").GetComponent<UILabel>().text = (tipNum <= 99) ? (tipNum.ToString()) : ("99");
        }
        else
        {
            transform.Find("dibudaohang/anniu/lianmeng/hong").gameObject.SetActive(false);
        }
    }

    public void RefreshBuildingTips()
    {
        int cnt = PlayerData.GetBuildingRedPointNum();
        if (cnt > 0)
        {
            transform.Find("dibudaohang/anniu/jianzhu/hong").gameObject.SetActive(true);
            transform.Find("dibudaohang/anniu/jianzhu/hong/shuliangg").GetComponent<UILabel>().text = (cnt <= 99) ? (cnt.ToString()) : ("99");
        }
        else
        {
            transform.Find("dibudaohang/anniu/jianzhu/hong").gameObject.SetActive(false);
        }
    }

    public void RefreshMailTips()
    {
        // Sums the first four UnreadMailCnt slots, so that array must hold at least four entries.
        int count = PlayerData.UnreadMailCnt[0] + PlayerData.UnreadMailCnt[1] + PlayerData.UnreadMailCnt[2] + PlayerData.UnreadMailCnt[3];
        if (count > 0)
        {
            transform.Find("dibudaohang/anniu/youjian/hong").gameObject.SetActive(true);
            transform.Find("dibudaohang/anniu/youjian/hong/shuliangg").GetComponent<UILabel>().text = (count <= 99) ? (count.ToString()) : ("99");
        }
        else
        {
            transform.Find("dibudaohang/anniu/youjian/hong").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the task marker if any task has status HAVE_GOT. The loop stops at the first match; an
    /// empty TaskList hides the marker.
    /// </summary>
    public void RefreshTaskTip2()
    {
        bool isShow = false;
        int i;
        for (i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].status == (int)TaskStatus.HAVE_GOT)
            {
                isShow = true;
                break;
            }
        }
        UnityEngine.GameObject obj = transform.Find("dibudaohang/anniu/renwu/gantan").gameObject;
        if (isShow)
        {
            obj.SetActive(true);
            // Loops forever: 0.2 s to 3 units above the rest point, then 0.3 s to 3 units below
            // it, so the marker swings across a 6-unit span around m_gantanPos.
            iAction.AddAction(obj, new ActionForever(
                                    new ActionSequence(
                                new ActionAcceleratedMoveTo(0.2f, m_gantanPos + new Vector3(0, 3, 0), false),
                                        new ActionAcceleratedMoveTo(0.3f, m_gantanPos - new Vector3(0, 3, 0), true)
                                    )));
        }
        else
        {
            obj.SetActive(false);
        }
    }

	public int GetCurType()
	{
		return m_CurType;
	}

	/// <summary>
	/// Entries must be queued before Init for types that read m_InitParam, in the positional order
	/// that case expects.
	/// </summary>
	public void AddInitParam(string param)
	{
		m_InitParam.Add(param);
	}

	/// <summary>
	/// Returns immediately. The frame switch happens over later frames in a coroutine on this
	/// component, so it stops if this GameObject is disabled or destroyed.
	/// </summary>
	public void Init(int type, Action callback = null)
	{
		StartCoroutine(initFrame(type, callback));
	}

	/// <summary>
	/// True if the current type is 0 or a UI_Main_New exists. The found object is tested through
	/// UnityEngine.Object's implicit bool conversion.
	/// </summary>
	bool checkIsMain()
	{
		if (m_CurType == 0 || UIFactory.FindUI<UI_Main_New>())
		{
			return true;
		}

		return false;
	}
	
	bool checkIsExpe()
	{
		if (m_CurType == 2 || UIFactory.FindUI<UI_ExpeditionMain>())
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Opens the frame for type and waits until it reports loaded, and only then records it as
	/// current. Each case sets iswait and hands the Create helper a loaded callback and a close
	/// callback that destroys the previous frame via closeCurFrame.
	/// </summary>
	IEnumerator initFrame(int type, Action callback = null)
	{
		UIFactory.DestoryUIBg(gameObject);
		// Only when crossing between the two home scenes is UIDepth reset to 3, before SetDepth
		// below runs on the bar.
		if ((type == 0 && checkIsExpe()) || (type == 2 && checkIsMain()))
		{
			UIFactory.UIDepth = 3;
		}
		
			//播放主页音乐
			if (type != 2)
			{
				// For every type except 2, makes sure "cityoneshot" is playing. If nothing is
				// playing it starts at once. If another clip is playing it fades to volume 0 over
				// 2 seconds and then switches; if that clip is already playing, nothing changes.
				AudioSource bgmSource = CoroutineHost.GetCoroutineHost().AudioSourceBGM;
				if (bgmSource.clip == null)
				{
					UITool.PlayBgm("cityoneshot");
				}
				else
				{
					if (bgmSource.clip.name != "cityoneshot")
					{
						iAction.AddAction(bgmSource.gameObject, new ActionSequence(
							new ActionAudioFade(2, bgmSource, 0),
							new ActionCallback(delegate {							
								UITool.PlayBgm("cityoneshot");
							})));
					}
				}
			}
		
		// Runs after any depth reset above, so the bar's depth is based on the reset UIDepth
		// value.
		UIFactory.SetDepth(gameObject);
		
		switch (type)
		{
			case 0:
				iswait = true;
				// Going home clears the UI stack before the main frame opens.
				PlayerData.UIStackClear();
				bool waitCloud = false;
				// The cloud plays only when the last home was the expedition (2) and the login
				// screen is gone. The loop blocks until the animation's callback clears waitCloud.
				if (m_CurType2 == 2 && UIFactory.FindUI<UI_Login>() == null)
				{
					waitCloud = true;
					UI_CloudAnim.Create(()=>{
						waitCloud = false;
					});
				}
				while (waitCloud)
				{
					yield return null;
				}
				
				UI_Main_New mainUI = UIFactory.FindUI<UI_Main_New>();
				
				// An existing main UI is reused: the callback runs, task tips are destroyed, and
				// one frame passes. Then iswait is cleared, the previous frame is closed, and the
				// main UI is reinitialised.
				if (mainUI != null)
				{
					if (callback != null)
					{
						callback();
					}
					UIFactory.DestroyUI<UI_Tasktips>();
					
					yield return null;

					iswait = false;
					closeCurFrame(m_CurType, type);
					UI_CloudAnim cui = UIFactory.FindUI<UI_CloudAnim>();
					if (cui != null)
					{
						// Set on any cloud animation still present, after the previous frame's
						// close has been started.
						cui.m_StartAnim = true;
					}
					mainUI.Init();
					mainUI.Refreshdaoyu();
				}
				else
				{
					// The first callback fires when the new main UI has loaded and the second when
					// the previous frame may be closed, so the close can happen after the loaded
					// step.
					UI_Main_New.CreateMainUI(delegate()
					{
						UIFactory.SetDepth(gameObject.transform.Find("dibudaohang").gameObject);
						if (callback != null)
						{
							callback();
						}
						iswait = false;
						
						
					}, () => {
						
						closeCurFrame(m_CurType, type);
						UI_CloudAnim cui = UIFactory.FindUI<UI_CloudAnim>();
						if (cui != null)
						{
							cui.m_StartAnim = true;
						}
					});
				}
				// On the main home the bar hides zhudao and shows zhengzhan. Case 2 does the
				// reverse, so only the other home's button is offered.
				transform.Find("dibudaohang/anniu/zhudao").gameObject.SetActive(false);
				transform.Find("dibudaohang/anniu/zhengzhan").gameObject.SetActive(true);
				
				RefreshMailTips();
                RefreshGuildTips();
				
				if (UIFactory.FindUI<UI_Tasktips>() != null)
				{
					UIFactory.DestroyUI<UI_Tasktips>();
				}
				break;
			case 1:
				iswait = true;
				UI_FleetMain.CreateFleetMain (()=>
						{
							UIFactory.FindUI<UI_FleetMain>().Init(1, UI_FleetMain.CreateData());
							if (callback != null)
								{
									callback();
								}
							iswait = false;
						}, ()=>{
							closeCurFrame(m_CurType, type);
						});
				break;
			// Unlike case 0, the cloud here depends only on the last home being main (0), not on
			// the login screen being absent.
			case 2:
				iswait = true;
				PlayerData.UIStackClear ();
				bool waitCloud2 = false;
				if (m_CurType2 == 0)
				{
					waitCloud2 = true;
					UI_CloudAnim.Create(()=>{
						waitCloud2 = false;
					});
				}
				while (waitCloud2)
				{
					yield return null;
				}
				
				UI_ExpeditionMain expeditionui = UIFactory.FindUI<UI_ExpeditionMain>();
				if (expeditionui != null)
				{
					if (callback != null)
					{
						callback();
					}
					yield return null;
					iswait = false;
					expeditionui.refreshRes();
					closeCurFrame(m_CurType, type);
					UI_CloudAnim cui = UIFactory.FindUI<UI_CloudAnim>();
					if (cui != null)
					{
						cui.m_StartAnim = true;
					}
					
				} else {
					
					// Opens the expedition centred on the main island's coordinates, so IslandList
					// must contain MainLandIndex.
					UI_ExpeditionMain.CreateExpeditionMain(PlayerData.IslandList[PlayerData.MainLandIndex].x, PlayerData.IslandList[PlayerData.MainLandIndex].y, delegate() {
						
						UIFactory.SetDepth(gameObject.transform.Find("dibudaohang").gameObject);
						if (callback != null) {
							callback();
						}
						iswait = false;
					}, () => {
						
						closeCurFrame(m_CurType, type);
						UI_CloudAnim cui = UIFactory.FindUI<UI_CloudAnim>();
						if (cui != null) {
							cui.m_StartAnim = true;
						}
					});
				}
				transform.Find("dibudaohang/anniu/zhudao").gameObject.SetActive(true);
				transform.Find("dibudaohang/anniu/zhengzhan").gameObject.SetActive(false);
				RefreshMailTips();
                RefreshGuildTips();
				
				if (UIFactory.FindUI<UI_Tasktips>() != null)
				{
					UIFactory.DestroyUI<UI_Tasktips>();
				}
				break;
			case 3:
				iswait = true;
				UI_Building_New.OpenUIBuildingNew(UI_Building1.GetBuilding1Data(0), ()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			// With no alliance info the rank list opens. If a callback was given it runs in place
			// of CreateData, and only the CreateData path clears iswait and closes the previous
			// frame.
			case 4:
				iswait = true;
				if (PlayerData.MyAlliance.info == null)
				{
					UI_AllianceRank.Create(()=>{
						if (callback == null)
						{
							UI_AllianceRank.CreateData(1, ()=>{
								closeCurFrame(m_CurType, type);
								iswait = false;
							});
						}
						else
						{
							callback();
						}
					});
				}
				else
				{
					UI_AllianceMain.Create(()=>{
						iswait = false;
					}, ()=>{closeCurFrame(m_CurType, type);});
				}
				break;
			case 5:
				iswait = true;
				UI_Tech_New.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 6:
				iswait = true;
				UI_Factory01.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			// No frame is created. initFrame records type 7 as soon as iswait is false.
			case 7:
				break;
			// Sets iswait with no frame behind it, so initFrame waits here until the public
			// closeCurFrame(int) clears it.
			case 8:
				iswait = true;
				break;
			case 9:
				iswait = true;
				UI_MailMain.CreateMailMain(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 10:
				iswait = true;
				UI_MainPop1.CreateMainPop1(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 11:
				iswait = true;
				UI_Storage.CreateStorage(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 12:
				iswait = true;
				UI_Shop_New.Create(()=>{
					iswait = false;
					if (callback != null)
					{
						callback();
					}
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 13:
				iswait = true;
				UI_SecretShop.CreateFrame(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 14:
				iswait = true;
				UI_Task.Create(UI_Task.CreateData(), ()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, () => {
					closeCurFrame(m_CurType, type);
				});
				break;
			// The chat callback neither clears iswait nor closes the previous frame. initFrame
			// keeps waiting until the public closeCurFrame(int) runs.
			case 15:
				iswait = true;
				UI_MainChat.Create(()=>{
					if (callback != null)
					{
						callback();
					}
				});
				break;
			case 16:
				iswait = true;
				UI_Friend.Create(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 17:
				iswait = true;
				UI_MainPopup2.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			// Chooses the hero page. HERO_CALL is used if the player has any captain, or if some
			// unowned hero of quality 1 or lower has its UpQualityItem "id|count" requirement met.
			// For example, "1001|5" with 5 of item 1001 held selects HERO_CALL; otherwise
			// HERO_HELP stays.
			case 18:
				iswait = true;
				int heroPage = (int)UI_Hero.HERO_PAGE.HERO_HELP;
				
				bool isshowzhaomu = false;
				if (PlayerData.CaptainList.Count > 0)
				{
					isshowzhaomu= true;
				}
				else
				{
					List<HerosDB> herosDB = GameLocalData.GetHerosDBList();
					for(int i = 0; i < herosDB.Count ; i++)
					{
						if(herosDB[i].Quality > 1)
							continue;
						
						Captain cp = PlayerData.GetCaptainByTid(herosDB[i].Id);
						
						if(cp == null)
						{
							// "|"[0] is the char '|'. The field needs at least two parts that
							// parse as ints, or int.Parse throws.
							string[] m_arr = herosDB[i].UpQualityItem.Split("|"[0]);
							if(PlayerData.GetItemInfoCnt(int.Parse(m_arr[0])) >= int.Parse(m_arr[1]))
							{
								isshowzhaomu = true;
								break;
							}
						}
					}
				}
				
				if (isshowzhaomu)
				{
					heroPage = (int)UI_Hero.HERO_PAGE.HERO_CALL;
				}
				
				UI_Hero.Create(heroPage, ()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 19:
				iswait = true;
				UI_CaptainProtecter.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
				closeCurFrame(m_CurType, type);
				});
				break;
			case 20:
				iswait = true;
				UI_Hospital.Create(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case 21:
				iswait = true;
				UI_Warning.Create(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_Rank1:
				iswait = true;
				UI_Rank1.Create(()=>{
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			// m_InitParam[0] equal to 1 means one int argument at [1]. Any other value means a
			// long at [1] and an int at [2].
			case (int)FrameType.UI_Protecter1:
				iswait = true;
				if (int.Parse(m_InitParam[0]) == 1)
				{
					UI_Protecter1.OpenUIProtecter1(int.Parse(m_InitParam[1]), ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				else
				{
					UI_Protecter1.OpenUIProtecter1(long.Parse(m_InitParam[1]), int.Parse(m_InitParam[2]), ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				// The values were already parsed into the call, so clearing here does not affect
				// the frame being opened.
				m_InitParam.Clear();
				break;
			// A single callback both clears iswait and closes the previous frame, so the close
			// follows the load directly.
			case (int)FrameType.UI_Vip:
				iswait = true;
				UI_Vip.OpenUIVip(()=>{
					iswait = false;
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_Rank2:
				iswait = true;
				UI_Rank2.Create(()=>{
					iswait = false;
					if (callback != null)
					{
						callback();
					}
					closeCurFrame(m_CurType, type);
				});
				break;
			// With a callback, that callback replaces creating the member list, and iswait is not
			// cleared on this path.
			case (int)FrameType.UI_AllianceMember:
				iswait = true;
				if (callback != null)
				{
					callback();
				}
				else
				{
					UI_AllianceMember.Create(0, int.MaxValue, ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				break;
			case (int)FrameType.UI_AllianceHelp:
				iswait = true;
				UI_AllianceHelp.OpenUIAllicanceHelp(()=>{
					iswait = false;
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_AllianceSetting:
				iswait = true;
				UI_AllianceSetting.Create(PlayerData.MyAlliance.post, ()=>{
					iswait = false;
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_AllianceOtherInfo:
				iswait = true;
				// Five queued entries select the overload taking two trailing floats. Otherwise
				// four ints are parsed, so at least four entries must be queued.
				if (m_InitParam.Count == 5)
				{
					UI_AllianceOtherInfo.Create(long.Parse(m_InitParam[0]), int.Parse(m_InitParam[1]), int.Parse(m_InitParam[2]), float.Parse(m_InitParam[3]), float.Parse(m_InitParam[4]), ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				else
				{
					UI_AllianceOtherInfo.Create(long.Parse(m_InitParam[0]), int.Parse(m_InitParam[1]), int.Parse(m_InitParam[2]), int.Parse(m_InitParam[3]), ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				m_InitParam.Clear();
				break;
			case (int)FrameType.UI_MailChat:
				iswait = true;
				// Two entries mean a long and a string; otherwise only the first string entry is
				// used.
				if (m_InitParam.Count == 2)
				{
					UI_MailChat.Create(long.Parse(m_InitParam[0]), m_InitParam[1], ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				else
				{
					UI_MailChat.Create(m_InitParam[0], ()=>{
						iswait = false;
						closeCurFrame(m_CurType, type);
					});
				}
				m_InitParam.Clear();
				break;
			case (int)FrameType.UI_SevenDayActivty:
				iswait = true;
				UI_SevenDayActivty.OpenUISevenDayActivty( ()=>{
					iswait = false;
					closeCurFrame(m_CurType, type);
				});
				// This frame reads no entries, but any queued parameters are discarded here.
				m_InitParam.Clear();
				break;
			case (int)FrameType.UI_jingjikeji:
				iswait = true;
				UI_jingjikeji.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_FYKeji:
				iswait = true;
				UI_FYKeji.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_WarkEJI:
				iswait = true;
				UI_WarkEJI.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_GONGYEKEji:
				iswait = true;
				UI_GONGYEKEji.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_FYBuild:
				iswait = true;
				UI_FYBuild.Create(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_SevenDayShop:
				iswait = true;
				UI_SevenDayShop.OpenUISevenDayShop(()=>{
					if(callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
			case (int)FrameType.UI_RelicMain:
				iswait = true;
				// Reads three int entries in order; fewer than three throws before anything opens.
				UI_RelicMain.OpenUIRelicMain(int.Parse(m_InitParam[0]), int.Parse(m_InitParam[1]), int.Parse(m_InitParam[2]), ()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				}, ()=>{
					closeCurFrame(m_CurType, type);
				});
				m_InitParam.Clear();
				break;
			case (int)FrameType.UI_CityBuffList:
				iswait = true;
				UI_CityBuffList.OpenUICityBuffList(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
				} ,()=>{
					closeCurFrame(m_CurType, type);
				});
				break;
		// As with UI_Vip, one callback covers both the loaded and close steps.
		case (int)FrameType.UI_Recharge:
				iswait = true;
				UI_Recharge.OpenUIRecharge(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
					closeCurFrame(m_CurType, type);
				} );
				break;
		case (int)FrameType.UI_Gifts:
				iswait = true;
				UI_Gifts.OpenUIGifts(()=>{
					if (callback != null)
					{
						callback();
					}
					iswait = false;
					closeCurFrame(m_CurType, type);
				} );
				break;
			case (int)FrameType.UI_AllianceGifts:
				iswait = true;
				UI_AllianceGifts.OpenUISevenDayActivty(()=>{
					if(callback != null)
					{
						callback();
					}
					iswait = false;
					closeCurFrame(m_CurType, type);
				} );
				break;
		}
		
		// 等待打开当前页面
		while (iswait)
			yield return null;

		// The home tracker changes only for types 0 and 2. Every other type updates just
		// m_CurType, so m_CurType2 still remembers which home was left.
		if (type == 2 || type == 0)
		{
			m_CurType2 = type;
		}

		m_CurType = type;



	}


	/// <summary>
	/// Last home scene type, as recorded by initFrame.
	/// </summary>
	public int GetCurType2()
	{
		return m_CurType2;
	}

	// 关闭打开的页面
	public void closeCurFrame(int type2)
	{
		// Closes the current frame toward type2 and clears iswait. This is what ends the wait for
		// cases that set iswait without clearing it, such as 8 and 15.
		closeCurFrame(m_CurType, type2);
		iswait = false;
	}

	/// <summary>
	/// Deferred through a coroutine, so callers inside a Create callback return before anything is
	/// destroyed.
	/// </summary>
	private void closeCurFrame(int type, int type2)
	{
		StartCoroutine(_closeCurFrame(type, type2));
	}

	/// <summary>
	/// Does nothing when the old and new types match. Otherwise it waits one frame, prepares the
	/// home scene if one is being entered, and destroys the old frame by its type.
	/// </summary>
	private IEnumerator _closeCurFrame(int type, int type2)
	{
		if(type != type2)
		{
			yield return null;
			// Entering either home turns the scene camera back on, and the expedition frame also
			// refreshes.
			if (type2 == 2 || type2 == 0)
			{
				UIFactory.GetSceneCamera().gameObject.SetActive(true);
				if (type2 == 2)
				{
					UI_ExpeditionMain ui = UIFactory.FindUI<UI_ExpeditionMain>();
					if (ui != null)
					{
						ui.refreshFrame();
					}
				}
			}

			if(checkIsMain() && type2 == 2)
			{
				UIFactory.DestroyUI<UI_Main_New>();
			}
			
			if(checkIsExpe() && type2 == 0)
			{
			}
			
			
			switch (type) 
			{
				// Leaving main records UI_Main_New with AddLastUI. It is destroyed only when going
				// to the expedition; otherwise it is kept and the scene camera is turned off.
				case 0:
					UITool.AddLastUI<UI_Main_New>();
					if(type2 == 2)
					{
						UIFactory.DestroyUI<UI_Main_New>();
					}
					else
					{
						UIFactory.GetSceneCamera().gameObject.SetActive(false);
					}
					break;
				case 1:
					UIFactory.DestroyUI<UI_FleetMain>();
					break;
				// Mirror of case 0 for the expedition, which is destroyed only when going to the
				// main home.
				case 2:
					UITool.AddLastUI<UI_ExpeditionMain>();
					if(type2 == 0)
					{
						UIFactory.DestroyUI<UI_ExpeditionMain>();
					}
					else
					{
						UIFactory.GetSceneCamera().gameObject.SetActive(false);
					}
					break;
				case 3:
					UIFactory.DestroyUI<UI_Building_New>();
					break;
				case 4:
                    // Case 4 may have opened either the rank list or the alliance main, so both
                    // are checked and destroyed.
                    if (UIFactory.FindUI<UI_AllianceRank>() != null)
					{UIFactory.DestroyUI<UI_AllianceRank>();}
					if (UIFactory.FindUI<UI_AllianceMain>() != null)
					{UIFactory.DestroyUI<UI_AllianceMain>();}
					break;
				case 5:
					UIFactory.DestroyUI<UI_Tech_New>();
					break;
				// The factory's unlock and detail frames are destroyed together with the factory
				// frame.
				case 6:
					UIFactory.DestroyUI<UI_Factory01>();
					UIFactory.DestroyUI<UI_FactoryUnlock>();
					UIFactory.DestroyUI<UI_FactoryDetail>();
					break;
				case 7:
					break;
				case 8:
					break;
				case 9:
					UIFactory.DestroyUI<UI_MailMain>();
					break;
				case 10:
					UIFactory.DestroyUI<UI_MainPop1>();
					break;
				case 11:
					UIFactory.DestroyUI<UI_Storage>();
					break;
				case 12:
					UIFactory.DestroyUI<UI_Shop_New>();
					break;
				case 13:
					UIFactory.DestroyUI<UI_SecretShop>();
					break;
				case 14:
					UIFactory.DestroyUI<UI_Task>();
					break;
				case 15:
					UIFactory.DestroyUI<UI_MainChat>();
					break;
				case 16:
					UIFactory.DestroyUI<UI_Friend>();
					break;
				case 17:
					UIFactory.DestroyUI<UI_MainPopup2>();
					break;
				case 18:
					UIFactory.DestroyUI<UI_Hero>();
					break;
				case 19:
					UIFactory.DestroyUI<UI_CaptainProtecter>();
					break;
				case 20:
					UIFactory.DestroyUI<UI_Hospital>();
					break;
				case 21:
					UIFactory.DestroyUI<UI_Warning>();
					break;
				case (int)FrameType.UI_Rank1:
					UIFactory.DestroyUI<UI_Rank1>();
					break;
				case (int)FrameType.UI_Protecter1:
					UIFactory.DestroyUI<UI_Protecter1>();
					break;
				case (int)FrameType.UI_Vip:
					UIFactory.DestroyUI<UI_Vip>();
					break;
				case (int)FrameType.UI_Rank2:
					UIFactory.DestroyUI<UI_Rank2>();
					break;
				case (int)FrameType.UI_AllianceMember:
					UIFactory.DestroyUI<UI_AllianceMember>();
					break;
				case (int)FrameType.UI_AllianceHelp:
					UIFactory.DestroyUI<UI_AllianceHelp>();
					break;
				case (int)FrameType.UI_AllianceSetting:
					UIFactory.DestroyUI<UI_AllianceSetting>();
					break;
				case (int)FrameType.UI_AllianceOtherInfo:
					UIFactory.DestroyUI<UI_AllianceOtherInfo>();
					break;
				case (int)FrameType.UI_MailChat:
					UIFactory.DestroyUI<UI_MailChat>();
					break;
				case (int)FrameType.UI_SevenDayActivty:
					UIFactory.DestroyUI<UI_SevenDayActivty>();
					break;
				case (int)FrameType.UI_jingjikeji:
					UIFactory.DestroyUI<UI_jingjikeji>();
					break;
				case (int)FrameType.UI_FYKeji:
					UIFactory.DestroyUI<UI_FYKeji>();
					break;
				case (int)FrameType.UI_WarkEJI:
					UIFactory.DestroyUI<UI_WarkEJI>();
					break;
				case (int)FrameType.UI_GONGYEKEji:
					UIFactory.DestroyUI<UI_GONGYEKEji>();
					break;
				case (int)FrameType.UI_FYBuild:
					UIFactory.DestroyUI<UI_FYBuild>();
					break;
				case (int)FrameType.UI_SevenDayShop:
					UIFactory.DestroyUI<UI_SevenDayShop>();
					break;
				case (int)FrameType.UI_RelicMain:
					UIFactory.DestroyUI<UI_RelicMain>();
					break;
				case (int)FrameType.UI_CityBuffList:
					UIFactory.DestroyUI<UI_CityBuffList>();
					break;
				case (int)FrameType.UI_Recharge:
					UIFactory.DestroyUI<UI_Recharge>();
					break;
				case (int)FrameType.UI_Gifts:
					UIFactory.DestroyUI<UI_Gifts>();
					break;
				case (int)FrameType.UI_AllianceGifts:
					UIFactory.DestroyUI<UI_AllianceGifts>();
					break;
			}
		}
	}

	private void OnHelpAllClick(GameObject cObj)
	{
		// Runs the help-all request on this component. On success it refreshes help data and shows
		// the "guildhelpallsucc" text on the host object.
		StartCoroutine (NetCmd.ProcessGuildHelpAll (() => {
			UI_AllianceHelp.UpdateHelpData ();
			UI_Tips.MessageHint ((CoroutineHost.GetCoroutineHost()).gameObject, GameLocalData.GetLocalText ("guildhelpallsucc"));
		}));
	}
}
