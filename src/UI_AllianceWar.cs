/*
 * Shows a two-tab scrolling list of marches and rallies built from PlayerData.LineInfoList.
 * CreateData turns qualifying lines into AllianceWarData entries, Create or refreshFrame split
 * them by type2 into m_ADlist and m_DDlist, and Init passes both lists to getDataFromNet and
 * RefreshType. RefreshType picks the tab, createItem clones up to nine rows from hidden templates,
 * and setObjJijie or setObjGeren fill each row. Every row's GameObject name is the index of its
 * entry in the active list; refreshTime, the click handlers, Update's row recycling and the
 * network callbacks all find the entry by parsing that name. Update moves rows that scroll out of
 * the nine-slot window to its other end and refreshes the countdowns of rows inside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceWar : MonoBehaviour
{
	/// <summary>
	/// Row objects currently in the scroll view, each named with the index of the entry it shows in
	/// the active list; createItem rebuilds this list, while Update only repositions and refills
	/// its members.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	/// <summary>
	/// Entries whose type2 is 1, shown when m_Type is 1.
	/// </summary>
	private List<AllianceWarData> m_ADlist = new List<AllianceWarData>();

	/// <summary>
	/// Entries with any other type2 (2 from CreateData), shown for every m_Type other than 1.
	/// </summary>
	private List<AllianceWarData> m_DDlist = new List<AllianceWarData>();

	/// <summary>
	/// Frame counter that lets Update check PlayerData.DataChange only every fifth frame.
	/// </summary>
	private long m_Ticks;

	/// <summary>
	/// Scroll view local position captured in Awake; restored on a tab switch, and used in Update
	/// as the zero point for measuring how far rows have scrolled.
	/// </summary>
	private Vector3 m_Sc;

	/// <summary>
	/// Scroll panel clip offset captured in Awake and restored together with m_Sc.
	/// </summary>
	private Vector2 m_ScClip;

	/// <summary>
	/// First and last list indices currently backed by rows. createItem sets them to 0 and 8 on a
	/// tab switch, and Update shifts both by one together, so the window keeps nine indices.
	/// </summary>
	private int m_IndexMin;

	private int m_IndexMax;

	/// <summary>
	/// m_FirstPos, m_MinY, m_MaxY and m_DeltaY are set at the end of createItem from the template
	/// rows; the row for index k sits at m_FirstPos plus k times m_DeltaY.
	/// </summary>
	private Vector3 m_FirstPos;

	private float m_MinY;

	private float m_MaxY;

	private float m_DeltaY;

	/// <summary>
	/// Active tab: 1 shows m_ADlist and any other value shows m_DDlist. It starts at 0, so the
	/// first RefreshType call always counts as a switch.
	/// </summary>
	private int m_Type;

	/// <summary>
	/// Run after the close button destroys this UI; Create sets it after calling Init.
	/// </summary>
	private Action m_Callback;

	/// <summary>
	/// Comparison for List.Sort that orders entries by the span TimeTools.GetSpanTime returns for
	/// their end time (ad.time for type 1, gd.endTime otherwise), smallest first. For example,
	/// spans of 30 and 120 return -1, which puts the 30 entry ahead.
	/// </summary>
	public static int sortData(AllianceWarData a, AllianceWarData b)
	{
		int num = 0;
		int num2 = 0;
		if (a.type == 1)
		{
			num = TimeTools.GetSpanTime(a.ad.time);
		}
		else
		{
			num = TimeTools.GetSpanTime(a.gd.endTime);
		}
		if (b.type == 1)
		{
			num2 = TimeTools.GetSpanTime(b.ad.time);
		}
		else
		{
			num2 = TimeTools.GetSpanTime(b.gd.endTime);
		}
		if (num > num2)
		{
			return 1;
		}
		if (num == num2)
		{
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// Builds one AllianceWarData for each line in PlayerData.LineInfoList that passes the filters
	/// below, in list order. Returns an empty list when LineInfoList is null.
	/// </summary>
	public static List<AllianceWarData> CreateData()
	{
		List<AllianceWarData> list = new List<AllianceWarData>();
		if (PlayerData.LineInfoList == null)
		{
			return list;
		}
		for (int i = 0; i < PlayerData.LineInfoList.Count; i++)
		{
			// Only lines with action 3 or 13 are kept, and lines whose attacker and defender ids
			// are equal are dropped.
			if (PlayerData.LineInfoList[i].action != 3 && PlayerData.LineInfoList[i].action != 13)
			{
				continue;
			}
			if (PlayerData.LineInfoList[i].atkerId == PlayerData.LineInfoList[i].definerId)
			{
				continue;
			}
			AllianceWarData allianceWarData = new AllianceWarData();
			allianceWarData.action = PlayerData.LineInfoList[i].action;
			// type2 is 2 when the line's target passes CheckLineTargetIsAlliance; otherwise it is
			// 1 if the departure passes CheckLineDepartIsAlliance. A line passing neither check is
			// skipped, and the target check wins when both pass.
			if (PlayerData.CheckLineTargetIsAlliance(PlayerData.LineInfoList[i]))
			{
				allianceWarData.type2 = 2;
			}
			else
			{
				if (!PlayerData.CheckLineDepartIsAlliance(PlayerData.LineInfoList[i]))
				{
					continue;
				}
				allianceWarData.type2 = 1;
			}
			// A line with jijieType 0 and action 3 becomes a type 2 entry holding WarningData, but
			// only when type2 is 2; the same kind of line with type2 1 is dropped. Every other
			// kept line becomes a type 1 entry holding Assemble2Data.
			if (PlayerData.LineInfoList[i].jijieType == 0 && PlayerData.LineInfoList[i].action == 3)
			{
				if (allianceWarData.type2 == 1)
				{
					continue;
				}
				allianceWarData.type = 2;
				allianceWarData.gd = new WarningData();
				allianceWarData.gd.id = PlayerData.LineInfoList[i].teamId;
				allianceWarData.gd.x1 = PlayerData.LineInfoList[i].departX;
				allianceWarData.gd.y1 = PlayerData.LineInfoList[i].departY;
				allianceWarData.gd.x2 = PlayerData.LineInfoList[i].arriveX;
				allianceWarData.gd.y2 = PlayerData.LineInfoList[i].arriveY;
				// The start time is the line's time minus seconds scaled by 10. This matches
				// refreshTime, which divides spans by 10 before formatting them as seconds. For
				// example, seconds 60 puts beginTime 600 units before time.
				allianceWarData.gd.beginTime = TimeTools.GetTimeBeforeSubSecs(PlayerData.LineInfoList[i].time, (int)PlayerData.LineInfoList[i].seconds * 10);
				allianceWarData.gd.endTime = PlayerData.LineInfoList[i].time;
				allianceWarData.gd.islandid = PlayerData.LineInfoList[i].islandid;
			}
			else
			{
				// The type 1 branch copies only ids, times, coordinates and action. Member lists
				// and target info are filled later, when a cached or fetched JijieInfo is passed
				// through Assemble2Data.CreateData.
				allianceWarData.type = 1;
				allianceWarData.ad = new Assemble2Data();
				allianceWarData.ad.roleid = PlayerData.LineInfoList[i].atkerId;
				allianceWarData.ad.begintime = TimeTools.GetTimeBeforeSubSecs(PlayerData.LineInfoList[i].time, (int)PlayerData.LineInfoList[i].seconds * 10);
				allianceWarData.ad.time = PlayerData.LineInfoList[i].time;
				allianceWarData.ad.self = new AssembleIslandInfo();
				allianceWarData.ad.self.id = PlayerData.LineInfoList[i].atkerId;
				allianceWarData.ad.self.x = PlayerData.LineInfoList[i].departX;
				allianceWarData.ad.self.y = PlayerData.LineInfoList[i].departY;
				allianceWarData.ad.target = new AssembleIslandInfo();
				allianceWarData.ad.target.id = PlayerData.LineInfoList[i].definerId;
				allianceWarData.ad.target.x = PlayerData.LineInfoList[i].arriveX;
				allianceWarData.ad.target.y = PlayerData.LineInfoList[i].arriveY;
				allianceWarData.ad.action = PlayerData.LineInfoList[i].action;
			}
			list.Add(allianceWarData);
		}
		return list;
	}

	/// <summary>
	/// Loads the UI's resource bundle on the shared coroutine host. The load callback then creates
	/// the UI, builds fresh data, splits it by type2 and opens the given tab; callback runs when
	/// the user closes the UI.
	/// </summary>
	public static void Create(int type, Action callback)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_AllianceWar>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, new LoadAssetBundle_Callback(delegate
		{
			UI_AllianceWar uI = UIFactory.CreateGetUI<UI_AllianceWar>(null, false);
			List<AllianceWarData> list2 = CreateData();
			List<AllianceWarData> alist = new List<AllianceWarData>();
			List<AllianceWarData> dlist = new List<AllianceWarData>();
			for (int i = 0; i < list2.Count; i++)
			{
				if (list2[i].type2 == 1)
				{
					alist.Add(list2[i]);
				}
				else
				{
					dlist.Add(list2[i]);
				}
			}
			uI.Init(type, alist, dlist);
			uI.m_Callback = callback;
		}), true));
	}

	/// <summary>
	/// Sets up the static parts of the screen: screen fit, backdrop, close and tab buttons, and the
	/// scroll baseline.
	/// </summary>
	private void Awake()
	{
		UICommon.ScreenAutoFit(base.gameObject, true);
		UIFactory.GrayShade(-1, base.gameObject, 0.7f);
		GameObject gameObject = base.transform.Find("fanhui").gameObject;
		// Closing destroys the UI first and then runs the caller's callback, if one was set.
		UIEventListener.Get(gameObject).onClick = delegate(GameObject clickObj)
		{
			UIFactory.DestroyUI<UI_AllianceWar>();
			if (m_Callback != null)
			{
				m_Callback();
			}
		};
		// Each tab's unselected-state object is the clickable one. RefreshType hides it for the
		// active tab, so only the other tab can be clicked.
		GameObject gameObject2 = base.transform.Find("bgroup1/feixuanzhong").gameObject;
		UIEventListener.Get(gameObject2).onClick = delegate(GameObject clickObj)
		{
			RefreshType(1);
		};
		GameObject gameObject3 = base.transform.Find("bgroup2/feixuanzhong").gameObject;
		UIEventListener.Get(gameObject3).onClick = delegate(GameObject clickObj)
		{
			RefreshType(2);
		};
		// geren2 and geren3 stay in the scene with their colliders off so they take no clicks;
		// createItem reads only geren2's position to get the row step.
		base.transform.Find("sc/ScrollView/geren2").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("sc/ScrollView/geren3").GetComponent<BoxCollider>().enabled = false;
		// Recorded before any scrolling so that a tab switch can return the view to this spot.
		m_Sc = base.transform.Find("sc/ScrollView").localPosition;
		m_ScClip = base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset;
		UITool.UIPopUp(base.gameObject);
	}

	private void Start()
	{
	}

	/// <summary>
	/// On every frame, the data flag is checked if the tick count allows it, and then each row is
	/// examined. A row past the leading bound moves to the index after m_IndexMax, a row past the
	/// trailing bound moves to the index before m_IndexMin, and a row between the bounds only
	/// refreshes its countdown.
	/// </summary>
	private void Update()
	{
		// PlayerData.DataHasRefresh runs at most once every five frames while DataChange is set.
		if (m_Ticks % 5 == 0L && PlayerData.DataChange)
		{
			PlayerData.DataHasRefresh();
		}
		m_Ticks++;
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			float y = m_ObjList[i].transform.localPosition.y;
			Vector3 localPosition = base.transform.Find("sc/ScrollView").localPosition;
			// A row's scrolled position is its local y plus the scroll view's y. Comparing that
			// with the stored bound plus m_Sc.y measures movement from the starting scroll spot.
			// With slot 0 at y 0 and a step of -100, m_MinY is 100, so a row leaves once it moves
			// more than one step beyond slot 0.
			if (y + localPosition.y > m_MinY + m_Sc.y)
			{
				// At the end of the active list nothing moves, and this row also skips its
				// countdown refresh for the frame.
				if (m_IndexMax >= (m_Type == 1 ? m_ADlist.Count : m_DDlist.Count) - 1)
				{
					continue;
				}
				// Both indices move together so the window stays nine wide. The row takes the new
				// last index, is placed at that index's absolute slot, and is refilled, which also
				// renames it.
				m_IndexMin++;
				m_IndexMax++;
				m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0f, (float)m_IndexMax * m_DeltaY, 0f);
				if (m_Type == 1)
				{
					if (m_ADlist[m_IndexMax].type == 1)
					{
						setObjJijie(m_ObjList[i], m_ADlist[m_IndexMax], m_IndexMax);
					}
					else
					{
						setObjGeren(m_ObjList[i], m_ADlist[m_IndexMax], m_IndexMax);
					}
				}
				else if (m_DDlist[m_IndexMax].type == 1)
				{
					setObjJijie(m_ObjList[i], m_DDlist[m_IndexMax], m_IndexMax);
				}
				else
				{
					setObjGeren(m_ObjList[i], m_DDlist[m_IndexMax], m_IndexMax);
				}
				continue;
			}
			float y2 = m_ObjList[i].transform.localPosition.y;
			Vector3 localPosition2 = base.transform.Find("sc/ScrollView").localPosition;
			// Rows that are not past either bound are inside the window, so only their countdown
			// and progress bar are updated.
			if (!(y2 + localPosition2.y < m_MaxY + m_Sc.y))
			{
				refreshTime(m_ObjList[i]);
				continue;
			}
			// At the start of the list, the row stays where it is.
			if (m_IndexMin <= 0)
			{
				continue;
			}
			// This mirrors the forward case: the row takes the new first index and moves to that
			// slot.
			m_IndexMin--;
			m_IndexMax--;
			m_ObjList[i].transform.localPosition = m_FirstPos + new Vector3(0f, (float)m_IndexMin * m_DeltaY, 0f);
			if (m_Type == 1)
			{
				if (m_ADlist[m_IndexMin].type == 1)
				{
					setObjJijie(m_ObjList[i], m_ADlist[m_IndexMin], m_IndexMin);
				}
				else
				{
					setObjGeren(m_ObjList[i], m_ADlist[m_IndexMin], m_IndexMin);
				}
			}
			else if (m_DDlist[m_IndexMin].type == 1)
			{
				setObjJijie(m_ObjList[i], m_DDlist[m_IndexMin], m_IndexMin);
			}
			else
			{
				setObjGeren(m_ObjList[i], m_DDlist[m_IndexMin], m_IndexMin);
			}
		}
	}

	/// <summary>
	/// Rebuilds both lists from current PlayerData and re-runs Init on the same tab. RefreshType
	/// then sees no switch, so createItem keeps the scroll position and the index window.
	/// </summary>
	public void refreshFrame()
	{
		List<AllianceWarData> list = CreateData();
		List<AllianceWarData> alist = new List<AllianceWarData>();
		List<AllianceWarData> dlist = new List<AllianceWarData>();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].type2 == 1)
			{
				alist.Add(list[i]);
			}
			else
			{
				dlist.Add(list[i]);
			}
		}
		Init(m_Type, alist, dlist);
	}

	/// <summary>
	/// Requests missing details for the entries in both lists. Team ids of all type 2 entries go to
	/// GetLineInfo. Coordinate tuples of type 1 entries without a cached JijieInfo go to
	/// GetJijieInfo. Each callback matches its results back to entries and redraws a matching row
	/// only if it belongs to the active tab.
	/// </summary>
	private void getDataFromNet()
	{
		List<long> list = new List<long>();
		List<Vector4> list2 = new List<Vector4>();
		for (int i = 0; i < m_ADlist.Count; i++)
		{
			if (m_ADlist[i].type == 1)
			{
				// The cache key is the four coordinates concatenated with no separator, the same
				// key createItem uses for its lookup.
				string key = m_ADlist[i].ad.self.x.ToString() + m_ADlist[i].ad.self.y.ToString() + m_ADlist[i].ad.target.x.ToString() + m_ADlist[i].ad.target.y.ToString();
				JijieInfo jijieInfo = PlayerData.GetJijieInfo(key);
				if (jijieInfo == null)
				{
					list2.Add(new Vector4((float)m_ADlist[i].ad.self.x, (float)m_ADlist[i].ad.self.y, (float)m_ADlist[i].ad.target.x, (float)m_ADlist[i].ad.target.y));
				}
			}
			else
			{
				// Type 2 entries are requested without any cache check.
				list.Add(m_ADlist[i].gd.id);
			}
		}
		for (int j = 0; j < m_DDlist.Count; j++)
		{
			if (m_DDlist[j].type == 1)
			{
				string key2 = m_DDlist[j].ad.self.x.ToString() + m_DDlist[j].ad.self.y.ToString() + m_DDlist[j].ad.target.x.ToString() + m_DDlist[j].ad.target.y.ToString();
				JijieInfo jijieInfo2 = PlayerData.GetJijieInfo(key2);
				if (jijieInfo2 == null)
				{
					list2.Add(new Vector4((float)m_DDlist[j].ad.self.x, (float)m_DDlist[j].ad.self.y, (float)m_DDlist[j].ad.target.x, (float)m_DDlist[j].ad.target.y));
				}
			}
			else
			{
				list.Add(m_DDlist[j].gd.id);
			}
		}
		if (list.Count > 0)
		{
			StartCoroutine(NetCmd.GetLineInfo(list, delegate(List<LineDetailInfo> ldList)
			{
				// Each returned detail updates the first type 2 entry in m_ADlist with the same
				// team id; m_DDlist is searched only when none matches.
				for (int k = 0; k < ldList.Count; k++)
				{
					bool flag = false;
					for (int l = 0; l < m_ADlist.Count; l++)
					{
						if (m_ADlist[l].type == 2 && m_ADlist[l].gd.id == ldList[k].teamId)
						{
							m_ADlist[l].gd.guildName1 = ldList[k].atkerGuildName;
							m_ADlist[l].gd.name1 = ldList[k].atkerName;
							m_ADlist[l].gd.icon1 = ldList[k].atkerIcon;
							m_ADlist[l].gd.guildName2 = ldList[k].definerGuildName;
							m_ADlist[l].gd.name2 = ldList[k].definerName;
							m_ADlist[l].gd.icon2 = ldList[k].definerIcon;
							// In m_ADlist, a defender icon of 0 is replaced with the icon from the
							// creature record for creatureID. m_DDlist entries keep the value as
							// received.
							if (m_ADlist[l].gd.icon2 == 0)
							{
								CreatureDB creatureDBByID = GameLocalData.GetCreatureDBByID(ldList[k].creatureID);
								m_ADlist[l].gd.icon2 = creatureDBByID.Icon;
							}
							if (m_Type == 1)
							{
								// Rows are found by name, so only an entry whose index is inside
								// the current window is redrawn. Other entries keep the new fields
								// and show them when Update or createItem next fills a row for
								// them.
								for (int m = 0; m < m_ObjList.Count; m++)
								{
									if (m_ObjList[m].name == l.ToString())
									{
										setObjGeren(m_ObjList[m], m_ADlist[l], l);
										m_ObjList[m].SetActive(true);
										break;
									}
								}
							}
							flag = true;
							break;
						}
					}
					if (flag)
					{
						continue;
					}
					for (int n = 0; n < m_DDlist.Count; n++)
					{
						if (m_DDlist[n].type == 2 && m_DDlist[n].gd.id == ldList[k].teamId)
						{
							m_DDlist[n].gd.guildName1 = ldList[k].atkerGuildName;
							m_DDlist[n].gd.name1 = ldList[k].atkerName;
							m_DDlist[n].gd.icon1 = ldList[k].atkerIcon;
							m_DDlist[n].gd.guildName2 = ldList[k].definerGuildName;
							m_DDlist[n].gd.name2 = ldList[k].definerName;
							m_DDlist[n].gd.icon2 = ldList[k].definerIcon;
							flag = true;
							if (m_Type != 1)
							{
								for (int num = 0; num < m_ObjList.Count; num++)
								{
									if (m_ObjList[num].name == n.ToString())
									{
										setObjGeren(m_ObjList[num], m_DDlist[n], n);
										m_ObjList[num].SetActive(true);
										break;
									}
								}
							}
							break;
						}
					}
				}
			}));
		}
		if (list2.Count <= 0)
		{
			return;
		}
		// Jijie results are matched to type 1 entries on all four coordinates, checking m_ADlist
		// first.
		StartCoroutine(NetCmd.GetJijieInfo(list2, delegate(List<JijieInfo> jijieinfoList)
		{
			for (int j = 0; j < jijieinfoList.Count; j++)
			{
				bool flag2 = false;
				for (int k = 0; k < m_ADlist.Count; k++)
				{
					if (m_ADlist[k].type == 1 && m_ADlist[k].ad.self.x == jijieinfoList[j].beginX && m_ADlist[k].ad.self.y == jijieinfoList[j].beginY && m_ADlist[k].ad.target.x == jijieinfoList[j].endX && m_ADlist[k].ad.target.y == jijieinfoList[j].endY)
					{
						// For m_ADlist, the Assemble2Data type is 1 when the entry's roleid is the
						// local player's and 2 otherwise; m_DDlist entries always get 3.
						// createItem uses the same values, and its row click passes ad.type, or 3,
						// to UI_Assemble2.Create.
						int type2 = 1;
						if (PlayerData.Roleid != m_ADlist[k].ad.roleid)
						{
							type2 = 2;
						}
						// The old ad is replaced. The entry's self and target ids, begin and end
						// times and action are carried into the new object.
						m_ADlist[k].ad = Assemble2Data.CreateData(type2, jijieinfoList[j], m_ADlist[k].ad.self.id, m_ADlist[k].ad.target.id, m_ADlist[k].ad.begintime, m_ADlist[k].ad.time, m_ADlist[k].ad.action);
						if (m_Type == 1)
						{
							for (int l = 0; l < m_ObjList.Count; l++)
							{
								if (m_ObjList[l].name == k.ToString())
								{
									setObjJijie(m_ObjList[l], m_ADlist[k], k);
									m_ObjList[l].SetActive(true);
									break;
								}
							}
						}
						flag2 = true;
						break;
					}
				}
				if (flag2)
				{
					continue;
				}
				for (int m = 0; m < m_DDlist.Count; m++)
				{
					if (m_DDlist[m].type == 1 && m_DDlist[m].ad.self.x == jijieinfoList[j].beginX && m_DDlist[m].ad.self.y == jijieinfoList[j].beginY && m_DDlist[m].ad.target.x == jijieinfoList[j].endX && m_DDlist[m].ad.target.y == jijieinfoList[j].endY)
					{
						m_DDlist[m].ad = Assemble2Data.CreateData(3, jijieinfoList[j], m_DDlist[m].ad.self.id, m_DDlist[m].ad.target.id, m_DDlist[m].ad.begintime, m_DDlist[m].ad.time, m_DDlist[m].ad.action);
						if (m_Type != 1)
						{
							for (int n = 0; n < m_ObjList.Count; n++)
							{
								if (m_ObjList[n].name == m.ToString())
								{
									setObjJijie(m_ObjList[n], m_DDlist[m], m);
									m_ObjList[n].SetActive(true);
									break;
								}
							}
						}
						break;
					}
				}
			}
		}));
	}

	/// <summary>
	/// Stores the lists, starts the detail requests, then builds rows for the tab. The request
	/// callbacks redraw rows by index name, so rows built here are refilled when their details
	/// arrive.
	/// </summary>
	private void Init(int type, List<AllianceWarData> alist, List<AllianceWarData> dlist)
	{
		m_ADlist = alist;
		m_DDlist = dlist;
		getDataFromNet();
		RefreshType(type);
	}

	/// <summary>
	/// flag is true when the tab differs from the current one, which makes createItem reset the
	/// scroll view and the index window. Re-selecting the same tab rebuilds rows in place.
	/// </summary>
	private void RefreshType(int type)
	{
		bool flag = true;
		if (m_Type == type)
		{
			flag = false;
		}
		m_Type = type;
		// Types other than 1 and 2 change no tab visuals but still rebuild rows, using m_DDlist.
		switch (m_Type)
		{
		case 1:
			base.transform.Find("bgroup1/xuanzhong").gameObject.SetActive(value: true);
			base.transform.Find("bgroup1/feixuanzhong").gameObject.SetActive(value: false);
			base.transform.Find("bgroup2/xuanzhong").gameObject.SetActive(value: false);
			base.transform.Find("bgroup2/feixuanzhong").gameObject.SetActive(value: true);
			// wuzhanzheng is the empty-list label. Its text is chosen per tab here, and createItem
			// decides whether it is visible.
			base.transform.Find("wuzhanzheng").GetComponent<UILabel>().text = GameLocalData.GetLocalText("atkjijie");
			break;
		case 2:
			base.transform.Find("bgroup1/xuanzhong").gameObject.SetActive(value: false);
			base.transform.Find("bgroup1/feixuanzhong").gameObject.SetActive(value: true);
			base.transform.Find("bgroup2/xuanzhong").gameObject.SetActive(value: true);
			base.transform.Find("bgroup2/feixuanzhong").gameObject.SetActive(value: false);
			base.transform.Find("wuzhanzheng").GetComponent<UILabel>().text = GameLocalData.GetLocalText("fyujijie");
			break;
		}
		createItem(flag);
		// Badge counts are set after the rows and come from the full list sizes, not the number of
		// rows built.
		setpoint();
	}

	/// <summary>
	/// Unity destroys objects only at the end of the frame. So the row is first moved under a
	/// del_obj child of its parent and deactivated, which takes it out of the ScrollView's children
	/// and out of view at once. del_obj is created once per parent and then reused.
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
	/// Destroys all current rows, then clones one row for each index from m_IndexMin to m_IndexMax
	/// inclusive, stopping at the list end, so at most nine rows exist. For example, a list of 4
	/// after a switch builds rows 0 through 3.
	/// </summary>
	private void createItem(bool isSwitch)
	{
		for (int i = 0; i < m_ObjList.Count; i++)
		{
			StartCoroutine(desObj(m_ObjList[i]));
		}
		m_ObjList.Clear();
		if (isSwitch)
		{
			// Only on a tab switch does the view return to its recorded start and the window reset
			// to indices 0 through 8.
			base.transform.Find("sc/ScrollView").localPosition = m_Sc;
			base.transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset = m_ScClip;
			m_IndexMin = 0;
			m_IndexMax = 8;
		}
		GameObject gameObject = base.transform.Find("sc/ScrollView/geren").gameObject;
		// The geren and jijie children are templates and stay hidden; every row is a clone of one
		// of them.
		gameObject.SetActive(false);
		GameObject gameObject2 = base.transform.Find("sc/ScrollView/jijie").gameObject;
		gameObject2.SetActive(false);
		Vector3 localPosition = base.transform.Find("sc/ScrollView/geren2").localPosition;
		// The row step is the vertical distance from the geren template to geren2. Row k is placed
		// at the geren template's position plus k steps, so positions follow absolute list indices
		// rather than row order.
		float num = localPosition.y - base.transform.Find("sc/ScrollView/geren").localPosition.y;
		if (m_Type == 1)
		{
			for (int num2 = m_IndexMin; num2 < m_ADlist.Count && num2 <= m_IndexMax; num2++)
			{
				GameObject val = null;
				if (m_ADlist[num2].type == 1)
				{
					val = (UnityEngine.Object.Instantiate((UnityEngine.Object)gameObject2) as GameObject);
					// A left pivot on the progress sprite makes refreshTime's x scaling grow the
					// bar from its left edge.
					val.transform.Find("jindutiao11/jindu11").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
					val.name = num2.ToString();
					m_ObjList.Add(val);
					// The handler reads the index from the clicked row's name at click time, so it
					// follows the row when Update recycles it to another index.
					UIEventListener.Get(val).onClick = delegate(GameObject clickObj)
					{
						int index = int.Parse(clickObj.name);
						UI_Assemble2.Create(m_ADlist[index].ad.type, m_ADlist[index].ad);
					};
					// A cached JijieInfo for the same coordinates replaces the bare ad before the
					// row is filled; getDataFromNet handles entries that have no cached info.
					string key = m_ADlist[num2].ad.self.x.ToString() + m_ADlist[num2].ad.self.y.ToString() + m_ADlist[num2].ad.target.x.ToString() + m_ADlist[num2].ad.target.y.ToString();
					JijieInfo jijieInfo = PlayerData.GetJijieInfo(key);
					if (jijieInfo != null)
					{
						int type = 1;
						if (PlayerData.Roleid != m_ADlist[num2].ad.roleid)
						{
							type = 2;
						}
						m_ADlist[num2].ad = Assemble2Data.CreateData(type, jijieInfo, m_ADlist[num2].ad.self.id, m_ADlist[num2].ad.target.id, m_ADlist[num2].ad.begintime, m_ADlist[num2].ad.time, m_ADlist[num2].ad.action);
					}
					setObjJijie(val, m_ADlist[num2], num2);
					val.SetActive(true);
				}
				else if (m_ADlist[num2].type == 2)
				{
					val = (UnityEngine.Object.Instantiate((UnityEngine.Object)gameObject) as GameObject);
					val.transform.Find("jindutiao22/jindu22").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
					val.name = num2.ToString();
					m_ObjList.Add(val);
					setObjGeren(val, m_ADlist[num2], num2);
					val.SetActive(true);
				}
				val.transform.parent = base.transform.Find("sc/ScrollView");
				// Assigning transform.parent keeps the clone's world transform, so the local scale
				// is reset to 1 and the local position is set to the row's slot.
				val.transform.localScale = new Vector3(1f, 1f, 1f);
				val.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)num2 * num, 0f);
			}
		}
		else
		{
			for (int num3 = m_IndexMin; num3 < m_DDlist.Count && num3 <= m_IndexMax; num3++)
			{
				GameObject val2 = null;
				if (m_DDlist[num3].type == 1)
				{
					val2 = (UnityEngine.Object.Instantiate((UnityEngine.Object)gameObject2) as GameObject);
					val2.transform.Find("jindutiao11/jindu11").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
					val2.name = num3.ToString();
					m_ObjList.Add(val2);
					UIEventListener.Get(val2).onClick = delegate(GameObject clickObj)
					{
						int index = int.Parse(clickObj.name);
						UI_Assemble2.Create(3, m_DDlist[index].ad);
					};
					string key2 = m_DDlist[num3].ad.self.x.ToString() + m_DDlist[num3].ad.self.y.ToString() + m_DDlist[num3].ad.target.x.ToString() + m_DDlist[num3].ad.target.y.ToString();
					JijieInfo jijieInfo2 = PlayerData.GetJijieInfo(key2);
					if (jijieInfo2 != null)
					{
						m_DDlist[num3].ad = Assemble2Data.CreateData(3, jijieInfo2, m_DDlist[num3].ad.self.id, m_DDlist[num3].ad.target.id, m_DDlist[num3].ad.begintime, m_DDlist[num3].ad.time, m_DDlist[num3].ad.action);
						setObjJijie(val2, m_DDlist[num3], num3);
						val2.SetActive(true);
					}
					setObjJijie(val2, m_DDlist[num3], num3);
					val2.SetActive(true);
				}
				else if (m_DDlist[num3].type == 2)
				{
					val2 = (UnityEngine.Object.Instantiate((UnityEngine.Object)gameObject) as GameObject);
					val2.transform.Find("jindutiao22/jindu22").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
					val2.name = num3.ToString();
					m_ObjList.Add(val2);
					// A whole m_DDlist geren row jumps to the arrival coordinates through
					// UI_Bottom and then closes this UI. m_ADlist geren rows get no row-level
					// handler, only the head clicks set in setObjGeren.
					UIEventListener.Get(val2).onClick = delegate(GameObject clickObj)
					{
						int index = int.Parse(clickObj.name);
						UIFactory.FindUI<UI_Bottom>().Init(2, delegate
						{
							UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(m_DDlist[index].gd.x2, m_DDlist[index].gd.y2);
							UIFactory.DestroyUI<UI_AllianceWar>();
						});
					};
					setObjGeren(val2, m_DDlist[num3], num3);
					val2.SetActive(true);
				}
				val2.transform.parent = base.transform.Find("sc/ScrollView");
				val2.transform.localScale = new Vector3(1f, 1f, 1f);
				val2.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)num3 * num, 0f);
			}
		}
		// The empty label shows only when no rows were built.
		base.transform.Find("wuzhanzheng").gameObject.SetActive(m_ObjList.Count <= 0);
		m_FirstPos = gameObject.transform.localPosition;
		// Bounds for Update: m_MinY is one step before slot 0 and m_MaxY is at slot 8, matching
		// the nine-index window.
		m_MinY = gameObject.transform.localPosition.y - num;
		m_MaxY = gameObject.transform.localPosition.y + 8f * num;
		m_DeltaY = num;
	}

	/// <summary>
	/// Fills a jijie-template clone for a type 1 entry, renames it to index, and updates its
	/// countdown. The attacker side shows the first posList icon as its head plus up to eight more
	/// member icons; the defender side shows targetGeInfo's main icon and all of its icons.
	/// </summary>
	private void setObjJijie(GameObject obj, AllianceWarData data, int index)
	{
		obj.name = index.ToString();
		// Labels read "(guild) name" when a guild name is set, and just the name otherwise.
		if (data.ad.self.guildName != null && data.ad.self.guildName != string.Empty)
		{
			obj.transform.Find("gongji1").GetComponent<UILabel>().text = "(" + data.ad.self.guildName + ") " + data.ad.self.name;
		}
		else
		{
			obj.transform.Find("gongji1").GetComponent<UILabel>().text = data.ad.self.name;
		}
		obj.transform.Find("jgtou/zuobiao").GetComponent<UILabel>().text = data.ad.self.x.ToString() + ", " + data.ad.self.y;
		if (data.ad.posList != null && data.ad.posList.Count > 0)
		{
			UITool.ChangeSprIcon(obj.transform.Find("jgtou/tou").GetComponent<UISprite>(), data.ad.posList[0].icon);
		}
		// tou1, tou2, tou5 and zengjia are hidden templates. tou2 and tou5 give the column and row
		// spacing measured from tou1.
		obj.transform.Find("jgtou/tou1").gameObject.SetActive(false);
		obj.transform.Find("jgtou/tou2").gameObject.SetActive(false);
		obj.transform.Find("jgtou/tou5").gameObject.SetActive(false);
		obj.transform.Find("jgtou/zengjia").gameObject.SetActive(false);
		Vector3 localPosition = obj.transform.Find("jgtou/tou2").localPosition;
		float num = localPosition.x - obj.transform.Find("jgtou/tou1").localPosition.x;
		Vector3 localPosition2 = obj.transform.Find("jgtou/tou5").localPosition;
		float num2 = localPosition2.y - obj.transform.Find("jgtou/tou1").localPosition.y;
		// Icons live under a per-row picon container that is rebuilt on each fill. The old
		// container is renamed because Destroy is deferred, and a later Find for picon in the same
		// frame would otherwise still return it.
		Transform val = obj.transform.Find("jgtou/picon");
		if (val != null)
		{
			UnityEngine.Object.Destroy(val.gameObject);
			val.name = "jpicon_del";
		}
		val = new GameObject().transform;
		val.name = "picon";
		val.parent = obj.transform.Find("jgtou");
		val.localScale = new Vector3(1f, 1f, 1f);
		val.localPosition = new Vector3(0f, 0f, 0f);
		if (data.ad.posList != null)
		{
			// posList entries 1 through 8 fill a four-column grid starting at tou1. Entry i sits
			// in column (i-1)%4 and row (i-1)/4, so entry 6 lands in column 1, row 1. Type 1
			// entries clone tou1 with their icon, type 2 entries clone zengjia, and other types
			// leave their cell empty.
			for (int i = 1; i < data.ad.posList.Count && i < 9; i++)
			{
				GameObject val2 = null;
				if (data.ad.posList[i].type == 1)
				{
					val2 = (UnityEngine.Object.Instantiate((UnityEngine.Object)obj.transform.Find("jgtou/tou1").gameObject) as GameObject);
					UITool.ChangeSprIcon(val2.GetComponent<UISprite>(), data.ad.posList[i].icon);
				}
				else
				{
					if (data.ad.posList[i].type != 2)
					{
						continue;
					}
					val2 = (UnityEngine.Object.Instantiate((UnityEngine.Object)obj.transform.Find("jgtou/zengjia").gameObject) as GameObject);
				}
				val2.transform.parent = val;
				val2.transform.localScale = new Vector3(1f, 1f, 1f);
				val2.transform.localPosition = obj.transform.Find("jgtou/tou1").localPosition + new Vector3((float)((i - 1) % 4) * num, (float)((i - 1) / 4) * num2, 0f);
				val2.SetActive(true);
			}
		}
		if (data.ad.target != null)
		{
			if (data.ad.target.guildName != null && data.ad.target.guildName != string.Empty)
			{
				obj.transform.Find("fyu1").GetComponent<UILabel>().text = "(" + data.ad.target.guildName + ") " + data.ad.target.name;
			}
			else
			{
				obj.transform.Find("fyu1").GetComponent<UILabel>().text = data.ad.target.name;
			}
		}
		obj.transform.Find("fyutou/zuobiao").GetComponent<UILabel>().text = data.ad.target.x.ToString() + ", " + data.ad.target.y;
		// Without targetGeInfo, the defender head is hidden and no member icons are built.
		if (data.ad.targetGeInfo != null)
		{
			obj.transform.Find("fyutou/tou").gameObject.SetActive(true);
			UITool.ChangeSprIcon(obj.transform.Find("fyutou/tou").GetComponent<UISprite>(), data.ad.targetGeInfo.mainIcon);
		}
		else
		{
			obj.transform.Find("fyutou/tou").gameObject.SetActive(false);
		}
		obj.transform.Find("fyutou/tou1").gameObject.SetActive(false);
		obj.transform.Find("fyutou/tou2").gameObject.SetActive(false);
		obj.transform.Find("fyutou/tou5").gameObject.SetActive(false);
		Vector3 localPosition3 = obj.transform.Find("fyutou/tou2").localPosition;
		float num3 = localPosition3.x - obj.transform.Find("fyutou/tou1").localPosition.x;
		Vector3 localPosition4 = obj.transform.Find("fyutou/tou5").localPosition;
		float num4 = localPosition4.y - obj.transform.Find("fyutou/tou1").localPosition.y;
		val = obj.transform.Find("fyutou/picon");
		if (val != null)
		{
			UnityEngine.Object.Destroy(val.gameObject);
			val.name = "picon_del";
		}
		val = new GameObject().transform;
		val.name = "picon";
		val.parent = obj.transform.Find("fyutou");
		val.localScale = new Vector3(1f, 1f, 1f);
		val.localPosition = new Vector3(0f, 0f, 0f);
		if (data.ad.targetGeInfo != null)
		{
			// Defender icons use the same four-column layout, counted from j = 0, with no cap on
			// the count.
			for (int j = 0; j < data.ad.targetGeInfo.icons.Count; j++)
			{
				GameObject val3 = (UnityEngine.Object.Instantiate((UnityEngine.Object)obj.transform.Find("fyutou/tou1").gameObject) as GameObject);
				val3.transform.parent = val;
				val3.transform.localScale = new Vector3(1f, 1f, 1f);
				val3.transform.localPosition = obj.transform.Find("fyutou/tou1").localPosition + new Vector3((float)(j % 4) * num3, (float)(j / 4) * num4, 0f);
				UITool.ChangeSprIcon(val3.GetComponent<UISprite>(), data.ad.targetGeInfo.icons[j]);
				val3.SetActive(true);
			}
		}
		refreshTime(obj);
	}

	/// <summary>
	/// Fills a geren-template clone for a type 2 entry from its WarningData and renames it to
	/// index. Each head icon gets a collider and a click handler that opens UI_Bottom; its callback
	/// centers UI_ExpeditionMain on that side's coordinates and closes this UI.
	/// </summary>
	private void setObjGeren(GameObject obj, AllianceWarData data, int index)
	{
		obj.name = index.ToString();
		// The handlers capture this entry object, so later field updates on it are seen. Assigning
		// onClick replaces any handler left over from the row's previous index.
		AllianceWarData data2 = data;
		if (data.gd.guildName1 != null && data.gd.guildName1 != string.Empty)
		{
			obj.transform.Find("gongji1").GetComponent<UILabel>().text = "(" + data.gd.guildName1 + ") " + data.gd.name1;
		}
		else
		{
			obj.transform.Find("gongji1").GetComponent<UILabel>().text = data.gd.name1;
		}
		UITool.ChangeSprIcon(obj.transform.Find("jgtou/tou").GetComponent<UISprite>(), data.gd.icon1);
		UITool.AddBoxCollider(obj.transform.Find("jgtou/tou"));
		GameObject gameObject = obj.transform.Find("jgtou/tou").gameObject;
		UIEventListener.Get(gameObject).onClick = delegate(GameObject btn)
		{
			UIFactory.FindUI<UI_Bottom>().Init(2, delegate
			{
				UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(data2.gd.x1, data2.gd.y1);
				UIFactory.DestroyUI<UI_AllianceWar>();
			});
		};
		obj.transform.Find("jgtou/zuobiao").GetComponent<UILabel>().text = data.gd.x1.ToString() + ", " + data.gd.y1;
		if (data.gd.guildName2 != null && data.gd.guildName2 != string.Empty)
		{
			obj.transform.Find("fyu1").GetComponent<UILabel>().text = "(" + data.gd.guildName2 + ") " + data.gd.name2;
		}
		else
		{
			obj.transform.Find("fyu1").GetComponent<UILabel>().text = data.gd.name2;
		}
		UITool.ChangeSprIcon(obj.transform.Find("fyutou/tou").GetComponent<UISprite>(), data.gd.icon2);
		UITool.AddBoxCollider(obj.transform.Find("fyutou/tou"));
		GameObject gameObject2 = obj.transform.Find("fyutou/tou").gameObject;
		UIEventListener.Get(gameObject2).onClick = delegate(GameObject btn)
		{
			UIFactory.FindUI<UI_Bottom>().Init(2, delegate
			{
				UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(data2.gd.x2, data2.gd.y2);
				UIFactory.DestroyUI<UI_AllianceWar>();
			});
		};
		obj.transform.Find("fyutou/zuobiao").GetComponent<UILabel>().text = data.gd.x2.ToString() + ", " + data.gd.y2;
		refreshTime(obj);
	}

	/// <summary>
	/// Shows each tab's badge and count only when that tab's list is non-empty.
	/// </summary>
	private void setpoint()
	{
		base.transform.Find("bgroup1/lvse").gameObject.SetActive(false);
		base.transform.Find("bgroup1/shuliangg").gameObject.SetActive(false);
		if (m_ADlist.Count > 0)
		{
			base.transform.Find("bgroup1/lvse").gameObject.SetActive(true);
			base.transform.Find("bgroup1/shuliangg").gameObject.SetActive(true);
			base.transform.Find("bgroup1/shuliangg").GetComponent<UILabel>().text = m_ADlist.Count.ToString();
		}
		base.transform.Find("bgroup2/lvse").gameObject.SetActive(false);
		base.transform.Find("bgroup2/shuliangg").gameObject.SetActive(false);
		if (m_DDlist.Count > 0)
		{
			base.transform.Find("bgroup2/lvse").gameObject.SetActive(true);
			base.transform.Find("bgroup2/shuliangg").gameObject.SetActive(true);
			base.transform.Find("bgroup2/shuliangg").GetComponent<UILabel>().text = m_DDlist.Count.ToString();
		}
	}

	/// <summary>
	/// Reads the entry index from the row's name and sets the progress bar and countdown label. The
	/// one-argument span to the end time serves as what is left, and the begin-to-end span as the
	/// total. With a total of 600 and 150 left, the bar's x scale is (600 - 150) / 600 = 0.75, and
	/// the label formats 150 / 10 = 15 seconds.
	/// </summary>
	private void refreshTime(GameObject obj)
	{
		int num = int.Parse(obj.name);
		if (m_Type == 1)
		{
			if (m_ADlist[num].type == 1)
			{
				int spanTime = TimeTools.GetSpanTime(m_ADlist[num].ad.time);
				int spanTime2 = TimeTools.GetSpanTime(m_ADlist[num].ad.begintime, m_ADlist[num].ad.time);
				obj.transform.Find("jindutiao11/jindu11").localScale = new Vector3((float)(spanTime2 - spanTime) / (float)spanTime2, 1f, 1f);
				// action 13 uses the jijieCooldown2 text; every other action uses the marchTeam
				// text.
				if (m_ADlist[num].action == 13)
				{
					obj.transform.Find("jindutiao11/jijieshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieCooldown2") + UITool.ChangeSecToTime(spanTime / 10);
				}
				else
				{
					obj.transform.Find("jindutiao11/jijieshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("marchTeam") + UITool.ChangeSecToTime(spanTime / 10);
				}
			}
			else
			{
				// Type 2 entries use the jindutiao22 bar and label and always use the marchTeam
				// text.
				int spanTime3 = TimeTools.GetSpanTime(m_ADlist[num].gd.endTime);
				int spanTime4 = TimeTools.GetSpanTime(m_ADlist[num].gd.beginTime, m_ADlist[num].gd.endTime);
				obj.transform.Find("jindutiao22/jindu22").localScale = new Vector3((float)(spanTime4 - spanTime3) / (float)spanTime4, 1f, 1f);
				obj.transform.Find("jindutiao22/jijieshijian1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("marchTeam") + UITool.ChangeSecToTime(spanTime3 / 10);
			}
		}
		else if (m_DDlist[num].type == 1)
		{
			int spanTime5 = TimeTools.GetSpanTime(m_DDlist[num].ad.time);
			int spanTime6 = TimeTools.GetSpanTime(m_DDlist[num].ad.begintime, m_DDlist[num].ad.time);
			obj.transform.Find("jindutiao11/jindu11").localScale = new Vector3((float)(spanTime6 - spanTime5) / (float)spanTime6, 1f, 1f);
			if (m_DDlist[num].action == 13)
			{
				obj.transform.Find("jindutiao11/jijieshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieCooldown2") + UITool.ChangeSecToTime(spanTime5 / 10);
			}
			else
			{
				obj.transform.Find("jindutiao11/jijieshijian").GetComponent<UILabel>().text = GameLocalData.GetLocalText("marchTeam") + UITool.ChangeSecToTime(spanTime5 / 10);
			}
		}
		else
		{
			int spanTime7 = TimeTools.GetSpanTime(m_DDlist[num].gd.endTime);
			int spanTime8 = TimeTools.GetSpanTime(m_DDlist[num].gd.beginTime, m_DDlist[num].gd.endTime);
			obj.transform.Find("jindutiao22/jindu22").localScale = new Vector3((float)(spanTime8 - spanTime7) / (float)spanTime8, 1f, 1f);
			obj.transform.Find("jindutiao22/jijieshijian1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("marchTeam") + UITool.ChangeSecToTime(spanTime7 / 10);
		}
	}
}
