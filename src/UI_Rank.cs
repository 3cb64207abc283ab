/*
 * Shows a two-tab ranking screen (tab keys 2 and 4) backed by one static cached server response,
 * s_LastData. Create loads the UI bundle and either fetches a new ranking or reuses the cache,
 * then calls Init, which builds the tabs and hands the data to refreshItem. refreshItem turns
 * either rinfo or ginfo into RankItemData and creates at most ten row objects. Update refetches
 * once the cache expires and reuses those ten rows while scrolling, moving whichever row leaves
 * one end to the other and refilling it through setItemObj. Each row's GameObject name holds its
 * index into m_ItemList, and m_SelectIndex marks the one expanded row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_Rank : MonoBehaviour
{

	/// <summary>
	/// Shared by every instance. Create, Init, the tab clicks and Update all test its
	/// nextRefreshTime and copy fetched fields into this same object.
	/// </summary>
	public static Paihangbang s_LastData = null;
	/// <summary>
	/// A type of 2 or less shows ginfo rows; a larger type (4 here) shows rinfo rows. Both the row
	/// labels and the button actions branch on this value.
	/// </summary>
	private int m_Type;
	private int m_Page;
	/// <summary>
	/// Holds the full ranking, while m_ItemObjList holds at most ten row objects, ordered by
	/// ascending item index.
	/// </summary>
	private List<RankItemData> m_ItemList = new List<RankItemData> ();
	private List<GameObject> m_TypeObjList = new List<GameObject> ();
	private List<GameObject> m_ItemObjList = new List<GameObject> ();
	/// <summary>
	/// Set to -1 when no row is expanded; otherwise it is the m_ItemList index whose buttons are
	/// shown.
	/// </summary>
	private int m_SelectIndex = -1;
	/// <summary>
	/// Blocks Update from starting a second fetch until the first one's callback has run. If that
	/// callback never runs, automatic refresh stops.
	/// </summary>
	private bool iscanupdate = true;


	/// <summary>
	/// Awake records the prefab's starting scroll position and clip offset, and Create passes them
	/// back into Init.
	/// </summary>
	public Vector3 m_Sc;
	public Vector2 m_ScClip;
	private bool m_Isopening = false;
	/// <summary>
	/// The vertical gap between rows, computed in refreshItem and used for every later placement.
	/// </summary>
	private float m_DeltaY;


	/// <summary>
	/// Loads the bundle first. It then fetches when there is no cache or the cache has expired
	/// (SystemTime &gt;= nextRefreshTime); otherwise it builds from the cache. callback2 runs
	/// before the UI is created and callback runs after Init.
	/// </summary>
	public static void Create (int page, int type, int selectIndex, Action callback = null, Action callback2 = null)
	{
		CoroutineHost c = CoroutineHost.GetCoroutineHost ();
		List<string> bl = new List<string> ();
		bl.Add (UIFactory.GetResPath<UI_Rank> ());
		c.StartCoroutine (ResourceMgr.LoadResBundle (bl, delegate() {
			if (s_LastData == null || (s_LastData != null && ServerData.SystemTime >= s_LastData.nextRefreshTime)) {
				CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetPaihangbang (page, type, delegate(Paihangbang obj) {
					if (callback2 != null) {
						callback2 ();
					}

					// The first response becomes the cache object itself. Later responses copy
					// only four fields into it, so page keeps its value from the first response.
					if (s_LastData == null) {
						s_LastData = obj;
					}
					s_LastData.rinfo = obj.rinfo;
					s_LastData.ginfo = obj.ginfo;
					s_LastData.nextRefreshTime = obj.nextRefreshTime;
					s_LastData.type = obj.type;

					UI_Rank xx = UIFactory.CreateGetUI<UI_Rank> (null, false);
					// Init receives the type and page from the response, not the requested
					// arguments, while selectIndex is passed through unchanged.
					xx.Init (obj, obj.type, selectIndex, obj.page, xx.m_Sc, xx.m_ScClip);
					if (callback != null) {
						callback ();
					}

				}));
			} else {
				if (callback2 != null) {
					callback2 ();
				}
				UI_Rank xx = UIFactory.CreateGetUI<UI_Rank> (null, false);
				xx.Init (s_LastData, s_LastData.type, selectIndex, s_LastData.page, xx.m_Sc, xx.m_ScClip);
				if (callback != null) {
					callback ();
				}
			}

		}, true));
	}

	/// <summary>
	/// Only loads the bundle. callback is invoked without a null check, so it must be non-null.
	/// </summary>
	public static void Create (Action callback)
	{
		CoroutineHost c = CoroutineHost.GetCoroutineHost ();
		List<string> bl = new List<string> ();
		bl.Add (UIFactory.GetResPath<UI_Rank> ());
		c.StartCoroutine (ResourceMgr.LoadResBundle (bl, delegate() {
			callback ();
		}, true));
	}

	/// <summary>
	/// Anchors the top bar to the screen, wires the back button and captures the scroll view's
	/// starting state before Init overwrites it.
	/// </summary>
	private void Awake ()
	{
		List<UIAnchor> al = new List<UIAnchor> ();
		al.Add (transform.Find ("ding").GetComponent<UIAnchor> ());
		UICommon.SetAnchorPosByScreen (al, this.gameObject, null);


		UIEventListener.Get (transform.Find ("di/fanhui").gameObject).onClick = delegate(GameObject clickObj) {
			UITool.ReturnLastUI ();
		};

		m_Sc = transform.Find ("di/sc/ScrollView").localPosition;
		m_ScClip = transform.Find ("di/sc/ScrollView").GetComponent<UIPanel> ().clipOffset;

		// When a drag ends, any expanded row is collapsed. Because m_SelectIndex becomes -1 and
		// row names are non-negative, every row hides its highlight and buttons and is restacked
		// at plain m_DeltaY spacing.
		transform.Find ("di/sc/ScrollView").GetComponent<UIScrollView> ().onDragFinished = delegate() {
			m_SelectIndex = -1;
			m_Isopening = false;
			for (int i = 0; i < m_ItemObjList.Count; i++) {
				int id = int.Parse (m_ItemObjList [i].name);
				if (id != m_SelectIndex) {
					m_ItemObjList [i].transform.Find ("xuanzhongk").gameObject.SetActive (false);
					m_ItemObjList [i].transform.Find ("czanniu").gameObject.SetActive (false);
				} else {
					m_ItemObjList [i].transform.Find ("xuanzhongk").gameObject.SetActive (true);
					m_ItemObjList [i].transform.Find ("czanniu").gameObject.SetActive (true);
				}
				// Row 0 keeps its position and every later row is placed relative to the previous
				// one. The row after a selected row would get an extra -60 to make room for the
				// button panel.
				if (i > 0) {
					if (int.Parse (m_ItemObjList [i - 1].name) != m_SelectIndex) {
						m_ItemObjList [i].transform.localPosition = m_ItemObjList [i - 1].transform.localPosition + new Vector3 (0, m_DeltaY, 0);
					} else {
						m_ItemObjList [i].transform.localPosition = m_ItemObjList [i - 1].transform.localPosition + new Vector3 (0, m_DeltaY - 60, 0);
					}
				}
			}

		};




	}

	private void Start ()
	{
	
	}

	// Update is called once per frame
	private void Update ()
	{

		// Refetches the current page and type once the cache expires. A null rinfo or ginfo in the
		// response leaves the cached list in place, so the other tab's data survives, and
		// refreshItem with -1 clears the selection.
		if (s_LastData != null && ServerData.SystemTime > s_LastData.nextRefreshTime && iscanupdate) { 
			iscanupdate = false;
			CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetPaihangbang (m_Page, m_Type, delegate(Paihangbang obj) {
				if (obj.rinfo != null) {
					s_LastData.rinfo = obj.rinfo;
				}
				if (obj.ginfo != null) {
					s_LastData.ginfo = obj.ginfo;
				}

				s_LastData.nextRefreshTime = obj.nextRefreshTime;
				s_LastData.type = obj.type;
				refreshItem (obj, -1);
				iscanupdate = true;

			}));
		}

		// Recycling only runs with a full pool. refreshItem creates at most ten rows, so a shorter
		// list already has every row and never scrolls rows in or out.
		if (m_ItemObjList.Count >= 10) {

			Vector3 v3 = m_ItemObjList [m_ItemObjList.Count - 1].transform.position;
			if (v3.y < -0.1f) {
				// The first row's name is its item index. For rows named 5 to 14, this gives 4.
				// When the first row is already item 0, the index is -1 and nothing moves.
				int index = int.Parse (m_ItemObjList [0].name) - 1;
				if (index < 0) {
					return;
				}

				// The last row is moved one m_DeltaY step beyond the first. The array is then
				// rotated right from the end backwards so no entry is overwritten before it is
				// copied, and the row is refilled as item index (for example 4, renamed "4"). This
				// placement ignores the 60-unit offset of an expanded row.
				m_ItemObjList [m_ItemObjList.Count - 1].transform.localPosition = m_ItemObjList [0].transform.localPosition - new Vector3 (0, m_DeltaY, 0);
				GameObject ti = m_ItemObjList [m_ItemObjList.Count - 1];
				for (int i = 0; i < m_ItemObjList.Count - 1; i++) {
					m_ItemObjList [m_ItemObjList.Count - 1 - i] = m_ItemObjList [m_ItemObjList.Count - 2 - i];
				}
				m_ItemObjList [0] = ti;
				setItemObj (m_ItemObjList [0], m_ItemList [index], index);
			} else if (m_ItemObjList [0].transform.position.y > 1.5f) {
				// This mirrors the case above. For rows 0 to 9 it gives 10, and with only ten
				// items the index exceeds Count - 1 and nothing moves. Otherwise the first row
				// goes after the last, the array rotates left, and the row is refilled.
				int index = int.Parse (m_ItemObjList [m_ItemObjList.Count - 1].name) + 1;
				if (index > m_ItemList.Count - 1) {
					return;
				}
				m_ItemObjList [0].transform.localPosition = m_ItemObjList [m_ItemObjList.Count - 1].transform.localPosition + new Vector3 (0, m_DeltaY, 0);
				GameObject ti = m_ItemObjList [0];
				for (int i = 0; i < m_ItemObjList.Count - 1; i++) {
					m_ItemObjList [i] = m_ItemObjList [i + 1];
				}
				m_ItemObjList [m_ItemObjList.Count - 1] = ti;
				setItemObj (m_ItemObjList [m_ItemObjList.Count - 1], m_ItemList [index], index);

			}

		}

	}


	/// <summary>
	/// Stores the type and page, rebuilds the tab objects from the hidden template "paitou/1" and
	/// restores the scroll view. It then either fetches or draws from the cache. The tab click
	/// handlers below capture selectIndex from this call.
	/// </summary>
	public void Init (Paihangbang data, int type, int selectIndex, int page, Vector3 scpos, Vector2 clipc)
	{
		m_Type = type;
		m_Page = page;
		int i;

		for (i = 0; i < m_TypeObjList.Count; i++) {
			Destroy (m_TypeObjList [i]);
		}
		m_TypeObjList.Clear ();

		// The tab key becomes the tab object's name through setTypeObj, and the click handler
		// parses the name back into m_Type.
		Dictionary<int,string> temp = new Dictionary<int, string> ();

		temp.Add (2, GameLocalData.GetLocalText ("groupfightp"));
		temp.Add (4, GameLocalData.GetLocalText ("rolefightp"));

		GameObject titleObj = transform.Find ("paitou/1").gameObject; 
		titleObj.SetActive (false);
		Vector3 tpos = transform.Find ("paitou/2").localPosition;
		// Tab spacing is the x gap between the two template tabs. For example, templates at x=0
		// and x=200 put the tabs at 0 and 200.
		float deltax = tpos.x - transform.Find ("paitou/1").localPosition.x;
		transform.Find ("paitou/2").gameObject.SetActive (false);

		List<int> keyList = new List<int> (temp.Keys);
		for (i = 0; i < keyList.Count; i++) {
			GameObject _titleobj = Instantiate (titleObj) as GameObject;
			_titleobj.transform.parent = titleObj.transform.parent;
			_titleobj.transform.localScale = new Vector3 (1f, 1f, 1f);
			_titleobj.transform.localPosition = titleObj.transform.localPosition + new Vector3 (i * deltax, 0, 0);
			_titleobj.SetActive (true);
			m_TypeObjList.Add (_titleobj);
			setTypeObj (_titleobj, keyList [i], temp [keyList [i]]);
			UITool.AddBoxCollider (_titleobj.transform);
			// Makes the clicked tab current and restyles every tab. It fetches when the cache is
			// missing, lacks either list, or has expired; otherwise it redraws from the cache.
			UIEventListener.Get (_titleobj).onClick = delegate(GameObject clickobj) {
				int t = int.Parse (_titleobj.name);
				m_Type = t;
				for (int j = 0; j < m_TypeObjList.Count; j++) {
					// Passes each tab's current label text back in, so only the highlight changes
					// and the name stays.
					setTypeObj (m_TypeObjList [j], int.Parse (m_TypeObjList [j].name), m_TypeObjList [j].transform.Find ("g1/lmryz").GetComponent<UILabel> ().text);
				}

				if (s_LastData == null || s_LastData.rinfo == null || s_LastData.ginfo == null || (s_LastData != null && ServerData.SystemTime >= s_LastData.nextRefreshTime)) {
					CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetPaihangbang (m_Page, m_Type, delegate(Paihangbang obj) {
						if (obj.rinfo != null) {
							s_LastData.rinfo = obj.rinfo;
						}
						if (obj.ginfo != null) {
							s_LastData.ginfo = obj.ginfo;
						}
						s_LastData.nextRefreshTime = obj.nextRefreshTime;
						s_LastData.type = obj.type;
						refreshItem (obj, -1);
					}));
				} else {
					// refreshItem chooses its list from data.type, so the cache's type must match
					// the new tab before redrawing.
					s_LastData.type = m_Type;
					refreshItem (s_LastData, selectIndex);
				}

			};

		}

		// Position and clip offset are restored together so the content stays aligned with the
		// clip area.
		transform.Find ("di/sc/ScrollView").localPosition = scpos;
		transform.Find ("di/sc/ScrollView").GetComponent<UIPanel> ().clipOffset = clipc;
		transform.Find ("di/sc/ScrollView/line2").GetComponent<BoxCollider> ().enabled = false;
		transform.Find ("di/sc/ScrollView/line3").GetComponent<BoxCollider> ().enabled = false;

		// Just after Create has filled a fresh cache, this check normally falls through to the
		// cached branch.
		if (s_LastData == null || (s_LastData != null && ServerData.SystemTime >= s_LastData.nextRefreshTime)) {
			CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetPaihangbang (m_Page, m_Type, delegate(Paihangbang obj) {
				if (obj.rinfo != null) {
					s_LastData.rinfo = obj.rinfo;
				}
				if (obj.ginfo != null) {
					s_LastData.ginfo = obj.ginfo;
				}
				
				s_LastData.nextRefreshTime = obj.nextRefreshTime;
				s_LastData.type = obj.type;
				refreshItem (obj, -1);
			}));
		} else {
			refreshItem (s_LastData, selectIndex);
		}
	}

	/// <summary>
	/// Destroys the old rows and rebuilds m_ItemList from rinfo or ginfo, chosen by data.type. The
	/// chosen list must be non-null. Only ginfo rows set leaderid, which the first button uses for
	/// types of 2 or less.
	/// </summary>
	private void refreshItem (Paihangbang data, int selectIndex)
	{
		m_SelectIndex = selectIndex;
		int i;
		for (i = 0; i < m_ItemObjList.Count; i++) {
			Destroy (m_ItemObjList [i]);
		}
		m_ItemObjList.Clear ();
		m_ItemList.Clear ();

		if (data.type > 2) {
			for (i = 0; i < data.rinfo.Count; i++) {
				RankItemData rid = new RankItemData ();
				rid.rank = data.rinfo [i].paiming;
				rid.rankChange = data.rinfo [i].up;
				rid.icon = data.rinfo [i].icon;
				rid.name = data.rinfo [i].name;
				rid.fightP = data.rinfo [i].value;
				rid.id = data.rinfo [i].id;
				rid.leader = data.rinfo [i].guildName;
				m_ItemList.Add (rid);
			}
		} else {
			for (i = 0; i < data.ginfo.Count; i++) {
				RankItemData rid = new RankItemData ();

				rid.rank = data.ginfo [i].paiming;
				rid.rankChange = data.ginfo [i].up;
				rid.icon = data.ginfo [i].icon;
				rid.name = data.ginfo [i].name;
				rid.fightP = data.ginfo [i].value;
				rid.id = data.ginfo [i].id;
				rid.leader = data.ginfo [i].leaderName;
				rid.leaderid = data.ginfo [i].leaderId;
				m_ItemList.Add (rid);
			}
		}

		GameObject testObj = transform.Find ("di/sc/ScrollView/1").gameObject;
		testObj.SetActive (false);
		// Row spacing is the distance from the template row to line2. For example, a template at
		// y=0 and line2 at y=-110 give m_DeltaY = -110.
		m_DeltaY = transform.Find ("di/sc/ScrollView/line2").localPosition.y - testObj.transform.localPosition.y;

		for (i = 0; i < m_ItemList.Count && i < 10; i++) {
			GameObject o = Instantiate (testObj) as GameObject;
			o.transform.parent = testObj.transform.parent;
			o.transform.localScale = new Vector3 (1f, 1f, 1f);
			// Rows up to and including the selected index use plain spacing, and later rows shift
			// by an extra -60. With selectIndex 2 and m_DeltaY -110, rows 0 to 3 sit at 0, -110,
			// -220 and -390. Pool index equals item index here because the pool starts at item 0.
			if (m_SelectIndex == -1 || i - 1 < m_SelectIndex) {
				o.transform.localPosition = testObj.transform.localPosition + new Vector3 (0, m_DeltaY * i, 0);
			} else {
				o.transform.localPosition = testObj.transform.localPosition + new Vector3 (0, m_DeltaY * i - 60, 0);
			}
			o.SetActive (true);
			setItemObj (o, m_ItemList [i], i);
			m_ItemObjList.Add (o);
			// Clicking a different row expands it, and clicking the expanded row collapses it. All
			// rows are then restyled and restacked the same way as after a drag.
			UIEventListener.Get (o).onClick = delegate(GameObject clickobj) {
				if (m_SelectIndex != int.Parse (clickobj.name)) {
					m_SelectIndex = int.Parse (clickobj.name);
					m_Isopening = true;
				} else {
					m_SelectIndex = -1;
					m_Isopening = false;
				}
				for (int j = 0; j < m_ItemObjList.Count; j++) {
					int id = int.Parse (m_ItemObjList [j].name);
					if (id != m_SelectIndex) {
						m_ItemObjList [j].transform.Find ("xuanzhongk").gameObject.SetActive (false);
						m_ItemObjList [j].transform.Find ("czanniu").gameObject.SetActive (false);
					} else {
						m_ItemObjList [j].transform.Find ("xuanzhongk").gameObject.SetActive (true);
						m_ItemObjList [j].transform.Find ("czanniu").gameObject.SetActive (true);
					}
					if (j > 0) {
						if (int.Parse (m_ItemObjList [j - 1].name) != m_SelectIndex) {
							m_ItemObjList [j].transform.localPosition = m_ItemObjList [j - 1].transform.localPosition + new Vector3 (0, m_DeltaY, 0);
						} else {
							m_ItemObjList [j].transform.localPosition = m_ItemObjList [j - 1].transform.localPosition + new Vector3 (0, m_DeltaY - 60, 0);
						}
					}
				}


			};

			// The row index is read from the row object's name three parents above the button
			// (anniu, g1, czanniu, row). The current tab, selection, page and scroll offsets are
			// saved with AddLastUI before this UI is destroyed, so returning can restore them.
			UIEventListener.Get (o.transform.Find ("czanniu/g1/anniu").gameObject).onClick = delegate(GameObject clickobj) {
				int index = int.Parse (clickobj.transform.parent.parent.parent.name);
				UITool.AddLastUI<UI_Rank> (new List<string > (new string[] { m_Type.ToString (), m_SelectIndex.ToString (), m_Page.ToString (), transform.Find ("di/sc/ScrollView").localPosition.y.ToString (), transform.Find ("di/sc/ScrollView").GetComponent<UIPanel> ().clipOffset.y.ToString () })); 
				if (m_Type > 2) {
					CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetGroupId (m_ItemList [index].id, delegate(long groupid) {
						UIFactory.DestroyUI<UI_Rank> ();
					}));
				} else {
					CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.GetGroupId (m_ItemList [index].leaderid, delegate(long groupid) {
						UIFactory.DestroyUI<UI_Rank> ();
					}));
				}
			};
			// Saves the same restore state and opens a bottom-frame page with parameters that
			// depend on the type. rinfo rows pass the row's id; ginfo rows pass the row's id
			// followed by fixed values.
			UIEventListener.Get (o.transform.Find ("czanniu/g2/anniu").gameObject).onClick = delegate(GameObject clickobj) {
				int index = int.Parse (clickobj.transform.parent.parent.parent.name);
				if (m_Type > 2) {
					UITool.AddLastUI<UI_Rank> (new List<string > (new string[] { m_Type.ToString (), m_SelectIndex.ToString (), m_Page.ToString (), transform.Find ("di/sc/ScrollView").localPosition.y.ToString (), transform.Find ("di/sc/ScrollView").GetComponent<UIPanel> ().clipOffset.y.ToString () })); 
					UI_Bottom ub = UIFactory.FindUI<UI_Bottom> ();
					ub.AddInitParam ("2");
					ub.AddInitParam (m_ItemList [index].id.ToString ());
					ub.AddInitParam ("2");
					ub.Init (23, null);
				} else {
					UITool.AddLastUI<UI_Rank> (new List<string > (new string[] { m_Type.ToString (), m_SelectIndex.ToString (), m_Page.ToString (), transform.Find ("di/sc/ScrollView").localPosition.y.ToString (), transform.Find ("di/sc/ScrollView").GetComponent<UIPanel> ().clipOffset.y.ToString () })); 
					UI_Bottom ub = UIFactory.FindUI<UI_Bottom> ();
					ub.AddInitParam (m_ItemList [index].id.ToString ());  
					ub.AddInitParam (int.MaxValue.ToString ());
					ub.AddInitParam ("0");
					ub.AddInitParam ("0");
					ub.Init (29, null);
				}
			};
			// For types above 2 this sends a friend request. Otherwise it asks to join the guild,
			// which requires the alliance cooldown to have passed and the LMSWDT building on the
			// home island to be at least level 1.
			UIEventListener.Get (o.transform.Find ("czanniu/g3/anniu").gameObject).onClick = delegate(GameObject clickobj) {
				int index = int.Parse (clickobj.transform.parent.parent.parent.name);
				if (m_Type > 2) {
					CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.AddFriend (m_ItemList [index].id, delegate() {
						UI_Tips.MessageHint (CoroutineHost.GetCoroutineHost ().gameObject, GameLocalData.GetLocalText ("applyfriendsucc"));
					}));
				} else {
					if (PlayerData.MyAlliance.canEnterTime < ServerData.SystemTime) {
						BuildingInfo cbbinfo = PlayerData.GetBuildingInfoByTid (PlayerData.GetMotherIslandID (), (int)BuildingType.LMSWDT);
						if (cbbinfo != null && cbbinfo.level >= 1) {
							CoroutineHost.GetCoroutineHost ().StartCoroutine (NetCmd.ApplyJoinGuild (m_ItemList [index].id, delegate() {
								// On success, only this row's button label changes, to the
								// "applying" text.
								clickobj.transform.parent.Find ("sqhy").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("applyingAlliance");
							}));
						} else {
							// Without the building, the popup offers to open the building frame
							// and scroll its list to the level-1 LMSWDT entry.
							UI_CommonPopup.CreateCommonPopup (CommonPopup.CreateData (2, String.Format (GameLocalData.GetLocalText ("applyAllianceerr2"), 1), "", delegate() {
								BuildingDB bdb = GameLocalData.GetBuildingDBByBIDLv (BuildingInfo.GetBuildDBIdByLevel ((int)BuildingType.LMSWDT, 1), 1);
								int _type = UI_Building1.GetFrameBuildType (bdb);
								UIFactory.FindUI<UI_Bottom> ().Init (BuildingInfo.GetBottomFrameBuildingMain (), delegate() {
									UIFactory.FindUI<UI_Building1> ().refreshListButtonLine (_type, bdb.BudlingId);
								});
							}, (int)ButtonTextID.Immediately));  
						}

					} else {
						UI_Tips.MessageHint (this.gameObject, GameLocalData.GetLocalText ("applyAllianceErr2") + ": " + UITool.ChangeSecToTime (TimeTools.GetSpanTime (PlayerData.MyAlliance.canEnterTime) / 10));
					}
				}
			};


		}

	}

	/// <summary>
	/// Fills a row for item index and renames the object to that index. That name is the only link
	/// Update and the click handlers use to find the row's data.
	/// </summary>
	private void setItemObj (GameObject obj, RankItemData rd, int index)
	{
		obj.name = index.ToString ();
		obj.transform.Find ("neirong/wanjiamingc").GetComponent<UILabel> ().text = rd.name;

		if (m_Type > 2) {
			obj.transform.Find ("neirong/lmmc").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("UI_Main__dibudaohang__anniu__lianmeng__lm") + ":" + rd.leader;
			obj.transform.Find ("czanniu/g3/sqhy").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("applyfriend");
		} else {
			obj.transform.Find ("neirong/lmmc").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("Commander") + ":" + rd.leader;
			obj.transform.Find ("czanniu/g3/sqhy").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("applyAlliance");
		}
		obj.transform.Find ("neirong/zhandouli").GetComponent<UILabel> ().text = rd.fightP.ToString ();
		// A positive change shows the up arrow with lbl2, zero shows the flat marker, and a
		// negative change shows the down arrow with lbl1. The negative number keeps its minus sign
		// from ToString.
		if (rd.rankChange > 0) {
			obj.transform.Find ("bianhua/xiangshang").gameObject.SetActive (true);
			obj.transform.Find ("bianhua/chiping").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/xiangxia").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/lbl1").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/lbl2").gameObject.SetActive (true);
			obj.transform.Find ("bianhua/lbl2").GetComponent<UILabel> ().text = rd.rankChange.ToString ();
		} else if (rd.rankChange == 0) {
			obj.transform.Find ("bianhua/xiangshang").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/chiping").gameObject.SetActive (true);
			obj.transform.Find ("bianhua/xiangxia").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/lbl1").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/lbl2").gameObject.SetActive (false);
		} else if (rd.rankChange < 0) {
			obj.transform.Find ("bianhua/xiangshang").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/chiping").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/xiangxia").gameObject.SetActive (true);
			obj.transform.Find ("bianhua/lbl1").gameObject.SetActive (true);
			obj.transform.Find ("bianhua/lbl2").gameObject.SetActive (false);
			obj.transform.Find ("bianhua/lbl1").GetComponent<UILabel> ().text = rd.rankChange.ToString ();
		}

		UITool.ChangeSprIcon (obj.transform.Find ("neirong/touxiang").GetComponent<UISprite> (), rd.icon);


		// Ranks 1 to 3 show a medal instead of the number, and rank 4 or more shows the number. A
		// rank below 1 hides the number but leaves the medals as a reused row had them.
		if (rd.rank < 4) {
			obj.transform.Find ("neirong/shuzi").gameObject.SetActive (false);
			switch (rd.rank) {
			case 1: 
				obj.transform.Find ("neirong/disan").gameObject.SetActive (false);
				obj.transform.Find ("neirong/dier").gameObject.SetActive (false);
				obj.transform.Find ("neirong/diyi").gameObject.SetActive (true);
				break;
			case 2: 
				obj.transform.Find ("neirong/disan").gameObject.SetActive (false);
				obj.transform.Find ("neirong/dier").gameObject.SetActive (true);
				obj.transform.Find ("neirong/diyi").gameObject.SetActive (false);
				break;
			case 3: 
				obj.transform.Find ("neirong/disan").gameObject.SetActive (true);
				obj.transform.Find ("neirong/dier").gameObject.SetActive (false);
				obj.transform.Find ("neirong/diyi").gameObject.SetActive (false);
				break;
			}
		} else {
			obj.transform.Find ("neirong/disan").gameObject.SetActive (false);
			obj.transform.Find ("neirong/dier").gameObject.SetActive (false);
			obj.transform.Find ("neirong/diyi").gameObject.SetActive (false);
			obj.transform.Find ("neirong/shuzi").gameObject.SetActive (true);
			obj.transform.Find ("neirong/shuzi").GetComponent <UILabel> ().text = rd.rank.ToString ();
		}

		// Recomputed on every fill, so a recycled row that takes on the selected index shows its
		// buttons again.
		if (index != m_SelectIndex) {
			obj.transform.Find ("czanniu").gameObject.SetActive (false);
			obj.transform.Find ("xuanzhongk").gameObject.SetActive (false);
		} else {
			obj.transform.Find ("czanniu").gameObject.SetActive (true);
			obj.transform.Find ("xuanzhongk").gameObject.SetActive (true);
		}
	}


	/// <summary>
	/// Names the tab object after its type key and writes the label into both states. The current
	/// tab shows g2 and the others show g1.
	/// </summary>
	private void setTypeObj (GameObject obj, int type, string name)
	{
		obj.name = type.ToString ();
		obj.transform.Find ("g1/lmryz").GetComponent<UILabel> ().text = name;
		obj.transform.Find ("g2/lmryb").GetComponent<UILabel> ().text = name;

		if (type == m_Type) {
			obj.transform.Find ("g1").gameObject.SetActive (false);
			obj.transform.Find ("g2").gameObject.SetActive (true);
		} else {
			obj.transform.Find ("g1").gameObject.SetActive (true);
			obj.transform.Find ("g2").gameObject.SetActive (false);
		}
	}

}
