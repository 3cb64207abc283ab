/*
 * Shows a paged list of alliances from the server, with a search box and an action bar that opens
 * under the selected row. The two static CreateData overloads and RefreshPage each fetch a
 * GuildInfo list and map every entry through InitAllianceMem into an AllianceRankData. They pass
 * it to Init, which rebuilds the row objects from the hidden "item" template and calls
 * RefreshObjPos to lay the rows out around the selection. Awake caches layout offsets and wires
 * every button once. The scroll callbacks and a cleared search reload through RefreshPage, and
 * Update polls the input box every fifth frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AllianceRank : MonoBehaviour {

	/// <summary>
	/// Copies one server GuildInfo into a row model. isApply comes from the player's local apply
	/// record, not from the server entry, and the label ids are turned into display strings.
	/// </summary>
	public static AllianceSimpleData InitAllianceMem(GuildInfo ginfo)
	{
		AllianceSimpleData allianceSimpleData = new AllianceSimpleData();
		allianceSimpleData.id = ginfo.id;
		allianceSimpleData.icon = ginfo.icon;
		allianceSimpleData.name = ginfo.name;
		allianceSimpleData.memNum = ginfo.count;
		allianceSimpleData.memMax = ginfo.limit;
		allianceSimpleData.fightP = ginfo.fightP;
		allianceSimpleData.commanderName = ginfo.leaderName;
		allianceSimpleData.langtype = ginfo.langtype;
		allianceSimpleData.isApply = PlayerData.IsApplyAllianceByID(ginfo.id);
		allianceSimpleData.allianceLbl = GameLocalData.GetAllianceLbl(ginfo.label);
		allianceSimpleData.commanderid = ginfo.leaderID;
		return allianceSimpleData;
	}
	
	/// <summary>
	/// Fetches the list, builds this UI and shows it with no row selected and the scroll position
	/// captured in Awake. The callback runs only after Init has finished, so callers can rely on
	/// the UI existing inside it.
	/// </summary>
	public static void CreateData(int page, System.Action callback)
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetAllianceList(delegate(List<GuildInfo> obj)
		{
			AllianceRankData data = new AllianceRankData();
			for (int i = 0; i < obj.Count; i++)
			{
				AllianceSimpleData allianceSimpleData = InitAllianceMem(obj[i]);
				data.allianceSimpleList.Add(allianceSimpleData);
			}
			UI_AllianceRank ui_Alliance = UIFactory.CreateGetUI<UI_AllianceRank>();
			ui_Alliance.Init(data, page);

			callback();
		}));
	}


	
	/// <summary>
	/// Restoring variant: select, scy and clipy take the values that the info and commander buttons
	/// save through UITool.AddLastUI, so the list reopens on the same row at the same scroll
	/// offset.
	/// </summary>
	public static void CreateData(int page, int select, float scy, float clipy, System.Action callback)
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetAllianceList(delegate(List<GuildInfo> obj)
		{
			AllianceRankData data = new AllianceRankData();
			for (int i = 0; i < obj.Count; i++)
			{
				AllianceSimpleData allianceSimpleData = InitAllianceMem(obj[i]);
				data.allianceSimpleList.Add(allianceSimpleData);
			}
			UI_AllianceRank ui_Alliance = UIFactory.CreateGetUI<UI_AllianceRank>();
			ui_Alliance.Init(data, page, select, scy, clipy);
			
			callback();
		}));
	}
	
	/// <summary>
	/// Only loads this UI's resource bundle behind a waiting indicator and does not build the UI.
	/// The indicator is removed after the callback returns.
	/// </summary>
	public static void Create( System.Action callback)
	{
		UI_Waiting.ShowWaiting(1.0f);
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_AllianceRank>());
		
		host.StartCoroutine(ResourceMgr.LoadResBundle(list,
		                                              delegate() {
			callback();
			UI_Waiting.DestroyWaiting(false);
		}, true));
	}

	AllianceRankData m_Data;

	/// <summary>
	/// int.MaxValue means no selection. It is larger than any row count, so the "&lt; Count" and "i
	/// &gt; m_CurSelect" checks treat it as nothing selected.
	/// </summary>
	int m_CurSelect = int.MaxValue;
	List<GameObject> m_ObjList = new List<GameObject>();

	/// <summary>
	/// Frame counter that Update uses to throttle RefreshInputBox.
	/// </summary>
	long m_Ticks = 0;

	Transform m_Input1;
	Transform m_Lbl1;

	void Awake()
	{
		m_Input1 = transform.Find("sousuokuang/inputBox");
		m_Lbl1 = transform.Find("sousuokuang/shuru");
		
		m_Input1.Find ("Label").GetComponent<UILabel>().trueTypeFont = null;
		m_Input1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
		m_Input1.GetComponent<UIInput>().validation = UIInput.Validation.None;
		m_Input1.GetComponent<UIInput>().characterLimit = 20;
		// The input starts with the label's placeholder text, which Awake also keeps below as
		// m_FirstContent.
		m_Input1.GetComponent<UIInput>().value = m_Lbl1.GetComponent<UILabel>().text;
		
		UIEventListener.Get(transform.Find("chuangjian/createBtn").gameObject).onClick = delegate (GameObject _obj) {

			BuildingInfo tmpBuildinfo = PlayerData.GetBuildingInfoByTid(PlayerData.GetMotherIslandID(), (int)BuildingList.BUILD_ALLIANCE_BUILDING);
			UI_AllianceCreate.CreateAlliance();
		};
		
		
		// Search runs only when the label holds real text rather than the placeholder. The single
		// result replaces the current list in place, and m_IsSearch is set so that clearing the
		// box later reloads the page through RefreshInputBox.
		UIEventListener.Get(transform.Find("sousuokuang/ssanniu").gameObject).onClick = delegate (GameObject _obj) {
			if (m_Lbl1.GetComponent<UILabel>().text != string.Empty &&
			    m_Lbl1.GetComponent<UILabel>().text != m_FirstContent)
			{
				StartCoroutine(NetCmd.SerchGuild(m_Lbl1.GetComponent<UILabel>().text, delegate(GuildInfo info) {
					AllianceSimpleData allianceSimpleData = InitAllianceMem(info);
					m_Data.allianceSimpleList.Clear();
					m_Data.allianceSimpleList.Add(allianceSimpleData);
					m_IsSearch = true;
					Init(m_Data, m_CurPage);
				}));
			}
		};

		UIEventListener.Get(transform.Find("sc1/ScrollView/allianceBtn/allianceLbl1/labeldi").gameObject).onClick = delegate (GameObject _obj) {


			// Saves page, selection, scroll y and clip offset y as strings before switching, so
			// that returning can rebuild this view through the five-argument CreateData.
			if (m_CurSelect < m_Data.allianceSimpleList.Count)
			{
				List<string> parlst = new List<string>();
				parlst.Add(m_CurPage.ToString());
				parlst.Add(m_CurSelect.ToString());
				parlst.Add(transform.Find("sc1/ScrollView").localPosition.y.ToString());
				parlst.Add(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
				UITool.AddLastUI<UI_AllianceRank>(parlst);
				UI_Bottom ui_Bottom = UIFactory.FindUI<UI_Bottom>();
				ui_Bottom.AddInitParam(m_Data.allianceSimpleList[m_CurSelect].id.ToString());
				ui_Bottom.AddInitParam(int.MaxValue.ToString());
				ui_Bottom.AddInitParam("0");
				ui_Bottom.AddInitParam("0");
				ui_Bottom.Init((int)UIBottomType.UIT_AllianceInformation);
			}
		};

		UIEventListener.Get(transform.Find("sc1/ScrollView/allianceBtn/allianceLbl2/labeldi").gameObject).onClick = delegate (GameObject _obj) {
			// Applying is allowed only once canEnterTime lies before the server time. Otherwise a
			// hint shows the remaining wait.
			if (PlayerData.MyAlliance.canEnterTime < ServerData.SystemTime)
			{
				BuildingInfo tmpBuildinfo = PlayerData.GetBuildingInfoByTid(PlayerData.GetMotherIslandID(), (int)BuildingList.BUILD_ALLIANCE_BUILDING);
				if (!m_Data.allianceSimpleList[m_CurSelect].isApply)
				{
						// The entry is captured before the request, so the reply marks the entry
						// that was applied to. The label is changed only if this UI still exists
						// and that same entry is still selected.
						AllianceSimpleData applyData = m_Data.allianceSimpleList[m_CurSelect];
						StartCoroutine(NetCmd.ApplyJoinGuild(applyData.id, delegate() {
						if (UIFactory.FindUI<UI_AllianceRank>() != null)
						{
							applyData.isApply = true;
							if (m_CurSelect < m_Data.allianceSimpleList.Count && m_Data.allianceSimpleList[m_CurSelect] == applyData)
								transform.Find("sc1/ScrollView/allianceBtn/allianceLbl2/lvdr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");
						}
					}));
				}
			}
			else
			{
				UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("applyAllianceErr2") + ": " + UITool.ChangeSecToTime (TimeTools.GetSpanTime(PlayerData.MyAlliance.canEnterTime) / 10));
			}
		};
		
		// Opens the commander's player info and saves the same restore state as the info button. A
		// positive group id from the server is passed before the name; otherwise only the name is
		// passed.
		UIEventListener.Get(transform.Find("sc1/ScrollView/allianceBtn/allianceLbl3/labeldi").gameObject).onClick = delegate (GameObject _obj) {
			List<string> parlst = new List<string>();
			parlst.Add(m_CurPage.ToString());
			parlst.Add(m_CurSelect.ToString());
			parlst.Add(transform.Find("sc1/ScrollView").localPosition.y.ToString());
			parlst.Add(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
			UITool.AddLastUI<UI_AllianceRank>(parlst);
			AllianceSimpleData selData = m_Data.allianceSimpleList[m_CurSelect];
			StartCoroutine(NetCmd.GetGroupId(selData.commanderid, delegate(long groupid) {
				if (groupid > 0)
				{
					UI_Bottom ui_Bottom = UIFactory.FindUI<UI_Bottom>();
					ui_Bottom.AddInitParam(groupid.ToString());
					ui_Bottom.AddInitParam(selData.commanderName);
					ui_Bottom.Init((int)UIBottomType.UIT_RankingPlayerInfomation);
				}
				else{
					UI_Bottom ui_Bottom = UIFactory.FindUI<UI_Bottom>();
					ui_Bottom.AddInitParam(selData.commanderName);
					ui_Bottom.Init((int)UIBottomType.UIT_RankingPlayerInfomation);
				}
			}));
		};
		UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = delegate (GameObject _obj) {

			UITool.ReturnLastUI();
		};
		
		
		m_ScObj = transform.Find("sc1/ScrollView").gameObject;
		// item2 and item3 serve only as layout references, so their colliders are disabled and
		// they take no clicks.
		m_ScObj.transform.Find("item2").GetComponent<BoxCollider>().enabled = false;
		m_ScObj.transform.Find("item3").GetComponent<BoxCollider>().enabled = false;
		// Scrolling past the top pages backwards and stops at page 1.
		m_ScObj.GetComponent<UIScrollView>().SetCallback1(delegate() {
			if (m_CurPage > 1)
			{
				m_CurPage--;
				RefreshPage(m_CurPage);
			}
		});
		m_ScObj.GetComponent<UIScrollView>().SetCallback2(delegate() {
			// Pages forward only when the current page is full at 10 entries. A search result
			// holds one entry, so it cannot advance.
			if (m_Data.allianceSimpleList.Count == 10)
			{
				m_CurPage++;
				RefreshPage(m_CurPage);
			}
		});
		// The bar starts hidden and its own collider takes no clicks. Its child buttons carry the
		// handlers above.
		m_BtnGroup = m_ScObj.transform.Find("allianceBtn").gameObject;
		m_BtnGroup.GetComponent<BoxCollider>().enabled = false;
		m_BtnGroup.SetActive(false);
		// These scroll and clip values are the origin that Init(data, page) resets to.
		m_ScY = transform.Find("sc1/ScrollView").localPosition.y;
		m_ClipY = transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.y;
		
		m_FirstContent = transform.Find("sousuokuang/shuru").GetComponent<UILabel>().text;
		// Bottom edge of item3, which is its y minus half its height. For example, y -300 with
		// height 80 gives -340. RefreshObjPos scrolls when the action bar drops below this line.
		m_CheckY = transform.Find("sc1/ScrollView/item3").localPosition.y - transform.Find("sc1/ScrollView/item3").GetComponent<UISprite>().height / 2;
	}

	void Start()
	{

		if (PlayerData.RoleInfo.firstJoinGuild == 0)
		{
			UI_AllianceTips.Create();
		}
	}

	void Update()
	{
		// Runs on ticks 0, 5, 10 and so on.
		if(m_Ticks % 5 == 0)
		{
			RefreshInputBox();
		}
		
		++m_Ticks;
	}



	/// <summary>
	/// Resets the view to no selection and to the scroll origin captured in Awake.
	/// </summary>
	void Init(AllianceRankData data, int page)
	{
		Init(data, page, int.MaxValue, m_ScY, m_ClipY);
	}

	void Init(AllianceRankData data, int page, int select, float scy, float clipy)
	{
		m_Data = data;
		m_CurPage = page;

		// Old rows are destroyed first, so repeated loads do not stack duplicate rows.
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			Destroy(m_ObjList[i]);
		}
		m_ObjList.Clear();


		transform.Find("sc1/ScrollView").localPosition = new Vector3(transform.Find("sc1/ScrollView").localPosition.x, scy, transform.Find("sc1/ScrollView").localPosition.z);
		transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset.x, clipy);
		
		GameObject itemObj = transform.Find("sc1/ScrollView/item").gameObject;
		itemObj.SetActive(false);

		float deltaY = 0;
		// Row spacing is the distance from the template to item2. For example, item at 0 and item2
		// at -100 put row 3 at -300. m_DeltaY2 is the bar's offset from a row and is used to open
		// a gap after the selected row.
		deltaY = transform.Find("sc1/ScrollView/item2").localPosition.y - itemObj.transform.localPosition.y;
		m_DeltaY2 = transform.Find("sc1/ScrollView/allianceBtn").localPosition.y - itemObj.transform.localPosition.y;



		for (int i = 0; i < data.allianceSimpleList.Count; i++)
		{
			GameObject obj = Object.Instantiate(itemObj) as GameObject;
			obj.transform.parent = itemObj.transform.parent;
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.transform.localPosition = itemObj.transform.localPosition + new Vector3(0, (float)i * deltaY, 0);
			obj.SetActive(true);

			m_ObjList.Add(obj);

			SetObj(obj, data.allianceSimpleList[i], i);

			UIEventListener.Get(obj).onClick = delegate(GameObject clickObj) {
				// The row index is read back from the object name set in SetObj.
				int curSel = System.Int32.Parse(clickObj.name);

				RefreshObjPos(curSel);
			};
		}

		// Any select at or above the row count, such as int.MaxValue, leaves nothing selected.
		RefreshObjPos(select);
	}


	void SetObj(GameObject obj, AllianceSimpleData data, int index)
	{
		obj.name = index.ToString();

		UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), data.icon);

		obj.transform.Find("lmmc").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("zhg").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Commander") + ": " + data.commanderName;
		obj.transform.Find("renshu").GetComponent<UILabel>().text = data.memNum + "/" + data.memMax;
		obj.transform.Find("zhandouli").GetComponent<UILabel>().text = data.fightP.ToString();
		obj.transform.Find("zwen").GetComponent<UILabel>().text = GameLocalData.LangName(data.langtype);

		// m_CurSelect may still refer to the previous data here; RefreshObjPos sets the highlight
		// of every row afterwards.
		if (m_CurSelect == index)
		{
			obj.transform.Find("xuanzhongkuang").gameObject.SetActive(true);
		}
		else
		{
			obj.transform.Find("xuanzhongkuang").gameObject.SetActive(false);
		}

		// There are only two label slots. Labels past the second are ignored, and a slot without a
		// label is hidden.
		for (int i = 0; i < 2; i++)
		{
			if (i < data.allianceLbl.Count)
			{
				obj.transform.Find("allianceLbl/allianceLbl" + (i + 1)).gameObject.SetActive(true);
				obj.transform.Find("allianceLbl/allianceLbl" + (i + 1) + "/chb").GetComponent<UILabel>().text = data.allianceLbl[i];
			}
			else
			{
				obj.transform.Find("allianceLbl/allianceLbl" + (i + 1)).gameObject.SetActive(false);
			}
		}
	}

	void RefreshObjPos(int index)
	{

		// Acts as a toggle: an out-of-range index or the index already selected clears the
		// selection and hides the bar; any other index selects that row.
		if (index >= m_ObjList.Count ||
		    m_CurSelect == index)
		{
			m_CurSelect = int.MaxValue;
			m_BtnGroup.SetActive(false);
		}
		else
		{
			m_CurSelect = index;
			m_BtnGroup.SetActive(true);
		}

		GameObject itemObj = transform.Find("sc1/ScrollView/item").gameObject;
		
		float deltaY = 0;
		deltaY = transform.Find("sc1/ScrollView/item2").localPosition.y - itemObj.transform.localPosition.y;

		for (int i = 0; i < m_ObjList.Count; i++)
		{
			// Rows after the selection shift by m_DeltaY2 to make room for the bar. With no
			// selection, no row shifts.
			if (i > m_CurSelect)
			{
				m_ObjList[i].transform.localPosition = itemObj.transform.localPosition + new Vector3(0, (float)i * deltaY + m_DeltaY2, 0);
			}
			else
			{
				m_ObjList[i].transform.localPosition = itemObj.transform.localPosition + new Vector3(0, (float)i * deltaY, 0);
			}

			if (i == m_CurSelect)
			{
				m_BtnGroup.transform.localPosition = new Vector3(m_BtnGroup.transform.localPosition.x, m_ObjList[i].transform.localPosition.y + m_DeltaY2, 0);
				m_ObjList[i].transform.Find("xuanzhongkuang").gameObject.SetActive(true);

				if (m_BtnGroup.activeInHierarchy)
				{
					// If the bar sits lower than m_ScY + m_CheckY + 52 in parent space, the scroll
					// view is animated by the shortfall. For example, scroll y 0, bar y -400,
					// m_ScY 0 and m_CheckY -340 give a move of -400 + 340 - 52 = -112.
					if (transform.Find("sc1/ScrollView").localPosition.y + m_BtnGroup.transform.localPosition.y < m_ScY + m_CheckY + 52)
					{
						iAction.AddAction(transform.Find("sc1/ScrollView").gameObject, new ActionScrvMoveBy(0.5f, new Vector2(0, transform.Find("sc1/ScrollView").localPosition.y + m_BtnGroup.transform.localPosition.y - (m_ScY + m_CheckY) - 52)));
					}
				}

				// The bar's apply label follows the selected entry's isApply flag.
				if (m_Data.allianceSimpleList[i].isApply)
				{
					m_BtnGroup.transform.Find("allianceLbl2/lvdr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");
				}
				else{

					m_BtnGroup.transform.Find("allianceLbl2/lvdr").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyAlliance");
				}
			}
			else
			{
				m_ObjList[i].transform.Find("xuanzhongkuang").gameObject.SetActive(false);
			}
		}



	}




	/// <summary>
	/// Placeholder text read in Awake. An empty input shows it, and matching it counts as not
	/// searching.
	/// </summary>
	string m_FirstContent;
	bool m_IsSearch = false;

	/// <summary>
	/// Mirrors the input into the label and falls back to the placeholder when the input is empty.
	/// The first poll after a search is cleared reloads the current page once and resets
	/// m_IsSearch.
	/// </summary>
	void RefreshInputBox()
	{
		string ss = m_Input1.GetComponent<UIInput>().value;
		UILabel label = m_Lbl1.GetComponent<UILabel>();
		if (ss == string.Empty)
		{
			ss = m_FirstContent;
		}
		label.text = ss;

		if (ss == m_FirstContent &&
		    m_IsSearch)
		{
			m_IsSearch = false;
			RefreshPage(m_CurPage);
		}
	}

	/// <summary>
	/// Reloading goes through Init(data, page), so the selection and scroll position reset.
	/// </summary>
	void RefreshPage(int page)
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetAllianceList(delegate(List<GuildInfo> obj)
		{
			AllianceRankData data = new AllianceRankData();
			for (int i = 0; i < obj.Count; i++)
			{
				AllianceSimpleData allianceSimpleData = InitAllianceMem(obj[i]);
				data.allianceSimpleList.Add(allianceSimpleData);
			}
			m_CurPage = page;
			Init(data, page);
		}));
	}

	GameObject m_ScObj;
	GameObject m_BtnGroup;
	float m_DeltaY2;
	float m_ScY;
	float m_ClipY;
	/// <summary>
	/// Set by Init, changed by the scroll callbacks, and saved in the restore parameters.
	/// </summary>
	int m_CurPage;

	float m_CheckY;
}
