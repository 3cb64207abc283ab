/*
 * A technology-tree screen for the player's mother island, built on NGUI widgets. Awake anchors
 * the top bar, wires the back and diamond buttons and registers connector lines, then calls
 * refreshFrame. refreshFrame scans every "icon_<tid>" child of the scroll view, caches a KEjiData
 * per tid in m_TidMaxLv, sets each icon's lit, dark and lock states, and binds a click that opens
 * a detail popup. Update rebuilds everything when PlayerData reports a change, and on every tenth
 * frame redraws level and research bars from the cache. PointAt scrolls an icon into view and
 * plays a pointer animation on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 新版科技界面
/// </summary>
public class UI_FYKeji:MonoBehaviour {

	/// <summary>
	/// Keyed by the tid parsed from each icon's name. refreshFrame empties and refills it, and
	/// refreshObj and UpdateendTime read from it. Each entry holds a reference to its icon
	/// GameObject.
	/// </summary>
	private Dictionary<int, KEjiData> m_TidMaxLv = new Dictionary<int, KEjiData>();

	/// <summary>
	/// The pointer animation made by PointAt. It is destroyed before a new one is shown and
	/// whenever any icon is clicked.
	/// </summary>
	private GameObject m_PointObj;
	/// <summary>
	/// Frame counter used to run Update's work only every tenth frame.
	/// </summary>
	private long m_Ticks;

	/// <summary>
	/// Maps a connector line to the "liang2" objects that must all be active before refreshHeng
	/// lights that line.
	/// </summary>
	private Dictionary<GameObject,List<GameObject>> m_DictObj = new Dictionary<GameObject, List<GameObject>>();


	/// <summary>
	/// Loads the UI bundle through a coroutine, so the screen does not exist yet when Create
	/// returns. callback2 runs before the UI is instantiated and callback runs after it.
	/// </summary>
	public static void Create(System.Action callback = null, System.Action callback2 = null)
	{
		CoroutineHost cortin = CoroutineHost.GetCoroutineHost();
		List<string> pathList = new List<string>();
		pathList.Add(UIFactory.GetResPath<UI_FYKeji>());
		cortin.StartCoroutine (ResourceMgr.LoadResBundle (pathList, () => {
			if (callback2 != null)
				callback2();
			UI_FYKeji obj = UIFactory.CreateGetUI<UI_FYKeji>();
			if (callback != null)
				callback();
		}, true));
	}

	void Awake () {

		//以屏幕作为依据调整ui
		List<UIAnchor> top_uiAnchor = new List<UIAnchor> ();
		top_uiAnchor.Add (transform.Find("top").GetComponent<UIAnchor> ());
		UICommon.SetAnchorPosByScreen (top_uiAnchor, this.gameObject);

		//-------------------------------返回按钮
		UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = (obj) => {
			//隐藏这一层
			UITool.ReturnLastUI();
		};

		//-------------------------------增加钻石
		UIEventListener.Get(transform.Find("top/zuanshi/anniu").gameObject).onClick = (obj) => {
			UIFactory.FindUI<UI_Bottom>().Init(40);
		};



		//将资源进度条的起始点调整到左侧
		transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

		//存储横线
		m_DictObj.Add(transform.Find("sc/ScrollView/hang2").gameObject,
			new List<GameObject>(){transform.Find("sc/ScrollView/icon_19/liang2").gameObject,
				transform.Find("sc/ScrollView/icon_20/liang2").gameObject,
				transform.Find("sc/ScrollView/icon_41/liang2").gameObject});

		// Runs after m_DictObj is filled, so the refreshHeng call at the end of refreshFrame can
		// see the registered lines.
		refreshFrame();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		// m_Ticks starts at 0, so the first frame and every tenth frame after it do the work.
		// refreshObj runs on those frames even without a data change, which keeps research bars
		// moving.
		if (m_Ticks % 10 == 0)
		{
			if (PlayerData.DataChange)
			{
				refreshFrame();
				PlayerData.DataHasRefresh();
			}

			refreshObj();
		}
		++m_Ticks;
	}

	public void PointAt(int tid)
	{
		if (m_PointObj != null)
		{
			Destroy(m_PointObj);
		}

		Transform scrv = transform.Find("sc/ScrollView");
		Transform tech = transform.Find("sc/ScrollView/icon_" + tid);
		if (tech != null)
		{
			float hei = 0f;
			float scheight = 0f;
			float height = 0f;
			Vector3 vec = tech.localPosition;
			UIPanel panel = scrv.GetComponent<UIPanel>();
			// hei is the icon's y position measured from the centre of the panel's clip region,
			// and scheight is that region's visible height.
			hei = vec.y - panel.clipOffset.y;
			scheight = panel.baseClipRegion.w;
			height = tech.GetComponent<BoxCollider>().size.y;

			// Scrolls first only when the icon's bottom edge is below the visible bottom. For
			// example, hei=-400, scheight=600 and height=100 give -450 < -300, so the view moves
			// by -400+300-100+40 = -160 and the animation starts after a 0.5 second pause. Icons
			// above the view are not scrolled.
			if (hei - height/2.0f < -scheight/2.0f)
			{
				iAction.AddAction(
					scrv.gameObject, 
					new ActionSequence (
						new ActionScrvMoveBy (0.5f, new Vector3(0, hei + scheight/2.0f - height + 40f, 0)), 
						new ActionInterval (0.5f), 
						new ActionCallback (delegate {
						UITool.CreateAnim(
							tech.Find("tu"), 
							"SE_shouzhi", -1, () => {
								m_PointObj = tech.Find("tu/SE_shouzhi").gameObject;
							},
							true, true, 5);
					})));
			}
			else
			{			
				UITool.CreateAnim(
					tech.Find("tu"), 
					"SE_shouzhi", -1, () => {
						m_PointObj = tech.Find("tu/SE_shouzhi").gameObject;
					},
					true, true, 5);
			}

		}
	}

	private void refreshRes()
	{
		long isId = PlayerData.GetMotherIslandID ();
		long curRes = PlayerData.GetIslandCash(isId);
		long maxRes = PlayerData.GetCashMaxNum(isId);
			
		transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(curRes);
		// The bar's x scale is the fill ratio, for example 250 of 1000 gives 0.25. It is capped at
		// 1 once the cash reaches the maximum. Awake set the pivot to the left, so the bar shrinks
		// toward its left end.
		if (curRes < maxRes)
		{
			transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3((float)curRes/(float)maxRes, 1f, 1f);
		}
		else
		{
			transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1f, 1f, 1f);
		}
		transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();
	}

	private void refreshFrame()
	{
		refreshRes();

		// Emptied so the Add calls below do not hit duplicate keys when the frame is rebuilt.
		m_TidMaxLv.Clear ();

		long isId = PlayerData.GetMotherIslandID ();

		Transform scrv = transform.Find("sc/ScrollView");
		int childCount = scrv.childCount;
		for (int i = 0; i < childCount; ++i)
		{
			Transform child = scrv.GetChild (i);
			string name = child.name;
			if (!name.Contains("icon_"))
				continue;
			string[] strs = name.Split('_');
			// "icon_19" gives 19. A name whose second segment is not an integer makes int.Parse
			// throw.
			int value = int.Parse(strs[1]);
			TechnologyDB tdb = GameLocalData.GetTechnologyDBByTID(value);
			child.Find("lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
			child.Find("dengji1/jinduhuang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
			UITool.ChangeSprIcon(child.Find("tu").GetComponent<UISprite>(), tdb.Icon);
			child.Find("kejiicon").GetComponent<UILabel>().text = GameLocalData.GetLocalText(tdb.name);

			int iMaxLv = GameLocalData.GetTechnologyMaxLv(value);

			ScienceInfo info = PlayerData.GetScienceInfoByTid(isId, value);
			if (info != null)
			{			

				KEjiData kd = new KEjiData();
				// A record with status 1 is shown as level 0 instead of using info.level.
				if (info.status == 1)
				{
					kd.lv = 0;
				}
				else
				{
					kd.lv = info.level;
				}

				kd.maxLv = iMaxLv;
				kd.endtime = info.endTime;
				kd.obj = child.gameObject;
				// Uses info.tmpId and the shown level here. Icons with no record use the tid and
				// level 1 instead.
				kd.secAll = PlayerData.GetTrueSecForTech(info.tmpId, kd.lv);
				//保存数据
				m_TidMaxLv.Add(value, kd);


				Transform trLiang = kd.obj.transform.Find("liang2");
				if (trLiang != null)
				{
					if (kd.lv > 0)
					{
						trLiang.gameObject.SetActive(true);
						kd.obj.transform.Find("an2").gameObject.SetActive(false);
					}
					else
					{
						trLiang.gameObject.SetActive(false);
						kd.obj.transform.Find("an2").gameObject.SetActive(true);
					}
				}
				Transform trLiang1 = kd.obj.transform.Find("liang1");
				if (trLiang1 != null)
				{
					trLiang1.gameObject.SetActive(true);
					kd.obj.transform.Find("an1").gameObject.SetActive(false);
				}
				kd.obj.transform.Find("suo").gameObject.SetActive(false);
				bool b = GameLocalData.GetIsUnlockConditionByTIdLv(isId, value, kd.lv + 1);
				// For an icon with a record, the lock is always hidden and "liang1" is always lit.
				// "nono" appears when the next level's unlock condition is not met.
				kd.obj.transform.Find("nono").gameObject.SetActive(!b);
			}
			else
			{
				KEjiData kd = new KEjiData();
				kd.lv = 0;
				kd.maxLv = iMaxLv;
				kd.endtime = 0;
				kd.obj = child.gameObject;
				kd.secAll = PlayerData.GetTrueSecForTech(value, 1);
				m_TidMaxLv.Add(value, kd);

				Transform trLiang = kd.obj.transform.Find("liang2");
				if (trLiang != null)
				{
					trLiang.gameObject.SetActive(false);
					kd.obj.transform.Find("an2").gameObject.SetActive(true);
				}
				Transform trLiang1 = kd.obj.transform.Find("liang1");
				// With no record, the level-1 unlock check decides the "liang1"/"an1" states, the
				// lock, and the icon tint. A failed check tints the icon gray at 84/255, about
				// 0.33 per channel.
				bool b = GameLocalData.GetIsUnlockConditionByTIdLv(isId, value, 1);
				if (trLiang1 != null)
				{
					if (b)
					{
						trLiang1.gameObject.SetActive(true);
						kd.obj.transform.Find("an1").gameObject.SetActive(false);
					}
					else
					{
						trLiang1.gameObject.SetActive(false);
						kd.obj.transform.Find("an1").gameObject.SetActive(true);
					}
				}

				if (b)
				{
					kd.obj.transform.Find("suo").gameObject.SetActive(false);
					kd.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(1, 1, 1);
				}
				else
				{
					kd.obj.transform.Find("suo").gameObject.SetActive(true);
					kd.obj.transform.Find("tu").GetComponent<UISprite>().color = new Color(0x54 / 255.0f, 0x54 / 255.0f, 0x54 / 255.0f);
				}
				kd.obj.transform.Find("nono").gameObject.SetActive(false);

			}


			// Assigning onClick replaces the handler bound on the previous refresh. The handler
			// reads the tid from the clicked object's name and fetches fresh data at click time,
			// not from m_TidMaxLv.
			UIEventListener.Get(child.gameObject).onClick = (obj) => {
				if (m_PointObj != null)
				{
					Destroy(m_PointObj);
				}

				string[] objstrs = obj.name.Split('_');
				int objvalue = int.Parse(objstrs[1]);

				long oldIsId = PlayerData.GetMotherIslandID();
				ScienceInfo objinfo = PlayerData.GetScienceInfoByTid(oldIsId, objvalue);

				if (objinfo == null)
				{
					// Without a record, the popup uses level-0 data, status 3, no end time, and
					// the level-1 unlock conditions and cost.
					TechnologyDB otdb = GameLocalData.GetTechnologyDBByTIDLV(objvalue, 0);
					UI_BuildingPopup2.OpenUIBuildingPopup2(TechnologyData.CreateData(0, objvalue, 3, 
						GameLocalData.GetLocalText(otdb.name), 
						0, 
						GameLocalData.GetLocalText(otdb.Desc), 
						otdb.Icon,
						GameLocalData.GetUnlockConditionByTIdLv(oldIsId, objvalue, 1), 
						0, 
						PlayerData.GetTrueSecForTech(objvalue, 0),
						GameLocalData.GetIsUnlockConditionByTIdLv(oldIsId, objvalue, 1),
						GameLocalData.GetTechnologyCostDict(objvalue, 1),
						otdb.ShowType - 1,
						0, 0), null);
				}
				else
				{
					int oldLv = 0;
					if (objinfo.status == 1)
					{
						oldLv = 0;
					}
					else
					{
						oldLv = objinfo.level;
					}

					// With a record, the popup uses data for the shown level and the next level's
					// conditions and cost, and passes the record's id, status, end time and
					// guildHelp.
					TechnologyDB objtdb = GameLocalData.GetTechnologyDBByTIDLV(objvalue, oldLv);

					UI_BuildingPopup2.OpenUIBuildingPopup2(TechnologyData.CreateData(objinfo.id, objvalue, objinfo.status,
						GameLocalData.GetLocalText(objtdb.name), 
						oldLv, 
						GameLocalData.GetLocalText(objtdb.Desc), 
						objtdb.Icon,
						GameLocalData.GetUnlockConditionByTIdLv(oldIsId, objvalue, oldLv + 1), 
						objinfo.endTime, 
						PlayerData.GetTrueSecForTech(objvalue, oldLv),
						GameLocalData.GetIsUnlockConditionByTIdLv(oldIsId, objvalue, oldLv + 1),
						GameLocalData.GetTechnologyCostDict(objvalue, oldLv + 1),
						objtdb.ShowType - 1,
						0, objinfo.guildHelp), null);
				}
			};
		}

		refreshObj();
		refreshHeng();
	}

	private void refreshObj()
	{
		// Iterates over a copy of the keys while reading entries by key.
		List<int> tidList = new List<int>(m_TidMaxLv.Keys);

		for (int i = 0; i < tidList.Count; ++i)
		{
			KEjiData kd = m_TidMaxLv[tidList[i]];
			// The max frame appears only when the cached level equals the maximum. The level bar
			// then scales by lv/maxLv, for example 3/10 gives 0.3.
			kd.obj.transform.Find("maxkuang").gameObject.SetActive(kd.lv == kd.maxLv);
			refreshObjTime(kd);
			kd.obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3((float)kd.lv/(float)kd.maxLv, 1f, 1f);

			kd.obj.transform.Find("dengji1/dengji").GetComponent<UILabel>().text = kd.lv + "/" + kd.maxLv;
		}
	}

	private void refreshObjTime(KEjiData gd)
	{
		if (gd.endtime > 0)
		{
			// Both terms are divided by 10, and secAll/10 is integer division. With secAll=600 and
			// a span of 150, f=15, so the bar scale is 1-15/60 = 0.75. A span of zero or less
			// hides the progress bar.
			float f = TimeTools.GetSpanTime(gd.endtime) / 10.0f;
			if (f > 0)
			{
				gd.obj.transform.Find("lvup1").gameObject.SetActive(true);
				gd.obj.transform.Find("lvup1/jin").localScale = new Vector3(1f - f / (gd.secAll/10), 1f, 1f);
			}
			else
			{
				gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
			}
		}
		else
		{
			gd.obj.transform.Find("lvup1").gameObject.SetActive(false);
		}
	}

	public void UpdateendTime(int tid, long endtime)
	{
		// Scans the keys for tid, which gives the same result as a direct key lookup. An unknown
		// tid changes nothing. The new time is drawn on the next refreshObj, and the next
		// refreshFrame overwrites it from PlayerData.
		List<int> tidList = new List<int>(m_TidMaxLv.Keys);
		for (int i = 0; i < tidList.Count; ++i)
		{
			if (tidList[i] == tid)
			{
				m_TidMaxLv[tid].endtime = endtime;
				break;
			}
		}
	}

	private void refreshHeng()
	{
		// A line is lit only when every listed object is active in the hierarchy, and a line with
		// an empty list is always lit. This runs at the end of refreshFrame, after the "liang2"
		// states are set.
		List<GameObject> objs = new List<GameObject>(m_DictObj.Keys);
		for (int i = 0; i < objs.Count; ++i)
		{
			List<GameObject> l = m_DictObj[objs[i]];
			bool b = true;
			for (int a = 0; a < l.Count; ++a)
			{
				if (!l[a].activeInHierarchy)
				{
					b = false;
					break;
				}
			}
			if (b)
			{
				objs[i].transform.Find("liang").gameObject.SetActive(true);
				objs[i].transform.Find("an").gameObject.SetActive(false);
			}
			else
			{
				objs[i].transform.Find("liang").gameObject.SetActive(false);
				objs[i].transform.Find("an").gameObject.SetActive(true);
			}
		}
	}
}

/// <summary>
/// 科技数据
/// </summary>
public class KEjiData
{
	/// <summary>
	/// The level shown on the icon: 0 for a status-1 record or when there is no record.
	/// </summary>
	public int lv;
	public int maxLv;
	/// <summary>
	/// Research end time. Zero or less means no progress bar is drawn.
	/// </summary>
	public long endtime;
	/// <summary>
	/// Full duration used as the denominator of the research progress bar.
	/// </summary>
	public int secAll;
	public GameObject obj;
}
