/*
 * Runs a four-tab technology research screen. GetTechnologyData joins the static technology table
 * with the player's research records for the main island into TechnologyData entries. Init then
 * sorts them, groups them by tab and shows them. Only six row objects exist at a time:
 * refreshTechnologyList builds them from the templates "diyi" (available) and "disan" (locked),
 * and Update reuses them as the scroll view moves and redraws their timers every frame. Each row's
 * GameObject name holds its index into the current tab's list, and every click handler parses it
 * back. Because Update reads m_Data, Init must run, through CreateTechnology, before the first
 * frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI_Technology : MonoBehaviour
{
	/// <summary>
	/// Frame counter; Update checks for changed player data only when it is a multiple of 5, and
	/// _refreshButtonLine resets it to 0 so the next frame checks at once.
	/// </summary>
	private long m_ticks;

	/// <summary>
	/// Stays null until Init assigns it; Update and every row handler read curType from it.
	/// </summary>
	private TechnologyFrameData m_Data;

	/// <summary>
	/// The range of list indices the six pooled rows show; it always spans m_IndexMin to m_IndexMin
	/// + 5, even when the tab has fewer entries.
	/// </summary>
	private int m_IndexMin;

	private int m_IndexMax;

	/// <summary>
	/// Local position of row 0. Row i sits at m_FirstPos + (0, i * m_DeltaY), both at first build
	/// and when Update reuses a row.
	/// </summary>
	private Vector3 m_FirstPos;

	/// <summary>
	/// Recycling limits, taken relative to m_ScY: a row beyond m_MinY is reused further down the
	/// list, and a row beyond m_MaxY is reused further up.
	/// </summary>
	private float m_MinY;

	private float m_MaxY;

	/// <summary>
	/// Row spacing, measured from the "dier" marker to the "diyi" template; its sign sets the
	/// direction the list grows.
	/// </summary>
	private float m_DeltaY;

	/// <summary>
	/// Resting y of the scroll view, read in Awake before anything moves it; tab switches reset the
	/// view to it.
	/// </summary>
	private float m_ScY;

	/// <summary>
	/// Set by refreshObj so that the full rebuild happens in the next Update call rather than
	/// inside the caller.
	/// </summary>
	private bool refreshObjFlag;

	/// <summary>
	/// At most six rows. Each object's name is its index in m_TechnologyList[m_Data.curType].
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	/// <summary>
	/// Keyed by tab (ShowType - 1); each list keeps the SortTechnologyData order. A key exists only
	/// for a tab that has at least one entry.
	/// </summary>
	private Dictionary<int, List<TechnologyData>> m_TechnologyList = new Dictionary<int, List<TechnologyData>>();

	/// <summary>
	/// technologyID to mark with the blinking "kuangkuang1" frame; -1 means no mark. Clicking a row
	/// button sets it back to -1.
	/// </summary>
	private int m_CurId = -1;

	/// <summary>
	/// Stores a new end time in the open screen's cached data. Nothing happens when the screen
	/// isn't open. The search stops at the first entry with that technologyID, and the row shows
	/// the new time on the next Update, when refreshObjTime reads buildTime. The loop reads keys 0
	/// to Count - 1, so it relies on the tab keys running from 0 with no gap.
	/// </summary>
	public static void UpdateendTime(int tbid, long endtime)
	{
		UI_Technology uI_Technology = UIFactory.FindUI<UI_Technology>();
		if (!(uI_Technology == null))
		{
			for (int i = 0; i < uI_Technology.m_TechnologyList.Count; i++)
			{
				for (int j = 0; j < uI_Technology.m_TechnologyList[i].Count; j++)
				{
					if (uI_Technology.m_TechnologyList[i][j].technologyID == tbid)
					{
						uI_Technology.m_TechnologyList[i][j].buildTime = endtime;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Comparator for List.Sort. An entry counts as available when lv &gt; 0 or isUnlock. Available
	/// entries come before unavailable ones, and entries in the same group order by ascending
	/// sequence. Example: a locked with sequence 1 and b available with sequence 9 returns 1, so b
	/// goes first.
	/// </summary>
	public static int SortTechnologyData(TechnologyData a, TechnologyData b)
	{
		if (a.lv <= 0 && !a.isUnlock && (b.lv > 0 || b.isUnlock))
		{
			return 1;
		}
		if (((a.lv > 0 || a.isUnlock) && (b.lv > 0 || b.isUnlock)) || (a.lv <= 0 && !a.isUnlock && b.lv <= 0 && !b.isUnlock))
		{
			if (a.sequence > b.sequence)
			{
				return 1;
			}
			if (a.sequence == b.sequence)
			{
				return 0;
			}
			return -1;
		}
		// Reached only when a is available and b is not.
		return -1;
	}

	/// <summary>
	/// Builds the whole data set for tab 0 and looks the entry up by technologyID. Returns null
	/// when there is no match. ToDictionary throws if two entries share a technologyID.
	/// </summary>
	public static TechnologyData GetTechnologyData1(int id)
	{
		TechnologyData value = null;
		GetTechnologyData(0).technologyList.ToDictionary((TechnologyData key) => key.technologyID, (TechnologyData item) => item).TryGetValue(id, out value);
		return value;
	}

	/// <summary>
	/// Makes one TechnologyData per table row. A row that matches a ScienceInfo record by tmpId
	/// gets that record's level, status and end time. A row with no record gets level 0, status 3
	/// and its level-1 data. The research times come from Time * 10 with the ResearchSpe buff of
	/// the main island applied. The dictionary indexer throws if the main island has no
	/// ScienceInfoDic entry.
	/// </summary>
	public static TechnologyFrameData GetTechnologyData(int curtype)
	{
		List<TechnologyDB> localTechDB = GameLocalData.GetLocalTechDB();
		List<TechnologyData> list = new List<TechnologyData>();
		List<ScienceInfo> value = PlayerData.ScienceInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
		for (int i = 0; i < localTechDB.Count; i++)
		{
			// On an island of type 2, only rows with SubIsland == 1 are listed.
			if (PlayerData.IslandList[PlayerData.MainLandIndex].type == 2 && localTechDB[i].SubIsland != 1)
			{
				continue;
			}
			ScienceInfo scienceInfo = null;
			for (int j = 0; j < value.Count; j++)
			{
				if (value[j].tmpId == localTechDB[i].TechnologyId)
				{
					scienceInfo = value[j];
					break;
				}
			}
			TechnologyData technologyData = null;
			// Tab index: ShowType 1 to 4 becomes 0 to 3.
			int num = localTechDB[i].ShowType - 1;
			int num2 = 0;
			if (scienceInfo != null)
			{
				// Next-level row; when it is missing (no further level), num3 stays 0.
				TechnologyDB technologyDBByTIDLV = GameLocalData.GetTechnologyDBByTIDLV(localTechDB[i].TechnologyId, scienceInfo.level + 1);
				int num3 = 0;
				if (technologyDBByTIDLV != null)
				{
					num3 = (int)PlayerData.GetTrueNumByBuff(technologyDBByTIDLV.Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false);
				}
				// Level used for the description and icon, at least 1: level 0 uses the level-1
				// row and level 3 uses level 3.
				int num4 = 1;
				if (scienceInfo.level > 1)
				{
					num4 = scienceInfo.level;
				}
				// Level whose unlock conditions are checked: a status-1 record uses 1, any other
				// status uses level + 1 (level 2 becomes 3).
				int num5 = 1;
				if (scienceInfo.status != 1)
				{
					num5 = scienceInfo.level + 1;
				}
				technologyData = TechnologyData.CreateData(scienceInfo.id, localTechDB[i].TechnologyId, scienceInfo.status, GameLocalData.GetLocalText(localTechDB[i].name), scienceInfo.level, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTIDLV(localTechDB[i].TechnologyId, num4).Desc), GameLocalData.GetTechnologyDBByTIDLV(localTechDB[i].TechnologyId, num4).Icon, GameLocalData.GetUnlockConditionByTIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, localTechDB[i].TechnologyId, num5), scienceInfo.endTime, num3, GameLocalData.GetIsUnlockConditionByTIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, localTechDB[i].TechnologyId, num5), GameLocalData.GetTechnologyCostDict(localTechDB[i].TechnologyId, scienceInfo.level + 1), num, localTechDB[i].Sequence, scienceInfo.guildHelp);
			}
			else
			{
				// No record: id 0, status 3, level 0, end time 0, and level-1 costs and
				// conditions.
				Debug.Log("TechnologyId: " + localTechDB[i].TechnologyId);
				num2 = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(localTechDB[i].TechnologyId, 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false);
				technologyData = TechnologyData.CreateData(0L, localTechDB[i].TechnologyId, 3, GameLocalData.GetLocalText(localTechDB[i].name), 0, GameLocalData.GetLocalText(localTechDB[i].Desc), GameLocalData.GetTechnologyDBByTIDLV(localTechDB[i].TechnologyId, 1).Icon, GameLocalData.GetUnlockConditionByTIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, localTechDB[i].TechnologyId, 1), 0L, num2, GameLocalData.GetIsUnlockConditionByTIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, localTechDB[i].TechnologyId, 1), GameLocalData.GetTechnologyCostDict(localTechDB[i].TechnologyId, 1), num, localTechDB[i].Sequence, 0);
			}
			list.Add(technologyData);
		}
		// Adds the header values: science points, coin of the main island and the role's diamonds.
		TechnologyFrameData result = TechnologyFrameData.CreateData(curtype, PlayerData.SciencePoint, PlayerData.IslandList[PlayerData.MainLandIndex].coin, (int)PlayerData.RoleInfo.diamond, list);
		return result;
	}

	/// <summary>
	/// Loads the screen's resource bundle in a coroutine on the shared host. When loading ends it
	/// calls callback2, creates the screen, runs Init with the scroll resting y captured in Awake
	/// and a zero clip offset, and then calls callback.
	/// </summary>
	public static void CreateTechnology(TechnologyFrameData data, Action callback = null, Action callback2 = null)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_Technology>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate
		{
			if (callback2 != null)
			{
				callback2();
			}
			UI_Technology uI_Technology = UIFactory.CreateGetUI<UI_Technology>(null, false);
			uI_Technology.Init(data, uI_Technology.m_ScY, 0f);
			if (callback != null)
			{
				callback();
			}
		}, true));
	}

	/// <summary>
	/// Wires the header and tab buttons and prepares the scroll view's templates. Each tab handler
	/// resets the list to m_ScY and indexes m_TechnologyList directly, so it needs Init to have run
	/// first.
	/// </summary>
	private void Awake()
	{
		List<UIAnchor> list = new List<UIAnchor>();
		list.Add(base.transform.Find("top").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(list, base.gameObject);
		UIEventListener.Get(base.transform.Find("bottom/fanhui").gameObject).onClick = delegate
		{
			UITool.ReturnLastUI();
		};
		UIEventListener.Get(base.transform.Find("top/zuanshi/anniu").gameObject).onClick = delegate
		{
			UIFactory.FindUI<UI_Bottom>().Init(40);
		};
		// Clicks go on "ziyuandi2", the unselected look of each tab; _refreshButtonLine hides it
		// on the selected tab.
		UIEventListener.Get(base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject, "m_bookmark").onClick = delegate
		{
			refreshButtonLine(0);
			refreshTechnologyList(m_TechnologyList[0], m_ScY, 0f);
		};
		UIEventListener.Get(base.transform.Find("anniu/gongye/ziyuandi2").gameObject, "m_bookmark").onClick = delegate
		{
			refreshButtonLine(1);
			refreshTechnologyList(m_TechnologyList[1], m_ScY, 0f);
		};
		UIEventListener.Get(base.transform.Find("anniu/waijiao/ziyuandi2").gameObject, "m_bookmark").onClick = delegate
		{
			refreshButtonLine(2);
			refreshTechnologyList(m_TechnologyList[2], m_ScY, 0f);
		};
		UIEventListener.Get(base.transform.Find("anniu/zhanzheng/ziyuandi2").gameObject, "m_bookmark").onClick = delegate
		{
			refreshButtonLine(3);
			refreshTechnologyList(m_TechnologyList[3], m_ScY, 0f);
		};
		UITool.AddBoxCollider(base.transform.Find("top/ziyuan/ti/di"));
		UIEventListener.Get(base.transform.Find("top/ziyuan/ti/di").gameObject).onClick = delegate
		{
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Technology"));
		};
		UITool.AddBoxCollider(base.transform.Find("top/ziyuan/zi/di11"));
		UIEventListener.Get(base.transform.Find("top/ziyuan/zi/di11").gameObject).onClick = delegate
		{
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("CashHelp"));
		};
		// Must be read before any refreshTechnologyList, because that moves the scroll view.
		m_ScY = base.transform.Find("sc/ScrollView").localPosition.y;
		// "dier" only serves as a position marker for the row spacing.
		base.transform.Find("sc/ScrollView/dier").gameObject.SetActive(false);
		base.transform.Find("sc/ScrollView/kuangkuang1").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
		// The blink action is attached once here; the frame only blinks while
		// refreshTechnologyList keeps it active.
		iAction.AddAction(base.transform.Find("sc/ScrollView/kuangkuang1").gameObject, new ActionForever(new ActionSequence(new SyncXingxingBlink(0.5f, 0f, 0.5f, 0.3f))));
		base.transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
	}

	private void Start()
	{
		UIFactory.SetDepth(base.transform.Find("bottom").gameObject);
	}

	public void refreshFrame()
	{
		refreshTechnologyFrame();
	}

	/// <summary>
	/// Three steps each frame: reload the header when player data changed, run a pending full
	/// rebuild, then redraw row timers and reuse rows that scrolled out of range.
	/// </summary>
	private void Update()
	{
		if (m_ticks % 5 == 0 && PlayerData.DataChange)
		{
			Debug.Log("Technology Frame refresh");
			// Replaces m_Data only. m_TechnologyList and the rows keep the old entries until a
			// full rebuild.
			m_Data = GetTechnologyData(m_Data.curType);
			refreshResData(m_Data.technologyPoint, m_Data.cash);
			refreshDiamond(m_Data.diamond);
			PlayerData.DataHasRefresh();
		}
		if (refreshObjFlag)
		{
			refreshFrame();
			refreshObjFlag = false;
		}
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			// Rows that are locked, or whose entry has status 3, are skipped, so their timers stay
			// as setObjData left them.
			TechnologyData technologyData = m_TechnologyList[m_Data.curType][int.Parse(m_ObjList[i].name)];
			if (!technologyData.isUnlock || technologyData.status == 3)
			{
				continue;
			}
			refreshObjTime(m_ObjList[i], technologyData);
		}
		m_ticks++;
		// Virtual scrolling. With spacing -100 and row 0 at y 0, m_MinY is 100 and m_MaxY is -500.
		// A row carried above 100 + m_ScY is destroyed and rebuilt for m_IndexMax + 1 at the
		// bottom. A row below -500 + m_ScY is rebuilt for m_IndexMin - 1 at the top. Each row can
		// shift the window by one step per frame.
		for (int j = 0; j < m_ObjList.Count; j++)
		{
			if (m_ObjList[j].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y > m_MinY + m_ScY)
			{
				// Already showing the last entry, so the window can't move further down.
				if (m_IndexMax >= m_TechnologyList[m_Data.curType].Count - 1)
				{
					continue;
				}
				m_IndexMin++;
				m_IndexMax++;
				UnityEngine.Object.Destroy(m_ObjList[j]);
				// Chooses the template the same way refreshTechnologyList does: available entries
				// use "diyi" and locked ones use "disan".
				if (m_TechnologyList[m_Data.curType][m_IndexMax].lv > 0 || m_TechnologyList[m_Data.curType][m_IndexMax].isUnlock)
				{
					m_ObjList[j] = UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/diyi").gameObject) as GameObject;
				}
				else
				{
					m_ObjList[j] = UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/disan").gameObject) as GameObject;
				}
				m_ObjList[j].SetActive(true);
				m_ObjList[j].transform.parent = base.transform.Find("sc/ScrollView");
				m_ObjList[j].transform.localScale = new Vector3(1f, 1f, 1f);
				m_ObjList[j].transform.localPosition = m_FirstPos + new Vector3(0f, m_IndexMax * m_DeltaY);
				setObjData(m_ObjList[j], m_TechnologyList[m_Data.curType][m_IndexMax], m_IndexMax);
			}
			else
			{
				// Reuse upward only when the row passed the lower limit and the window isn't
				// already at index 0.
				if (!(m_ObjList[j].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y < m_MaxY + m_ScY) || m_IndexMin <= 0)
				{
					continue;
				}
				m_IndexMin--;
				m_IndexMax--;
				UnityEngine.Object.Destroy(m_ObjList[j]);
				if (m_TechnologyList[m_Data.curType][m_IndexMin].lv > 0 || m_TechnologyList[m_Data.curType][m_IndexMin].isUnlock)
				{
					m_ObjList[j] = UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/diyi").gameObject) as GameObject;
				}
				else
				{
					m_ObjList[j] = UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/disan").gameObject) as GameObject;
				}
				m_ObjList[j].SetActive(true);
				m_ObjList[j].transform.parent = base.transform.Find("sc/ScrollView");
				m_ObjList[j].transform.localScale = new Vector3(1f, 1f, 1f);
				m_ObjList[j].transform.localPosition = m_FirstPos + new Vector3(0f, m_IndexMin * m_DeltaY);
				setObjData(m_ObjList[j], m_TechnologyList[m_Data.curType][m_IndexMin], m_IndexMin);
			}
		}
	}

	/// <summary>
	/// Sorts data.technologyList in place before grouping, so each tab's list keeps the sorted
	/// order. Clearing first drops tabs that have no entries any more.
	/// </summary>
	private void refreshTinfo(TechnologyFrameData data)
	{
		data.technologyList.Sort(SortTechnologyData);
		m_TechnologyList.Clear();
		for (int i = 0; i < data.technologyList.Count; i++)
		{
			if (!m_TechnologyList.ContainsKey(data.technologyList[i].type))
			{
				m_TechnologyList.Add(data.technologyList[i].type, new List<TechnologyData>());
			}
			m_TechnologyList[data.technologyList[i].type].Add(data.technologyList[i]);
		}
	}

	/// <summary>
	/// Refreshes the main screen's building list, if it is open, and defers this screen's rebuild
	/// to the next Update.
	/// </summary>
	public void refreshObj(int bid)
	{
		Debug.LogError("refreshObj");
		UI_Main_New uI_Main_New = UIFactory.FindUI<UI_Main_New>();
		if (uI_Main_New != null)
		{
			uI_Main_New.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
		}
		refreshObjFlag = true;
	}

	/// <summary>
	/// The order matters: the grouped lists must exist before refreshTechnologyList indexes them.
	/// m_Data is assigned last, so on the first call _refreshButtonLine finds it null and skips
	/// setting curType; data already carries the tab.
	/// </summary>
	private void Init(TechnologyFrameData data, float curScY, float curScClipY)
	{
		refreshTinfo(data);
		refreshButtonLine(data.curType);
		refreshResData(data.technologyPoint, data.cash);
		refreshDiamond(data.diamond);
		refreshTechnologyList(m_TechnologyList[data.curType], curScY, curScClipY);
		m_Data = data;
	}

	/// <summary>
	/// The cash bar scales along x by cash / cap, stopping at 1. Example: 300 of 1200 gives 0.25.
	/// Awake set a left pivot, so the bar shrinks toward its left edge.
	/// </summary>
	private void refreshResData(long technologyPoint, long cash)
	{
		base.transform.Find("top/ziyuan/ti/ziyuan1").GetComponent<UILabel>().text = technologyPoint.ToString();
		base.transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
		if (cash > PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id))
		{
			base.transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			base.transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3((float)cash / (float)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id), 1f, 1f);
		}
	}

	private void refreshDiamond(long diamond)
	{
		base.transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = diamond.ToString();
	}

	/// <summary>
	/// Runs the tab update as a coroutine on a component of "anniu" and adds a CoroutineHost there
	/// when none exists. Stopping earlier coroutines means only the latest tab switch finishes its
	/// second step.
	/// </summary>
	private void refreshButtonLine(int curType)
	{
		MonoBehaviour monoBehaviour = base.transform.Find("anniu").GetComponent<MonoBehaviour>();
		if (monoBehaviour == null)
		{
			monoBehaviour = base.transform.Find("anniu").gameObject.AddComponent<CoroutineHost>();
		}
		else
		{
			monoBehaviour.StopAllCoroutines();
		}
		monoBehaviour.StartCoroutine(_refreshButtonLine(curType));
	}

	/// <summary>
	/// Sets the red-dot counts, then switches the tab look in two frames. First it shows the
	/// selected tab's "ziyuandi1" and the others' "ziyuandi2"; after one frame it hides the rest,
	/// so no tab is ever without a visible look.
	/// </summary>
	private IEnumerator _refreshButtonLine(int curType)
	{
		if (m_Data != null)
		{
			m_Data.curType = curType;
		}
		for (int i = 0; i < 4; i++)
		{
			// Tab i asks for research type i + 1, the same numbering as ShowType - 1.
			int researchNumByType = PlayerData.GetResearchNumByType(PlayerData.IslandList[PlayerData.MainLandIndex].id, i + 1);
			if (researchNumByType > 0)
			{
				switch (i)
				{
				case 0:
					base.transform.Find("anniu/ziyuanjianzu/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/ziyuanjianzu/reddot/shuliangg").GetComponent<UILabel>().text = researchNumByType.ToString();
					break;
				case 1:
					base.transform.Find("anniu/gongye/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/gongye/reddot/shuliangg").GetComponent<UILabel>().text = researchNumByType.ToString();
					break;
				case 2:
					base.transform.Find("anniu/waijiao/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/waijiao/reddot/shuliangg").GetComponent<UILabel>().text = researchNumByType.ToString();
					break;
				case 3:
					base.transform.Find("anniu/zhanzheng/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/zhanzheng/reddot/shuliangg").GetComponent<UILabel>().text = researchNumByType.ToString();
					break;
				}
			}
			else
			{
				switch (i)
				{
				case 0:
					base.transform.Find("anniu/ziyuanjianzu/reddot").gameObject.SetActive(false);
					break;
				case 1:
					base.transform.Find("anniu/gongye/reddot").gameObject.SetActive(false);
					break;
				case 2:
					base.transform.Find("anniu/waijiao/reddot").gameObject.SetActive(false);
					break;
				case 3:
					base.transform.Find("anniu/zhanzheng/reddot").gameObject.SetActive(false);
					break;
				}
			}
		}
		m_ticks = 0L;
		switch (curType)
		{
		case 0:
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/zhanzheng/ziyuandi2").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/zhanzheng/ziyuandi1").gameObject.SetActive(false);
			break;
		case 1:
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/zhanzheng/ziyuandi2").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/zhanzheng/ziyuandi1").gameObject.SetActive(false);
			break;
		case 2:
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/zhanzheng/ziyuandi2").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/zhanzheng/ziyuandi1").gameObject.SetActive(false);
			break;
		case 3:
			base.transform.Find("anniu/zhanzheng/ziyuandi1").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/zhanzheng/ziyuandi2").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Opens a tab scrolled to a technology. The loop keeps the last index with that id, or 0 when
	/// none matches. Near the end the start is pulled back so that rows fill the view: with 20
	/// entries, index 17 becomes 15 and the final index 19 becomes 16. With under five entries the
	/// result is negative, and refreshTechnologyList then doesn't scroll.
	/// </summary>
	public void refreshListButtonLine(int type, int technologyId)
	{
		int num = 0;
		for (int i = 0; i < m_TechnologyList[type].Count; i++)
		{
			if (m_TechnologyList[type][i].technologyID == technologyId)
			{
				num = i;
			}
		}
		if (m_TechnologyList[type].Count - num < 6)
		{
			num = ((num != m_TechnologyList[type].Count - 1) ? (m_TechnologyList[type].Count - 5) : (m_TechnologyList[type].Count - 4));
		}
		refreshButtonLine(type);
		refreshTechnologyList(m_TechnologyList[type], m_ScY, 0f, num, technologyId);
	}

	/// <summary>
	/// Moves the row under a "del_obj" child of its parent and deactivates it before Destroy, so it
	/// leaves the scroll view's children and stops showing at once. Destroy itself takes effect at
	/// the end of the frame.
	/// </summary>
	private IEnumerator desObj(GameObject obj)
	{
		if (obj.transform.parent.Find("del_obj") == null)
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "del_obj";
			gameObject.transform.parent = obj.transform.parent;
		}
		obj.transform.parent = obj.transform.parent.Find("del_obj");
		obj.SetActive(false);
		UnityEngine.Object.Destroy(obj);
		yield return null;
	}

	/// <summary>
	/// Rebuilds the pooled rows for one list: it destroys the old rows, puts the scroll view at
	/// curScY and curScClipY, creates rows 0 to 5, and resets the window and limits. When tid &gt;
	/// 0 the technology becomes the marked one. The rows are always built for indices 0 to 5, and
	/// when the view is scrolled Update's recycling moves them to the visible indices over the next
	/// frames.
	/// </summary>
	private void refreshTechnologyList(List<TechnologyData> list, float curScY, float curScClipY, int index = 0, int tid = 0)
	{
		if (tid > 0)
		{
			m_CurId = tid;
		}
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			StartCoroutine(desObj(m_ObjList[i]));
		}
		m_ObjList.Clear();
		base.transform.Find("sc/ScrollView").localPosition = new Vector3(base.transform.Find("sc/ScrollView").localPosition.x, curScY, base.transform.Find("sc/ScrollView").localPosition.z);
		base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0f, curScClipY);
		GameObject gameObject = base.transform.Find("sc/ScrollView/diyi").gameObject;
		gameObject.SetActive(false);
		GameObject gameObject2 = base.transform.Find("sc/ScrollView/disan").gameObject;
		gameObject2.SetActive(false);
		// Spacing between rows, from the "dier" marker to the "diyi" template.
		float num = base.transform.Find("sc/ScrollView/dier").localPosition.y - gameObject.transform.localPosition.y;
		for (int j = 0; j < list.Count && j < 6; j++)
		{
			GameObject gameObject3;
			if (list[j].lv > 0 || list[j].isUnlock)
			{
				gameObject3 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			}
			else
			{
				gameObject3 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
			}
			gameObject3.transform.parent = gameObject2.transform.parent;
			gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject3.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)j * num);
			gameObject3.SetActive(true);
			m_ObjList.Add(gameObject3);
			setObjData(gameObject3, list[j], j);
		}
		// Last index whose technologyID equals m_CurId, or -1.
		int num2 = -1;
		for (int k = 0; k < list.Count; k++)
		{
			if (list[k].technologyID == m_CurId)
			{
				num2 = k;
			}
		}
		m_IndexMin = 0;
		m_IndexMax = 5;
		m_FirstPos = gameObject.transform.localPosition;
		m_MinY = gameObject.transform.localPosition.y - num;
		m_MaxY = gameObject.transform.localPosition.y + 5f * num;
		m_DeltaY = num;
		// Moving localPosition and clipOffset by the same amount in opposite directions keeps
		// NGUI's clip area in place on screen while the content shifts by index rows.
		if (index > 0)
		{
			base.transform.Find("sc/ScrollView").localPosition -= new Vector3(0f, (float)index * m_DeltaY);
			base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset += new Vector2(0f, (float)index * m_DeltaY);
		}
		if (num2 >= 0)
		{
			base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(true);
			base.transform.Find("sc/ScrollView/kuangkuang1").localPosition = m_FirstPos + new Vector3(0f, (float)num2 * m_DeltaY);
		}
		else
		{
			base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
		}
		// Puts the "dier2" marker one spacing past the last entry, at row list.Count.
		base.transform.Find("sc/ScrollView/dier2").localPosition = new Vector3(base.transform.Find("sc/ScrollView/dier2").localPosition.x, gameObject.transform.localPosition.y + (float)list.Count * num, base.transform.Find("sc/ScrollView/dier2").localPosition.z);
	}

	/// <summary>
	/// Passes drags from row buttons to the scroll view, so dragging on a button still scrolls the
	/// list.
	/// </summary>
	private void SviewOndrag(GameObject obj, Vector2 delta)
	{
		base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().Drag();
	}

	private void SviewOnPress(GameObject obj, bool state)
	{
		base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().Press(state);
	}

	/// <summary>
	/// Asks the server to cancel. On success a status-1 record is removed from the island's list,
	/// so the next GetTechnologyData treats the technology as having no record; any other record
	/// goes to status 3 with end time 0. Then a rebuild is queued.
	/// </summary>
	private void cancelResearch(long iid, long tid)
	{
		StartCoroutine(NetCmd.CancelTechnology(iid, tid, delegate(long id)
		{
			Debug.Log("BuildCancel success");
			ScienceInfo scienceInfo = PlayerData.GetScienceInfo(iid, id);
			scienceInfo.endTime = 0L;
			if (scienceInfo.status == 1)
			{
				PlayerData.ScienceInfoDic[iid].Remove(scienceInfo);
			}
			else
			{
				scienceInfo.status = 3;
			}
			refreshObj(scienceInfo.tmpId);
		}));
	}

	/// <summary>
	/// The button's name is the part after "|" of an unlock entry: kind, id and level, separated by
	/// commas. Before jumping it stores this screen's tab and the clicked row's technologyID as the
	/// return point. Kind 1 opens the building list at that building; kind 2 jumps to the
	/// technology inside this screen. Any other kind does nothing.
	/// </summary>
	private void onUnlockConditionClick(GameObject btn)
	{
		string[] array = btn.name.Split(',');
		int type = 0;
		List<string> list = new List<string>();
		list.Add(m_Data.curType.ToString());
		// The button is a direct child of the row, so its parent's name is the row's list index.
		list.Add(m_TechnologyList[m_Data.curType][int.Parse(btn.transform.parent.name)].technologyID.ToString());
		switch (int.Parse(array[0]))
		{
		case 1:
		{
			BuildingDB buildingDB = GameLocalData.GetBuildingDBByBIDLv(int.Parse(array[1]), int.Parse(array[2]));
			type = UI_Building1.GetFrameBuildType(buildingDB);
			UIFactory.FindUI<UI_Bottom>().Init(3, delegate
			{
				UIFactory.FindUI<UI_Building1>().refreshListButtonLine(type, buildingDB.BudlingId);
			});
			UITool.AddLastUI<UI_Technology>(list);
			break;
		}
		case 2:
		{
			TechnologyDB technologyDB = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(array[1]), int.Parse(array[2]));
			type = technologyDB.ShowType - 1;
			refreshListButtonLine(type, technologyDB.TechnologyId);
			UITool.AddLastUI<UI_Technology>(list);
			break;
		}
		}
	}

	/// <summary>
	/// Fills one row. Its name becomes the list index that all handlers read back. Available rows
	/// get a level title, timers and the cancel, speed-up, free-finish, alliance-help and research
	/// buttons. Locked rows get a name, a description, an icon and a horizontal line of
	/// unlock-condition buttons. Most handlers look the entry up again through the row name, not
	/// the captured data, so they use the current list.
	/// </summary>
	private void setObjData(GameObject obj, TechnologyData data, int index)
	{
		obj.name = index.ToString();
		if (data.lv > 0 || data.isUnlock)
		{
			obj.transform.Find("mianfei").gameObject.SetActive(false);
			if (data.isUnlock)
			{
				obj.transform.Find("jiesuo1").gameObject.SetActive(false);
				obj.transform.Find("jiesuo").gameObject.SetActive(false);
				obj.transform.Find("jiesuo2").gameObject.SetActive(false);
				obj.transform.Find("jiesuo3").gameObject.SetActive(false);
			}
			else
			{
				obj.transform.Find("jiesuo").gameObject.SetActive(true);
				obj.transform.Find("lvup2").gameObject.SetActive(false);
				obj.transform.Find("jiesuo1").gameObject.SetActive(false);
				obj.transform.Find("jiesuo2").gameObject.SetActive(false);
				obj.transform.Find("jiesuo3").gameObject.SetActive(false);
				// Condition i goes into the existing slot "jiesuo" + (i + 1). Each entry splits on
				// "|" into a label and the button name that onUnlockConditionClick parses.
				for (int i = 0; i < data.unlockList.Count; i++)
				{
					GameObject gameObject2 = obj.transform.Find("jiesuo" + (i + 1)).gameObject;
					gameObject2.SetActive(true);
					string[] array = data.unlockList[i].Split('|');
					gameObject2.transform.Find("jianzhu").GetComponent<UILabel>().text = array[0];
					gameObject2.name = array[1];
					UITool.AddBoxCollider(gameObject2.transform);
					UIEventListener.Get(gameObject2.gameObject).onClick = onUnlockConditionClick;
				}
			}
			if (data.lv > 0)
			{
				// subSecAll == 0 is taken as the top level: the max-level title, with no upgrade
				// panel.
				if (data.subSecAll == 0)
				{
					obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.name + " (" + GameLocalData.GetLocalText("LvMax") + " Lv." + data.lv + ")";
					obj.transform.Find("lvup2").gameObject.SetActive(false);
				}
				else
				{
					if (data.isUnlock)
					{
						obj.transform.Find("lvup2").gameObject.SetActive(true);
					}
					else
					{
						obj.transform.Find("lvup2").gameObject.SetActive(false);
					}
					obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.name + " (Lv." + data.lv + ")";
				}
			}
			else
			{
				obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.name + " (" + GameLocalData.GetLocalText("NotResearch") + ")";
			}
			UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
			UITool.AddBoxCollider(obj.transform.Find("tu"));
			UIEventListener.Get(obj.transform.Find("tu").gameObject).onClick = delegate
			{
				UI_BuildingHelp.OpenUITechologyHelp(data.technologyID);
			};
			obj.transform.Find("chanliang").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
			obj.transform.Find("chanliang").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			obj.transform.Find("chanliang").GetComponent<UILabel>().text = data.des;
			UIEventListener.Get(obj.transform.Find("anniu/an1").gameObject).onDrag = SviewOndrag;
			UIEventListener.Get(obj.transform.Find("anniu/an").gameObject).onDrag = SviewOndrag;
			UIEventListener.Get(obj.transform.Find("anniu2/jianzaoanniu").gameObject).onDrag = SviewOndrag;
			UIEventListener.Get(obj.transform.Find("anniu2/an").gameObject).onDrag = SviewOndrag;
			UIEventListener.Get(obj.transform.Find("anniu/an1").gameObject).onPress = SviewOnPress;
			UIEventListener.Get(obj.transform.Find("anniu/an").gameObject).onPress = SviewOnPress;
			UIEventListener.Get(obj.transform.Find("anniu2/jianzaoanniu").gameObject).onPress = SviewOnPress;
			UIEventListener.Get(obj.transform.Find("anniu2/an").gameObject).onPress = SviewOnPress;
			UIEventListener.Get(obj.transform.Find("anniu/an1").gameObject).onClick = delegate(GameObject _obj)
			{
				m_CurId = -1;
				base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
				int num3 = int.Parse(_obj.transform.parent.parent.name);
				if (m_TechnologyList[m_Data.curType][num3].status != 3)
				{
					// Asks for confirmation with the action name, the technology name and level +
					// 1. Entries with status 3 get no dialog.
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("IsCancel"), new object[3]
					{
						GameLocalData.GetLocalText("Research"),
						m_TechnologyList[m_Data.curType][num3].name,
						m_TechnologyList[m_Data.curType][num3].lv + 1
					}), string.Empty, delegate
					{
						// Refund check on half of each cost, rounded down by integer division (25
						// becomes 12). When CheckResOverMethod returns names, they are joined with
						// commas and shown in a second confirmation before the cancel.
						Dictionary<int, int> dictionary = new Dictionary<int, int>();
						foreach (KeyValuePair<int, int> item in m_TechnologyList[m_Data.curType][num3].lvupItemDic)
						{
							dictionary.Add(item.Key, item.Value / 2);
						}
						List<string> list = PlayerData.CheckResOverMethod(PlayerData.IslandList[PlayerData.MainLandIndex].id, dictionary);
						if (list == null || list.Count == 0)
						{
							cancelResearch(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TechnologyList[m_Data.curType][num3].id);
						}
						else
						{
							string text = string.Empty;
							for (int i = 0; i < list.Count; i++)
							{
								text += list[i];
								if (i < list.Count - 1)
								{
									text += ",";
								}
							}
							UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("resOver"), text), string.Empty, delegate
							{
								cancelResearch(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TechnologyList[m_Data.curType][num3].id);
							}));
						}
					}));
				}
			};
			obj.transform.Find("anniu/an").gameObject.SetActive(true);
			obj.transform.Find("anniu/shengji").gameObject.SetActive(true);
			obj.transform.Find("mianfei").gameObject.SetActive(false);
			GameObject btnhelp = obj.transform.Find("qiuzhuanniu").gameObject;
			btnhelp.SetActive(false);
			// Buff value with base 0 for AddAlhelp; a positive result turns on the alliance-help
			// button below.
			int trueNumByBuff = (int)PlayerData.GetTrueNumByBuff(0L, new List<GameLocalData.BUFFTYPE>(1)
			{
				GameLocalData.BUFFTYPE.AddAlhelp
			}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true);
			// spanTime / 100 is compared with the VIP FreeTime in the same whole units that
			// refreshObjTime formats as seconds. Under the limit, an active timer shows the
			// pulsing free-finish button in place of speed-up.
			int spanTime = TimeTools.GetSpanTime2(data.buildTime);
			int num = spanTime / 100;
			if (num <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && data.buildTime > 0 && data.status != 3)
			{
				obj.transform.Find("mianfei").gameObject.SetActive(true);
				iAction.AddAction(obj.transform.Find("mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1f, 1f, 1f)))));
				obj.transform.Find("anniu/an").gameObject.SetActive(false);
				obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				int id = data.technologyID;
				long _id = data.id;
				UIEventListener.Get(obj.transform.Find("mianfei/mfjs").gameObject).onClick = delegate
				{
					// After the server accepts, the local record is completed at once: end time 0,
					// status 3 and one more level, followed by a rebuild, the completion effect
					// and a hint.
					StartCoroutine(NetCmd.VIPFree(2, id, delegate
					{
						ScienceInfo scienceInfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
						scienceInfo.endTime = 0L;
						scienceInfo.status = 3;
						scienceInfo.level++;
						refreshObj(scienceInfo.tmpId);
						SetAnim(_id);
						UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(scienceInfo.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
					}));
				};
			}
			else if (PlayerData.MyAlliance.info != null && trueNumByBuff > 0 && data.status != 3 && data.guildhelp <= 0)
			{
				btnhelp.SetActive(true);
				obj.transform.Find("anniu/an").gameObject.SetActive(false);
				obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				UIEventListener.Get(btnhelp.transform.Find("jianzaoanniu11").gameObject).onClick = delegate(GameObject _btn)
				{
					int num3 = int.Parse(_btn.transform.parent.parent.name);
					TechnologyData info = m_TechnologyList[m_Data.curType][num3];
					GuildHelpBean guildHelpBean = new GuildHelpBean();
					guildHelpBean.id = info.technologyID;
					guildHelpBean.islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
					guildHelpBean.roleId = PlayerData.Roleid;
					guildHelpBean.type = 1;
					// The button is hidden before the request; the speed-up buttons come back only
					// when the server accepts.
					btnhelp.SetActive(false);
					StartCoroutine(NetCmd.SendGuildHelp(guildHelpBean, delegate
					{
						obj.transform.Find("anniu/an").gameObject.SetActive(true);
						obj.transform.Find("anniu/shengji").gameObject.SetActive(true);
						refreshObj(info.technologyID);
					}));
				};
			}
			// At the top level the speed-up button can't be pressed: collider, button and state
			// are all disabled.
			if (data.subSecAll == 0)
			{
				obj.transform.Find("anniu/an").GetComponent<BoxCollider>().enabled = false;
				obj.transform.Find("anniu/an").GetComponent<UIButton>().enabled = false;
				obj.transform.Find("anniu/an").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			}
			UIEventListener.Get(obj.transform.Find("anniu/an").gameObject).onClick = delegate(GameObject _obj)
			{
				m_CurId = -1;
				base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
				int num3 = int.Parse(_obj.transform.parent.parent.name);
				if (m_TechnologyList[m_Data.curType][num3].status != 3)
				{
					ScienceInfo scienceInfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TechnologyList[m_Data.curType][num3].id);
					int total = 0;
					if (scienceInfo.status == 1)
					{
						// Full duration for the popup: the buffed Time * 10, divided by 10. A
						// status-1 record uses level 1, any other record level + 1.
						total = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(scienceInfo.tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false) / 10;
					}
					else
					{
						total = (int)PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(scienceInfo.tmpId, scienceInfo.level + 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false) / 10;
					}
					UI_SpeedUpPopup.CreateSpeedUpPopup(m_TechnologyList[m_Data.curType][num3].id, m_TechnologyList[m_Data.curType][num3].buildTime, total, 7, 5, delegate(long sid, int itemid, int cost)
					{
						// Stops with a "Lack" message only when the player has none of the item
						// and too few diamonds for the cost.
						if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
						{
							UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond"))));
							return;
						}
						StartCoroutine(NetCmd.SpeUpTechnology(PlayerData.IslandList[PlayerData.MainLandIndex].id, sid, itemid, cost, delegate(long techId, long endtime)
						{
							Debug.Log("SpeUpTechnology success");
							ScienceInfo speedInfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, techId);
							speedInfo.endTime = endtime;
							// An end time already in the past means the speed-up finished the
							// research: the level goes up, the status becomes 3 and the effect
							// plays.
							if (TimeTools.GetSpanTime(endtime) < 0)
							{
								speedInfo.level++;
								speedInfo.status = 3;
								SetAnim(techId);
							}
							refreshObj(speedInfo.tmpId);
						}));
					});
				}
			};
			// Level 0 shows the first-research button; higher levels show the upgrade button,
			// which is disabled at the top level. Both open UI_BuildingPopup2 through
			// doBuildLvUpOrCreate.
			if (data.lv <= 0)
			{
				obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(true);
				obj.transform.Find("anniu2/an").gameObject.SetActive(false);
				UIEventListener.Get(obj.transform.Find("anniu2/jianzaoanniu").gameObject).onClick = delegate(GameObject _obj)
				{
					m_CurId = -1;
					base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
					int idx = int.Parse(_obj.transform.parent.parent.name);
					doBuildLvUpOrCreate(idx);
				};
			}
			else
			{
				obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(false);
				obj.transform.Find("anniu2/an").gameObject.SetActive(true);
				if (data.subSecAll == 0)
				{
					obj.transform.Find("anniu2/an").GetComponent<UIButton>().enabled = false;
					obj.transform.Find("anniu2/an").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
					obj.transform.Find("anniu2/an").GetComponent<BoxCollider>().enabled = false;
				}
				else
				{
					UIEventListener.Get(obj.transform.Find("anniu2/an").gameObject).onClick = delegate(GameObject _obj)
					{
						m_CurId = -1;
						base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
						int idx = int.Parse(_obj.transform.parent.parent.name);
						doBuildLvUpOrCreate(idx);
					};
				}
			}
			// Sets the timer or cost panel at once, not one frame later in Update.
			refreshObjTime(obj, data);
		}
		else
		{
			obj.transform.Find("kuang").GetComponent<UILabel>().text = data.name;
			obj.transform.Find("mei").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
			obj.transform.Find("mei").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			obj.transform.Find("mei").GetComponent<UILabel>().text = data.des;
			UITool.ChangeSprIcon(obj.transform.Find("gao").GetComponent<UISprite>(), data.icon);
			UITool.AddBoxCollider(obj.transform.Find("gao"));
			UIEventListener.Get(obj.transform.Find("gao").gameObject).onClick = delegate
			{
				UI_BuildingHelp.OpenUITechologyHelp(data.technologyID);
			};
			obj.transform.Find("jiesuo2/jianzhu").GetComponent<UILabel>().text = string.Empty;
			obj.transform.Find("jiesuo3/jianzhu").GetComponent<UILabel>().text = string.Empty;
			obj.transform.Find("jiesuo2").gameObject.SetActive(false);
			obj.transform.Find("jiesuo3").gameObject.SetActive(false);
			GameObject gameObject3 = obj.transform.Find("jiesuo1").gameObject;
			gameObject3.SetActive(false);
			// Spacing between condition buttons. Example: a spacing of 150 puts three conditions
			// at +0, +150 and +300 from "jiesuo1".
			float num2 = obj.transform.Find("jiesuo2").localPosition.x - gameObject3.transform.localPosition.x;
			obj.transform.Find("jiesuo2").gameObject.SetActive(false);
			obj.transform.Find("jiesuo3").gameObject.SetActive(false);
			for (int j = 0; j < data.unlockList.Count; j++)
			{
				// Clones the hidden "jiesuo1" for each condition. The row is rebuilt from the
				// template every time, so clones don't pile up.
				GameObject gameObject5 = UnityEngine.Object.Instantiate(gameObject3) as GameObject;
				gameObject5.transform.parent = gameObject3.transform.parent;
				gameObject5.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject5.transform.localPosition = gameObject3.transform.localPosition + new Vector3((float)j * num2, 0f);
				gameObject5.SetActive(true);
				string[] array2 = data.unlockList[j].Split('|');
				gameObject5.transform.Find("jianzhu").GetComponent<UILabel>().text = array2[0];
				gameObject5.name = array2[1];
				UITool.AddBoxCollider(gameObject5.transform);
				UIEventListener.Get(gameObject5.gameObject).onClick = onUnlockConditionClick;
			}
		}
	}

	/// <summary>
	/// Called on every Update for unlocked rows without status 3. While a timer runs, it shows the
	/// countdown and progress bar and may switch to free finish. Otherwise it shows the research
	/// button with the next level's costs and duration.
	/// </summary>
	private void refreshObjTime(GameObject obj, TechnologyData data)
	{
		int spanTime = TimeTools.GetSpanTime2(data.buildTime);
		// spanTime / 100 is treated as whole seconds. Example: 93784 formats as "1d 02:03:04";
		// with no days and no hours, only "mm:ss" is shown.
		int num = spanTime / 100;
		if (data.buildTime > 0 && spanTime > 0)
		{
			obj.transform.Find("lvup1").gameObject.SetActive(true);
			obj.transform.Find("lvup2").gameObject.SetActive(false);
			obj.transform.Find("anniu/shengji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Speedup");
			obj.transform.Find("anniu/jiangji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Cancel");
			obj.transform.Find("anniu2").gameObject.SetActive(false);
			int num2 = num / 60 / 60 / 24;
			if (num2 > 0)
			{
				obj.transform.Find("lvup1/timeBar").GetComponent<UILabel>().text = num2 + "d " + (num / 60 / 60 % 24).ToString("00") + ":" + (num / 60 % 60).ToString("00") + ":" + (num % 60).ToString("00");
			}
			else if (num / 60 / 60 % 24 > 0)
			{
				obj.transform.Find("lvup1/timeBar").GetComponent<UILabel>().text = (num / 60 / 60 % 24).ToString("00") + ":" + (num / 60 % 60).ToString("00") + ":" + (num % 60).ToString("00");
			}
			else
			{
				obj.transform.Find("lvup1/timeBar").GetComponent<UILabel>().text = (num / 60 % 60).ToString("00") + ":" + (num % 60).ToString("00");
			}
			obj.transform.Find("lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
			// Progress is 1 - spanTime / (subSecAll * 10), kept between 0 and 1. Example:
			// subSecAll 3000 and spanTime 7500 give 0.75.
			float num3 = 1f - (float)spanTime / (float)(data.subSecAll * 10);
			if (num3 > 1f)
			{
				num3 = 1f;
			}
			if (num3 < 0f)
			{
				num3 = 0f;
			}
			obj.transform.Find("lvup1/jin").localScale = new Vector3(num3, 1f, 1f);
			// The check on "mianfei" already being active means the pulse action and handler are
			// added only once, not on every frame.
			if (num <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && !obj.transform.Find("mianfei").gameObject.activeInHierarchy)
			{
				GameObject btnhelp = obj.transform.Find("qiuzhuanniu").gameObject;
				btnhelp.SetActive(false);
				obj.transform.Find("mianfei").gameObject.SetActive(true);
				iAction.AddAction(obj.transform.Find("mianfei").gameObject, new ActionForever(new ActionSequence(new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)), new ActionScaleTo(0.7f, new Vector3(1f, 1f, 1f)))));
				obj.transform.Find("anniu/an").gameObject.SetActive(false);
				obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				int id = data.technologyID;
				long _id = data.id;
				UIEventListener.Get(obj.transform.Find("mianfei/mfjs").gameObject).onClick = delegate
				{
					StartCoroutine(NetCmd.VIPFree(2, id, delegate
					{
						ScienceInfo scienceInfo = PlayerData.GetScienceInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
						scienceInfo.endTime = 0L;
						scienceInfo.status = 3;
						scienceInfo.level++;
						refreshObj(scienceInfo.tmpId);
						SetAnim(_id);
						UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(scienceInfo.tmpId).name) + GameLocalData.GetLocalText("researchOver"));
					}));
				};
			}
		}
		else
		{
			obj.transform.Find("lvup1").gameObject.SetActive(false);
			if (data.isUnlock)
			{
				obj.transform.Find("lvup2").gameObject.SetActive(true);
			}
			else
			{
				obj.transform.Find("lvup2").gameObject.SetActive(false);
			}
			obj.transform.Find("anniu2").gameObject.SetActive(true);
			obj.transform.Find("anniu").gameObject.SetActive(false);
			// Level 0 keeps the template's label; levels 1 and up show Lvup, and levels above 1
			// show LvMax at the top level.
			if (data.lv > 1)
			{
				if (data.subSecAll == 0)
				{
					obj.transform.Find("anniu2/jianzao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("LvMax");
				}
				else
				{
					obj.transform.Find("anniu2/jianzao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvup");
				}
			}
			else if (data.lv == 1)
			{
				obj.transform.Find("anniu2/jianzao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvup");
			}
			if (data.lvupItemDic != null)
			{
				Dictionary<int, int> notEnoughResAll = GameLocalData.GetNotEnoughResAll(PlayerData.IslandList[PlayerData.MainLandIndex].id, data.lvupItemDic);
				List<int> list = new List<int>(data.lvupItemDic.Keys);
				GameObject gameObject = null;
				// Four cost slots filled in the order of the dictionary keys. A positive key uses
				// the TypedefDB icon and a negative key uses the PartRecipeDB icon of -key.
				// Amounts the island can't pay are wrapped in NGUI's red color markup.
				for (int k = 0; k < 4; k++)
				{
					if (k < list.Count)
					{
						obj.transform.Find("lvup2/num" + (k + 1)).gameObject.SetActive(true);
						obj.transform.Find("lvup2/zi" + (k + 1)).gameObject.SetActive(true);
						int picSign = -1;
						if (list[k] > 0)
						{
							picSign = GameLocalData.GetTypedefDBByID(list[k]).icon;
						}
						else
						{
							picSign = GameLocalData.GetPartRecipeDBByID(-list[k]).Icon;
						}
						UITool.ChangeSprIcon(obj.transform.Find("lvup2/zi" + (k + 1)).GetComponent<UISprite>(), picSign);
						obj.transform.Find("lvup2/num" + (k + 1)).GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
						float num4 = obj.transform.Find("lvup2/num" + (k + 1)).localPosition.x - obj.transform.Find("lvup2/zi" + (k + 1)).localPosition.x;
						if (notEnoughResAll.ContainsKey(list[k]))
						{
							obj.transform.Find("lvup2/num" + (k + 1)).GetComponent<UILabel>().text = "[ff0000]" + data.lvupItemDic[list[k]] + "[-]";
						}
						else
						{
							obj.transform.Find("lvup2/num" + (k + 1)).GetComponent<UILabel>().text = data.lvupItemDic[list[k]].ToString();
						}
						// Each icon after the first is placed 10 units right of the previous
						// amount. NGUI's pivot setter keeps a widget where it is on screen, so the
						// pivot is flipped to make localPosition name the needed edge: the
						// previous amount's right, then the icon's left. The amount is then put
						// back at its original distance from its icon.
						if (gameObject != null)
						{
							gameObject.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Right;
							obj.transform.Find("lvup2/zi" + (k + 1)).GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
							obj.transform.Find("lvup2/zi" + (k + 1)).localPosition = gameObject.transform.localPosition + new Vector3(10f, 0f);
							obj.transform.Find("lvup2/zi" + (k + 1)).GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
							obj.transform.Find("lvup2/num" + (k + 1)).localPosition = obj.transform.Find("lvup2/zi" + (k + 1)).localPosition + new Vector3(num4, 0f);
							gameObject.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
						}
						gameObject = obj.transform.Find("lvup2/num" + (k + 1)).gameObject;
					}
					else
					{
						obj.transform.Find("lvup2/num" + (k + 1)).gameObject.SetActive(false);
						obj.transform.Find("lvup2/zi" + (k + 1)).gameObject.SetActive(false);
					}
				}
			}
			// Duration is subSecAll / 10 seconds. Example: 37230 gives 3723 s, shown as
			// "01:02:03". Below a minute it shows whole seconds rounded up: 125 gives "13s".
			if (data.subSecAll / 10 / 86400 > 0)
			{
				obj.transform.Find("lvup2/num5").GetComponent<UILabel>().text = (data.subSecAll / 10 / 86400).ToString("00") + "d " + (data.subSecAll / 10 / 3600 % 24).ToString("00") + ":" + (data.subSecAll / 10 / 60 % 60).ToString("00") + ":" + (data.subSecAll / 10 % 60).ToString("00");
			}
			else if (data.subSecAll / 10 / 3600 % 24 > 0)
			{
				obj.transform.Find("lvup2/num5").GetComponent<UILabel>().text = (data.subSecAll / 10 / 3600 % 24).ToString("00") + ":" + (data.subSecAll / 10 / 60 % 60).ToString("00") + ":" + (data.subSecAll / 10 % 60).ToString("00");
			}
			else if (data.subSecAll / 10 / 60 % 60 > 0)
			{
				obj.transform.Find("lvup2/num5").GetComponent<UILabel>().text = (data.subSecAll / 10 / 60 % 60).ToString("00") + ":" + (data.subSecAll / 10 % 60).ToString("00");
			}
			else
			{
				obj.transform.Find("lvup2/num5").GetComponent<UILabel>().text = Mathf.CeilToInt((float)data.subSecAll / 10f) + "s";
			}
			obj.transform.Find("lvup2/zi5").gameObject.SetActive(true);
			UITool.ChangeSprIcon(obj.transform.Find("lvup2/zi5").GetComponent<UISprite>(), 1002);
		}
	}

	/// <summary>
	/// Fails when GetTechNum returns anything above 0 for the main island, or when the entry's
	/// level-up costs can't be paid; each failure shows its own popup.
	/// </summary>
	private bool checkIsValid(int _index)
	{
		if (PlayerData.GetTechNum(PlayerData.IslandList[PlayerData.MainLandIndex].id) > 0)
		{
			Debug.Log("队列不足");
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("ResearchList"))));
			return false;
		}
		string notEnoughRes = GameLocalData.GetNotEnoughRes(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_TechnologyList[m_Data.curType][_index].lvupItemDic, 1);
		if (notEnoughRes != string.Empty)
		{
			Debug.Log("资源不足: " + notEnoughRes);
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, notEnoughRes));
			return false;
		}
		return true;
	}

	private void doBuildLvUpOrCreate(int _index)
	{
		UI_BuildingPopup2.OpenUIBuildingPopup2(m_TechnologyList[m_Data.curType][_index]);
	}

	/// <summary>
	/// Rebuilds from fresh data for the current tab and keeps the scroll position and clip offset,
	/// so the view doesn't jump. Update then moves the rows to the visible indices.
	/// </summary>
	private void refreshTechnologyFrame()
	{
		float y = base.transform.Find("sc/ScrollView").localPosition.y;
		float y2 = base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
		Init(GetTechnologyData(m_Data.curType), y, y2);
	}

	/// <summary>
	/// The int overload matches technologyID; the long overload below matches the record id.
	/// </summary>
	public void SetAnim(int id)
	{
		StartCoroutine(_SetAnim(id));
	}

	/// <summary>
	/// Plays the completion effect over the first visible row whose technologyID matches. A row
	/// outside the six pooled rows gets no effect. The holder gets a near-transparent label and
	/// waits one frame before the effect is created on it.
	/// </summary>
	private IEnumerator _SetAnim(int id)
	{
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			int index = int.Parse(m_ObjList[i].name);
			if (m_TechnologyList[m_Data.curType][index].technologyID != id)
			{
				continue;
			}
			GameObject uPdateObjEffect = new GameObject();
			uPdateObjEffect.transform.parent = m_ObjList[i].transform.parent;
			uPdateObjEffect.transform.localScale = new Vector3(1f, 1f, 1f);
			uPdateObjEffect.transform.localPosition = m_ObjList[i].transform.localPosition;
			UILabel lbl = uPdateObjEffect.AddComponent<UILabel>();
			lbl.text = "1";
			lbl.alpha = 0.003921569f;
			yield return null;
			UITool.CreateAnim(uPdateObjEffect.transform, "SE_jzwc", -1, null, true, true, 5);
			break;
		}
	}

	public void SetAnim(long id)
	{
		StartCoroutine(_SetAnim(id));
	}

	/// <summary>
	/// Same as the int version, but matches the research record id.
	/// </summary>
	private IEnumerator _SetAnim(long id)
	{
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			int index = int.Parse(m_ObjList[i].name);
			if (m_TechnologyList[m_Data.curType][index].id != id)
			{
				continue;
			}
			GameObject uPdateObjEffect = new GameObject();
			uPdateObjEffect.transform.parent = m_ObjList[i].transform.parent;
			uPdateObjEffect.transform.localScale = new Vector3(1f, 1f, 1f);
			uPdateObjEffect.transform.localPosition = m_ObjList[i].transform.localPosition;
			UILabel lbl = uPdateObjEffect.AddComponent<UILabel>();
			lbl.text = "1";
			lbl.alpha = 0.003921569f;
			yield return null;
			UITool.CreateAnim(uPdateObjEffect.transform, "SE_jzwc", -1, null, true, true, 5);
			break;
		}
	}
}
