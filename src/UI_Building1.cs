/*
 * Builds and runs a scrolling list of the main island's buildings, split across four tabs.
 * GetBuilding1Data merges the static building tables with PlayerData into one Building1Data. Init
 * and refreshBInfoList sort that data and group it by tab into m_BuildingList. refreshBuildingList
 * then creates row objects for a ten-row window only, naming each row by its list index. Update
 * recycles rows as they scroll past thresholds, ticks the timers of busy rows and reloads data
 * when PlayerData reports a change. Row buttons go through RowContext and RowActions, which parse
 * the row name back into an index; network callbacks call refreshObj, which defers a full rebuild
 * to the next Update.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Building1 : MonoBehaviour
{
	/// <summary>
	/// Frame counter for Update. The data reload is checked only when this is a multiple of 5, and
	/// _refreshButtonLine resets it to 0 so the first frame after a tab switch qualifies.
	/// </summary>
	private long m_ticks;

	/// <summary>
	/// Snapshot last passed to Init or rebuilt in Update. Its curType is the selected tab (0 to 3),
	/// and every row handler uses it to pick a list from m_BuildingList.
	/// </summary>
	private Building1Data m_Data;

	/// <summary>
	/// Entries grouped by tab key (BuildingData.type), each list in SortBuildingData order. A row
	/// GameObject's name is its index into the list of the current tab.
	/// </summary>
	private Dictionary<int, List<BuildingData>> m_BuildingList = new Dictionary<int, List<BuildingData>>();

	/// <summary>
	/// buildingID of the row to mark with the blinking kuangkuang1 frame. It is set only when
	/// refreshBuildingList gets a positive bid, and row buttons that hide the marker reset it to
	/// -1.
	/// </summary>
	private int m_Bid = -1;

	/// <summary>
	/// Row GameObjects that exist right now; at most the rows from m_BlIndexMin to m_BlIndexMax.
	/// </summary>
	private List<GameObject> m_BlObjList = new List<GameObject>();

	/// <summary>
	/// Inclusive window of list indices that have row objects. refreshMinMax sets it to 0..9, and
	/// Update shifts both ends by one each time it recycles a row.
	/// </summary>
	private int m_BlIndexMin;

	private int m_BlIndexMax;

	/// <summary>
	/// Local position of the diyi template, which is where row 0 sits. Row n is placed at this
	/// position plus n times m_BlDeltaY.
	/// </summary>
	private Vector3 m_BlFirstPos;

	/// <summary>
	/// Recycling thresholds, set three row spacings to one side of row 0 and seven to the other.
	/// Update compares them with a row's y plus the scroll view's y, offset by m_BlScY.
	/// </summary>
	private float m_BlMinY;

	private float m_BlMaxY;

	/// <summary>
	/// Spacing between rows, measured as dier's y minus diyi's y.
	/// </summary>
	private float m_BlDeltaY;

	/// <summary>
	/// Scroll view's local y as recorded in Awake. It is the origin for the recycling thresholds
	/// and the position that tab switches reset to.
	/// </summary>
	private float m_BlScY;

	/// <summary>
	/// Set by refreshObj so that the full rebuild runs in the next Update rather than inside the
	/// network callback that asked for it.
	/// </summary>
	private bool refreshFrameFlag;

	/// <summary>
	/// Sets buildTime on the first entry whose buildingID matches, walking the tab lists by key 0
	/// up to Count-1. Does nothing when the window isn't open. The row shows the new time on the
	/// next Update through refreshObjTime.
	/// </summary>
	public static void UpdateendTime(int tbid, long endtime)
	{
		UI_Building1 uI_Building = UIFactory.FindUI<UI_Building1>();
		if (uI_Building == null)
		{
			return;
		}
		for (int i = 0; i < uI_Building.m_BuildingList.Count; i++)
		{
			for (int j = 0; j < uI_Building.m_BuildingList[i].Count; j++)
			{
				if (uI_Building.m_BuildingList[i][j].buildingID == tbid)
				{
					uI_Building.m_BuildingList[i][j].buildTime = endtime;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Puts entries that are built (lv above 0) or unlocked ahead of entries that are neither, and
	/// orders each group by ascending sequence. Example: a at lv 2 and b locked at lv 0 fail the
	/// first two tests and the else test, so the result is -1 and a comes first. With the two
	/// swapped, the first test returns 1.
	/// </summary>
	public static int SortBuildingData(BuildingData a, BuildingData b)
	{
		if (a.lv <= 0 && !a.isUnlock && (b.lv > 0 || b.isUnlock))
		{
			return 1;
		}
		if ((a.lv > 0 || a.isUnlock) && (b.lv > 0 || b.isUnlock))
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
        else
        {
			if (a.lv <= 0 && !a.isUnlock && b.lv <= 0 && !b.isUnlock)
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
		}
		return -1;
	}

	/// <summary>
	/// Rebuilds the full data set for tab 0 only to find one entry by buildingID, and returns null
	/// when none matches. ToDictionary throws if two entries share a buildingID.
	/// </summary>
	public static BuildingData Getbuildingdata(int id)
	{
		BuildingData result = null;
		Dictionary<int, BuildingData> dictionary = UI_Building1.GetBuilding1Data(0).buildingList.ToDictionary((BuildingData key) => key.buildingID, (BuildingData value) => value);
		dictionary.TryGetValue(id, out result);
		return result;
	}

	/// <summary>
	/// Creates one BuildingData for each row of the local building table for the main island;
	/// curtype is only stored in the result. Each table row takes one of three branches: a placed
	/// building from PlayerData.BuildingList, a defense entry from FangyuBuildingInfoDic, or an
	/// entry found in neither, which is shown at level 0. Times given to BuildingData are
	/// buff-adjusted table times multiplied by 10, and refreshObjTime later divides by 10 to get
	/// seconds.
	/// </summary>
	public static Building1Data GetBuilding1Data(int curtype)
	{
		List<BuildingDB> buildLocalList = GameLocalData.GetBuildLocalList();
		List<BuildingData> list = new List<BuildingData>();
		List<BuildingInfo> list2 = PlayerData.BuildingList[PlayerData.IslandList[PlayerData.MainLandIndex].id];
		List<FangyuBuildingInfo> list3 = PlayerData.FangyuBuildingInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
		// Level of the player's building with template id 21, or 0 if there is none. It selects
		// the DefenseBudlingDB row for every defense entry below.
		int num = 0;
		BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
		if (buildingInfoByTid != null)
		{
			num = buildingInfoByTid.level;
		}
		for (int i = 0; i < buildLocalList.Count; i++)
		{
			// On an island of type 2, only table rows with SubIsland equal to 1 are listed; any
			// other island lists every row.
			if (!(PlayerData.IslandList[PlayerData.MainLandIndex].type == 2) || buildLocalList[i].SubIsland == 1)
			{
				BuildingInfo buildingInfo = null;
				FangyuBuildingInfo fangyuBuildingInfo = null;
				int j;
				// Linear search of the island's buildings, then of its defense entries, by
				// template id. Only the first match of each is kept.
				for (j = 0; j < list2.Count; j++)
				{
					if (list2[j].tmpId == buildLocalList[i].BudlingId)
					{
						buildingInfo = list2[j];
						break;
					}
				}
				for (j = 0; j < list3.Count; j++)
				{
					if (list3[j].tmpId == buildLocalList[i].BudlingId)
					{
						fangyuBuildingInfo = list3[j];
						break;
					}
				}
				BuildingData buildingData = null;
				int frameBuildType = UI_Building1.GetFrameBuildType(buildLocalList[i]);
				int num2 = 0;
				if (buildingInfo != null)
				{
					// A level 1 building with status 1 is rewritten to level 0 on the shared
					// PlayerData object itself. It is therefore listed as not built while its
					// first construction runs, and the cost and time below are taken for level 1.
					if (buildingInfo.level == 1 && buildingInfo.status == 1)
					{
						buildingInfo.level = 0;
					}

					// skipFunc names the screen that the row's process button opens in
					// OnSkipFuncClick. Template ids with no match keep the empty string, and
					// setObjData then hides that button.
					string skipFunc = string.Empty;
					if (buildLocalList[i].BudlingId == 14)
					{
						skipFunc = "Research";
					}
					else if (buildLocalList[i].BudlingId == 10)
					{
						skipFunc = "Process";
					}
					else if (buildLocalList[i].BudlingId == 11)
					{
						skipFunc = "Make";
					}
					else if (buildLocalList[i].BudlingId == 12)
					{
						skipFunc = "Assemble";
					}
					else if (buildLocalList[i].BudlingId == 21)
					{
						skipFunc = "Build";
					}
					else if (buildLocalList[i].BudlingId == 20)
					{
						skipFunc = "Task";
					}
					else if (buildLocalList[i].BudlingId == 18)
					{
						skipFunc = "Repair";
					}

					// num2 is the buffed time of the next level. When the table has no next level
					// it stays 0, and a subSecAll of 0 is what rows treat as max level (LvMax
					// label, disabled main button).
					BuildingDB buildingDBByBIDLv = GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, buildingInfo.level + 1);
					if (buildingDBByBIDLv != null)
					{
						num2 = (int)PlayerData.GetTrueNumByBuff((float)(buildingDBByBIDLv.Time * 10L), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
					}
					// num3 picks the level whose description is shown, never below 1. num4 picks
					// the level whose unlock conditions apply: 1 while status is 1, otherwise the
					// next level. Example: level 3 at status 3 shows level 3's description and
					// level 4's conditions.
					int num3 = 1;
					if (buildingInfo.level > 1)
					{
						num3 = buildingInfo.level;
					}
					int num4 = 1;
					if (buildingInfo.status != 1)
					{
						num4 = buildingInfo.level + 1;
					}
					// The arguments are positional and follow BuildingData.CreateData. The three
					// zeros and the empty string fill the count, maximum, stars and unit-position
					// slots that the defense branch fills with real values.
					buildingData = BuildingData.CreateData(buildingInfo.id, buildLocalList[i].BudlingId, buildingInfo.status, GameLocalData.GetLocalText(buildLocalList[i].name), buildingInfo.level, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, num3).Desc), buildLocalList[i].Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildLocalList[i].BudlingId, num4), buildingInfo.endTime, num2, GameLocalData.GetIsUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildLocalList[i].BudlingId, num4), GameLocalData.GetBuildingCostDict(buildLocalList[i].BudlingId, buildingInfo.level + 1), frameBuildType, buildLocalList[i].Sequence, skipFunc, 0, 0, 0, string.Empty, buildingInfo.guildHelp);
				}
                else
                {
					if (fangyuBuildingInfo != null)
					{
						// For a defense entry, num5 is the buffed maximum count. The default time
						// is per-unit Times times the missing count (num5 minus count) times 10,
						// before the build speed buff. Example: Times 30, max 5 and count 2 give
						// 30 × 3 × 10 = 900 before the buff. While a run has both begin and end
						// times, the actual span replaces this value.
						DefenseBudlingDB defenseBudlingDB = GameLocalData.GetDefenseBudlingDB(buildLocalList[i].BudlingId, num);
						int num5 = (int)PlayerData.GetTrueNumByBuff((long)defenseBudlingDB.MaxNumber, new List<GameLocalData.BUFFTYPE>
						{
							GameLocalData.BUFFTYPE.Jianfangyu
						}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
						num2 = (int)PlayerData.GetTrueNumByBuff((float)(defenseBudlingDB.Times * (num5 - fangyuBuildingInfo.count) * 10L), GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
						if (fangyuBuildingInfo.beginTime > 0L && fangyuBuildingInfo.endTime > 0L)
						{
							num2 = TimeTools.GetSpanTime(fangyuBuildingInfo.beginTime, fangyuBuildingInfo.endTime);
						}
						UnitsDB unitsDBByID = GameLocalData.GetUnitsDBByID(GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, 1).UnitId);
						// Defense entries are always unlocked at level 1. Their status is 3 when
						// endTime is 0 and 1 otherwise, and the stars and unit position come from
						// the unit of the level 1 building row.
						buildingData = BuildingData.CreateData(fangyuBuildingInfo.tmpId, buildLocalList[i].BudlingId, (fangyuBuildingInfo.endTime == 0L) ? 3 : 1, GameLocalData.GetLocalText(buildLocalList[i].name), 1, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, 1).Desc), buildLocalList[i].Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildLocalList[i].BudlingId, 1), fangyuBuildingInfo.endTime, num2, true, GameLocalData.GetBuildingCostDict(buildLocalList[i].BudlingId, 1), frameBuildType, buildLocalList[i].Sequence, string.Empty, (int)fangyuBuildingInfo.count, num5, (int)unitsDBByID.Star, "(" + unitsDBByID.UnitPosition + ")", fangyuBuildingInfo.guildhelp);
					}
					else
					{
						// Entry with neither record: id 0, level 0 and status 3. Costs and
						// conditions are those of level 1.
						num2 = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, 1).Time * 10L), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
						int num5 = 0;
						int num6 = 0;
						string text = string.Empty;
						// For BudlingType 2 the time covers filling the whole buffed maximum from
						// zero, since no count exists yet. If the defense row is missing, num5
						// stays 0 and the level 1 build time is kept.
						if (buildLocalList[i].BudlingType == 2)
						{
							DefenseBudlingDB defenseBudlingDB2 = GameLocalData.GetDefenseBudlingDB(buildLocalList[i].BudlingId, num);
							if (defenseBudlingDB2 != null)
							{
								num5 = (int)PlayerData.GetTrueNumByBuff((long)defenseBudlingDB2.MaxNumber, new List<GameLocalData.BUFFTYPE>
								{
									GameLocalData.BUFFTYPE.Jianfangyu
								}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
								num2 = (int)PlayerData.GetTrueNumByBuff((float)((long)defenseBudlingDB2.Times * (long)num5 * 10L), GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
							}
							UnitsDB unitsDBByID2 = GameLocalData.GetUnitsDBByID(GameLocalData.GetBuildingDBByBIDLv(buildLocalList[i].BudlingId, 1).UnitId);
							num6 = unitsDBByID2.Star;
							text = "(" + unitsDBByID2.UnitPosition + ")";
						}
						buildingData = BuildingData.CreateData(0L, buildLocalList[i].BudlingId, 3, GameLocalData.GetLocalText(buildLocalList[i].name), 0, GameLocalData.GetLocalText(buildLocalList[i].Desc), buildLocalList[i].Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildLocalList[i].BudlingId, 1), 0L, num2, GameLocalData.GetIsUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildLocalList[i].BudlingId, 1), GameLocalData.GetBuildingCostDict(buildLocalList[i].BudlingId, 1), frameBuildType, buildLocalList[i].Sequence, string.Empty, 0, num5, num6, text, 0);
					}
				}
				list.Add(buildingData);
			}
		}
		// Space, population, cash and diamonds are read in the same call as the entries, so one
		// call gives a matching snapshot for the top bar.
		return Building1Data.CreateData(curtype, PlayerData.GetBuildSpace(PlayerData.IslandList[PlayerData.MainLandIndex].id), PlayerData.GetBuildSpaceAll(PlayerData.IslandList[PlayerData.MainLandIndex].id), PlayerData.IslandList[PlayerData.MainLandIndex].popNow, PlayerData.GetPeopleAll(PlayerData.IslandList[PlayerData.MainLandIndex].id), PlayerData.GetIslandCash(PlayerData.IslandList[PlayerData.MainLandIndex].id), PlayerData.RoleInfo.diamond, list);
	}

	/// <summary>
	/// Loads the window's resource bundle on the shared coroutine host, so it works before any
	/// UI_Building1 exists. When loading completes, callback2 runs before the window is created and
	/// callback runs after Init has filled it.
	/// </summary>
	public static void CreateBuilding1(Building1Data data, Action callback = null, Action callback2 = null)
	{
		CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(new List<string>
		{
			UIFactory.GetResPath<UI_Building1>()
		}, delegate
		{
			if (callback2 != null)
			{
				callback2();
			}
			UI_Building1 uI_Building = UIFactory.CreateGetUI<UI_Building1>(null, false);
			// Init receives the scroll y stored in m_BlScY and a clip offset of 0, which places
			// the list at its start.
			uI_Building.Init(data, uI_Building.m_BlScY, 0f);
			if (callback != null)
			{
				callback();
			}
		}, true));
	}

	/// <summary>
	/// Wires the tab buttons and help areas and records the starting scroll y. Hides the dier
	/// marker and the highlight frame. Gives the three resource bars a left pivot so the x scale
	/// set in refreshResData grows from their left edge.
	/// </summary>
	private void Awake()
	{
		List<UIAnchor> list = new List<UIAnchor>();
		list.Add(base.transform.Find("top").GetComponent<UIAnchor>());
		UICommon.SetAnchorPosByScreen(list, base.gameObject, null, true);
		UIEventListener.Get(base.transform.Find("bottom/fanhui").gameObject).onClick = delegate (GameObject _obj)
		{
			UITool.ReturnLastUI(null);
		};
		UIEventListener.Get(base.transform.Find("top/zuanshi/anniu").gameObject).onClick = delegate (GameObject _obj)
		{
		};
		// Each tab's ziyuandi2 is the clickable sprite of an unselected tab. Clicking it selects
		// that tab, resets the window to rows 0..9 and rebuilds at the recorded scroll origin, so
		// the list starts from the top. The tab handlers need m_BuildingList to hold keys 0 to 3,
		// because the Dictionary indexer throws on a missing key.
		UIEventListener.Get(base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj)
		{
			this.refreshButtonLine(0);
			this.refreshMinMax();
			this.refreshBuildingList(this.m_BuildingList[0], this.m_BlScY, 0f, 0, 0);
		};
		UIEventListener.Get(base.transform.Find("anniu/gongye/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj)
		{
			this.refreshButtonLine(1);
			this.refreshMinMax();
			this.refreshBuildingList(this.m_BuildingList[1], this.m_BlScY, 0f, 0, 0);
		};
		UIEventListener.Get(base.transform.Find("anniu/waijiao/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj)
		{
			this.refreshButtonLine(2);
			this.refreshMinMax();
			this.refreshBuildingList(this.m_BuildingList[2], this.m_BlScY, 0f, 0, 0);
		};
		UIEventListener.Get(base.transform.Find("anniu/fangyu/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj)
		{
			this.SwitchToFangyu();
		};
		// Box colliders let the bar backgrounds receive clicks; each one opens a help popup with
		// its own localized text.
		UITool.AddBoxCollider(base.transform.Find("top/ziyuan/qi/di"));
		UIEventListener.Get(base.transform.Find("top/ziyuan/qi/di").gameObject).onClick = delegate (GameObject _obj)
		{
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Workingpopulation"));
		};
		UITool.AddBoxCollider(base.transform.Find("top/ziyuan/zi/di"));
		UIEventListener.Get(base.transform.Find("top/ziyuan/zi/di").gameObject).onClick = delegate (GameObject _obj)
		{
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("CashHelp"));
		};
		UITool.AddBoxCollider(base.transform.Find("top/ziyuan/ti/di"));
		UIEventListener.Get(base.transform.Find("top/ziyuan/ti/di").gameObject).onClick = delegate (GameObject _obj)
		{
			UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("Architecturalspace"));
		};
		// Captured before any drag. Tab switches reset to this y, and Update's thresholds are
		// measured from it.
		this.m_BlScY = base.transform.Find("sc/ScrollView").localPosition.y;
		base.transform.Find("sc/ScrollView/dier").gameObject.SetActive(false);
		base.transform.Find("sc/ScrollView/kuangkuang1").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
		// The highlight frame gets an endless blink action once, here. refreshBuildingList only
		// shows, hides and moves the object.
		iAction.AddAction(base.transform.Find("sc/ScrollView/kuangkuang1").gameObject, new ActionForever(new ActionSequence(new ActionBase[]
		{
			new SyncXingxingBlink(0.5f, 0f, 0.5f, 0.3f)
		})));
		base.transform.Find("top/ziyuan/ti/di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		base.transform.Find("top/ziyuan/qi/di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		base.transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		this.refreshMinMax();
	}

	/// <summary>
	/// Selects tab 3 from outside this class, as the Build jump in OnSkipFuncClick does, the same
	/// way a click on that tab does.
	/// </summary>
	public void SwitchToFangyu()
	{
		this.refreshButtonLine(3);
		this.refreshMinMax();
		this.refreshBuildingList(this.m_BuildingList[3], this.m_BlScY, 0f, 0, 0);
	}

	/// <summary>
	/// Resets the row window to indices 0 to 9, which is ten rows. It must run before
	/// refreshBuildingList, which creates exactly this window.
	/// </summary>
	private void refreshMinMax()
	{
		this.m_BlIndexMin = 0;
		this.m_BlIndexMax = 9;
	}

	/// <summary>
	/// Each frame this does three jobs: a throttled data reload, a deferred rebuild, and row upkeep
	/// (timers and recycling).
	/// </summary>
	private void Update()
	{
		// Reloads only when PlayerData.DataChange is set and m_ticks is a multiple of 5, then
		// calls DataHasRefresh to clear the change. Rows are not recreated here; their index names
		// are looked up in the regrouped lists.
		if (this.m_ticks % 5L == 0L && PlayerData.DataChange)
		{
			Debug.LogError("Building Frame refresh");
			this.m_Data = UI_Building1.GetBuilding1Data(this.m_Data.curType);
			this.refreshBInfoList(this.m_Data);
			this.refreshResData(this.m_Data.area, this.m_Data.areaAll, this.m_Data.people, this.m_Data.peopleAll, this.m_Data.cash);
			this.refreshDiamond(this.m_Data.diamond);
			PlayerData.DataHasRefresh();
		}
		// Rebuild requested by refreshObj. The flag is cleared after refreshFrame, so each request
		// causes one rebuild.
		if (this.refreshFrameFlag)
		{
			this.refreshFrame();
			this.refreshFrameFlag = false;
		}
		// The row's name is its index in the current tab's list. Only unlocked rows whose status
		// is not 3 have a running timer, so only those are refreshed each frame.
		for (int i = 0; i < this.m_BlObjList.Count; i++)
		{
			BuildingData buildingData = this.m_BuildingList[this.m_Data.curType][int.Parse(this.m_BlObjList[i].name)];
			if (buildingData.isUnlock && buildingData.status != 3)
			{
				this.refreshObjTime(this.m_BlObjList[i], buildingData);
			}
		}
		this.m_ticks += 1L;
		// Recycling: a row past the m_BlMinY threshold is destroyed and refilled with index
		// m_BlIndexMax+1 at the far end; a row past m_BlMaxY is refilled with m_BlIndexMin-1.
		// Example with 15 entries and window 0..9: the first move makes the window 1..10 and puts
		// a row named 10 at m_BlFirstPos + 10 × m_BlDeltaY. Moves stop once the maximum reaches 14
		// or the minimum reaches 0.
		for (int i = 0; i < this.m_BlObjList.Count; i++)
		{
			if (this.m_BlObjList[i].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y > this.m_BlMinY + this.m_BlScY)
			{
				if (this.m_BlIndexMax < this.m_BuildingList[this.m_Data.curType].Count - 1)
				{
					this.m_BlIndexMin++;
					this.m_BlIndexMax++;
					global::UnityEngine.Object.Destroy(this.m_BlObjList[i]);
					// The template is chosen with the same test setObjData uses (lv above 0 or
					// unlocked): diyi for active rows and disan for the rest, because each
					// setObjData branch looks up its own template's children.
					if (this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMax].lv > 0 || this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMax].isUnlock)
					{
						this.m_BlObjList[i] = (UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/diyi").gameObject) as GameObject);
					}
					else
					{
						this.m_BlObjList[i] = (UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/disan").gameObject) as GameObject);
					}
					this.m_BlObjList[i].SetActive(true);
					this.m_BlObjList[i].transform.parent = base.transform.Find("sc/ScrollView");
					this.m_BlObjList[i].transform.localScale = new Vector3(1f, 1f, 1f);
					this.m_BlObjList[i].transform.localPosition = this.m_BlFirstPos + new Vector3(0f, (float)this.m_BlIndexMax * this.m_BlDeltaY, 0f);
					this.setObjData(this.m_BlObjList[i], this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMax], this.m_BlIndexMax);
				}
			}
			else if (this.m_BlObjList[i].transform.localPosition.y + base.transform.Find("sc/ScrollView").localPosition.y < this.m_BlMaxY + this.m_BlScY && this.m_BlIndexMin > 0)
			{
				// Mirror of the case above for scrolling back. Both window ends step down by one,
				// and the freed row is refilled with the entry at the new minimum.
				this.m_BlIndexMin--;
				this.m_BlIndexMax--;
				UnityEngine.Object.Destroy(this.m_BlObjList[i]);
				if (this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMin].lv > 0 || this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMin].isUnlock)
				{
					this.m_BlObjList[i] = (UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/diyi").gameObject) as GameObject);
				}
				else
				{
					this.m_BlObjList[i] = (UnityEngine.Object.Instantiate(base.transform.Find("sc/ScrollView/disan").gameObject) as GameObject);
				}
				this.m_BlObjList[i].SetActive(true);
				this.m_BlObjList[i].transform.parent = base.transform.Find("sc/ScrollView");
				this.m_BlObjList[i].transform.localScale = new Vector3(1f, 1f, 1f);
				this.m_BlObjList[i].transform.localPosition = this.m_BlFirstPos + new Vector3(0f, (float)this.m_BlIndexMin * this.m_BlDeltaY, 0f);
				this.setObjData(this.m_BlObjList[i], this.m_BuildingList[this.m_Data.curType][this.m_BlIndexMin], this.m_BlIndexMin);
			}
		}
	}

	private void Start()
	{
		UIFactory.SetDepth(base.transform.Find("bottom").gameObject);
	}

	/// <summary>
	/// Rebuilds the whole list from fresh data without moving the view. The current scroll y and
	/// clip offset are passed to Init, shifted by index rows in opposite directions; with index 0,
	/// as refreshFrame uses, the view stays where it is. The row window is kept, so the same rows
	/// are recreated.
	/// </summary>
	public void refreshBuildingFrame(int index = 0)
	{
		float curBlScY = base.transform.Find("sc/ScrollView").localPosition.y - (float)index * this.m_BlDeltaY;
		float curBlScClipY = base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y + (float)index * this.m_BlDeltaY;
		this.Init(UI_Building1.GetBuilding1Data(this.m_Data.curType), curBlScY, curBlScClipY);
	}

	/// <summary>
	/// Sorts data.buildingList in place and regroups it by type into m_BuildingList, so every tab
	/// list keeps the sorted order. When data is m_Data, the sort also reorders m_Data's own list.
	/// </summary>
	private void refreshBInfoList(Building1Data data)
	{
		data.buildingList.Sort(new Comparison<BuildingData>(UI_Building1.SortBuildingData));
		this.m_BuildingList.Clear();
		for (int i = 0; i < data.buildingList.Count; i++)
		{
			if (!this.m_BuildingList.ContainsKey(data.buildingList[i].type))
			{
				this.m_BuildingList.Add(data.buildingList[i].type, new List<BuildingData>());
			}
			this.m_BuildingList[data.buildingList[i].type].Add(data.buildingList[i]);
		}
	}

	/// <summary>
	/// The order matters. m_BuildingList must be grouped before refreshButtonLine and
	/// refreshBuildingList read it. refreshButtonLine writes curType into the previous m_Data (or
	/// skips it when null), and data already carries the same curType when it becomes m_Data.
	/// </summary>
	private void Init(Building1Data data, float curBlScY, float curBlScClipY)
	{
		UnityEngine.Debug.Log("building1 Frame refresh");
		this.refreshBInfoList(data);
		this.refreshButtonLine(data.curType);
		this.refreshResData(data.area, data.areaAll, data.people, data.peopleAll, data.cash);
		this.refreshDiamond(data.diamond);
		this.m_Data = data;
		this.refreshBuildingList(this.m_BuildingList[data.curType], curBlScY, curBlScClipY, 0, 0);
	}

	/// <summary>
	/// Switches to tab type and scrolls so that the entry with buildingID budlingId is in view and
	/// highlighted. The last match wins, and with no match the index stays 0. The index is pulled
	/// back near the end: with 12 entries and a match at 9, 12 − 9 = 3 is below 6, so it becomes 7.
	/// With fewer than 5 entries it turns negative and no shift happens. The row window is not
	/// reset here.
	/// </summary>
	public void refreshListButtonLine(int type, int budlingId)
	{
		int num = 0;
		for (int i = 0; i < this.m_BuildingList[type].Count; i++)
		{
			if (this.m_BuildingList[type][i].buildingID == budlingId)
			{
				num = i;
			}
		}
		if (this.m_BuildingList[type].Count - num < 6)
		{
			num = this.m_BuildingList[type].Count - 5;
		}
		this.refreshButtonLine(type);
		this.refreshBuildingList(this.m_BuildingList[type], this.m_BlScY, 0f, num, budlingId);
	}

	/// <summary>
	/// Replaces all row objects for blist. Old rows are destroyed, the scroll view moves to
	/// curBlScY with clip offset curBlScClipY, and new rows are created for the window indices that
	/// exist in blist. Spacing and thresholds are then recomputed, the list is scrolled by index
	/// rows, and the frame is placed on the entry whose buildingID equals m_Bid.
	/// </summary>
	private void refreshBuildingList(List<BuildingData> blist, float curBlScY, float curBlScClipY, int index = 0, int bid = 0)
	{
		Debug.LogError("refreshBuildingList");
		// A bid of 0 keeps the previous highlight target. Tab clicks pass 0, so they can still
		// show the frame for an earlier target found in the new list.
		if (bid > 0)
		{
			this.m_Bid = bid;
		}
		// desObj runs synchronously up to its yield, so every old row is already detached and
		// hidden when the list is cleared.
		for (int i = 0; i < this.m_BlObjList.Count; i++)
		{
			base.StartCoroutine(this.desObj(this.m_BlObjList[i]));
		}
		this.m_BlObjList.Clear();
		base.transform.Find("sc/ScrollView").localPosition = new Vector3(base.transform.Find("sc/ScrollView").localPosition.x, curBlScY, base.transform.Find("sc/ScrollView").localPosition.z);
		base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0f, curBlScClipY);
		GameObject gameObject = base.transform.Find("sc/ScrollView/diyi").gameObject;
		gameObject.SetActive(false);
		GameObject gameObject2 = base.transform.Find("sc/ScrollView/disan").gameObject;
		gameObject2.SetActive(false);
		// Row spacing comes from the layout: the distance from the diyi template to the dier
		// marker.
		float num = base.transform.Find("sc/ScrollView/dier").localPosition.y - gameObject.transform.localPosition.y;
		for (int j = this.m_BlIndexMin; j < blist.Count; j++)
		{
			if (j < this.m_BlIndexMax + 1)
			{
				GameObject gameObject3;
				if (blist[j].lv > 0 || blist[j].isUnlock)
				{
					gameObject3 = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
					gameObject3.SetActive(true);
				}
				else
				{
					gameObject3 = (UnityEngine.Object.Instantiate(gameObject2) as GameObject);
					gameObject3.SetActive(true);
				}
				gameObject3.transform.parent = gameObject2.transform.parent;
				gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject3.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)j * num, 0f);
				this.m_BlObjList.Add(gameObject3);
				this.setObjData(gameObject3, blist[j], j);
			}
		}

		// Index of the highlighted entry, or -1. It may lie outside the window of created rows,
		// because the frame is placed by index rather than on a row object.
		int num2 = -1;
		for (int k = 0; k < blist.Count; k++)
		{
			if (blist[k].buildingID == m_Bid)
			{
				num2 = k;
				break;
			}
		}
		this.m_BlFirstPos = gameObject.transform.localPosition;
		// Thresholds are offsets from row 0's position: three spacings to one side and seven to
		// the other.
		this.m_BlMinY = gameObject.transform.localPosition.y - 3f * num;
		this.m_BlMaxY = gameObject.transform.localPosition.y + 7f * num;
		this.m_BlDeltaY = num;
		// A positive index scrolls the list by index rows. The panel and its clip offset move by
		// the same amount in opposite directions, so content and clipping stay aligned.
		if (index > 0)
		{
			base.transform.Find("sc/ScrollView").localPosition -= new Vector3(0f, (float)index * this.m_BlDeltaY, 0f);
			base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset += new Vector2(0f, (float)index * this.m_BlDeltaY);
		}
		if (num2 >= 0)
		{
			base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(true);
			base.transform.Find("sc/ScrollView/kuangkuang1").localPosition = this.m_BlFirstPos + new Vector3(0f, (float)num2 * this.m_BlDeltaY, 0f);
		}
		else
		{
			base.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
		}
		// dier2 is moved to where row blist.Count would be, one spacing past the last entry. The
		// content then spans the full list length even though only the window's rows exist.
		base.transform.Find("sc/ScrollView/dier2").localPosition = new Vector3(base.transform.Find("sc/ScrollView/dier2").localPosition.x, gameObject.transform.localPosition.y + (float)blist.Count * num, base.transform.Find("sc/ScrollView/dier2").localPosition.z);
	}

	/// <summary>
	/// Forwards drags on row buttons to the scroll view, so a drag that starts on a button still
	/// scrolls the list.
	/// </summary>
	private void SviewOndrag(GameObject obj, Vector2 delta)
	{
		base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().Drag();
	}

	/// <summary>
	/// Forwards presses on row buttons to the scroll view, so press and release reach it as they do
	/// for drags.
	/// </summary>
	private void SviewOnPress(GameObject obj, bool state)
	{
		base.transform.Find("sc/ScrollView").GetComponent<UIScrollView>().Press(state);
	}

	/// <summary>
	/// Rebuild in place that keeps the current scroll position.
	/// </summary>
	public void refreshFrame()
	{
		this.refreshBuildingFrame(0);
	}

	/// <summary>
	/// Called from network callbacks after a building changes. Refreshes the main screen's build
	/// list if that window is open, and sets refreshFrameFlag so the rebuild happens in the next
	/// Update.
	/// </summary>
	public void refreshObj(int bid)
	{
		UnityEngine.Debug.LogError("refreshObj");
		UI_Main_New uI_Main_New = UIFactory.FindUI<UI_Main_New>();
		if (uI_Main_New != null)
		{
			uI_Main_New.RefreshBuildList(PlayerData.GetBuildList(), PlayerData.GetScienceListData());
		}
		this.refreshFrameFlag = true;
	}

	/// <summary>
	/// Object.Destroy takes effect only at the end of the frame. The row is therefore first moved
	/// under a del_obj child (created once per parent) and hidden, which takes it out of the scroll
	/// view's live content at once.
	/// </summary>
	private IEnumerator desObj(GameObject obj)
	{
        if (obj.transform.parent.Find("del_obj") == null)
        {
            GameObject delobj = new GameObject();
            delobj.name = "del_obj";
            delobj.transform.parent = obj.transform.parent;
        }

		obj.transform.parent = obj.transform.parent.Find("del_obj");

		obj.SetActive(false);

        UnityEngine.Object.Destroy(obj);
        yield return null;
	}

	/// <summary>
	/// Cancels a running build on the server. Type 3 uses the defense call, whose callback clears
	/// the entry's endTime. Otherwise a building at status 1 is removed from the island's list,
	/// undoing its first construction, and any other building returns to status 3. Both paths then
	/// call refreshObj.
	/// </summary>
	private void cancelBuilding(long islandID, long bid, int type)
	{
		if (type == 3)
		{
			base.StartCoroutine(NetCmd.CancelFangyuBuilding(islandID, (int)bid, delegate(long iid, int id)
			{
				UnityEngine.Debug.Log("fyBuildCancel success");
				FangyuBuildingInfo fyBuilding = PlayerData.GetFyBuilding(iid, id);
				fyBuilding.endTime = 0L;
				this.refreshObj(fyBuilding.tmpId);
			}));
		}
		else
		{
			base.StartCoroutine(NetCmd.BuildCancel(islandID, bid, delegate(long id)
			{
				UnityEngine.Debug.Log("BuildCancel success");
				BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(islandID, id);
				buildingInfo.endTime = 0L;
				if (buildingInfo.status == 1)
				{
					PlayerData.BuildingList[islandID].Remove(buildingInfo);
				}
				else
				{
					buildingInfo.status = 3;
				}
				this.refreshObj(buildingInfo.tmpId);
			}));
		}
	}

	/// <summary>
	/// Fills a newly created row for data and names it with index, which every handler parses back
	/// to find its entry. Built or unlocked entries use the diyi layout, with timers and buttons
	/// wired through a RowActions. Other entries use the disan layout with icon, text, stars and
	/// unlock conditions. Several missing-child checks log the path and return early, which also
	/// skips the icon click wiring at the end.
	/// </summary>
	private void setObjData(GameObject obj, BuildingData data, int index)
	{
		// RowContext and RowActions carry the row and this window into the click delegates; each
		// row gets its own instances.
		UI_Building1.RowContext row = new UI_Building1.RowContext();
		row.obj = obj;
		row.owner = this;
		row.obj.name = index.ToString();
		GameObject gameObject;
		if (data.lv > 0 || data.isUnlock)
		{
			UI_Building1.RowActions actions = new UI_Building1.RowActions();
			actions.row = row;
			actions.owner = this;
			gameObject = row.obj.transform.Find("tu").gameObject;
			row.obj.transform.Find("mianfei").gameObject.SetActive(false);
			UITool.AddBoxCollider(row.obj.transform.Find("tu"));
			// Unlocked entries hide all unlock-condition slots. Built but locked entries show one
			// cloned jiesuo1 for each condition instead.
			if (data.isUnlock)
			{
				row.obj.transform.Find("jiesuo1").gameObject.SetActive(false);
				row.obj.transform.Find("jiesuo").gameObject.SetActive(false);
				row.obj.transform.Find("jiesuo2").gameObject.SetActive(false);
				row.obj.transform.Find("jiesuo3").gameObject.SetActive(false);
			}
			else
			{
				row.obj.transform.Find("jiesuo1").gameObject.SetActive(true);
				row.obj.transform.Find("jiesuo").gameObject.SetActive(true);
				row.obj.transform.Find("lvup2").gameObject.SetActive(false);
				GameObject gameObject2 = row.obj.transform.Find("jiesuo1").gameObject;
				gameObject2.SetActive(false);
				// Conditions are laid out in a line using the gap between the jiesuo1 and jiesuo2
				// slots; condition i sits at jiesuo1 plus i times that gap.
				float num = row.obj.transform.Find("jiesuo2").localPosition.x - row.obj.transform.Find("jiesuo1").localPosition.x;
				row.obj.transform.Find("jiesuo2").gameObject.SetActive(false);
				row.obj.transform.Find("jiesuo3").gameObject.SetActive(false);
				GameObject gameObject3 = null;
				for (int i = 0; i < data.unlockList.Count; i++)
				{
					GameObject gameObject4 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
					gameObject4.transform.parent = gameObject2.transform.parent;
					gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
					gameObject4.transform.localPosition = gameObject2.transform.localPosition + new Vector3((float)i * num, 0f, 0f);
					gameObject4.SetActive(true);
					gameObject3 = gameObject4;
					// Each condition string is split on '|'. Part 0 is the label, and part 1
					// becomes the object's name, which OnUnlockItemClick later splits on ',' into
					// kind, id and level. For example, "label|1,5,3" names the object "1,5,3".
					string[] array = data.unlockList[i].Split(new char[]
					{
						'|'
					});
					gameObject4.transform.Find("jianzhu").GetComponent<UILabel>().text = array[0];
					gameObject4.name = array[1];
					UITool.AddBoxCollider(gameObject4.transform);
					UIEventListener.Get(gameObject4).onClick = new UIEventListener.VoidDelegate(actions.OnUnlockItemClick);
				}
			}
			// Tabs other than 3 put name and level in the title, with the LvMax text when
			// subSecAll is 0. Defense entries show the name with the unit position and a row of
			// stars instead.
			if (data.type != 3)
			{
				if (data.lv > 0)
				{
					if (data.subSecAll == 0)
					{
						row.obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = string.Concat(new object[]
						{
							data.name,
							" (",
							GameLocalData.GetLocalText("LvMax"),
							" Lv.",
							data.lv,
							")"
						});
						row.obj.transform.Find("lvup2").gameObject.SetActive(false);
					}
					else
					{
						row.obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = string.Concat(new object[]
						{
							data.name,
							" (Lv.",
							data.lv,
							")"
						});
						if (data.isUnlock)
						{
							row.obj.transform.Find("lvup2").gameObject.SetActive(true);
						}
						else
						{
							row.obj.transform.Find("lvup2").gameObject.SetActive(false);
						}
					}
				}
				else
				{
					row.obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.name + " (" + GameLocalData.GetLocalText("NotBuild") + ")";
				}
				row.obj.transform.Find("starzu").gameObject.SetActive(false);
			}
			else
			{
				row.obj.transform.Find("kuanggshi").GetComponent<UILabel>().text = data.name + data.intend;
				row.obj.transform.Find("starzu").gameObject.SetActive(true);
				// Stars s1 to s5: the first data.star are shown and the rest hidden, so 3 stars
				// turns on s1 to s3 and turns off s4 and s5.
				for (int j = 0; j < 5; j++)
				{
					if (j < data.star)
					{
						row.obj.transform.Find("starzu/s" + (j + 1).ToString()).gameObject.SetActive(true);
					}
					else
					{
						row.obj.transform.Find("starzu/s" + (j + 1).ToString()).gameObject.SetActive(false);
					}
				}
			}
			UITool.ChangeSprIcon(row.obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
			// The description label is pivoted top-left and grows in height, so long texts extend
			// downward from a fixed top.
			row.obj.transform.Find("chanliang").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
			row.obj.transform.Find("chanliang").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			row.obj.transform.Find("chanliang").GetComponent<UILabel>().text = data.des;
			row.obj.transform.Find("chanliang").GetComponent<UILabel>().spacingY = 6;
			// Without this forwarding of drag and press from the row's buttons, a touch that
			// starts on a button would not scroll the list.
			UIEventListener.Get(row.obj.transform.Find("process/jiagongg").gameObject).onDrag = new UIEventListener.VectorDelegate(this.SviewOndrag);
			UIEventListener.Get(row.obj.transform.Find("anniu/an1").gameObject).onDrag = new UIEventListener.VectorDelegate(this.SviewOndrag);
			UIEventListener.Get(row.obj.transform.Find("anniu/an").gameObject).onDrag = new UIEventListener.VectorDelegate(this.SviewOndrag);
			UIEventListener.Get(row.obj.transform.Find("anniu2/jianzaoanniu").gameObject).onDrag = new UIEventListener.VectorDelegate(this.SviewOndrag);
			UIEventListener.Get(row.obj.transform.Find("anniu2/an").gameObject).onDrag = new UIEventListener.VectorDelegate(this.SviewOndrag);
			UIEventListener.Get(row.obj.transform.Find("process/jiagongg").gameObject).onPress = new UIEventListener.BoolDelegate(this.SviewOnPress);
			UIEventListener.Get(row.obj.transform.Find("anniu/an1").gameObject).onPress = new UIEventListener.BoolDelegate(this.SviewOnPress);
			UIEventListener.Get(row.obj.transform.Find("anniu/an").gameObject).onPress = new UIEventListener.BoolDelegate(this.SviewOnPress);
			UIEventListener.Get(row.obj.transform.Find("anniu2/jianzaoanniu").gameObject).onPress = new UIEventListener.BoolDelegate(this.SviewOnPress);
			UIEventListener.Get(row.obj.transform.Find("anniu2/an").gameObject).onPress = new UIEventListener.BoolDelegate(this.SviewOnPress);
			if (data.type != 3)
			{
				row.obj.transform.Find("changc1").gameObject.SetActive(false);
			}
			else
			{
				// Defense rows show current count over maximum. At the maximum, the build button
				// is shown disabled and the upgrade costs are hidden.
				row.obj.transform.Find("changc1").GetComponent<UILabel>().text = data.curCnt + "/" + data.cntMax;
				if (data.curCnt == data.cntMax)
				{
					row.obj.transform.Find("anniu2/an").gameObject.SetActive(false);
					row.obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(true);
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<UIButton>().enabled = false;
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<BoxCollider>().enabled = false;
					row.obj.transform.Find("lvup2").gameObject.SetActive(false);
				}
				else
				{
					row.obj.transform.Find("anniu2/an").GetComponent<UIButton>().enabled = true;
					row.obj.transform.Find("anniu2/an").GetComponent<BoxCollider>().enabled = true;
					row.obj.transform.Find("lvup2").gameObject.SetActive(data.isUnlock);
				}
			}
			// The process jump shows only when the entry has a skipFunc and its status is not 1.
			if (data.skipFunc == string.Empty || data.status == 1)
			{
				row.obj.transform.Find("process").gameObject.SetActive(false);
			}
			else
			{
				row.obj.transform.Find("process").gameObject.SetActive(true);
				row.obj.transform.Find("process/jiagong").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Go"), GameLocalData.GetLocalText(data.skipFunc));
                if (row.obj.transform.Find("process/jiagongg") != null)
                {
                    UIEventListener.Get(row.obj.transform.Find("process/jiagongg").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnSkipFuncClick);
                }else
                {
                    Debug.LogError("process/jiagongg");
                    return;
                }
			}
            if (row.obj.transform.Find("anniu/an1") != null)
            {
                UIEventListener.Get(row.obj.transform.Find("anniu/an1").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnCancelClick);
            }else
            {
                Debug.LogError("anniu/an1");
                return;
            }
			row.obj.transform.Find("anniu/an").gameObject.SetActive(true);
			row.obj.transform.Find("anniu/shengji").gameObject.SetActive(true);
			row.obj.transform.Find("mianfei").gameObject.SetActive(false);
			// btnhelp is stored on the RowActions so that OnGuildHelpClick can hide it again.
			actions.btnhelp = row.obj.transform.Find("qiuzhuanniu").gameObject;
			actions.btnhelp.SetActive(false);
			long _baseadd = 0L;
			// Applies the AddAlhelp buff to a base of 0; a positive result enables the guild help
			// button below.
			int num2 = (int)PlayerData.GetTrueNumByBuff((long)_baseadd, new List<GameLocalData.BUFFTYPE>
			{
				GameLocalData.BUFFTYPE.AddAlhelp
			}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
			// Free finish: when the remaining time in whole seconds (GetSpanTime2 divided by 100)
			// is within the VIP level's FreeTime and a build is running, the pulsing mianfei
			// button replaces the speed-up and upgrade controls. Example: 30000 remaining gives
			// 300 seconds, which shows the button when FreeTime is 300 or more.
			int spanTime = TimeTools.GetSpanTime2(data.buildTime);
			int num3 = spanTime / 100;
			if (num3 <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && data.buildTime > 0L && data.status != 3)
			{
				row.obj.transform.Find("mianfei").gameObject.SetActive(true);
				iAction.AddAction(row.obj.transform.Find("mianfei").gameObject, new ActionForever(new ActionSequence(new ActionBase[]
				{
					new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)),
					new ActionScaleTo(0.7f, new Vector3(1f, 1f, 1f))
				})));
				row.obj.transform.Find("anniu/an").gameObject.SetActive(false);
				row.obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				int id = data.buildingID;
				long _id = data.id;
				// On success, tab 3 resets the defense entry's endTime and refills its count to
				// the buffed maximum. Other tabs finish the building locally: endTime 0, status 3,
				// level plus one. Both paths then schedule a rebuild, play the completion effect
				// on the row and show a hint.
				UIEventListener.Get(row.obj.transform.Find("mianfei/mfjs").gameObject).onClick = delegate (GameObject _btn)
				{
					base.StartCoroutine(NetCmd.VIPFree(1, id, delegate
					{
						if (this.m_Data.curType == 3)
						{
							UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
							int level = 0;
							BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
							if (buildingInfoByTid != null)
							{
								level = buildingInfoByTid.level;
							}
							FangyuBuildingInfo fyBuilding = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
							fyBuilding.endTime = 0L;
							DefenseBudlingDB defenseBudlingDB = GameLocalData.GetDefenseBudlingDB(id, level);
							FangyuBuildingInfo fangyuBuildingInfo = fyBuilding;
							long _baseadd2 = (long)defenseBudlingDB.MaxNumber;
							List<GameLocalData.BUFFTYPE> bufflist = new List<GameLocalData.BUFFTYPE>
							{
								GameLocalData.BUFFTYPE.Jianfangyu
							};
							fangyuBuildingInfo.count = (long)((int)PlayerData.GetTrueNumByBuff((long)_baseadd2, bufflist, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false));
							this.refreshObj(id);
							this.SetAnim(_id);
							UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(id).name) + GameLocalData.GetLocalText("buildOver"));
						}
						else
						{
							BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
							buildingInfo.endTime = 0L;
							buildingInfo.status = 3;
							buildingInfo.level++;
							this.refreshObj(buildingInfo.tmpId);
							this.SetAnim(_id);
							UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(buildingInfo.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
						}
					}));
				};
			}
			else if (PlayerData.MyAlliance.info != null && num2 > 0 && data.status != 3 && data.guildhelp <= 0)
			{
				actions.btnhelp.SetActive(true);
				row.obj.transform.Find("anniu/an").gameObject.SetActive(false);
				row.obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				UIEventListener.Get(actions.btnhelp.transform.Find("jianzaoanniu11").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnGuildHelpClick);
			}
			// A subSecAll of 0 means there is no next level, so the main button is disabled.
			if (data.subSecAll == 0)
			{
				row.obj.transform.Find("anniu/an").GetComponent<BoxCollider>().enabled = false;
				row.obj.transform.Find("anniu/an").GetComponent<UIButton>().enabled = false;
				row.obj.transform.Find("anniu/an").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			}
			if(row.obj.transform.Find("anniu/an") != null)
            {
				UIEventListener.Get(row.obj.transform.Find("anniu/an").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnMainButtonClick);
			}else
            {
				Debug.LogError("anniu/an");
				return;
			}
			// Level 0 entries show the build button wired to OnBuildClick. Built entries show the
			// upgrade button wired to OnLevelUpClick; for a full defense entry, the disabled build
			// button replaces it.
			if (data.lv <= 0)
			{
				row.obj.transform.Find("anniu2/an").gameObject.SetActive(false);
				row.obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(true);
				UIEventListener.Get(row.obj.transform.Find("anniu2/jianzaoanniu").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnBuildClick);
			}
			else
			{
				row.obj.transform.Find("anniu2/an").gameObject.SetActive(true);
				row.obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(false);
				if (data.curCnt == data.cntMax && data.type == 3)
				{
					row.obj.transform.Find("anniu2/jianzaoanniu").gameObject.SetActive(true);
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<UIButton>().enabled = false;
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
					row.obj.transform.Find("anniu2/jianzaoanniu").GetComponent<BoxCollider>().enabled = false;
					row.obj.transform.Find("anniu2/an").gameObject.SetActive(false);
				}
				UIEventListener.Get(row.obj.transform.Find("anniu2/an").gameObject).onClick = new UIEventListener.VoidDelegate(actions.OnLevelUpClick);
			}
			// Timer and cost parts are set last, by the same routine Update calls each frame for
			// running builds.
			this.refreshObjTime(row.obj, data);
		}
		else
		{
			// Locked, unbuilt layout: the row's click target is the gao icon. Its condition items
			// use RowContext, because this row has no RowActions.
			gameObject = row.obj.transform.Find("gao").gameObject;
			UITool.AddBoxCollider(row.obj.transform.Find("gao"));
			row.obj.transform.Find("kuang").GetComponent<UILabel>().text = data.name + data.intend;
			row.obj.transform.Find("mei").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
			row.obj.transform.Find("mei").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
			row.obj.transform.Find("mei").GetComponent<UILabel>().text = data.des;
			if (data.star > 0)
			{
				row.obj.transform.Find("starzu").gameObject.SetActive(true);
				for (int k = 0; k < 5; k++)
				{
					if (k < data.star)
					{
						row.obj.transform.Find("starzu/s" + (k + 1).ToString()).gameObject.SetActive(true);
					}
					else
					{
						row.obj.transform.Find("starzu/s" + (k + 1).ToString()).gameObject.SetActive(false);
					}
				}
			}
			else
			{
				row.obj.transform.Find("starzu").gameObject.SetActive(false);
			}
			UITool.ChangeSprIcon(row.obj.transform.Find("gao").GetComponent<UISprite>(), data.icon);
			GameObject gameObject6 = row.obj.transform.Find("jiesuo1").gameObject;
			gameObject6.SetActive(false);
			float num4 = row.obj.transform.Find("jiesuo2").localPosition.x - row.obj.transform.Find("jiesuo1").localPosition.x;
			row.obj.transform.Find("jiesuo2").gameObject.SetActive(false);
			row.obj.transform.Find("jiesuo3").gameObject.SetActive(false);
			GameObject gameObject7 = null;
			for (int l = 0; l < data.unlockList.Count; l++)
			{
				GameObject gameObject8 = UnityEngine.Object.Instantiate(gameObject6) as GameObject;
				gameObject8.transform.parent = gameObject6.transform.parent;
				gameObject8.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject8.transform.localPosition = gameObject6.transform.localPosition + new Vector3((float)l * num4, 0f, 0f);
				gameObject8.SetActive(true);
				gameObject7 = gameObject8;
				string[] array2 = data.unlockList[l].Split(new char[]
				{
					'|'
				});
				gameObject8.transform.Find("jianzhu").GetComponent<UILabel>().text = array2[0];
				gameObject8.name = array2[1];
				UITool.AddBoxCollider(gameObject8.transform);
				UIEventListener.Get(gameObject8).onClick = new UIEventListener.VoidDelegate(row.OnUnlockItemClick);
			}
		}
		// Clicking the icon in either layout opens the entry's details through OnIconClick.
		UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(row.OnIconClick);
	}

	/// <summary>
	/// Maps a table row to a tab. BudlingType 1 uses ShowType minus 1 (ShowType 2 gives tab 1),
	/// BudlingType 2 always gives tab 3, and any other type gives tab 0.
	/// </summary>
	public static int GetFrameBuildType(BuildingDB bdb)
	{
		if (bdb.BudlingType == 1)
		{
			return bdb.ShowType - 1;
		}
		if (bdb.BudlingType == 2)
		{
			return 3;
		}
		return 0;
	}

	private bool checkIsValid(int _index, bool isneedcheckres = true)
	{
		if (PlayerData.GetRestFactoryNum(1) <= PlayerData.GetBuildingNum(PlayerData.IslandList[PlayerData.MainLandIndex].id))
		{
			if (PlayerData.GetRestFactoryNum(1) < GameLocalData.GetBuildMaxCnt())
			{
				int num = PlayerData.GetRestFactoryNum(1) - GameLocalData.GetBaseBuildingNum();
				string value = GameLocalData.GetSettingDBByParam("BuildQueue").Value;
				string[] array = value.Split(new char[]
				{
					','
				});
				string[] array2 = array[num].Split(new char[]
				{
					'|'
				});
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("AddBuildList"), array2[1], num + 2), string.Empty, delegate
				{
					base.StartCoroutine(NetCmd.AddFactoryList(PlayerData.IslandList[PlayerData.MainLandIndex].id, 1, delegate
					{
						UnityEngine.Debug.Log("AddFactoryList success");
						UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("AddBuildListSuccess"));
					}));
				}, 0));
			}
			else
			{
				UnityEngine.Debug.Log("队列不足");
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("BuildList")), string.Empty, null, 0));
			}
			return false;
		}
		if (isneedcheckres)
		{
			string notEnoughRes = GameLocalData.GetNotEnoughRes(PlayerData.IslandList[PlayerData.MainLandIndex].id, this.m_BuildingList[this.m_Data.curType][_index].lvupItemDic, 1);
			if (notEnoughRes != string.Empty)
			{
				UnityEngine.Debug.Log("资源不足: " + notEnoughRes);
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, notEnoughRes, string.Empty, null, 0));
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Opens UI_BuildingPopup2 for the entry at _index of the current tab. A confirmation popup
	/// comes first when isquestion is true, the entry is buildingID 8 at level 5, the island's
	/// protection is still running and xinshouHudun is 1. Confirming calls this method again with
	/// isquestion false, which skips the check.
	/// </summary>
	private void doBuildLvUpOrCreate(int _index, bool isquestion = true)
	{
		if (isquestion && this.m_BuildingList[this.m_Data.curType][_index].buildingID == 8 && TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime) > 0 && this.m_BuildingList[this.m_Data.curType][_index].lv == 5 && PlayerData.IslandList[PlayerData.MainLandIndex].xinshouHudun == 1)
		{
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("centerlv6"), string.Empty, delegate
			{
				this.doBuildLvUpOrCreate(_index, false);
			}, 0));
			return;
		}
		int iron = 0;
		int cash = 0;
		int num = 0;
		float time = 0f;
		int itemid = 0;
		int cost = 0;
		int collectType = 2;
		int collectValue = 0;
		int collectBase = 0;
		List<int> list = new List<int>(this.m_BuildingList[this.m_Data.curType][_index].lvupItemDic.Keys);
		BuildingDB buildingDBByBIDLv = GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][_index].buildingID, this.m_BuildingList[this.m_Data.curType][_index].lv + 1);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == 2)
			{
				ResourceDiscountDB resourceDiscountDBByType = GameLocalData.GetResourceDiscountDBByType(11, this.m_BuildingList[this.m_Data.curType][_index].lvupItemDic[list[i]]);
				time += (float)resourceDiscountDBByType.ParameterA / 10000f * (float)this.m_BuildingList[this.m_Data.curType][_index].lvupItemDic[list[i]] + (float)resourceDiscountDBByType.ParameterB;
				break;
			}
		}
		if (buildingDBByBIDLv != null && buildingDBByBIDLv.UseItem != string.Empty)
		{
			string[] array = buildingDBByBIDLv.UseItem.Split(new char[]
			{
				'|'
			});
			if (array.Length >= 2)
			{
				int id = 0;
				int price = 0;
				id = int.Parse(array[0]);
				price = int.Parse(array[1]);
				ItemDB itemDBByID = GameLocalData.GetItemDBByID(id);
				ShopDB shopDBByID = GameLocalData.GetShopDBByID(itemDBByID.Shop);
				int num2 = shopDBByID.Price * price;
				time += (float)num2;
			}
		}
		ResourceDiscountDB resourceDiscountDB;
		if (this.m_BuildingList[this.m_Data.curType][_index].type == 3)
		{
			resourceDiscountDB = GameLocalData.GetResourceDiscountDBByType(10, this.m_BuildingList[this.m_Data.curType][_index].subSecAll / 10);
		}
		else
		{
			resourceDiscountDB = GameLocalData.GetResourceDiscountDBByType(1, this.m_BuildingList[this.m_Data.curType][_index].subSecAll / 10);
			BuildingDB buildingDBByBIDLv2 = GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][_index].buildingID, this.m_BuildingList[this.m_Data.curType][_index].lv + 1);
			if (buildingDBByBIDLv2.CollectValue != string.Empty)
			{
				collectType = 1;
				collectValue = int.Parse(buildingDBByBIDLv2.CollectValue.Split(new char[]
				{
					'|'
				})[1]);
				collectBase = 0;
				if (this.m_BuildingList[this.m_Data.curType][_index].lv > 0)
				{
					collectBase += int.Parse(GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][_index].buildingID, this.m_BuildingList[this.m_Data.curType][_index].lv).CollectValue.Split(new char[]
					{
						'|'
					})[1]);
				}
			}
			if (buildingDBByBIDLv2.UseItem != string.Empty)
			{
				string[] array2 = buildingDBByBIDLv2.UseItem.Split(new char[]
				{
					'|'
				});
				if (array2.Length >= 2)
				{
					itemid = int.Parse(array2[0]);
					cost = int.Parse(array2[1]);
				}
			}
		}
		time += (float)resourceDiscountDB.ParameterA / 10000f * (float)(this.m_BuildingList[this.m_Data.curType][_index].subSecAll / 10) + (float)resourceDiscountDB.ParameterB;
		int selfbuildtime = this.m_BuildingList[this.m_Data.curType][_index].subSecAll / 10;
		using (Dictionary<int, int>.Enumerator enumerator = this.m_BuildingList[this.m_Data.curType][_index].lvupItemDic.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, int> current = enumerator.Current;
				switch (current.Key)
				{
				case 1001:
					num = current.Value;
					break;
				case 1000:
					cash = current.Value;
					break;
				case 2:
					iron = current.Value;
					break;
				}
			}
		}
		UI_BuildingPopup2.OpenUIBuildingPopup2(this.m_BuildingList[this.m_Data.curType][_index], null);
	}

	/// <summary>
	/// Updates a row's timer or its idle cost display. A build whose buildTime is still ahead shows
	/// the lvup1 countdown and progress bar, with speed-up and cancel labels. Otherwise lvup2 lists
	/// the costs and build time, and the upgrade or level-down buttons are chosen.
	/// </summary>
	private void refreshObjTime(GameObject obj, BuildingData data)
	{
		int spanTime = TimeTools.GetSpanTime2(data.buildTime);
		int num = spanTime / 100;
		if (data.buildTime > 0L && TimeTools.GetSpanTime2(data.buildTime) > 0)
		{
			obj.transform.Find("lvup1").gameObject.SetActive(true);
			obj.transform.Find("lvup2").gameObject.SetActive(false);
			obj.transform.Find("anniu").gameObject.SetActive(true);
			obj.transform.Find("anniu/shengji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Speedup");
			obj.transform.Find("anniu/jiangji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Cancel");
			obj.transform.Find("anniu2").gameObject.SetActive(false);
			// Countdown is formatted from whole seconds in num. With days, 90061 shows as "1d
			// 01:01:01"; with non-zero hours it is "HH:MM:SS"; otherwise "MM:SS".
			int num2 = num / 60 / 60 / 24;
			if (num2 > 0)
			{
				obj.transform.Find("lvup1/timeBar").GetComponent<UILabel>().text = string.Concat(new object[]
				{
					num2,
					"d ",
					(num / 60 / 60 % 24).ToString("00"),
					":",
					(num / 60 % 60).ToString("00"),
					":",
					(num % 60).ToString("00")
				});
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
			float num3 = 0f;
			// Progress is 1 minus remaining over total, where subSecAll times 10 puts the total on
			// GetSpanTime2's scale; the result is clamped to 0..1. Example: subSecAll 6000 and
			// spanTime 30000 give 1 − 30000/60000 = 0.5. The bar's left pivot makes the x scale
			// fill from the left.
			num3 = 1f - (float)spanTime / (float)(data.subSecAll * 10);
			if (num3 >= 1f)
			{
				num3 = 1f;
			}
			if (num3 < 0f)
			{
				num3 = 0f;
			}
			obj.transform.Find("lvup1/jin").localScale = new Vector3(num3, 1f, 1f);
			// The free button is added once, when the countdown reaches the VIP FreeTime. The
			// activeInHierarchy check keeps this per-frame call from adding a new pulse action and
			// handler every frame. Showing it also hides the guild help button.
			if (num <= GameLocalData.GetVipDBByLv(PlayerData.VipInfo.lv).FreeTime && !obj.transform.Find("mianfei").gameObject.activeInHierarchy)
			{
				GameObject gameObject = obj.transform.Find("qiuzhuanniu").gameObject;
				gameObject.SetActive(false);
				obj.transform.Find("mianfei").gameObject.SetActive(true);
				iAction.AddAction(obj.transform.Find("mianfei").gameObject, new ActionForever(new ActionSequence(new ActionBase[]
				{
					new ActionScaleTo(0.7f, new Vector3(1.1f, 1.1f, 1.1f)),
					new ActionScaleTo(0.7f, new Vector3(1f, 1f, 1f))
				})));
				obj.transform.Find("anniu/an").gameObject.SetActive(false);
				obj.transform.Find("anniu/shengji").gameObject.SetActive(false);
				// Success handling matches that of the free button wired in setObjData.
				int id = data.buildingID;
				long _id = data.id;
				UIEventListener.Get(obj.transform.Find("mianfei/mfjs").gameObject).onClick = delegate (GameObject _btn)
				{
					base.StartCoroutine(NetCmd.VIPFree(1, id, delegate
					{
						if (this.m_Data.curType == 3)
						{
							UnityEngine.Debug.Log("FangyufreeSpeedUpSuccess");
							int level = 0;
							BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
							if (buildingInfoByTid != null)
							{
								level = buildingInfoByTid.level;
							}
							FangyuBuildingInfo fyBuilding = PlayerData.GetFyBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
							fyBuilding.endTime = 0L;
							DefenseBudlingDB defenseBudlingDB = GameLocalData.GetDefenseBudlingDB(id, level);
							FangyuBuildingInfo fangyuBuildingInfo = fyBuilding;
							long _baseadd = (long)defenseBudlingDB.MaxNumber;
							List<GameLocalData.BUFFTYPE> bufflist = new List<GameLocalData.BUFFTYPE>
							{
								GameLocalData.BUFFTYPE.Jianfangyu
							};
							fangyuBuildingInfo.count = (long)((int)PlayerData.GetTrueNumByBuff((long)_baseadd, bufflist, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false));
							this.refreshObj(id);
							this.SetAnim(_id);
							UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(id).name) + GameLocalData.GetLocalText("buildOver"));
						}
						else
						{
							BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
							buildingInfo.endTime = 0L;
							buildingInfo.status = 3;
							buildingInfo.level++;
							this.refreshObj(buildingInfo.tmpId);
							this.SetAnim(_id);
							UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(buildingInfo.tmpId).name) + GameLocalData.GetLocalText("buildOver"));
						}
					}));
				};
			}
		}
		else
		{
			obj.transform.Find("lvup1").gameObject.SetActive(false);
			obj.transform.Find("lvup2").gameObject.SetActive(true);
			// Idle rows hide costs for a full defense entry. Built entries show costs only when a
			// next level exists and the entry is unlocked.
			if (data.type == 3 && data.curCnt == data.cntMax)
			{
				obj.transform.Find("lvup2").gameObject.SetActive(false);
			}
			else if (data.lv > 0)
			{
				if (data.subSecAll == 0)
				{
					obj.transform.Find("lvup2").gameObject.SetActive(false);
				}
				else
				{
					obj.transform.Find("lvup2").gameObject.SetActive(data.isUnlock);
				}
			}
			// Above level 1, when the current level's LevelDown flag is 1, the two-button anniu
			// group (upgrade or LvMax, plus level down) replaces anniu2.
			if (data.lv > 1 && GameLocalData.GetBuildingDBByBIDLv(data.buildingID, data.lv).LevelDown == 1)
			{
				obj.transform.Find("anniu2").gameObject.SetActive(false);
				obj.transform.Find("anniu").gameObject.SetActive(true);
				if (data.subSecAll == 0)
				{
					obj.transform.Find("anniu/shengji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("LvMax");
				}
				else
				{
					obj.transform.Find("anniu/shengji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvup");
				}
				obj.transform.Find("anniu/jiangji").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Lvdown");
			}
			else
			{
				obj.transform.Find("anniu2").gameObject.SetActive(true);
				obj.transform.Find("anniu").gameObject.SetActive(false);
				// anniu2's label is set only for level 1 non-defense entries and for levels above
				// 1 without level down. Level 0 entries and defense entries at level 1 keep the
				// prefab's text.
				if ((data.lv == 1 && data.type != 3) || (data.lv > 1 && GameLocalData.GetBuildingDBByBIDLv(data.buildingID, data.lv).LevelDown != 1))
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
			}
			// Up to four cost slots are filled in dictionary order, and unused slots are hidden.
			// Any resource the island lacks, per GetNotEnoughResAll, is wrapped in NGUI color
			// markup so it shows red.
			if (data.lvupItemDic != null)
			{
				Dictionary<int, int> notEnoughResAll = GameLocalData.GetNotEnoughResAll(PlayerData.IslandList[PlayerData.MainLandIndex].id, data.lvupItemDic);
				List<int> list = new List<int>(data.lvupItemDic.Keys);
				GameObject gameObject2 = null;
				for (int i = 0; i < 4; i++)
				{
					if (i < list.Count)
					{
						obj.transform.Find("lvup2/num" + (i + 1).ToString()).gameObject.SetActive(true);
						obj.transform.Find("lvup2/zi" + (i + 1).ToString()).gameObject.SetActive(true);
						int id2 = -1;
						// Icon source: the item table if the id is an item, else the type table
						// for positive ids, else the part recipe table looked up with the negated
						// id.
						if (GameLocalData.GetItemDBByID(list[i]) != null)
						{
							id2 = GameLocalData.GetItemDBByID(list[i]).Icon1;
						}
						else if (list[i] > 0)
						{
							id2 = GameLocalData.GetTypedefDBByID(list[i]).icon;
						}
						else
						{
							id2 = GameLocalData.GetPartRecipeDBByID(-list[i]).Icon;
						}
						UITool.ChangeSprIcon(obj.transform.Find("lvup2/zi" + (i + 1).ToString()).GetComponent<UISprite>(), id2);
						obj.transform.Find("lvup2/num" + (i + 1).ToString()).GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
						float num4 = obj.transform.Find("lvup2/num" + (i + 1).ToString()).localPosition.x - obj.transform.Find("lvup2/zi" + (i + 1).ToString()).localPosition.x;
						if (notEnoughResAll.ContainsKey(list[i]))
						{
							obj.transform.Find("lvup2/num" + (i + 1).ToString()).GetComponent<UILabel>().text = "[ff0000]" + data.lvupItemDic[list[i]].ToString() + "[-]";
						}
						else
						{
							obj.transform.Find("lvup2/num" + (i + 1).ToString()).GetComponent<UILabel>().text = data.lvupItemDic[list[i]].ToString();
						}
						// Each slot after the first is packed after the previous number. The
						// previous label is pivoted right to read its right edge, the icon goes 10
						// units beyond it, and the number keeps its original offset from the icon;
						// the pivots are then restored.
						if (gameObject2 != null)
						{
							gameObject2.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Right;
							obj.transform.Find("lvup2/zi" + (i + 1).ToString()).GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
							obj.transform.Find("lvup2/zi" + (i + 1).ToString()).localPosition = gameObject2.transform.localPosition + new Vector3(10f, 0f, 0f);
							obj.transform.Find("lvup2/zi" + (i + 1).ToString()).GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
							obj.transform.Find("lvup2/num" + (i + 1).ToString()).localPosition = obj.transform.Find("lvup2/zi" + (i + 1).ToString()).localPosition + new Vector3(num4, 0f, 0f);
							gameObject2.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
						}
						gameObject2 = obj.transform.Find("lvup2/num" + (i + 1).ToString()).gameObject;
					}
					else
					{
						obj.transform.Find("lvup2/num" + (i + 1).ToString()).gameObject.SetActive(false);
						obj.transform.Find("lvup2/zi" + (i + 1).ToString()).gameObject.SetActive(false);
					}
				}
			}
			// Build time is shown from subSecAll / 10 seconds: 36000 gives 3600 s, shown as
			// "01:00:00". Under a minute the seconds are rounded up, so 455 gives "46s". Days use
			// two digits, as in "02d 03:00:00".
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

	private void refreshBuildData(int index)
	{
		long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;
		BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(id, this.m_BuildingList[this.m_Data.curType][index].buildingID);
		FangyuBuildingInfo fyBuilding = PlayerData.GetFyBuilding(id, this.m_BuildingList[this.m_Data.curType][index].buildingID);
		int num = 0;
		if (buildingInfoByTid != null)
		{
			num = buildingInfoByTid.level;
			BuildingDB buildingDBByBIDLv = GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][index].buildingID, num);
			BuildingDB buildingDBByBIDLv2 = GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][index].buildingID, num + 1);
			int num2 = 0;
			if (buildingDBByBIDLv2 != null)
			{
				num2 = (int)PlayerData.GetTrueNumByBuff((float)(buildingDBByBIDLv2.Time * 10L), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
			}
			int num3 = 1;
			if (buildingInfoByTid.status != 1)
			{
				num3 = buildingInfoByTid.level + 1;
			}
			this.m_BuildingList[this.m_Data.curType][index] = BuildingData.CreateData(buildingInfoByTid.id, this.m_BuildingList[this.m_Data.curType][index].buildingID, buildingInfoByTid.status, GameLocalData.GetLocalText(buildingDBByBIDLv.name), buildingInfoByTid.level, GameLocalData.GetLocalText(buildingDBByBIDLv.Desc), buildingDBByBIDLv.Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, this.m_BuildingList[this.m_Data.curType][index].buildingID, num3), buildingInfoByTid.endTime, num2, true, GameLocalData.GetBuildingCostDict(this.m_BuildingList[this.m_Data.curType][index].buildingID, num3), UI_Building1.GetFrameBuildType(buildingDBByBIDLv), buildingDBByBIDLv.Sequence, this.m_BuildingList[this.m_Data.curType][index].skipFunc, 0, 0, 0, string.Empty, this.m_BuildingList[this.m_Data.curType][index].guildhelp);
		}
		else if (fyBuilding != null)
		{
			int level = 0;
			BuildingInfo buildingInfoByTid2 = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
			if (buildingInfoByTid2 != null)
			{
				level = buildingInfoByTid2.level;
			}
			BuildingDB buildingDBByBID = GameLocalData.GetBuildingDBByBID(this.m_BuildingList[this.m_Data.curType][index].buildingID);
			DefenseBudlingDB defenseBudlingDB = GameLocalData.GetDefenseBudlingDB(fyBuilding.tmpId, level);
			int num4 = (int)PlayerData.GetTrueNumByBuff((long)defenseBudlingDB.MaxNumber, new List<GameLocalData.BUFFTYPE>
			{
				GameLocalData.BUFFTYPE.Jianfangyu
			}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
			int num5 = 0;
			num5 = (int)PlayerData.GetTrueNumByBuff((float)(defenseBudlingDB.Times * (num4 - fyBuilding.count) * 10), GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
			if (fyBuilding.beginTime > 0L && fyBuilding.endTime > 0L)
			{
				num5 = TimeTools.GetSpanTime(fyBuilding.beginTime, fyBuilding.endTime);
			}
			UnitsDB unitsDBByID = GameLocalData.GetUnitsDBByID(GameLocalData.GetBuildingDBByBIDLv(fyBuilding.tmpId, 1).UnitId);
			this.m_BuildingList[this.m_Data.curType][index] = BuildingData.CreateData(fyBuilding.tmpId, fyBuilding.tmpId, (fyBuilding.endTime == 0L) ? 3 : 1, GameLocalData.GetLocalText(buildingDBByBID.name), 1, GameLocalData.GetLocalText(buildingDBByBID.Desc), buildingDBByBID.Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, fyBuilding.tmpId, 1), fyBuilding.endTime, num5, true, GameLocalData.GetBuildingCostDict(fyBuilding.tmpId, 1), UI_Building1.GetFrameBuildType(buildingDBByBID), buildingDBByBID.Sequence, string.Empty, (int)fyBuilding.count, num4, (int)unitsDBByID.Star, "(" + unitsDBByID.UnitPosition + ")", fyBuilding.guildhelp);
		}
		else
		{
			BuildingDB buildingDBByBID2 = GameLocalData.GetBuildingDBByBID(this.m_BuildingList[this.m_Data.curType][index].buildingID);
			int num6 = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(this.m_BuildingList[this.m_Data.curType][index].buildingID, 1).Time * 10L), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
			int num7 = 0;
			int num8 = 0;
			string text = string.Empty;
			if (buildingDBByBID2.BudlingType == 2)
			{
				int level2 = 0;
				BuildingInfo buildingInfoByTid3 = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
				if (buildingInfoByTid3 != null)
				{
					level2 = buildingInfoByTid3.level;
				}
				DefenseBudlingDB defenseBudlingDB2 = GameLocalData.GetDefenseBudlingDB(buildingDBByBID2.BudlingId, level2);
				if (defenseBudlingDB2 != null)
				{
					num7 = (int)PlayerData.GetTrueNumByBuff((long)defenseBudlingDB2.MaxNumber, new List<GameLocalData.BUFFTYPE>
					{
						GameLocalData.BUFFTYPE.Jianfangyu
					}, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false);
					num6 = (int)PlayerData.GetTrueNumByBuff((float)((long)defenseBudlingDB2.Times * (long)num7 * 10L), GameLocalData.BUFFTYPE.FYBuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false);
				}
				UnitsDB unitsDBByID2 = GameLocalData.GetUnitsDBByID(GameLocalData.GetBuildingDBByBIDLv(buildingDBByBID2.BudlingId, 1).UnitId);
				num8 = unitsDBByID2.Star;
				text = "(" + unitsDBByID2.UnitPosition + ")";
			}
			this.m_BuildingList[this.m_Data.curType][index] = BuildingData.CreateData(0L, buildingDBByBID2.BudlingId, 3, GameLocalData.GetLocalText(buildingDBByBID2.name), 0, GameLocalData.GetLocalText(buildingDBByBID2.Desc1), buildingDBByBID2.Icon, GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildingDBByBID2.BudlingId, 1), 0L, num6, GameLocalData.GetIsUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, buildingDBByBID2.BudlingId, 1), GameLocalData.GetBuildingCostDict(buildingDBByBID2.BudlingId, 1), UI_Building1.GetFrameBuildType(buildingDBByBID2), buildingDBByBID2.Sequence, string.Empty, 0, num7, num8, text, 0);
		}
		for (int i = 0; i < this.m_Data.buildingList.Count; i++)
		{
			if (this.m_Data.buildingList[i].id == this.m_BuildingList[this.m_Data.curType][index].id && this.m_Data.buildingList[i].buildingID == this.m_BuildingList[this.m_Data.curType][index].buildingID)
			{
				this.m_Data.buildingList[i] = this.m_BuildingList[this.m_Data.curType][index];
				break;
			}
		}
	}

	/// <summary>
	/// Plays the completion effect on the row whose entry has buildingID id. Defense success
	/// handlers use this overload, matching by template id.
	/// </summary>
	public void SetAnim(int id)
	{
		base.StartCoroutine(this._SetAnim(id));
	}

	/// <summary>
	/// Searches only the rows that exist, so nothing plays if the entry is scrolled out of the
	/// window, and stops at the first match. A helper object with a faint label is placed at the
	/// row, and the effect is created under it one frame later.
	/// </summary>
	private IEnumerator _SetAnim(int id)
	{
		int num = 0;
		while (num < this.m_BlObjList.Count)
		{
			int index = int.Parse(this.m_BlObjList[num].name);
			if (this.m_BuildingList[this.m_Data.curType][index].buildingID == id)
			{
				GameObject obj = new GameObject();
				obj.transform.parent = this.m_BlObjList[num].transform.parent;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = this.m_BlObjList[num].transform.localPosition;
				UILabel lbl = obj.AddComponent<UILabel>();
				lbl.text = "1";
				lbl.alpha = 0.003921569f;
				yield return null;
				UITool.CreateAnim(obj.transform, "SE_jzwc", -1, null, true, true, 5);
                break;
			}
			num++;
		}
	}

	/// <summary>
	/// Same effect, matched by instance id; used for regular buildings.
	/// </summary>
	public void SetAnim(long id)
	{
		base.StartCoroutine(this._SetAnim(id));
	}

	private IEnumerator _SetAnim(long id)
	{
		int num = 0;
		while (num < this.m_BlObjList.Count)
		{
			int index = int.Parse(this.m_BlObjList[num].name);
			if (this.m_BuildingList[this.m_Data.curType][index].id == id)
			{
				GameObject obj = new GameObject();
				obj.transform.parent = this.m_BlObjList[num].transform.parent;
				obj.transform.localScale = new Vector3(1f, 1f, 1f);
				obj.transform.localPosition = this.m_BlObjList[num].transform.localPosition;
				UILabel lbl = obj.AddComponent<UILabel>();
				lbl.text = "1";
				lbl.alpha = 0.003921569f;
				yield return null;
				UITool.CreateAnim(obj.transform, "SE_jzwc", -1, null, true, true, 5);
                break;
			}
			num++;
		}
	}

	/// <summary>
	/// Writes the three top-bar counters and scales each bar to value over maximum, clamped to 1
	/// when the value exceeds it. Example: area 30 of 40 gives an x scale of 0.75. Cash is measured
	/// against the island's cash maximum.
	/// </summary>
	private void refreshResData(int area, int areaAll, int people, int peopleAll, long cash)
	{
		base.transform.Find("top/ziyuan/ti/ziyuan1").GetComponent<UILabel>().text = string.Concat(new object[]
		{
			area,
			"/",
			areaAll
		});
		base.transform.Find("top/ziyuan/qi/ziyuan2").GetComponent<UILabel>().text = string.Concat(new object[]
		{
			people,
			"/",
			peopleAll
		});
		base.transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
		if (area > areaAll)
		{
			base.transform.Find("top/ziyuan/ti/di_jindutiao3").localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			base.transform.Find("top/ziyuan/ti/di_jindutiao3").localScale = new Vector3((float)area / (float)areaAll, 1f, 1f);
		}
		if (people > peopleAll)
		{
			base.transform.Find("top/ziyuan/qi/di_jindutiao2").localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			base.transform.Find("top/ziyuan/qi/di_jindutiao2").localScale = new Vector3((float)people / (float)peopleAll, 1f, 1f);
		}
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
	/// Runs the tab-highlight coroutine on the anniu object's MonoBehaviour, adding a CoroutineHost
	/// if it has none. That component's coroutines are stopped first, so only the latest switch
	/// completes its second step. A coroutine runs synchronously up to its first yield, so curType
	/// and the red dots are already updated when this returns.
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
		monoBehaviour.StartCoroutine(this._refreshButtonLine(curType));
	}

	/// <summary>
	/// Stores the tab in m_Data, updates the red dots, and resets m_ticks so the next Update may
	/// reload. The selected tab then gets its ziyuandi1 sprite and the others get ziyuandi2. New
	/// sprites are turned on first and old ones off a frame later, so no tab is left without a
	/// sprite in between.
	/// </summary>
	private IEnumerator _refreshButtonLine(int curType)
	{
		if (this.m_Data != null)
		{
			this.m_Data.curType = curType;
		}
		for (int i = 0; i < 4; i++)
		{
			// Tab i shows the count for build type i + 1 in its red dot; a count of 0 hides the
			// dot.
			int num2 = PlayerData.GetBuildNumByType(PlayerData.IslandList[PlayerData.MainLandIndex].id, i + 1);
			if (num2 > 0)
			{
				switch (i)
				{
				case 0:
					base.transform.Find("anniu/ziyuanjianzu/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/ziyuanjianzu/reddot/shuliangg").GetComponent<UILabel>().text = num2.ToString();
					break;
				case 1:
					base.transform.Find("anniu/gongye/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/gongye/reddot/shuliangg").GetComponent<UILabel>().text = num2.ToString();
					break;
				case 2:
					base.transform.Find("anniu/waijiao/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/waijiao/reddot/shuliangg").GetComponent<UILabel>().text = num2.ToString();
					break;
				case 3:
					base.transform.Find("anniu/fangyu/reddot").gameObject.SetActive(true);
					base.transform.Find("anniu/fangyu/reddot/shuliangg").GetComponent<UILabel>().text = num2.ToString();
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
					base.transform.Find("anniu/fangyu/reddot").gameObject.SetActive(false);
					break;
				}
			}
		}
		this.m_ticks = 0L;
		switch (curType)
		{
		case 0:
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(false);
			break;
		case 1:
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(false);
			break;
		case 2:
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/fangyu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/fangyu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(false);
			break;
		case 3:
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/gongye/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/waijiao/ziyuandi2").gameObject.SetActive(true);
			base.transform.Find("anniu/fangyu/ziyuandi1").gameObject.SetActive(true);
			yield return null;
			base.transform.Find("anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/gongye/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/waijiao/ziyuandi1").gameObject.SetActive(false);
			base.transform.Find("anniu/fangyu/ziyuandi2").gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// State shared by the delegates of rows in the locked layout and by the icon click of every
	/// row: the row object and the owning window.
	/// </summary>
	private sealed class RowContext
	{
		internal GameObject obj;

		internal UI_Building1 owner;

		public RowContext()
		{
		}

		/// <summary>
		/// Jumps to whatever an unlock condition needs. The item's name is split on ',' into kind,
		/// id and level, and the row index comes from the parent's name. Kind 1 switches this
		/// window to that building's tab and highlights it. Kind 2 opens bottom screen 5 and, once
		/// it is ready, scrolls UI_Technology to the technology. Other kinds do nothing.
		/// </summary>
		internal void OnUnlockItemClick(GameObject __obj)
		{
			RowContext.JumpState state = new RowContext.JumpState();
			state.row = this;
			string text = __obj.name;
			string[] array = text.Split(new char[]
			{
				','
			});
			state.__type = 0;
			// The return parameters (current tab and this row's buildingID) are captured before
			// the jump changes curType, so AddLastUI can bring the user back to this row.
			List<string> list = new List<string>();
			list.Add(this.owner.m_Data.curType.ToString());
			list.Add(this.owner.m_BuildingList[this.owner.m_Data.curType][int.Parse(__obj.transform.parent.name)].buildingID.ToString());
			List<string> _prameters = list;
			int num = int.Parse(array[0]);
			switch (num)
			{
			case 1:
			{
				BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(int.Parse(array[1]), int.Parse(array[2]));
				state.__type = UI_Building1.GetFrameBuildType(bdb);
				this.owner.refreshListButtonLine(state.__type, bdb.BudlingId);
				UITool.AddLastUI<UI_Building1>(_prameters);
				return;
			}
			case 2:
			{
				RowContext.TechnologyJump jump = new RowContext.TechnologyJump();
				jump.state = state;
				jump.tdb = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(array[1]), int.Parse(array[2]));
				state.__type = jump.tdb.ShowType - 1;
				UIFactory.FindUI<UI_Bottom>().Init(5, new Action(jump.Open));
				UITool.AddLastUI<UI_Building1>(_prameters);
				return;
			}
			default:
				return;
			}
		}

		/// <summary>
		/// On tab 3, opens a unit popup built from the unit and building table rows. On any other
		/// tab, opens the building help for the entry.
		/// </summary>
		internal void OnIconClick(GameObject _obj)
		{
			int num = int.Parse(_obj.transform.parent.name);
			if (this.owner.m_Data.curType == 3)
			{
				BuildingDB buildingDBByBID = GameLocalData.GetBuildingDBByBID(this.owner.m_BuildingList[this.owner.m_Data.curType][num].buildingID);
				UnitsDB unitsDBByID = GameLocalData.GetUnitsDBByID(buildingDBByBID.UnitId);
				FactorySpaceShipData data = FactorySpaceShipData.CreateData(this.owner.m_BuildingList[this.owner.m_Data.curType][num].buildingID, this.owner.m_BuildingList[this.owner.m_Data.curType][num].icon, this.owner.m_BuildingList[this.owner.m_Data.curType][num].name, unitsDBByID.AtkAir, unitsDBByID.AtkGround, unitsDBByID.Def, unitsDBByID.Hp, 0, 0, unitsDBByID.AtkRepair, buildingDBByBID.Space, buildingDBByBID.Pop, buildingDBByBID.Time, null, GameLocalData.GetLocalText(buildingDBByBID.Desc), unitsDBByID.Special, 2, "(" + unitsDBByID.UnitPosition + ")", (int)unitsDBByID.Star, 0);
				UI_FactoryPopup1.CreateFactoryPopup1(data);
				return;
			}
			UI_BuildingHelp.OpenUIBuildingHelp(this.owner.m_BuildingList[this.owner.m_Data.curType][num].buildingID);
		}

		/// <summary>
		/// Holds the target tab for the deferred technology jump.
		/// </summary>
		internal sealed class JumpState
		{
			internal int __type;

			internal UI_Building1.RowContext row;

			public JumpState()
			{
			}
		}

		/// <summary>
		/// Callback object handed to UI_Bottom.Init. Open runs after the technology screen is shown
		/// and scrolls it to tdb's entry on the tab saved in state.
		/// </summary>
		internal sealed class TechnologyJump
		{
			internal TechnologyDB tdb;

			internal UI_Building1.RowContext.JumpState state;

			public TechnologyJump()
			{
			}

			internal void Open()
			{
				UIFactory.FindUI<UI_Technology>().refreshListButtonLine(this.state.__type, this.tdb.TechnologyId);
			}
		}
	}

	/// <summary>
	/// Per-row state and click handlers for built or unlocked rows. Handlers find their entry by
	/// parsing the row name from the clicked object's parent or grandparent, so the prefab's
	/// nesting depth is part of the contract.
	/// </summary>
	private sealed class RowActions
	{
		internal GameObject btnhelp;

		internal UI_Building1.RowContext row;

		internal UI_Building1 owner;

		public RowActions()
		{
		}

		/// <summary>
		/// Same jump logic as RowContext.OnUnlockItemClick, used by the condition items of built
		/// but locked rows.
		/// </summary>
		internal void OnUnlockItemClick(GameObject __obj)
		{
			RowActions.JumpState state = new RowActions.JumpState();
			state.actions = this;
			string text = __obj.name;
			string[] array = text.Split(new char[]
			{
				','
			});
			state.__type = 0;
			List<string> list = new List<string>();
			list.Add(this.owner.m_Data.curType.ToString());
			list.Add(this.owner.m_BuildingList[this.owner.m_Data.curType][int.Parse(__obj.transform.parent.name)].buildingID.ToString());
			List<string> _prameters = list;
			int num = int.Parse(array[0]);
			switch (num)
			{
			case 1:
			{
				BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(int.Parse(array[1]), int.Parse(array[2]));
				state.__type = UI_Building1.GetFrameBuildType(bdb);
				this.owner.refreshListButtonLine(state.__type, bdb.BudlingId);
				UITool.AddLastUI<UI_Building1>(_prameters);
				return;
			}
			case 2:
			{
				RowActions.TechnologyJump jump = new RowActions.TechnologyJump();
				jump.state = state;
				jump.tdb = GameLocalData.GetTechnologyDBByTIDLV(int.Parse(array[1]), int.Parse(array[2]));
				state.__type = jump.tdb.ShowType - 1;
				UIFactory.FindUI<UI_Bottom>().Init(5, new Action(jump.Open));
				UITool.AddLastUI<UI_Building1>(_prameters);
				return;
			}
			default:
				return;
			}
		}

		/// <summary>
		/// Opens the screen named by the entry's skipFunc through UI_Bottom.Init, passing a
		/// callback where the target needs setup. Records this tab and buildingID with AddLastUI so
		/// that going back returns here. The button sits one level below the process group, so the
		/// row index is the grandparent's name.
		/// </summary>
		internal void OnSkipFuncClick(GameObject _obj)
		{
			List<string> _prameters = new List<string>();
			_prameters.Add(this.owner.m_Data.curType.ToString());
			_prameters.Add(this.owner.m_BuildingList[this.owner.m_Data.curType][int.Parse(_obj.transform.parent.parent.name)].buildingID.ToString());
			int _index = int.Parse(_obj.transform.parent.parent.name);
			Debug.Log("m_BuildingList[m_Data.curType][_index].skipFunc:" + this.owner.m_BuildingList[this.owner.m_Data.curType][_index].skipFunc);
			string skipFunc = this.owner.m_BuildingList[this.owner.m_Data.curType][_index].skipFunc;
			switch (skipFunc)
			{
			case "Research":
				UIFactory.FindUI<UI_Bottom>().Init(5, null);
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Process":
				// The three factory jumps differ only in the mode numbers passed to
				// UI_Factory01.Init; its current scroll values are passed back unchanged.
				UIFactory.FindUI<UI_Bottom>().Init(6, delegate
				{
					UI_Factory01 ui_Factory = UIFactory.FindUI<UI_Factory01>();
					ui_Factory.Init(UI_Factory01.CreateData(), 1, 3, 3, 0, ui_Factory.m_ScY1, ui_Factory.m_ScY2, ui_Factory.m_ClipY1, ui_Factory.m_ClipY2, 0, 0);
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Make":
				UIFactory.FindUI<UI_Bottom>().Init(6, delegate
				{
					UI_Factory01 ui_Factory = UIFactory.FindUI<UI_Factory01>();
					ui_Factory.Init(UI_Factory01.CreateData(), 1, 2, 2, 1, ui_Factory.m_ScY1, ui_Factory.m_ScY2, ui_Factory.m_ClipY1, ui_Factory.m_ClipY2, 0, 0);
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Assemble":
				UIFactory.FindUI<UI_Bottom>().Init(6, delegate
				{
					UI_Factory01 ui_Factory = UIFactory.FindUI<UI_Factory01>();
					ui_Factory.Init(UI_Factory01.CreateData(), 1, 1, 1, 0, ui_Factory.m_ScY1, ui_Factory.m_ScY2, ui_Factory.m_ClipY1, ui_Factory.m_ClipY2, 0, 0);
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Build":
				UIFactory.FindUI<UI_Bottom>().Init(3, delegate
				{
					UIFactory.FindUI<UI_Building1>().SwitchToFangyu();
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Task":
				UIFactory.FindUI<UI_Bottom>().Init(14, delegate
				{
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Repair":
				// Repair opens screen 20 only if the building with template id 18 exists.
				// Otherwise a popup explains why, and confirming opens screen 3 and scrolls this
				// window to that building's tab. AddLastUI runs in both cases.
				if (PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 18) != null)
				{
					UIFactory.FindUI<UI_Bottom>().Init(20, null);
				}
				else
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("servicetips"), 1), string.Empty, delegate
					{
						BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv(18, 1);
						int __type = UI_Building1.GetFrameBuildType(bdb);
						UIFactory.FindUI<UI_Bottom>().Init(3, delegate
						{
							UIFactory.FindUI<UI_Building1>().refreshListButtonLine(__type, bdb.BudlingId);
						});
					}, 0));
				}
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			case "Radar":
				UIFactory.FindUI<UI_Bottom>().Init(21, delegate
				{
				});
				UITool.AddLastUI<UI_Building1>(_prameters);
				break;
			}
		}

		/// <summary>
		/// Clears the highlight, then asks for confirmation. For a running build (status not 3) it
		/// asks to cancel, worded as Build for status 1 and as Lvup otherwise, and names target
		/// level lv + 1 for non-defense rows. For an idle row it asks to level down instead.
		/// </summary>
		internal void OnCancelClick(GameObject _obj)
		{
			RowActions.CancelState state = new RowActions.CancelState();
			state.actions = this;
			this.owner.m_Bid = -1;
			this.owner.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
			state._index = int.Parse(_obj.transform.parent.parent.name);
			if (this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].status != 3)
			{
				string arg = GameLocalData.GetLocalText("Lvup");
				if (this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].status == 1)
				{
					arg = GameLocalData.GetLocalText("Build");
				}
				string message = string.Empty;
				if (this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].type != 3)
				{
					message = string.Format(GameLocalData.GetLocalText("IsCancel"), new object[]
					{
						arg,
						this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].name,
						this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].lv + 1
					});
				}
				else
				{
					message = string.Format(GameLocalData.GetLocalText("IsCancel2"), arg, this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].name);
				}
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, message, string.Empty, new Action(state.ConfirmCancel), 0));
			}
			else
			{
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("LvdownTips"), string.Empty, new Action(state.ConfirmLevelDown), 0));
			}
		}

		/// <summary>
		/// Sends a type 2 help request for this building. The help button is hidden before the
		/// request; on success the main and upgrade controls are shown again and a rebuild is
		/// scheduled.
		/// </summary>
		internal void OnGuildHelpClick(GameObject _btn)
		{
			int _index = int.Parse(_btn.transform.parent.parent.name);
			BuildingData data = this.owner.m_BuildingList[this.owner.m_Data.curType][_index];
			GuildHelpBean guildHelpBean = new GuildHelpBean();
			guildHelpBean.id = data.buildingID;
			guildHelpBean.islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			guildHelpBean.roleId = PlayerData.Roleid;
			guildHelpBean.type = 2;
			this.btnhelp.SetActive(false);
			this.owner.StartCoroutine(NetCmd.SendGuildHelp(guildHelpBean, delegate
			{
				this.row.obj.transform.Find("anniu/an").gameObject.SetActive(true);
				this.row.obj.transform.Find("anniu/shengji").gameObject.SetActive(true);
				this.owner.refreshObj(this.owner.m_BuildingList[this.owner.m_Data.curType][_index].buildingID);
			}));
		}

		/// <summary>
		/// Speeds up a running build, or upgrades an idle one (status 3). Defense rows pass the
		/// template id, an item count of 10 and the stored time. Buildings pass the instance id, 1
		/// item and the buffed time for level 1 during first construction, or for the next level
		/// otherwise. Both times are divided by 10 into seconds, and both pass 8 as totaltime.
		/// </summary>
		internal void OnMainButtonClick(GameObject _obj)
		{
			RowActions.SpeedUpState state = new RowActions.SpeedUpState();
			state.actions = this;
			this.owner.m_Bid = -1;
			this.owner.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
			state._index = int.Parse(_obj.transform.parent.parent.name);
			if (this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].status != 3)
			{
				int _speedupnum = 0;
				int totaltime = 0;
				int _itemnum = 0;
				long _id = 0L;
				if (this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].type == 3)
				{
					totaltime = 8;
					_itemnum = 10;
					_speedupnum = this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].subSecAll / 10;
					_id = this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].buildingID;
				}
				else
				{
					totaltime = 8;
					_itemnum = 1;
					BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].id);
					if (buildingInfo.status == 1)
					{
						_speedupnum = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(buildingInfo.tmpId, 1).Time * 10), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false) / 10;
					}
					else
					{
						_speedupnum = (int)PlayerData.GetTrueNumByBuff((float)(GameLocalData.GetBuildingDBByBIDLv(buildingInfo.tmpId, buildingInfo.level + 1).Time * 10), GameLocalData.BUFFTYPE.BuildSpeed, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1, false) / 10;
					}
					_id = this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].id;
				}
				UI_SpeedUpPopup.CreateSpeedUpPopup(_id, this.owner.m_BuildingList[this.owner.m_Data.curType][state._index].buildTime, _speedupnum, totaltime, _itemnum, new Action<long, int, int>(state.OnSpeedUp));
			}
			else
			{
				this.owner.doBuildLvUpOrCreate(state._index, true);
			}
		}

		/// <summary>
		/// Build and level-up both clear the highlight and open the same popup through
		/// doBuildLvUpOrCreate.
		/// </summary>
		internal void OnBuildClick(GameObject _obj)
		{
			this.owner.m_Bid = -1;
			this.owner.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
			int _index = int.Parse(_obj.transform.parent.parent.name);
			this.owner.doBuildLvUpOrCreate(_index, true);
		}

		internal void OnLevelUpClick(GameObject _obj)
		{
			this.owner.m_Bid = -1;
			this.owner.transform.Find("sc/ScrollView/kuangkuang1").gameObject.SetActive(false);
			int _index = int.Parse(_obj.transform.parent.parent.name);
			this.owner.doBuildLvUpOrCreate(_index, true);
		}

		internal sealed class JumpState
		{
			internal int __type;

			internal UI_Building1.RowActions actions;

			public JumpState()
			{
			}
		}

		internal sealed class TechnologyJump
		{
			internal TechnologyDB tdb;

			internal UI_Building1.RowActions.JumpState state;

			public TechnologyJump()
			{
			}

			internal void Open()
			{
				UIFactory.FindUI<UI_Technology>().refreshListButtonLine(this.state.__type, this.tdb.TechnologyId);
			}
		}

		/// <summary>
		/// Holds the row index between the confirmation popup and the cancel request.
		/// </summary>
		internal sealed class CancelState
		{
			internal int _index;

			internal UI_Building1.RowActions actions;

			public CancelState()
			{
			}

			/// <summary>
			/// Halves each cost with integer division (7 becomes 3) and asks
			/// PlayerData.CheckResOverMethod about the result. A null result cancels at once.
			/// Otherwise the returned names are joined with commas into a warning whose confirm
			/// runs DoCancel. The id sent is the instance id, or the buildingID when the instance
			/// id is 0.
			/// </summary>
			internal void ConfirmCancel()
			{
				Dictionary<int, int> dictionary = new Dictionary<int, int>();
				using (Dictionary<int, int>.Enumerator enumerator = this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].lvupItemDic.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<int, int> current = enumerator.Current;
						dictionary.Add(current.Key, current.Value / 2);
					}
				}
				List<string> list = PlayerData.CheckResOverMethod(PlayerData.IslandList[PlayerData.MainLandIndex].id, dictionary);
				if (list == null)
				{
					this.actions.owner.cancelBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].id != 0L) ? this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].id : this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].buildingID, this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].type);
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
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("resOver"), text), string.Empty, new Action(this.DoCancel), 0));
				}
			}

			/// <summary>
			/// Sends the level-down request for the entry's instance id; OnLevelDownSuccess applies
			/// the result locally.
			/// </summary>
			internal void ConfirmLevelDown()
			{
				this.actions.owner.StartCoroutine(NetCmd.BuildLevelDown(PlayerData.IslandList[PlayerData.MainLandIndex].id, this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].id, new Action<long>(this.OnLevelDownSuccess)));
			}

			internal void DoCancel()
			{
				this.actions.owner.cancelBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].id != 0L) ? this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].id : this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].buildingID, this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].type);
			}

			/// <summary>
			/// Lowers the local level by one and marks PlayerData as changed, so Update's periodic
			/// reload also runs. Then schedules a rebuild.
			/// </summary>
			internal void OnLevelDownSuccess(long id)
			{
				Debug.Log("BuildLevelDown success");
				BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, id);
				buildingInfo.level--;
				PlayerData.DataHasChanged();
				this.actions.owner.refreshObj(buildingInfo.tmpId);
			}
		}

		/// <summary>
		/// Holds the row index for the speed-up popup's callback.
		/// </summary>
		internal sealed class SpeedUpState
		{
			internal int _index;

			internal UI_Building1.RowActions actions;

			public SpeedUpState()
			{
			}

			/// <summary>
			/// Refuses the speed-up only when the player has none of itemid and fewer diamonds than
			/// cost. Otherwise the request follows the current tab: defense entries are sent by
			/// template id, buildings by instance id.
			/// </summary>
			internal void OnSpeedUp(long id, int itemid, int cost)
			{
				if (PlayerData.GetItemInfoCnt(itemid) <= 0 && PlayerData.RoleInfo.diamond < cost)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")), string.Empty, null, 0));
					return;
				}
				if (this.actions.owner.m_Data.curType == 3)
				{
					this.actions.owner.StartCoroutine(NetCmd.JiasuFangyuBuilding(PlayerData.IslandList[PlayerData.MainLandIndex].id, (int)id, itemid, cost, new Action<long, long, int>(this.OnFangyuSpeedUpSuccess)));
				}
				else
				{
					this.actions.owner.StartCoroutine(NetCmd.BuildSpeUp(PlayerData.IslandList[PlayerData.MainLandIndex].id, id, itemid, cost, new Action<long, long>(this.OnBuildSpeedUpSuccess)));
				}
			}

			/// <summary>
			/// Stores the new end time and refills the defense count to the buffed maximum from the
			/// row's DefenseBudlingDB. The completion effect plays if the end time has passed.
			/// _index is the row chosen when the popup opened.
			/// </summary>
			internal void OnFangyuSpeedUpSuccess(long iid, long endtime, int _id)
			{
				UnityEngine.Debug.Log("FangyuBuildSpeUp success");
				int level = 0;
				BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(PlayerData.IslandList[PlayerData.MainLandIndex].id, 21);
				if (buildingInfoByTid != null)
				{
					level = buildingInfoByTid.level;
				}
				DefenseBudlingDB defenseBudlingDB = GameLocalData.GetDefenseBudlingDB(this.actions.owner.m_BuildingList[this.actions.owner.m_Data.curType][this._index].buildingID, level);
				FangyuBuildingInfo fyBuilding = PlayerData.GetFyBuilding(iid, _id);
				fyBuilding.endTime = endtime;
				FangyuBuildingInfo fangyuBuildingInfo = fyBuilding;
				long _baseadd = (long)defenseBudlingDB.MaxNumber;
				List<GameLocalData.BUFFTYPE> bufflist = new List<GameLocalData.BUFFTYPE>
				{
					GameLocalData.BUFFTYPE.Jianfangyu
				};
				fangyuBuildingInfo.count = (long)((int)PlayerData.GetTrueNumByBuff((long)_baseadd, bufflist, PlayerData.IslandList[PlayerData.MainLandIndex].id, true, 1, false));
				if (TimeTools.GetSpanTime(endtime) <= 0)
				{
					this.actions.owner.SetAnim(_id);
				}
				this.actions.owner.refreshObj(_id);
			}

			/// <summary>
			/// Stores the new end time. If it has already passed, the building is finished locally
			/// (level plus one, status 3) and the effect plays. A rebuild is scheduled either way.
			/// </summary>
			internal void OnBuildSpeedUpSuccess(long _id, long endtime)
			{
				UnityEngine.Debug.Log("BuildSpeUp success");
				BuildingInfo buildingInfo = PlayerData.GetBuildingInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, _id);
				buildingInfo.endTime = endtime;
				if (TimeTools.GetSpanTime(endtime) <= 0)
				{
					buildingInfo.level++;
					buildingInfo.status = 3;
					this.actions.owner.SetAnim(_id);
				}
				this.actions.owner.refreshObj(buildingInfo.tmpId);
			}
		}
	}
}
