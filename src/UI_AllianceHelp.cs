/*
 * Builds the alliance help screen and a member invite screen. A static shared list,
 * s_GuildAllHelpList, holds every pending help request. OpenUIAllicanceHelp fetches that list from
 * the server only on the first open, then loads the UI bundle, creates the panel and calls
 * InitItems. InitItems redraws the player's own request slots and clones one row per other
 * member's unfinished request. Help actions call the server, then prune the shared list and
 * rebuild the rows. The invite screen fetches a recommended list or one searched player, copies
 * the input box into a label every fifth frame, and lays out one cloned row per candidate with an
 * invite button.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The static entry points find the live instance through UIFactory and return quietly when the
/// panel is not open.
/// </summary>
public class UI_AllianceHelp : MonoBehaviour
{

	public Action m_Callback;
	/// <summary>
	/// Null until the first server fetch; the static members iterate it without null checks, so
	/// they must run after OpenUIAllicanceHelp has filled it.
	/// </summary>
	public static List<GuildHelpBean> s_GuildAllHelpList = null;//联盟帮助列表  自己的和其他人的
	public List<GuildHelpBean> m_SelfHelpList = new List<GuildHelpBean>();//自己的联盟帮助列表
	public List<GameObject> m_ItemObjList = new List<GameObject>();//其他人的联盟帮助列表
	/// <summary>
	/// Kept parallel to m_ItemObjList: entry k is the request shown by row k, so RefreshItem maps a
	/// shared-list entry to its row with IndexOf.
	/// </summary>
	List<GuildHelpBean> m_ItemInfoList = new List<GuildHelpBean>();
	UILabel m_LabPlayerName;//玩家姓名
	UILabel m_LabRefreshTime;//刷新时间
	UILabel m_LabCoinInfo;//金币信息
	UISprite m_SprCoinSlider;
	/// <summary>
	/// Full width of the coin slider, captured in Awake; the fill width is scaled from it.
	/// </summary>
	int oldwidth;

	/// <summary>
	/// Full width of a help progress bar, read once from the second own-request bar and reused for
	/// every bar.
	/// </summary>
	int oldwidth2;
	GameObject m_goSelfHelp1;//我的第一个
	GameObject m_goSelfHelp2;//我的第二个
	GameObject m_goSelfHelp3;//我的第三个
	GameObject m_goTip;//提示
	UIScrollView m_ScrollView;
	GameObject m_OtherItemObj;//其他人的item模版
	/// <summary>
	/// Vertical gap between rows: the template's y minus the canzhao1 marker's y. Rows are stacked
	/// downward by multiples of it.
	/// </summary>
	float offectY = 0;
	/// <summary>
	/// Cleared once the first open has fetched the list; later opens reuse the cached list.
	/// </summary>
	public static bool s_IsFirst = true;

	/// <summary>
	/// Next daily reset time, taken in Awake; Update counts down to it.
	/// </summary>
	long m_NextTime;//下次刷新时间
	GameObject m_goCoin;
	/// <summary>
	/// Daily coin cap, parsed in InitItems; Update reuses it, so its label is only meaningful after
	/// InitItems has run.
	/// </summary>
	int m_Maxvalue;

	/// <summary>
	/// Clones the coin icon at the given parent's position, then reparents the clone under the coin
	/// icon's parent, keeping its world position. From there it flies a one-second Bezier path
	/// through two offset points to the icon's position and is destroyed after one second.
	/// </summary>
	IEnumerator playHelpAnim(Transform parent)
	{
		GameObject go = Instantiate(m_goCoin) as GameObject;
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.parent = m_goCoin.transform.parent;
		// A separate panel one depth above the scroll view's panel draws the flying coin over the
		// list rows.
		go.AddComponent<UIPanel>();
		go.GetComponent<UIPanel>().depth = transform.Find("jingbao/sc1/ScrollView").GetComponent<UIPanel>().depth + 1;
		iAction.AddAction(go, new ActionBezierTo(1, m_goCoin.transform.localPosition + new Vector3(-100f, -100f, 0), m_goCoin.transform.localPosition + new Vector3(50f, 50f, 0), m_goCoin.transform.localPosition));
		go.SetActive(true);
		yield return new WaitForSeconds(1);
		Destroy(go);
	}

	/// <summary>
	/// Starts one coin flight per helped request, capped at five and spaced 0.2 s apart; for
	/// example, count 8 gives 5 flights over about 0.8 s.
	/// </summary>
	IEnumerator playOneKeyHelpAnim(Transform parent, int count)
	{
		if (count >= 5)
		{
			count = 5;
		}
		for (int i = 0; i < count; i++)
		{
			StartCoroutine(playHelpAnim(parent));
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Counts other players' requests that are not yet full; these are the ones shown as rows and
	/// helped by help-all. Example: entries (own, 1/3), (other, 3/3) and (other, 0/5) give 1.
	/// </summary>
	public static int GetneedHelpNum()
	{
		int num = 0;
		for (int i = 0; i < s_GuildAllHelpList.Count; i++)
		{
			if (s_GuildAllHelpList[i].curCount >= s_GuildAllHelpList[i].maxCount)
			{
				continue;
			}
			if (s_GuildAllHelpList[i].roleId != PlayerData.Roleid)
			{
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Both branches load the bundle, create the panel, fill it and run the callback. Only the
	/// first call fetches the list first, and s_IsFirst is cleared only after both that fetch and
	/// the load finish.
	/// </summary>
	public static void OpenUIAllicanceHelp(Action callback)
	{
		if (s_IsFirst)
		{
			CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetGuildHelpList(() => {
				CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(new List<string>() { UIFactory.GetResPath<UI_AllianceHelp>() }, 
						() => { s_IsFirst = false;
							UI_AllianceHelp ui = UIFactory.CreateGetUI<UI_AllianceHelp>();
                            ui.InitItems();
                            callback();
                            }));
				}));
		}
		else
		{
			CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(new List<string>() { UIFactory.GetResPath<UI_AllianceHelp>() },
				() => { UI_AllianceHelp ui = UIFactory.CreateGetUI<UI_AllianceHelp>();
							ui.InitItems();
							callback(); }));
		}
	}

	/// <summary>
	/// Full rebuild of the open panel from the shared list; it does nothing if the panel is closed.
	/// </summary>
	public static void RefreshAllItem()
	{
		UI_AllianceHelp ui = UIFactory.FindUI<UI_AllianceHelp>();
		if (ui == null)
		{
			return;
		}
		ui.InitItems();
	}

    /// <summary>
    /// Updates one request's display in place. Other players' entries are matched to their row by
    /// reference and skipped when no row exists, such as full requests; an own entry redraws all
    /// own slots.
    /// </summary>
    public static void RefreshItem(int index)
    {
        UI_AllianceHelp ui = UIFactory.FindUI<UI_AllianceHelp>();
        if (ui == null)
        {
            return;
        }
        if (s_GuildAllHelpList[index].roleId != PlayerData.Roleid)
        {
            int itemIndex = ui.m_ItemInfoList.IndexOf(s_GuildAllHelpList[index]);
            if (itemIndex < 0)
            {
                return;
            }
            ui.setItemInfo(ui.m_ItemObjList[itemIndex], s_GuildAllHelpList[index]);
        }
        else
        {
            ui.setSelfInfo();
        }
    }
	/// <summary>
	/// Caches widgets, hides the three own-request slots and the row template, computes the row gap
	/// and wires the buttons.
	/// </summary>
	void Awake()
	{
		m_goCoin = transform.Find("gerenxinxi/jindu00/T_lmbi").gameObject;
		m_LabPlayerName = transform.Find("gerenxinxi/wjxx").GetComponent<UILabel>();
		m_LabRefreshTime = transform.Find("gerenxinxi/sxtime").GetComponent<UILabel>();
		m_LabCoinInfo = transform.Find("gerenxinxi/jindu00/jd").GetComponent<UILabel>();
		m_SprCoinSlider = transform.Find("gerenxinxi/jindu00/jindut00").GetComponent<UISprite>();
		m_SprCoinSlider.pivot = UIWidget.Pivot.Left;
		oldwidth = m_SprCoinSlider.width;

		m_goSelfHelp1 = transform.Find("gerenxinxi/jindu22").gameObject;
		m_goSelfHelp2 = transform.Find("gerenxinxi/jindu11").gameObject;
		m_goSelfHelp3 = transform.Find("gerenxinxi/jindu33").gameObject;
		m_goSelfHelp1.SetActive(false);
		m_goSelfHelp2.SetActive(false);
		m_goSelfHelp3.SetActive(false);
		
		oldwidth2 = transform.Find("gerenxinxi/jindu11/jindut11").GetComponent<UISprite>().width;

		m_goTip = transform.Find("gerenxinxi/xingjunsj").gameObject;
		m_ScrollView = transform.Find("jingbao/sc1/ScrollView").GetComponent<UIScrollView>();
		m_OtherItemObj = transform.Find("jingbao/sc1/ScrollView/1").gameObject;
		m_OtherItemObj.SetActive(false);
		offectY = m_OtherItemObj.transform.localPosition.y - transform.Find("jingbao/sc1/ScrollView/canzhao1").localPosition.y;
        transform.Find("jingbao/sc1/ScrollView/canzhao1").gameObject.SetActive(false);
        transform.Find("jingbao/sc1/ScrollView/canzhao2").gameObject.SetActive(false);
		// The exchange button opens the shop through the bottom bar on its resource tab and
		// registers this panel as the screen to return to.
		UIEventListener.Get(transform.Find("gerenxinxi/duihuan/anniu").gameObject).onClick = delegate(GameObject _btn) {
				UIFactory.FindUI<UI_Bottom>().Init(12, delegate { 
					UIFactory.FindUI<UI_Shop_New>().m_AllShopType = 2; //打开商店资源页签
					UITool.AddLastUI<UI_AllianceHelp>(); });
		};

		UIEventListener.Get(transform.Find("jingbao/fanhui").gameObject).onClick = (GameObject _btn) => {
			UITool.ReturnLastUI();
		};
		UIEventListener.Get(transform.Find("jingbao/wenhao").gameObject).onClick = (GameObject _btn) => {
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Alliancehelp"));
		};
		// Help-all: after the server confirms, it animates coins, keeps only the player's own
		// requests in the shared list and rebuilds, which removes every other-player row.
		UIEventListener.Get(transform.Find("jingbao/helpall/an1").gameObject).onClick = delegate(GameObject _btn) {
			StartCoroutine(NetCmd.ProcessGuildHelpAll(() => {
				UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("guildhelpallsucc"));
				// The animation count is taken before the list is replaced, since afterwards no
				// other-player entries remain.
				StartCoroutine(playOneKeyHelpAnim(_btn.transform.parent, GetneedHelpNum()));
				s_GuildAllHelpList = new List<GuildHelpBean>(m_SelfHelpList);
				RefreshAllItem();
			}));
		};
		m_NextTime = TimeTools.GetNextDayTime();
	}

	/// <summary>
	/// Keeps only the player's own requests and replaces the shared list with a new instance
	/// holding them.
	/// </summary>
	public static void UpdateHelpData()
	{
		List<GuildHelpBean> guildHelpList = new List<GuildHelpBean>();
		for (int i = 0; i < UI_AllianceHelp.s_GuildAllHelpList.Count; i++)
		{
			if (UI_AllianceHelp.s_GuildAllHelpList[i].roleId == PlayerData.Roleid)
			{
				guildHelpList.Add(UI_AllianceHelp.s_GuildAllHelpList[i]);
			}
		}
		UI_AllianceHelp.s_GuildAllHelpList = new List<GuildHelpBean>(guildHelpList);
	}

	/// <summary>
	/// Fills one row with the matching member's name and icon. It adds a text naming the target
	/// level (lv + 1) of a technology when type is 1, or of a building otherwise, plus a count
	/// label and a bar. Example: curCount 2, maxCount 5 and oldwidth2 200 give width 80, since the
	/// integer product is taken before dividing.
	/// </summary>
	void setItemInfo(GameObject go, GuildHelpBean info)
	{
		GuildHelpBean ninfo = info;
		go.SetActive(true);
		for (int i = 0; i < PlayerData.MyAlliance.memberList.Count; i++)
		{
			if (PlayerData.MyAlliance.memberList[i].roleId == info.roleId)
			{
				go.transform.Find("wjxx").GetComponent<UILabel>().text = PlayerData.MyAlliance.memberList[i].name;
				UITool.ChangeSprIcon(go.transform.Find("tou").GetComponent<UISprite>(), PlayerData.MyAlliance.memberList[i].icon);
			}
		}
		string name = info.type == 1 ? GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(info.id).name) : GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.id).name);
		go.transform.Find("bzneirong").GetComponent<UILabel>().text = GameLocalData.GetLocalText("helpmelvup") + (info.lv + 1) + name;
		go.transform.Find("jindu1/xingjunsj").GetComponent<UILabel>().text = info.curCount + "/" + info.maxCount;
		UISprite slider = go.transform.Find("jindu1/jindut1").GetComponent<UISprite>();
		slider.pivot = UIWidget.Pivot.Left;
		slider.width = oldwidth2 * info.curCount / info.maxCount;
		// Each call reassigns onClick, so a row keeps only the handler for the request it was last
		// filled with.
		UIEventListener.Get(go.transform.Find("bzan/an").gameObject).onClick = delegate(GameObject _btn) {
			StartCoroutine(NetCmd.ProcessGuildHelp(ninfo, () => {
				UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("guildhelpsucc"));
				StartCoroutine(playHelpAnim(_btn.transform.parent));
				// On success the request is found by id, islandId and type rather than by
				// reference, then removed and the panel rebuilt. The loop stops at the first
				// match.
				for (int i = 0; i < s_GuildAllHelpList.Count; i++)
				{
					if (s_GuildAllHelpList[i].id == ninfo.id && s_GuildAllHelpList[i].islandId == ninfo.islandId && s_GuildAllHelpList[i].type == ninfo.type)
					{
						s_GuildAllHelpList.Remove(s_GuildAllHelpList[i]);
						RefreshAllItem();
						break;
					}
				}
			}));
		};
	}

	/// <summary>
	/// Collects the player's own requests, hides all three slots, then fills one slot per request
	/// in order; any request past the second goes to the third slot, so the last one wins. The tip
	/// stays visible only when there is no own request.
	/// </summary>
	void setSelfInfo()
	{
		m_SelfHelpList.Clear();
		m_goTip.SetActive(true);
		for (int j = 0; j < s_GuildAllHelpList.Count; j++)
		{
			if (s_GuildAllHelpList[j].roleId == PlayerData.Roleid)
			{
				m_SelfHelpList.Add(s_GuildAllHelpList[j]);
			}
		}
		m_goSelfHelp1.SetActive(false);
		m_goSelfHelp2.SetActive(false);
		m_goSelfHelp3.SetActive(false);
		for (int i = 0; i < m_SelfHelpList.Count; i++)
		{
			m_goTip.SetActive(false);
			string name = GameLocalData.GetLocalText(m_SelfHelpList[i].type == 1 ? GameLocalData.GetTechnologyDBByTID(m_SelfHelpList[i].id).name : GameLocalData.GetBuildingDBByBID(m_SelfHelpList[i].id).name);
			if (i == 0)
			{
				UISprite slider = m_goSelfHelp1.transform.Find("jindut22").GetComponent<UISprite>();
				slider.pivot = UIWidget.Pivot.Left;
				m_goSelfHelp1.transform.Find("jd").GetComponent<UILabel>().text = GameLocalData.GetLocalText("help") + m_SelfHelpList[i].curCount + "/" + m_SelfHelpList[i].maxCount;
				m_goSelfHelp1.transform.Find("mingcheng").GetComponent<UILabel>().text = "Lv." + (m_SelfHelpList[i].lv + 1) + name;
				slider.width = oldwidth2 * m_SelfHelpList[i].curCount / m_SelfHelpList[i].maxCount;
				m_goSelfHelp1.SetActive(true);
			}
			else if (i == 1)
			{
				UISprite slider = m_goSelfHelp2.transform.Find("jindut11").GetComponent<UISprite>();
				slider.pivot = UIWidget.Pivot.Left;
				m_goSelfHelp2.transform.Find("jd").GetComponent<UILabel>().text = GameLocalData.GetLocalText("help") + m_SelfHelpList[i].curCount + "/" + m_SelfHelpList[i].maxCount;
				m_goSelfHelp2.transform.Find("mingcheng").GetComponent<UILabel>().text = "Lv." + (m_SelfHelpList[i].lv + 1) + name;
				slider.width = oldwidth2 * m_SelfHelpList[i].curCount / m_SelfHelpList[i].maxCount;
				m_goSelfHelp2.SetActive(true);
			}
			else
			{
				UISprite slider = m_goSelfHelp3.transform.Find("jindut33").GetComponent<UISprite>();
				slider.pivot = UIWidget.Pivot.Left;
				m_goSelfHelp3.transform.Find("jd").GetComponent<UILabel>().text = GameLocalData.GetLocalText("help") + m_SelfHelpList[i].curCount + "/" + m_SelfHelpList[i].maxCount;
				m_goSelfHelp3.transform.Find("mingcheng").GetComponent<UILabel>().text = "Lv." + (m_SelfHelpList[i].lv + 1) + name;
				slider.width = oldwidth2 * m_SelfHelpList[i].curCount / m_SelfHelpList[i].maxCount;
				m_goSelfHelp3.SetActive(true);
			}
		}
		// The player's own icon and name are refreshed on every call.
		UITool.ChangeSprIcon(transform.Find("gerenxinxi/tou").GetComponent<UISprite>(), PlayerData.Icon);
		m_LabPlayerName.text = PlayerData.Name;
	}

	/// <summary>
	/// Moves a row under a child named del_obj, created on first use, and deactivates it before
	/// Destroy. Because Destroy takes effect at the end of the frame, this takes the row out of the
	/// list area at once.
	/// </summary>
	IEnumerator desObj(GameObject obj)
	{
		if (obj.transform.parent.Find("del_obj") == null)
		{
			GameObject delobj = new GameObject();
			delobj.name = "del_obj";
			delobj.transform.parent = obj.transform.parent;
		}
		obj.transform.parent = obj.transform.parent.Find("del_obj");
		obj.SetActive(false);
		Destroy(obj);
        yield return null;
	}

	/// <summary>
	/// Destroys the old rows, redraws the own slots, then clones the template for each other
	/// player's unfinished request, stacking the clones offectY apart. m_ItemObjList and
	/// m_ItemInfoList are filled in step.
	/// </summary>
	public void InitItems()
	{
		for (int i = 0; i < m_ItemObjList.Count; i++)
		{
            StartCoroutine(desObj(m_ItemObjList[i]));
		}
		m_ItemObjList.Clear();
		m_ItemInfoList.Clear();
		setSelfInfo();
		int count = 0;
		for (int i = 0; i < s_GuildAllHelpList.Count; i++)
		{
			if (s_GuildAllHelpList[i].roleId == PlayerData.Roleid)
			{
				continue;
			}
			if (s_GuildAllHelpList[i].curCount >= s_GuildAllHelpList[i].maxCount)
			{
				continue;
			}
			GameObject itemobj = Instantiate(m_OtherItemObj) as GameObject;
			
			itemobj.transform.parent = m_OtherItemObj.transform.parent;
			itemobj.transform.localScale = new Vector3(1, 1, 1);
			itemobj.transform.localPosition = m_OtherItemObj.transform.localPosition + new Vector3(0, -count * offectY, 0);
			setItemInfo(itemobj, s_GuildAllHelpList[i]);
			m_ItemObjList.Add(itemobj);
			m_ItemInfoList.Add(s_GuildAllHelpList[i]);
			count++;
		}
		// The cap is the second '|'-separated field of the LMMoney setting; the setting needs at
		// least two fields and an integer second field, or the index or int.Parse throws.
		string[] temp = GameLocalData.GetSettingDBByParam("LMMoney").Value.Split('|');
		m_Maxvalue = int.Parse(temp[1]);
		float slider = 0;
		// Clamps the fill ratio to at most 1, so the bar never exceeds oldwidth.
		if (PlayerData.todayGuildCoin / m_Maxvalue < 1)
		{
			slider = PlayerData.todayGuildCoin / m_Maxvalue;
		}
		else
		{
			slider = 1;
		}
		m_LabCoinInfo.text = GameLocalData.GetLocalText("Allianceicon") + PlayerData.todayGuildCoin + "/" + m_Maxvalue;
		m_SprCoinSlider.width = (int)(oldwidth * slider);
	}

	void Init()
	{

	}

	void Start()
	{
	}
	/// <summary>
	/// Each frame updates the reset countdown, taking the time difference divided by 1000 before
	/// formatting. It also redraws the coin label and a float-ratio bar clamped to 1, so coin
	/// changes show without a rebuild.
	/// </summary>
	void Update()
	{
		if (m_LabRefreshTime != null)
		{
			m_LabRefreshTime.text = UITool.ChangeSecToTime((int)(m_NextTime - ServerData.SystemTime)/1000);
		}
		if (m_LabCoinInfo != null && m_SprCoinSlider != null)
		{
			m_LabCoinInfo.text = GameLocalData.GetLocalText("Allianceicon") + PlayerData.todayGuildCoin + "/" + m_Maxvalue;
			float slider = 0f;
			if (PlayerData.todayGuildCoin * 1f / (m_Maxvalue*1f) < 1f)
			{
				slider = PlayerData.todayGuildCoin * 1f / (m_Maxvalue*1f);
			}
			else
			{
				slider = 1f;
			}
			m_SprCoinSlider.width = (int)(oldwidth * slider);
		}
	}
}
/// <summary>
/// Data for one invite candidate row.
/// </summary>
public class InvitePlayerData
{
	public long id;
	public string name;
	public long fightP;
	public int icon;
}

/// <summary>
/// Candidate list shown by the invite screen; a search replaces its contents.
/// </summary>
public class AllianceData
{
	public List<InvitePlayerData> inviteList = new List<InvitePlayerData>();
}

//邀请
public class UI_AllianceInvite : MonoBehaviour
{
    /// <summary>
    /// Data currently displayed; the row click handlers index into its inviteList.
    /// </summary>
    AllianceData m_Data;
    List<GameObject> m_ObjList = new List<GameObject>();
    /// <summary>
    /// Frame counter that throttles copying the input into the label.
    /// </summary>
    long m_Ticks;
    Transform m_Input1; //ID
    Transform m_Lbl1;

    GameObject m_ScObj;
    int m_IndexMin;
    int m_IndexMax;
    Vector3 m_FirstPos;
    float m_MinY;
    float m_MaxY;
    float m_DeltaY;
    float m_ScY;

    /// <summary>
    /// Requests the recommended list and converts each entry, in order, to an InvitePlayerData
    /// before handing the result to callback.
    /// </summary>
    static void GetData(Action<AllianceData> callback)
    {
        CoroutineHost.GetCoroutineHost().StartCoroutine(
			NetCmd.GetTuijianList((List<AllianceApplyInfo> infoList) => {
				AllianceData obj = new AllianceData();
				for (int i = 0; i < infoList.Count; ++i) {
					InvitePlayerData info = new InvitePlayerData();
					info.id = infoList[i].roleId;
					info.icon = infoList[i].icon;
					info.name = infoList[i].name;
					info.fightP = infoList[i].fightP;
					obj.inviteList.Add(info);
				}
				callback(obj);
			}));
    }

    /// <summary>
    /// Fetches the data first, then loads the bundle, creates the panel behind a gray shade and
    /// fills it.
    /// </summary>
    public static void Create()
    {
        GetData((AllianceData obj) => {
            CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(new List<string>() { UIFactory.GetResPath<UI_AllianceInvite>() }
                                                                            , () =>
                                                                            {
                                                                                UI_AllianceInvite ui = UIFactory.CreateGetUI<UI_AllianceInvite>();
                                                                                UIFactory.GrayShade(-1, ui.gameObject);

                                                                                ui.Init(obj);
                                                                            }));
           
        });
    }

    /// <summary>
    /// Configures the input box (20-character limit, no validation), wires the search, close and
    /// scroll callbacks, and disables colliders on the two rows used as position markers.
    /// </summary>
    void Awake()
    {
        m_Input1 = transform.Find("di/inputBox");
        m_Lbl1 = transform.Find("di/shuru");

        m_Input1.Find("Label").GetComponent<UILabel>().trueTypeFont = null;
        m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
        m_Input1.GetComponent<UIInput>().characterLimit = 20;

        // Seeds the input with the label's text; Update then copies the input back into the label,
        // which is what the search button sends.
        m_Input1.GetComponent<UIInput>().value = m_Lbl1.GetComponent<UILabel>().text;

        m_ScObj = transform.Find("sc1/ScrollView").gameObject;

        // Search disables the button's collider until a result arrives, then replaces the list
        // with the single found player at fight power 0 and rebuilds.
        UIEventListener.Get(transform.Find("di/anniulv").gameObject).onClick = (GameObject _obj) =>
        {
            _obj.GetComponent<BoxCollider>().enabled = false;
            CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.SearchPlayer(m_Lbl1.GetComponent<UILabel>().text, (OtherPlayerInfo obj) =>
            {
                m_Data.inviteList.Clear();
                InvitePlayerData info = new InvitePlayerData();
                info.id = obj.roleId;
                info.icon = obj.icon;
                info.name = obj.name;
                info.fightP = 0;
                m_Data.inviteList.Add(info);
                Init(m_Data);
                _obj.GetComponent<BoxCollider>().enabled = true;
            }));
        };

        UIEventListener.Get(transform.Find("di/guanbi").gameObject).onClick = (GameObject _obj) =>
        {
            UIFactory.DestroyUI<UI_AllianceInvite>();
        };

        transform.Find("sc1/ScrollView/leirong2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/leirong3").GetComponent<BoxCollider>().enabled = false;
        // Both scroll callbacks refetch the recommended list and rebuild, discarding any search
        // result.
        m_ScObj.GetComponent<UIScrollView>().SetCallback1(() =>
        {
            GetData((AllianceData obj) =>
            {
                Init(obj);
            });
        });

        m_ScObj.GetComponent<UIScrollView>().SetCallback2(() =>
		{
			GetData((AllianceData obj) => {
				Init(obj);
			});
		});
	}

    void Start()
    {
		// The back key closes this panel while it exists; OnDestroy clears the hook.
		UIFactory.BackKeyCallback = () => {
			UIFactory.DestroyUI<UI_AllianceInvite>();
		};
	}
	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

    void Update()
    {
        // Copies the input into the label on frames 0, 5, 10 and so on.
        if (m_Ticks % 5 == 0)
        {
            RefreshInputBox();
        }
        m_Ticks++;
    }

    void RefreshInputBox()
    {
        string text = m_Input1.GetComponent<UIInput>().value;
        UILabel lbl = m_Lbl1.GetComponent<UILabel>();

        lbl.text = text;
    }

    /// <summary>
    /// Destroys the old rows, hides the leirong1 template and clones it once per candidate, offset
    /// by i times the gap between leirong2 and the template.
    /// </summary>
    void Init(AllianceData data)
    {
        m_Data = data;
        for (int i = 0; i < m_ObjList.Count; i++)
        {
            Destroy(m_ObjList[i]);
        }
        m_ObjList.Clear();
        GameObject itemobj = transform.Find("sc1/ScrollView/leirong1").gameObject;
        itemobj.SetActive(false);
        Vector3 first = transform.Find("sc1/ScrollView/leirong2").localPosition;
        float offectY = first.y - itemobj.transform.localPosition.y;


        for (int i = 0; i < data.inviteList.Count; ++i)
        {
            GameObject _itemObj = Instantiate(itemobj) as GameObject;
            _itemObj.transform.parent = itemobj.transform.parent;
            _itemObj.transform.localScale = new Vector3(1, 1, 1);
            _itemObj.transform.localPosition = itemobj.transform.localPosition + new Vector3(0, i * offectY, 0);
            _itemObj.SetActive(true);
            SetObj(_itemObj, data.inviteList[i], i);
            m_ObjList.Add(_itemObj);

            // The handler reads the row index back from the object name set by SetObj, so that
            // name must stay the numeric index. On success the button is disabled and relabeled as
            // invited.
            UIEventListener.Get(_itemObj.transform.Find("anniu").gameObject).onClick = (GameObject clickObj) =>
            {
                int index = int.Parse(clickObj.transform.parent.name);

                StartCoroutine(
					NetCmd.Yaoqing(m_Data.inviteList[index].id, () => {
						clickObj.GetComponent<UIButton>().enabled = false;
						clickObj.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
						clickObj.transform.parent.Find("yaoqing").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasInvited");
					}));
            };
        }

    }
	
    /// <summary>
    /// Names the row after its index, which the invite handler parses, and fills in the icon, name
    /// and fight power.
    /// </summary>
    void SetObj(GameObject obj, InvitePlayerData data, int index)
    {
        obj.name = index.ToString();
        UITool.ChangeSprIcon(obj.transform.Find("touxiang").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("wjmchc").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zhandouli9").GetComponent<UILabel>().text = data.fightP.ToString();

    }
}
