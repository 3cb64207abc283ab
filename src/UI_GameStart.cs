/*
 * Takes the game from a cold launch to a logged-in session with all data loaded. Awake loads saved
 * settings and calls startGame, which clears open windows and runs startGameSys on a coroutine
 * host. startGameSys reads the version and platform files, asks the gate server for update info
 * and runs the update check. It then waits for the platform login to supply a user id, logs in
 * over HTTP to get the TCP address, and reconnects until TCP succeeds. Login starts the network
 * thread and initGame, which loads local assets, does the TCP handshake and login, and pulls
 * player data. Static counters, raised by each fetch coroutine as it finishes, drive the login
 * screen's loading bar from 3 to 83.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UI_GameStart : MonoBehaviour
{
	/// <summary>
	/// Set once the server has been sent GameAction(1). Being static, it keeps its value when
	/// startGame runs again, so that action is sent at most once per process.
	/// </summary>
	public static bool gameStart = false;
	/// <summary>
	/// The GameObject carrying this component. GetServer destroys it after creating the bottom bar
	/// UI.
	/// </summary>
	private static GameObject instance;
	/// <summary>
	/// Read from Platform.txt with CR, LF and spaces removed. It is sent in the version request,
	/// the HTTP login form and the platform TCP login.
	/// </summary>
	public static string platform;
	
	/// <summary>
	/// Nothing in this class assigns these three. startGameSys polls each frame until userid is
	/// non-empty, and LoginHttp then posts all three.
	/// </summary>
	public static string userid = "";
	public static string sign = "";
	public static string openid = "";
	
	public static string DEFAULKEY = "YOUR_DEFAULT_KEY";
	/// <summary>
	/// Starts at 1 and is replaced by sbean.serverId from a successful HTTP login, before
	/// login(userid) sends it.
	/// </summary>
	public static int serverid = 1;
	/// <summary>
	/// These three are cleared at each startup and filled from the getVersion response. They are
	/// then handed to the login screen's CheckUpdate.
	/// </summary>
	public static string rootPath = "";
	public static string serverVer = "";
	public static string appUpdatePath = "";
	
	/// <summary>
	/// Counts finished local loaders. LoadData waits until all four have added one.
	/// </summary>
	private static int LoadDataNum;
	/// <summary>
	/// Must equal the number of coroutines GetServerData starts that each add one to ServerNum,
	/// which is 33. A different value either keeps the wait loop running forever or ends it before
	/// every fetch is done.
	/// </summary>
	private static int ServerNumMax = 33;
	private static int ServerNum;
	
	/// <summary>
	/// Same rule for the eight per-island fetches that getIslandInfo(long) starts, each of which
	/// adds one to getIslandInfoNum.
	/// </summary>
	private static int getIslandInfoNumMax = 8;
	private static int getIslandInfoNum;

	private void Awake()
	{
		// Set first because the settings path read below is built from it.
		MemTools.s_MemPath = Application.persistentDataPath;
		AssetBundleManage.Init();
        instance = this.gameObject;

        // Only the first line is parsed as JSON. A missing file, an empty list or an empty first
        // line all fall back to a default GameSetting.
        List<string> tmpStringList = MemTools.ReadLinesFromFile(MemTools.s_MemPath + "/gamesetting.txt");
        if (tmpStringList != null && tmpStringList.Count > 0 && tmpStringList[0] != string.Empty)
        {
            PlayerData.gameSetting = GameJson.ToObject<GameSetting>(tmpStringList[0]);
            
        }
        else
        {
            PlayerData.gameSetting = new GameSetting();
        }

		// The startup flow begins here in Awake, before Start has set the frame rate.
		startGame();
    }
    
    void Start()
	{
		// Caps rendering at 30 frames per second and hides the text field that shows above the
		// mobile keyboard.
		Application.targetFrameRate = 30;
		TouchScreenKeyboard.hideInput = true;
	}

    void Update()
    {
		
	}

    public static void startGame()
    {
		// The coroutine host is destroyed before a new one is requested. A repeated call therefore
		// starts startGameSys on a host obtained after the teardown.
		CoroutineHost.DestroyCoroutineHost();
        CoroutineHost.GetCoroutineHost().StartCoroutine(startGameSys());
    }
    private static IEnumerator startGameSys()
	{
		//清屏
		GameObject uiroot = GameObject.Find("UI Root");
		// Matching children are gathered first and destroyed in a second pass. Destroying while
		// indexing through childCount could shift the indices and skip siblings.
		List<GameObject> destoryObj = new List<GameObject>();
		for (int i = 0; i < uiroot.transform.childCount; i++)
		{
			Transform child = uiroot.transform.GetChild(i);
			if (child.name.Contains("UI_"))
			{
				destoryObj.Add(child.gameObject);
			}
		}
		for (int i = 0; i < destoryObj.Count; i++)
		{
			UIFactory.DestroyUI(destoryObj[i].name);
		}
		// Depth restarts at 1 because every UI_ window is gone, and the login screen is the first
		// window created on top.
		UIFactory.UIDepth = 1;
		UI_Login.CreateLogin1(() => { });
		string url = string.Empty;
		WWW www = null;
		// Setting.txt holds the client version. CR, LF and spaces are stripped so a trailing
		// newline never reaches the server. If the fetch fails, VerCtrl.Version keeps whatever
		// value it had.
		url = AssetBundleManage.GetAssetBundlePathUrl("Setting.txt");
		www = new WWW(url);
		yield return www;
		if (www != null && www.error == null)
		{
			VerCtrl.Version = www.text;
			VerCtrl.Version = VerCtrl.Version.Replace("\r", string.Empty);
			VerCtrl.Version = VerCtrl.Version.Replace("\n", string.Empty);
			VerCtrl.Version = VerCtrl.Version.Replace(" ", string.Empty);
		}
		else
		{
			Debug.Log(www.error);
		}

		www.Dispose();
		// Platform.txt is read and cleaned the same way into platform.
		url = AssetBundleManage.GetAssetBundlePathUrl("Platform.txt");
		www = new WWW(url);
		yield return www;

		if (www != null && www.error == null)
		{
			platform = www.text;
			platform = platform.Replace("\r", string.Empty);
			platform = platform.Replace("\n", string.Empty);
			platform = platform.Replace(" ", string.Empty);
		}
		else
		{
			Debug.Log(www.error);
		}
		
		www.Dispose();
		
		// Cleared so a restart cannot reuse values from a previous run. GetUpdateInfo only returns
		// after it has filled them.
		rootPath = string.Empty;
		serverVer = string.Empty;
		appUpdatePath = string.Empty;
		
		int retryTimes = 0;
		// GetUpdateInfo retries itself until the gate answers, so startup blocks here until update
		// info exists.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(GetUpdateInfo(retryTimes));

		// Loads the Json text assets and local language data ahead of the update check. LoadData
		// loads the Json assets again later, inside initGame.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(LoadDataLang());

		// Polls frame by frame until the login screen created by CreateLogin1 can be found, then
		// uses it for the update check and progress display.
		while (UIFactory.FindUI<UI_Login>() == null)
		{
			yield return null;
		}
		UI_Login uiLogin = UIFactory.FindUI<UI_Login>();
		uiLogin.SetNetUpdate(true);
		Debug.Log(" update check ");
		// Runs the update check with the version and paths from the gate, and continues only after
		// it completes.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(uiLogin.CheckUpdate(0, serverVer, rootPath, appUpdatePath));
		
		// After the plugin login is started, this loop waits for any number of frames until userid
		// is set from outside this class.
		MoblieInterFace.PluginLogin();
		while (userid == string.Empty)
		{
			yield return null;
		}
		
		retryTimes = 0;
		// Blocks until the HTTP login succeeds. On a rejected login it never returns, so the steps
		// below do not run.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(LoginHttp(retryTimes));
		
		uiLogin.SetAllProc(0, GameLocalData.GetRandomLoadingTip(), false);
		
		// Started without yielding, so it runs alongside the TCP connection loop.
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.UnLoginTime(string.Empty));
		
		bool actionNet = false;
		// Each pass starts a connect attempt and waits until one of the two callbacks sets
		// actionOver. Success sets actionNet and ends the loop; failure starts a new attempt at
		// once, with no delay.
		while (!actionNet)
		{
			bool actionOver = false;
			TcpConnector.Connect(() => { 
				actionOver = true;
				actionNet = true; 
			},() => {
				actionOver = true;
				actionNet = false;
            });
			
			float time1 = Time.realtimeSinceStartup;
			//长连接
			while (!actionOver)
			{
				yield return null;
			}
			//上面设置 actionNet 返回值
		}
		
		uiLogin.SetAllProc(3, uiLogin.GetTips(), true);
		// Only reached after a successful TCP connection.
		Login();
	}


	public static void Login()
	{
		// TcpConnector.CmdResponseThread runs on a thread from ThreadManger, started before
		// initGame begins on the net coroutine host.
		ThreadManger.tm.StartNetThread(() => {
			TcpConnector.CmdResponseThread();
		});
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(initGame(userid));
	}
    private static IEnumerator LoginHttp(int retry)
    {
		Debug.Log(" update begin ");
		string httpip = string.Empty;
		string port = string.Empty;
		// url2.txt holds the gate host on its first line and the port on its second. The host has
		// CR removed. If the file cannot be read, both stay empty and the request below goes to an
		// empty host and port.
		string url = AssetBundleManage.GetAssetBundlePathUrl("url2.txt");
		var www = new WWW(url);
		yield return www;
		if (www != null && www.error == null)
		{
			string[] accountList = www.text.Split('\n');
			httpip = accountList[0];
			httpip = httpip.Replace("\r", string.Empty);
			port = accountList[1];
		}
		WWWForm param = new WWWForm();
		// The time field carries Time.frameCount as a string, not a clock time.
		string timeStr = Time.frameCount.ToString();
		Debug.LogError("openId: " + openid);
		param.AddField("platform", platform);
		param.AddField("version", VerCtrl.Version);
		param.AddField("user_name", userid);
		param.AddField("time", timeStr);
		param.AddField("sign", sign);
		param.AddField("openId", openid);

		// Posts the six fields to /gate/kdLogin on the host and port read above.
		www = new WWW("http://" + httpip + ":" + port + "/gate/kdLogin", param);
		yield return www;
        
        if (www != null && www.error == null)
		{
			Debug.LogError("LoginBean: " + www.text);
			LoginBean loginData = GameJson.ToObject<LoginBean>(www.text);
            // An errorCode of 1 is treated as success. The TCP address and server id for the rest
            // of startup come from sbean.
            if (loginData.errorCode == 1)
			{
				TcpConnector.IP = loginData.sbean.ip;
				TcpConnector.Port = loginData.sbean.port;
				serverid = loginData.sbean.serverId;
			}
			else
			{
				Debug.LogError("http err : " + loginData.errorCode);
				// Any other code shows a popup with the text from GetErrDes, and its button quits
				// the application. The coroutine then yields forever, so startGameSys never moves
				// on.
				UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, GameLocalData.GetErrDes(loginData.errorCode), string.Empty, () =>{
					Application.Quit(); }, 0));
				while (true)
				{
					yield return null;
				}
			}
			// Removes any NetBreak popup left by earlier failed attempts once a response parses.
			if (UIFactory.FindUI<UI_CommonPopup>() != null)
			{
				UIFactory.DestroyUI<UI_CommonPopup>();
			}
		}
		else
		{
			Debug.LogError("http err : " + www.error);
			// The popup appears from the sixth failure on (retry 5). It is not stacked if a common
			// popup is already showing.
			if (retry > 4 && UIFactory.FindUI<UI_CommonPopup>() == null)
			{
				UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, GameLocalData.GetLocalText("NetBreak"), string.Empty, () =>
				{}, 0));
			}
			// Integer division sets the delay. Retries 0 and 1 wait 3 seconds, 2 and 3 wait 2, and
			// 4 and 5 wait 1. From 6 on the expression is 0 or negative, so the fallback waits 1
			// second.
			if (3 - retry / 2 > 0)
			{
				yield return new WaitForSeconds(3 - retry / 2);
			}
			else
			{
				yield return new WaitForSeconds(1);
			}
			// Retries recurse, and each level yields on the next. The caller resumes only when
			// some attempt succeeds, and the chain grows one level per failure.
			yield return CoroutineHost.GetCoroutineHost().StartCoroutine(LoginHttp(retry + 1));
		}
	}
	
	
	/// <summary>
	/// Uses the same url2.txt lookup and retry timing as LoginHttp, but posts only the platform to
	/// /gate/getVersion.
	/// </summary>
	private static IEnumerator GetUpdateInfo(int retry)
	{
		Debug.Log(" update begin ");
		string httpip = string.Empty;
		string port = string.Empty;
		string url = AssetBundleManage.GetAssetBundlePathUrl("url2.txt");
		var www = new WWW(url);
		yield return www;
		if (www != null && www.error == null)
		{
			string[] accountList = www.text.Split('\n');
			httpip = accountList[0];
			httpip = httpip.Replace("\r", string.Empty);
			port = accountList[1];
		}
		WWWForm param = new WWWForm();
		string timeStr = Time.frameCount.ToString();
		param.AddField("platform", platform);

		www = new WWW("http://" + httpip + ":" + port + "/gate/getVersion", param);
		yield return www;
        
        if (www != null && www.error == null)
		{
			// vs becomes serverVer, zbads becomes appUpdatePath and rtads becomes rootPath. All
			// three go to CheckUpdate.
			ConfigBean loginData = GameJson.ToObject<ConfigBean>(www.text);
			serverVer = loginData.vs;
			appUpdatePath = loginData.zbads;
			rootPath = loginData.rtads;
			if (UIFactory.FindUI<UI_CommonPopup>() != null)
			{
				UIFactory.DestroyUI<UI_CommonPopup>();
			}
		}
		else
		{
			Debug.LogError("http err : " + www.error);
			if (retry > 4 && UIFactory.FindUI<UI_CommonPopup>() == null)
			{
				UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, GameLocalData.GetLocalText("NetBreak"), string.Empty, () =>
				{}, 0));
			}
			if (3 - retry / 2 > 0)
			{
				yield return new WaitForSeconds(3 - retry / 2);
			}
			else
			{
				yield return new WaitForSeconds(1);
			}
			yield return CoroutineHost.GetCoroutineHost().StartCoroutine(GetUpdateInfo(retry + 1));
		}
	}
	

	/// <summary>
	/// This loader and the three below each add one to LoadDataNum only after their inner coroutine
	/// finishes.
	/// </summary>
	private static IEnumerator LoadStaticObj()
    {
        //加载静态ui
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(UIFactory.LoadStaticObj());
        LoadDataNum++;
    }
    
    private static IEnumerator LoadJson()
    {
		//加载Json
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.DealTextAsset("Json"));
        LoadDataNum++;
    }
    
    private static IEnumerator DealSEAsset()
	{
		// Sound effects and background music both go through DealSEAsset, with different folder
		// names.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.DealSEAsset("SE"));
		LoadDataNum++;
	}
	
	private static IEnumerator DealBGMAsset()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.DealSEAsset("BGM"));
		LoadDataNum++;
	}

	/// <summary>
	/// Runs the Json text asset loader and then local language loading, in that order.
	/// </summary>
	public static IEnumerator LoadDataLang()
	{
		//加载Json
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.DealTextAsset("Json"));
		GameLocalData.LoadLocalLangData();
	}

	/// <summary>
	/// Starts four loaders at once and polls each frame. Progress is 3 + done/4 × 30, so two
	/// loaders done shows 18, and the bar reaches 33 when all four finish.
	/// </summary>
	public static IEnumerator LoadData()
	{
		GameLocalData.Reset();
		// Reset before the loaders start, because each loader adds one when it finishes.
		LoadDataNum = 0;
		CoroutineHost.GetCoroutineHost().StartCoroutine(LoadStaticObj());
		CoroutineHost.GetCoroutineHost().StartCoroutine(LoadJson());
		CoroutineHost.GetCoroutineHost().StartCoroutine(DealSEAsset());
		CoroutineHost.GetCoroutineHost().StartCoroutine(DealBGMAsset());
		while (LoadDataNum < 4)
		{
			var uiLogin = UIFactory.FindUI<UI_Login>();
			uiLogin.SetAllProc(3 + (float)LoadDataNum / 4 * 30, uiLogin.GetTips(), true);
			yield return null;
		}
		
		//取本地数据
		GameLocalData.LoadLocalData();
	}
	

	/// <summary>
	/// Starts five coroutines on the net host without waiting for any of them. GetServer calls this
	/// after the initial data fetch.
	/// </summary>
	public static void BindHostServer()
	{
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(PlayerData.RefreshData());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.CmdSynchronization());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.CmdResSynchronization());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.Cmd12ClockRefresh());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.CmdAllianceRecommend());
	}
	
	public static IEnumerator GetServerData()
    {
		// Reset before the fetches start, since each fetch adds one when done and the loop below
		// compares the count to ServerNumMax.
		ServerNum = 0;
		
		//联网取数据
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getMailStatus());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getFightReportList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getChatList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getMailList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getAllianceMailList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getBufList(-1, 1));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getBagInfoList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getIslandInfo());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getDuiLieList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getCollectList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getWujiangList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getBuyCnt());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getSecretShopInfo());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getTaskList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getHuoyueInfo());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getFriendList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getApplyList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getLineLst());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getSysNoticeList());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getVipInfo());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getGuildHelp());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getSevenDayAct());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getMyAlliance());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getPubContact(3));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getPubContact(2));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getactivity());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getOnlineGiftTime());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetJiemianInfo());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetDonghuaStr());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetGiftsInfos());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetMonthCardInfos());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetGuildGift());
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetRoleFightData());

		// Progress is 33 + done/33 × 30. For example, 11 finished fetches shows 43. The login
		// screen may already be gone, so it is null-checked.
		while (ServerNum < ServerNumMax)
		{
			var uiLogin = UIFactory.FindUI<UI_Login>();
			if (uiLogin != null)
			{
				uiLogin.SetAllProc(33 + (float)ServerNum / ServerNumMax * 30, uiLogin.GetTips(), true);
			}
			yield return null;
		}
		UI_MainChat ui1 = UIFactory.FindUI<UI_MainChat>();
		if (ui1 != null)
		{
			// If a private chat frame is open, it is created again with its current type, and its
			// callback closes frame 15 of the bottom bar.
			UI_MainChat.CreateFrame(CHATTYPE.PRIVATE, ServerData.SystemTime, ui1.GetCurType(), () =>
			{
				var bottom = UIFactory.FindUI<UI_Bottom>();
				bottom.closeCurFrame(15);
			});
		}
		UI_MailChat ui2 = UIFactory.FindUI<UI_MailChat>();
		if (ui2 != null)
		{
			// An open mail chat is recreated with its current group id and role name.
			UI_MailChat.Create(ui2.GetCurGroupId(), ui2.GetCurRoleName(), () =>
			{
			});
		}
        int mainLandIndex = -1;
        // Islands are fetched one after another because getIslandInfo(long) resets and waits on
        // the single shared getIslandInfoNum, and overlapping calls would mix their counts.
        // mainLandIndex ends as the index of the last island with type 1, or -1 if there is none.
        for (int i = 0; i < PlayerData.IslandList.Count; i++)
		{
			yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(getIslandInfo(PlayerData.IslandList[i].id));
			if (PlayerData.IslandList[i].type == 1)
			{
				mainLandIndex = i;
			}
		}

		PlayerData.MainLandIndex = mainLandIndex;
		PlayerData.RefreshWarningDict();
    }
	
	
	private static IEnumerator initGame(string userid)
	{
		// Local assets and data finish loading before any server request in GetServer.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(LoadData());
		yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetServer(userid));
    }
    
    public static IEnumerator GetServer(string userid)
    {
        // Started without yielding, so it keeps running alongside the login sequence.
        CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.CheckTcpConnect());
        // The encrypt exchange completes before broadcast handlers are registered and before the
        // login command is sent.
        yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(getSimpleEncrypt());
		NetCmd.RegisterBroadcast();
        yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(login(userid));
		//通知服务器开始游戏
		if (!gameStart)
		{
            yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GameAction(1, null));
			gameStart = true;
        }
		
		// Server time is fetched before the bulk data fetch.
		yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(getServerTime());
        yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetServerData());
        
		BindHostServer();
		
		//Flag
        GameLocalFlag.LoadAll();
		
		// The bottom bar is created only when none exists. Its callback starts
		// CreateGameStartPopup, and the startup GameObject is then destroyed.
		if (UIFactory.FindUI<UI_Bottom>() == null)
		{
			UI_Bottom.CreateBottom(0, () =>
			{
				CoroutineHost.GetCoroutineHost().StartCoroutine(CreateGameStartPopup());
			});
			Destroy(instance);
		}
		//初始化游戏完成
		PlayerData.IsLogin = true;
	}
	
	/// <summary>
	/// Waits until the main screen exists and flag 1 is set, then shows the waiting indicator while
	/// it checks whether the city is outside.
	/// </summary>
	public static IEnumerator CreateGameStartPopup()
	{
		while (UIFactory.FindUI<UI_Main_New>() == null || !PlayerData.GetFlagValue(1))
		{
			yield return null;
		}
		UI_Waiting.ShowWaiting(1);
		// When outSide is 1, a popup is shown whose button starts ResetIslandInMap and clears
		// outSide locally. The waiting indicator is removed right away, not after the button.
		if (PlayerData.RoleInfo.outSide == 1)
		{
			UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, GameLocalData.GetLocalText("cityOutSide"), string.Empty, () =>
			{
				CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.ResetIslandInMap());
				PlayerData.RoleInfo.outSide = 0;
			}, 0));
		}
		UI_Waiting.DestroyWaiting(false);
	}
	
	private static IEnumerator getServerTime()
    {
        yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetServerTime((arg1) => { Debug.Log("getServerTime success"); }));
    }
    public static IEnumerator login(string userid)
    {
        // The success callback initialises PlayerData with the returned user id, role id, name and
        // info.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Login_Platform(userid, platform, serverid, (_userid, _roleid, _name, info) => {
			Debug.Log("login success");
			PlayerData.InitPlayerDate(_userid, _roleid, _name, info);
		}));
	}
	
    public static IEnumerator getSimpleEncrypt()
    {
		Debug.LogError("getSimpleEncrypt send");
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSimpleEncrypt(()=>{ Debug.Log("getSimpleEncrypt success"); }));
    }

    /// <summary>
    /// Runs the eight island fetches in parallel and polls. Progress is 63 + done/8 × 20, so four
    /// of eight shows 73. Each island restarts the bar from 63.
    /// </summary>
    public static IEnumerator getIslandInfo(long iid)
    {
		getIslandInfoNum = 0;
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getScienceList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getStorageInfo(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getSpaceShipList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getTeamList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getBuildingList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getAllProductList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getFyBuildingList(iid));
		CoroutineHost.GetNetCoroutineHost().StartCoroutine(getWeixiuchang(iid));
		while(getIslandInfoNum < getIslandInfoNumMax)
		{
			var uiLogin = UIFactory.FindUI<UI_Login>();
			if (uiLogin != null)
			{
				uiLogin.SetAllProc(63 + (float)getIslandInfoNum / getIslandInfoNumMax * 20, uiLogin.GetTips(), true);
			}
			yield return null;
		}
    }
    private static IEnumerator getBufList(long islandID, int type)
    {
        // Called with island id -1 and type 1. Only type 1 passes the result to InitPlayerBuf;
        // other types just log.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetBufferList(islandID, type, (obj) => { Debug.Log("getBufList success");
            if (type == 1)
            {
                PlayerData.InitPlayerBuf(obj);
            }
        }));
		ServerNum++;
    }
    
	/// <summary>
	/// Counts toward getIslandInfoNum, not ServerNum, because it belongs to the per-island group.
	/// </summary>
	private static IEnumerator getWeixiuchang(long islandID)
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetWeixiuchang(islandID, () => { Debug.Log("getBufList success"); 
		}));
		getIslandInfoNum++;
	}
	
    private static IEnumerator getBagInfoList()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetBagInfoList((obj) => { Debug.Log("getBagInfoList success"); PlayerData.InitBagInfoList(obj); }));
		ServerNum++;
    }
    /// <summary>
    /// This parameterless overload fetches the island list into PlayerData. GetServerData loops
    /// over that list after all 33 fetches are done.
    /// </summary>
    private static IEnumerator getIslandInfo()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetIslandInfo((obj) => { Debug.Log("getIslandInfo success"); PlayerData.InitPlayerIsLand(obj); }));
		ServerNum++;
    }
    private static IEnumerator getMailStatus()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetMailStatus(() => { Debug.Log("GetMailStatus success"); }));
		ServerNum++;
    }
    /// <summary>
    /// Clears the ids, then loads stored reports from local storage. The first stored entry's time
    /// is sent as the starting point, or 0 when nothing is stored. The fetched ids are merged and
    /// written back.
    /// </summary>
    public static IEnumerator getFightReportList()
    {
		PlayerData.FightReportIDList.Clear();
		//读取本地数据
		PlayerData.ReadReport4Local();

		List<FightReportId> idlist = new List<FightReportId>();
		long localtime = 0;
		if (PlayerData.FightReportIDList.Count > 0)
		{
			localtime = PlayerData.FightReportIDList[0].time;
		}
		// The callback copies the ids into idlist, which is passed to InitFightReportList after
		// the request finishes.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetReportIdList(localtime, (_idlist) => { Debug.Log("getFightReportList success"); idlist.AddRange(_idlist); }));
        ServerNum++;
		PlayerData.InitFightReportList(idlist);
		//写入本地数据
		PlayerData.WriteReport2Local();
	}
	
    /// <summary>
    /// The time sent is the contentTime of the stored chat for the first stored id. It stays 0 when
    /// no ids are stored or that chat cannot be read.
    /// </summary>
    public static IEnumerator getChatList()
    {
		PlayerData.ChatIDList.Clear();
		//读取本地数据
		PlayerData.ReadChatIDList4Local();

		long localtime = 0;
		if (PlayerData.ChatIDList.Count > 0)
		{
			ChatInfo cinfo = PlayerData.ReadChatInfo4Local(PlayerData.ChatIDList[0]);
			if (cinfo != null)
			{
				localtime = cinfo.contentTime;
			}
		}

		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetChatIDList(localtime, 
            (_idlist) => 
		    { Debug.Log("getChatList success"); PlayerData.InitChatInfoList(_idlist); }));
        ServerNum++;
				//写入本地数据
		PlayerData.WriteChatID2Local();
	}
	
    /// <summary>
    /// Same local-then-server pattern as chat, using the first stored mail id's time as the
    /// starting point, and writing the ids back afterwards.
    /// </summary>
    public static IEnumerator getMailList()
    {
		PlayerData.MailIDList.Clear();
		//读取本地数据
		PlayerData.ReadMailIDList4Local();

		long localtime = 0;
		if (PlayerData.MailIDList.Count > 0)
		{
			localtime = PlayerData.MailIDList[0].time;
		}
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetMailIDList(localtime, (_idlist) => { Debug.Log("getMailList success"); PlayerData.InitMailList(_idlist); }));
        ServerNum++;
		//写入本地数据
		PlayerData.WriteMailID2Local();
	}
	
    /// <summary>
    /// Same pattern for alliance mail, starting from the first stored alliance entry's time.
    /// </summary>
    public static IEnumerator getAllianceMailList()
    {
		PlayerData.AllianceIDList.Clear();
		//读取本地数据
		PlayerData.ReadAllianceIDList4Local();

		long localtime = 0;
		if (PlayerData.AllianceIDList.Count > 0)
		{
			localtime = PlayerData.AllianceIDList[0].time;
		}
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetAllianceIDList(localtime, (_idlist) => { Debug.Log("getAllianceMailList success"); PlayerData.InitAllianceMailList(_idlist); }));
        ServerNum++;
		//写入本地数据
		PlayerData.WriteAllianceID2Local();
	}
	
    private static IEnumerator getDuiLieList()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetDuiLieList((arg2) => { Debug.Log("getDuiLieList success"); PlayerData.InitFactoryProductDic(arg2); }));
        ServerNum++;
    }
    
    private static IEnumerator getScienceList(long islandID)
    {
        Debug.LogError("getScienceList");
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetScienceList(islandID, (arg1, arg2) => { Debug.LogError("getScienceList success"); PlayerData.InitScienceInfoDic(arg1, arg2); }));
		getIslandInfoNum++;
    }
    private static IEnumerator getStorageInfo(long islandID)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetStorageInfo(islandID, (arg1, arg2) => { Debug.Log("getStorageInfo success"); PlayerData.InitStorageInfoDic(arg1, arg2); }));
		getIslandInfoNum++;
    }
    private static IEnumerator getSpaceShipList(long islandID)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSpaceShipList(islandID, (arg1, arg2) => { Debug.Log("getSpaceShipList success"); PlayerData.InitSpaceShipInfoDic(arg1, arg2); }));
		getIslandInfoNum++;
    }
    public static IEnumerator getTeamList(long islandID)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetTeamList(islandID,
            (arg1, arg2, arg3) => { Debug.Log("getTeamList success"); PlayerData.InitTeamList(arg1, arg2, arg3); }));
		getIslandInfoNum++;
    }
    /// <summary>
    /// Does not touch either counter. getAllProductList counts once for all of its calls.
    /// </summary>
    private static IEnumerator getProductLst(long islandID, int index, int type)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetProductLst(islandID, index, type,
            (arg1, arg2) => { Debug.Log("getProductLst success"); PlayerData.InitProductList(arg1, arg2); }));
    }
	public static IEnumerator getLineLst()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetLineLst((list) => { Debug.Log("getLineLst success"); PlayerData.InitLineList(list); }));
		ServerNum++;
    }
    private static IEnumerator getBuildingList(long islandID)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetBuildingList(islandID,(id, list) => { Debug.Log("getBuildingList success"); PlayerData.InitBuildingList(id, list); }));
		getIslandInfoNum++;
    }
    /// <summary>
    /// Resets the island's product list, then requests page 0 per factory, one at a time. Type 3
    /// maps to 3, 4 to 2 and 5 to 1, and any other type is skipped. The counter rises once, after
    /// every request.
    /// </summary>
    public static IEnumerator getAllProductList(long isLandID)
    {
        PlayerData.ResetProductList(isLandID);
        for (int i = 0, cnt1 = PlayerData.FactoryProductList.Count; i < cnt1; i++)
        {
            int factoryType = -1;
            switch (PlayerData.FactoryProductList[i].type)
            {
                case 3: factoryType = 3; break;
                case 4: factoryType = 2; break;
                case 5: factoryType = 1; break;
            }
            if (factoryType > 0)
            {
                yield return CoroutineHost.GetCoroutineHost().StartCoroutine(getProductLst(isLandID, 0, factoryType));
            }
        }
		getIslandInfoNum++;
    }
    private static IEnumerator getFyBuildingList(long islandID)
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetFangyuBuildingList(islandID,(id, list) => { Debug.Log("getFyBuildingList success"); PlayerData.InitFyBuildingList(id, list); }));
		getIslandInfoNum++;
    }
    private static IEnumerator getCollectList()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetShoucangInfo((list) => { Debug.Log("getCollectList success"); PlayerData.CollectPointList = list; }));
        ServerNum++;
    }
    private static IEnumerator getWujiangList()
    {
        // Stores the captain list. Each captain with islandId > 0 is linked to the island with
        // that id, but only islands already in IslandList when the response arrives get a
        // captainID.
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetWujiangList((list) => 
        {
            Debug.Log("GetWujiangList success");
            PlayerData.CaptainList = list;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].islandId > 0)
                {
                    for (int j = 0; j < PlayerData.IslandList.Count; j++)
                    {
                        if (PlayerData.IslandList[j].id == list[i].islandId)
                        {
                            PlayerData.IslandList[j].captainID = list[i].id;
                        }
                    }
                }
            }
        }));
        ServerNum++;
    }
    public static IEnumerator getBuyCnt()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetBuyCount(()=> { Debug.Log("getBuyCnt success"); }));
        ServerNum++;
    }

    public static IEnumerator getSecretShopInfo()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetShenmiShop(() => { Debug.Log("getSecretShopInfo success"); }));
        ServerNum++;
    }

    public static IEnumerator getTaskList()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetTaskList(() => { Debug.Log("getTaskList success"); }));
        ServerNum++;
    }

    public static IEnumerator getHuoyueInfo()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetHuoyueInfo(() => { Debug.Log("getHuoyueInfo success"); }));
        ServerNum++;
    }

	/// <summary>
	/// GetServerData calls this for types 3 and 2. Each call adds its own one to ServerNum.
	/// </summary>
	public static IEnumerator getPubContact(int type)
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPubContact(type, () => { Debug.Log("getPubContact success: " + type); }));
		ServerNum++;
	}

    public static IEnumerator getFriendList()
    {
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetFriendList((obj) => { PlayerData.FriendList = obj; }));
        // The count rises after the friend list arrives but before GetLastContent finishes, so
        // GetServerData's wait can end while that second request is still running.
        ServerNum++;
		if (PlayerData.FriendList.Count > 0)
		{

			// Only the role ids of friends are sent, and this step is skipped entirely when there
			// are no friends.
			List<long> rolelist = new List<long>();
			for (int i = 0; i < PlayerData.FriendList.Count; i++)
			{
				rolelist.Add(PlayerData.FriendList[i].roleId);
			}

			yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetLastContent(rolelist, () => { }));
		}
		Debug.Log("getFriendList success");
    }

	public static IEnumerator getApplyList()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetApplyList((obj) => { Debug.Log("getApplyList success"); PlayerData.FriendApplyList = obj; }));
		ServerNum++;
	}
	
	public static IEnumerator getMyAlliance()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetRoleGuildInfo(() => { Debug.Log("GetMyAlliance success"); }));
		ServerNum++;
	}
	
    public static IEnumerator getSysNoticeList()
    {
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSysNoticeList(() => { Debug.Log("GetSysNoticeList success"); }));
		ServerNum++;
	}
	
    public static IEnumerator getVipInfo()
    {
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetVipInfo(() => { Debug.Log("getVipInfo success"); }));
		ServerNum++;
	}
	public static IEnumerator getGuildHelp()
	{
		// Clears UI_AllianceHelp.s_IsFirst in the success callback.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetGuildHelpList(() => { UI_AllianceHelp.s_IsFirst = false; Debug.Log("getGuildHelp success"); }));
		ServerNum++;
	}
	
	public static IEnumerator getSevenDayAct()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetSevenDaysActInfo(() => { Debug.Log("getSevenDayAct success"); }));
		ServerNum++;
	}
	public static IEnumerator getactivity()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetActivityInfo(() => { Debug.Log("getactivity success"); }));
		ServerNum++;
	}
	
	public static IEnumerator getOnlineGiftTime()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetNextOnlineGiftTime(() => { Debug.Log("getOnlineGiftTime success"); }));
		ServerNum++;
	}

	public static IEnumerator GetJiemianInfo()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.Get_Jiemian_Info(() => { Debug.Log("GetJiemianInfo success"); }));
		ServerNum++;
	}
	
	public static IEnumerator GetDonghuaStr()
	{
		// Stores the returned string in PlayerData.Donghuaset.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetDonghuaStr((str) => { Debug.Log("GetDonghuaStr success"); PlayerData.Donghuaset = str; }));
		ServerNum++;
	}
	
	public static IEnumerator GetGiftsInfos()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetGiftsInfo(() => { Debug.Log("GetGiftsInfos success"); }));
		ServerNum++;
	}
	
	public static IEnumerator GetMonthCardInfos()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetMonthCardInfo(() => { Debug.Log("GetMonthCardInfos success"); }));
		ServerNum++;
	}
	
	public static IEnumerator GetGuildGift()
	{
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetGuildGift(() => { Debug.Log("GetGuildGift success"); }));
		ServerNum++;
	}

	public static IEnumerator GetRoleFightData()
	{
		// The last of the 33 fetches GetServerData counts. Any new fetch added there must also
		// raise ServerNumMax.
		yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetRoleFightData(() => { Debug.Log("GetRoleFightData success"); }));
		ServerNum++;
	}
}
