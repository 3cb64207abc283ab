/*
 * Shows a ranking list of players or of alliances inside a scrolling panel and lets the user act
 * on an entry. `Create` loads the asset bundle and builds the screen. `Awake` caches the scroll
 * view's starting position and measures the expanded button area. `init` fills `m_ItemList` from
 * the server data and clones up to 15 row objects from a hidden template. `Update` recycles those
 * rows as the list scrolls, and `setObjData` rebinds each row to the entry it now shows. Clicking
 * a row expands it; `refreshObjPos` then pushes every later row down by `m_DeltaY2` to make room
 * for the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Rank2 : MonoBehaviour
{
	private List<RankItemData> m_ItemList = new List<RankItemData>();
	private List<GameObject> m_ItemObjList = new List<GameObject>();
	/// <summary>
	/// Index of the expanded row; `int.MaxValue` means none, because no row index can be greater
	/// than it in the comparisons below.
	/// </summary>
	private int m_curIndex = int.MaxValue;
	private int m_Type;
	/// <summary>
	/// Scroll view local position and clip offset as first captured in `Awake`, reused as defaults
	/// by the two-argument `init`.
	/// </summary>
	private Vector3 m_Sc;
	private Vector2 m_ScClip;
	/// <summary>
	/// Extra vertical offset applied to rows after the expanded one: the negated height of the
	/// button area plus 30.
	/// </summary>
	private float m_DeltaY2;
	/// <summary>
	/// Row spacing, measured in `init` as the y of `line2` minus the y of the template row.
	/// </summary>
	private float m_DeltaY;
	/// <summary>
	/// Inclusive range of `m_ItemList` indices currently held by the pooled rows; `init` sets it to
	/// 0..14 even when there are fewer items.
	/// </summary>
	private int m_IndexMin;
	private int m_IndexMax;
	private Vector3 m_FirstPos;
	/// <summary>
	/// Recycling limits in the scroll view's local space, derived from the template position in
	/// `init`.
	/// </summary>
	private float m_MinY;
	private float m_MaxY;

	public UI_Rank2()
	{
	}

	/// <summary>
	/// `callback` is invoked directly after creation, so it must not be null.
	/// </summary>
	public static void Create(Action callback)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> paths = new List<string>{
			UIFactory.GetResPath<UI_Rank2>()
		};
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(paths, () =>
		{
			UI_Rank2 uiRank = UIFactory.CreateGetUI<UI_Rank2>(null, false);
			callback();
		}, true));
	}

	private void Awake()
	{
		List<UIAnchor> anchorList = new List<UIAnchor>();
		anchorList.Add(transform.Find("ding").GetComponent<UIAnchor>());
		// Anchors the top bar ("ding") to the screen edges.
		UICommon.SetAnchorPosByScreen(anchorList, base.gameObject, null, true);
		
		UIEventListener.Get(transform.Find("di/fanhui").gameObject).onClick = (obj) =>
		{
			UITool.ReturnLastUI(null);
		};

		// `line2` and `line3` serve only as position markers for `m_DeltaY`, so their colliders
		// are disabled to keep them from catching clicks.
		transform.Find("di/sc/ScrollView/line2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("di/sc/ScrollView/line3").GetComponent<BoxCollider>().enabled = false;

		m_Sc = transform.Find("di/sc/ScrollView").localPosition;
		m_ScClip = transform.Find("di/sc/ScrollView").GetComponent<UIPanel>().clipOffset;
		// Resizes the template's collider, which each clone inherits, so a click on a row covers
		// the row's own area.
		transform.Find("di/sc/ScrollView/1").GetComponent<BoxCollider>().size = new Vector3(613, 110, 0);
		transform.Find("di/sc/ScrollView/1").GetComponent<BoxCollider>().center = new Vector3(0, 52, 0);

		m_DeltaY2 = -NGUIMath.CalculateRelativeWidgetBounds(transform.Find("di/sc/ScrollView/1/czanniu")).size.y + 30;
	}

	private void Start()
	{
	}

	private void Update()
	{
		// For each pooled row, checks its position plus the scroll offset against the two limits.
		// A row past the `m_MinY` limit moves to slot `m_IndexMax`+1; a row past the `m_MaxY`
		// limit moves to slot `m_IndexMin`-1. The window shifts by one, and the row is rebound to
		// the matching entry.
		for (int i = 0; i < m_ItemObjList.Count; i++)
		{
			if (m_ItemObjList[i].transform.localPosition.y + transform.Find("di/sc/ScrollView").localPosition.y > m_MinY + m_Sc.y - m_DeltaY)
			{
				// Stops at the last entry, which also means a list of 15 or fewer items never
				// recycles.
				if (m_IndexMax >= m_ItemList.Count - 1)
				{
					continue;
				}
				m_IndexMin++;
				m_IndexMax++;
				// Uses the already-incremented `m_IndexMax`. For example, if `m_DeltaY` were -110
				// and the window moved from 0..14 to 1..15, the row lands at `m_FirstPos`.y -
				// 1650.
				m_ItemObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMax * m_DeltaY, 0);
				// Rows after the expanded one keep the `m_DeltaY2` gap.
				if (m_IndexMax > m_curIndex)
				{
					m_ItemObjList[i].transform.localPosition += new Vector3(0, m_DeltaY2, 0);
				}
				setObjData(m_ItemObjList[i], m_ItemList[m_IndexMax], m_IndexMax);
			}
			else if (m_ItemObjList[i].transform.localPosition.y + transform.Find("di/sc/ScrollView").localPosition.y < m_MaxY + m_Sc.y - m_DeltaY)
			{
				// Stops at the first entry.
				if (m_IndexMin <= 0)
				{
					continue;
				}
				m_IndexMin--;
				m_IndexMax--;
				m_ItemObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, m_IndexMin * m_DeltaY, 0);
				if (m_IndexMin > m_curIndex)
				{
					m_ItemObjList[i].transform.localPosition += new Vector3(0, m_DeltaY2, 0);
				}
				setObjData(m_ItemObjList[i], m_ItemList[m_IndexMin], m_IndexMin);
			}
		}
	}

	public void init(int type, Paihangbang data)
	{
		// Resets the scroll view to where it was when `Awake` ran.
		init(type, data, m_Sc, m_ScClip);
	}

	public void init(int type, Paihangbang data, Vector3 sc, Vector2 clip)
	{
		transform.Find("ding/phb").GetComponent<UILabel>().text = GameLocalData.GetLocalText("paihangbang" + type);
		// Destroys the previous pool so that a repeated `init` does not stack rows.
		for (int i = 0; i < m_ItemObjList.Count; i++)
		{
			UnityEngine.Object.Destroy(m_ItemObjList[i]);
		}
		m_ItemObjList.Clear();
		this.m_Type = type;
		refreshItem(data);
		GameObject cloneObj = transform.Find("di/sc/ScrollView/1").gameObject;
		// The template stays hidden and is used only as the clone source and as the origin for row
		// positions.
		cloneObj.SetActive(false);
		this.m_DeltaY = transform.Find("di/sc/ScrollView/line2").localPosition.y - cloneObj.transform.localPosition.y;
		// Creates at most 15 rows. `Update` reuses these rows for every other entry, so the pool
		// never grows.
		for (int i = 0; i < m_ItemList.Count && i < 15; i++)
		{
			GameObject newObj = (GameObject)UnityEngine.Object.Instantiate(cloneObj);
			newObj.transform.parent = cloneObj.transform.parent;
			newObj.transform.localScale = new Vector3(1f, 1f, 1f);
			newObj.transform.localPosition = cloneObj.transform.localPosition + new Vector3(0, i * m_DeltaY, 0);
			setObjData(newObj, m_ItemList[i], i);
			newObj.SetActive(true);
			// The handler reads the row's name at click time rather than capturing `i`. After
			// recycling, the name (set by `setObjData`) is the current data index. Clicking the
			// expanded row again collapses it.
			UIEventListener.Get(newObj).onClick = (clickObj) =>
			{
				int index = int.Parse(clickObj.name);
				if (m_curIndex == index)
				{
					m_curIndex = int.MaxValue;
				}
				else
				{
					m_curIndex = index;
				}
				refreshObjPos();
			};
			// For alliance rankings (type 2 or lower), relabels the third button with a different
			// localized text.
			if (m_Type <= 2)
			{
				newObj.transform.Find("czanniu/g3/sqhy").GetComponent<UILabel>().text = GameLocalData.GetLocalText("appfm");
			}
			UIEventListener.Get(newObj.transform.Find("czanniu/g1/anniu").gameObject).onClick = (GameObject clickObj) =>
			{
				// The button sits three levels below the row object, whose name is its index in
				// `m_ItemList`.
				int index1 = int.Parse(clickObj.transform.parent.parent.parent.name);
				List<string> list = new List<string>();
				// Pushes the type, scroll y and clip-offset y onto the UI history. These are the
				// same three values the four-argument `init` takes.
				list.Add(m_Type.ToString());
				list.Add(transform.Find("di/sc/ScrollView").localPosition.y.ToString());
				list.Add(transform.Find("di/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
				UITool.AddLastUI<UI_Rank2>(list);
				// Player rankings look up the group by the entry's id; alliance rankings look it
				// up by the leader's id. A positive group id is passed ahead of the name to screen
				// 30; otherwise only the name is passed.
				if (m_Type > 2)
				{
					this.StartCoroutine(NetCmd.GetGroupId(m_ItemList[index1].id, (groupid) =>
					{
						if (groupid > 0)
						{
							UI_Bottom uiBottom1 = UIFactory.FindUI<UI_Bottom>();
							uiBottom1.AddInitParam(groupid.ToString());
							uiBottom1.AddInitParam(m_ItemList[index1].name);
							uiBottom1.Init(30, null);
						}
						else
						{
							UI_Bottom uiBottom2 = UIFactory.FindUI<UI_Bottom>();
							uiBottom2.AddInitParam(m_ItemList[index1].name);
							uiBottom2.Init(30, null);
						}
					}));
				}
				else
				{
					this.StartCoroutine(NetCmd.GetGroupId(m_ItemList[index1].leaderid, (groupid) =>
					{
						if (groupid > 0)
						{
							UI_Bottom uiBottom1 = UIFactory.FindUI<UI_Bottom>();
							uiBottom1.AddInitParam(groupid.ToString());
							uiBottom1.AddInitParam(m_ItemList[index1].leader);
							uiBottom1.Init(30, null);
						}
						else
						{
							UI_Bottom uiBottom2 = UIFactory.FindUI<UI_Bottom>();
							uiBottom2.AddInitParam(m_ItemList[index1].leader);
							uiBottom2.Init(30, null);
						}
					}));
				}
			};
			UIEventListener.Get(newObj.transform.Find("czanniu/g2/anniu").gameObject).onClick = (GameObject clickObj) =>
			{
				int index2 = int.Parse(clickObj.transform.parent.parent.parent.name);
				if (this.m_Type > 2)
				{
					List<string> list1 = new List<string>();
					list1.Add(m_Type.ToString());
					list1.Add(transform.Find("di/sc/ScrollView").localPosition.y.ToString());
					list1.Add(transform.Find("di/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
					UITool.AddLastUI<UI_Rank2>(list1);
					UI_Bottom uiBottom1 = UIFactory.FindUI<UI_Bottom>();
					// Opens screen 23. The parameters differ for the player's own entry ("1","1")
					// and for another player ("2", id, "2").
					if (m_ItemList[index2].id == PlayerData.Roleid)
					{
						uiBottom1.AddInitParam("1");
						uiBottom1.AddInitParam("1");
					}
					else
					{
						uiBottom1.AddInitParam("2");
						uiBottom1.AddInitParam(m_ItemList[index2].id.ToString());
						uiBottom1.AddInitParam("2");
					}
					uiBottom1.Init(23, null);
				}
				else
				{
					List<string> list1 = new List<string>();
					list1.Add(m_Type.ToString());
					list1.Add(transform.Find("di/sc/ScrollView").localPosition.y.ToString());
					list1.Add(transform.Find("di/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y.ToString());
					UITool.AddLastUI<UI_Rank2>(list1);
					UI_Bottom uiBottom2 = UIFactory.FindUI<UI_Bottom>();
					// For an alliance entry, opens screen 29 with the alliance id, `int.MaxValue`
					// and two zeros.
					uiBottom2.AddInitParam(m_ItemList[index2].id.ToString());
					uiBottom2.AddInitParam(int.MaxValue.ToString());
					uiBottom2.AddInitParam("0");
					uiBottom2.AddInitParam("0");
					uiBottom2.Init(29, null);
				}
			};
			UIEventListener.Get(newObj.transform.Find("czanniu/g3/anniu").gameObject).onClick = (GameObject clickObj) =>
			{
				int index1 = int.Parse(clickObj.transform.parent.parent.parent.name);
				if (m_Type > 2)
				{
					// For player rankings, sends a friend request and shows a hint once it
					// completes.
					StartCoroutine(NetCmd.AddFriend(m_ItemList[index1].id, new Action(() =>
					{
						UI_Tips.MessageHint(CoroutineHost.GetCoroutineHost().gameObject, GameLocalData.GetLocalText("applyfriendsucc"));
					})));
				}
				else if (PlayerData.MyAlliance.canEnterTime < ServerData.SystemTime)
				{
					// Also requires building 15 on the mother island at level 1 or higher. Without
					// it, a popup offers to open the building screen and point at that building.
					BuildingInfo buildingInfo = PlayerData.GetBuildingInfoByTid(PlayerData.GetMotherIslandID(), 15);
					if (buildingInfo != null && buildingInfo.level >= 1)
					{
						StartCoroutine(NetCmd.ApplyJoinGuild(m_ItemList[index1].id, new Action(() =>
						{
							// On success, the pressed button's label changes to the localized
							// "applying" text.
							clickObj.transform.parent.Find("sqhy").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");
						})));
					}
					else
					{
						UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(2, string.Format(GameLocalData.GetLocalText("applyAllianceerr2"), 1), string.Empty, new Action(() =>
						{
							BuildingDB buildingDB = GameLocalData.GetBuildingDBByBIDLv(15, 1);
							int buildType = UI_Building1.GetFrameBuildType(buildingDB);
							UIFactory.FindUI<UI_Bottom>().Init(3, new Action(() =>
							{
								UIFactory.FindUI<UI_Building_New>().PointAt(buildingDB.BudlingId);
							}));
						}), 0));
					}
				}
				else
				{
					// Shows the remaining wait time until `canEnterTime`.
					UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("applyAllianceErr2") + ": " + UITool.ChangeSecToTime(TimeTools.GetSpanTime(PlayerData.MyAlliance.canEnterTime) / 10));
				}
			};
			m_ItemObjList.Add(newObj);
		}
		// Rows are positioned relative to the template. The visible window starts at index 0, and
		// the limits lie one row spacing before the template and 15 spacings after it.
		m_FirstPos = cloneObj.transform.localPosition;
		m_IndexMin = 0;
		m_IndexMax = 14;
		m_MinY = cloneObj.transform.localPosition.y - m_DeltaY;
		m_MaxY = cloneObj.transform.localPosition.y + 15 * m_DeltaY;

		// Only y comes from the arguments; x and z keep the values cached in `Awake`.
		transform.Find("di/sc/ScrollView").localPosition = new Vector3(m_Sc.x, sc.y, m_Sc.z);
		transform.Find("di/sc/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector3(m_ScClip.x, clip.y);
	}

	private void refreshObjPos()
	{
		// Each row's index comes from its name, so this assumes `setObjData` has run on every
		// pooled row.
		for (int i = 0; i < m_ItemObjList.Count; i++)
		{
			int index = int.Parse(m_ItemObjList[i].name);
			m_ItemObjList[i].transform.Find("czanniu").gameObject.SetActive(false);
			m_ItemObjList[i].transform.Find("xuanzhongk").gameObject.SetActive(false);
			// Rows after the expanded one shift by `m_DeltaY2`; all others sit at their normal
			// slot.
			if (index > m_curIndex)
			{
				m_ItemObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, index * m_DeltaY + m_DeltaY2, 0);
			}
			else if (index == m_curIndex)
			{
				m_ItemObjList[i].transform.Find("czanniu").gameObject.SetActive(true);
				m_ItemObjList[i].transform.Find("xuanzhongk").gameObject.SetActive(true);
				// On the player's own entry, the first and third buttons are hidden and only the
				// second remains.
				bool isSelf = m_ItemList[index].id == PlayerData.Roleid;
				m_ItemObjList[i].transform.Find("czanniu/g1").gameObject.SetActive(!isSelf);
				m_ItemObjList[i].transform.Find("czanniu/g3").gameObject.SetActive(!isSelf);
				m_ItemObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, index * m_DeltaY, 0);
			}
			else
			{
				m_ItemObjList[i].transform.localPosition = m_FirstPos + new Vector3(0, index * m_DeltaY, 0);
			}
		}
	}

	private void setObjData(GameObject obj, RankItemData data, int index)
	{
		// The name stores the data index; the click handlers and `refreshObjPos` parse it back
		// with `int.Parse`.
		obj.name = index.ToString();
		// Collapses the row by default, since a recycled row may still carry an earlier expanded
		// state.
		obj.transform.Find("czanniu").gameObject.SetActive(false);
		obj.transform.Find("xuanzhongk").gameObject.SetActive(false);
		UITool.ChangeSprIcon(obj.transform.Find("neirong/touxiang").GetComponent<UISprite>(), data.icon);
		obj.transform.Find("neirong/wanjiamingc").GetComponent<UILabel>().text = data.name;
		var localText = "";
		// Types 3 and 4 use one prefix and types 1 and 2 use another. Any other type gets an empty
		// prefix, so the label reads ":" plus `leader`.
		if (m_Type == 4 || m_Type == 3)
		{
			localText = GameLocalData.GetLocalText("otherplayer1");
		}
		else if (m_Type == 2 || m_Type == 1)
		{
			localText = GameLocalData.GetLocalText("Commander");
		}
		obj.transform.Find("neirong/lmmc").GetComponent<UILabel>().text = localText + ":" + data.leader;
		obj.transform.Find("neirong/zhandouli").GetComponent<UILabel>().text = data.fightP.ToString();
		// Types 1 and 3 show the `gongxun` icon, and types 2 and 4 show the fight icon. Any other
		// type leaves both as they were.
		if (m_Type == 1 || m_Type == 3)
		{
			obj.transform.Find("neirong/gongxun").gameObject.SetActive(true);
			obj.transform.Find("neirong/fightIcon").gameObject.SetActive(false);
		}
		else if (m_Type == 2 || m_Type == 4)
		{
			obj.transform.Find("neirong/gongxun").gameObject.SetActive(false);
			obj.transform.Find("neirong/fightIcon").gameObject.SetActive(true);
		}
		// Zero rank change shows the level marker. A positive change shows the up arrow with
		// `lbl1`; a negative change shows the down arrow with `lbl2` and the signed value, e.g.
		// "-3".
		if (data.rankChange == 0)
		{
			obj.transform.Find("bianhua/chiping").gameObject.SetActive(true);
			obj.transform.Find("bianhua/xiangxia").gameObject.SetActive(false);
			obj.transform.Find("bianhua/lbl2").gameObject.SetActive(false);
			obj.transform.Find("bianhua/xiangshang").gameObject.SetActive(false);
			obj.transform.Find("bianhua/lbl1").gameObject.SetActive(false);
		}
		else if (data.rankChange > 0)
		{
			obj.transform.Find("bianhua/chiping").gameObject.SetActive(false);
			obj.transform.Find("bianhua/xiangxia").gameObject.SetActive(false);
			obj.transform.Find("bianhua/lbl2").gameObject.SetActive(false);
			obj.transform.Find("bianhua/xiangshang").gameObject.SetActive(true);
			obj.transform.Find("bianhua/lbl1").gameObject.SetActive(true);
			obj.transform.Find("bianhua/lbl1").GetComponent<UILabel>().text = data.rankChange.ToString();
		}
		else
		{
			obj.transform.Find("bianhua/chiping").gameObject.SetActive(false);
			obj.transform.Find("bianhua/xiangxia").gameObject.SetActive(true);
			obj.transform.Find("bianhua/lbl2").gameObject.SetActive(true);
			obj.transform.Find("bianhua/xiangshang").gameObject.SetActive(false);
			obj.transform.Find("bianhua/lbl1").gameObject.SetActive(false);
			obj.transform.Find("bianhua/lbl2").GetComponent<UILabel>().text = data.rankChange.ToString();
		}
		// Ranks 1 to 3 show a dedicated badge, and higher ranks show the number. A rank of 0 or
		// below changes none of the four, so they keep their previous state.
		if (data.rank == 1)
		{
			obj.transform.Find("neirong/diyi").gameObject.SetActive(true);
			obj.transform.Find("neirong/dier").gameObject.SetActive(false);
			obj.transform.Find("neirong/disan").gameObject.SetActive(false);
			obj.transform.Find("neirong/shuzi").gameObject.SetActive(false);
		}
		else if (data.rank == 2)
		{
			obj.transform.Find("neirong/diyi").gameObject.SetActive(false);
			obj.transform.Find("neirong/dier").gameObject.SetActive(true);
			obj.transform.Find("neirong/disan").gameObject.SetActive(false);
			obj.transform.Find("neirong/shuzi").gameObject.SetActive(false);
		}
		else if (data.rank == 3)
		{
			obj.transform.Find("neirong/diyi").gameObject.SetActive(false);
			obj.transform.Find("neirong/dier").gameObject.SetActive(false);
			obj.transform.Find("neirong/disan").gameObject.SetActive(true);
			obj.transform.Find("neirong/shuzi").gameObject.SetActive(false);
		}
		else if (data.rank > 3)
		{
			obj.transform.Find("neirong/diyi").gameObject.SetActive(false);
			obj.transform.Find("neirong/dier").gameObject.SetActive(false);
			obj.transform.Find("neirong/disan").gameObject.SetActive(false);
			obj.transform.Find("neirong/shuzi").gameObject.SetActive(true);
			obj.transform.Find("neirong/shuzi").GetComponent<UILabel>().text = data.rank.ToString();
		}
	}

	private void refreshItem(Paihangbang data)
	{
		m_ItemList.Clear();
		// Branches on `data.type`: above 2 reads player entries (`rinfo`) and stores the guild
		// name as `leader`; otherwise it reads alliance entries (`ginfo`) with the leader's name
		// and id.
		if (data.type > 2)
		{
			for (int i = 0; i < data.rinfo.Count; i++)
			{
				RankItemData rankItemData = new RankItemData();
				rankItemData.rank = data.rinfo[i].paiming;
				rankItemData.rankChange = data.rinfo[i].up;
				rankItemData.icon = data.rinfo[i].icon;
				rankItemData.name = data.rinfo[i].name;
				rankItemData.fightP = data.rinfo[i].value;
				rankItemData.id = data.rinfo[i].id;
				rankItemData.leader = data.rinfo[i].guildName;
				m_ItemList.Add(rankItemData);
			}
		}
		else
		{
			for (int j = 0; j < data.ginfo.Count; j++)
			{
				RankItemData rankItemData = new RankItemData();
				rankItemData.rank = data.ginfo[j].paiming;
				rankItemData.rankChange = data.ginfo[j].up;
				rankItemData.icon = data.ginfo[j].icon;
				rankItemData.name = data.ginfo[j].name;
				rankItemData.fightP = data.ginfo[j].value;
				rankItemData.id = data.ginfo[j].id;
				rankItemData.leader = data.ginfo[j].leaderName;
				rankItemData.leaderid = data.ginfo[j].leaderId;
				m_ItemList.Add(rankItemData);
			}
		}
	}
}
