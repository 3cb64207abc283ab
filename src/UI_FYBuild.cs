/*
 * Shows a scrollable grid of buildings grouped by the integer keys of GameLocalData.GetFyBuild(),
 * plus top bars for build space, population, cash and diamonds. Create loads the bundle and calls
 * Init, which fills the bars and grid. Start then plays unlock animations for entries that setObj
 * queued. Update repeats refreshRes and refreshFrame when PlayerData reports a change, but not
 * while an animation runs. Each grid item's name holds "key_index", which the click handler and
 * PlayUnlockAnim parse back into m_FyList. m_IsPlayingAnim is set by PlayUnlockAnim and cleared
 * only through PlayUnlockAnmi.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_FYBuild : MonoBehaviour
{
	public static void Create(System.Action callback = null, System.Action callback2 = null)
	{
		CoroutineHost cor = CoroutineHost.GetCoroutineHost();
		List<string> bundlePaths = new List<string>();
		bundlePaths.Add(UIFactory.GetResPath<UI_FYBuild>());
		// callback2 runs after the bundle loads but before the UI exists; callback runs only after
		// Init has filled the grid.
		cor.StartCoroutine(ResourceMgr.LoadResBundle(bundlePaths, () =>
		{
			if (callback2 != null)
			{
				callback2();
			}

			UI_FYBuild ui = UIFactory.CreateGetUI<UI_FYBuild>();
			ui.Init();

			if (callback != null)
			{
				callback();
			}
		}));
	}

	private void Awake()
	{
		List<UIAnchor> anchorList = new List<UIAnchor>();
		anchorList.Add(transform.Find("top").GetComponent<UIAnchor>());

		UICommon.SetAnchorPosByScreen(anchorList, gameObject);

		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject _obj)
		{
			UITool.ReturnLastUI();
		};

		UIEventListener.Get(transform.Find("top/zuanshi/anniu").gameObject).onClick = delegate(GameObject _obj)
		{
			UIFactory.FindUI<UI_Bottom>().Init(40);
		};

		// A left pivot makes the x scale set in refreshRes shrink each bar toward its left edge
		// instead of toward its centre.
		transform.Find("top/ziyuan/ti/di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("top/ziyuan/qi/di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("top/ziyuan/zi/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

		// ckao1 and ckao2 serve only as position references; refreshFrame measures column and row
		// spacing from them.
		transform.Find("sc/ScrollView/ckao1").GetComponent<BoxCollider>().enabled = false;
		transform.Find("sc/ScrollView/ckao2").GetComponent<BoxCollider>().enabled = false;
	}

	// Use this for initialization
	void Start()
	{
		// Init runs synchronously in Create, before Unity calls Start, so m_UnlockList already
		// holds the queued unlocks here.
		if (m_UnlockList.Count > 0)
		{
			StartCoroutine(PlayUnlockAnim());
		}
	}

	private long m_Ticks;
	private bool m_IsPlayingAnim = false;

	// Update is called once per frame
	void Update()
	{
		// Checks only every tenth frame. It skips rebuilding during an unlock animation, because
		// refreshFrame would destroy the items that PlayUnlockAnim is still working with.
		if (m_Ticks % 10 == 0)
		{
			if (PlayerData.DataChange && !m_IsPlayingAnim)
			{
				refreshRes();
				refreshFrame();
				PlayerData.DataHasRefresh();
			}
		}

		++m_Ticks;
	}

	private void refreshRes()
	{
		long mainlandId = PlayerData.GetMotherIslandID();

		transform.Find("top/zuanshi/ziyuan4").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();

		int spaceUse = PlayerData.GetBuildSpace(mainlandId);
		int spaceAll = PlayerData.GetBuildSpaceAll(mainlandId);
		transform.Find("top/ziyuan/ti/ziyuan1").GetComponent<UILabel>().text = spaceUse + "/" + spaceAll;
		// Ratios of one or more draw a full bar. This also covers a total of zero, which would
		// otherwise divide by zero; 3 of 10 gives a scale of 0.3.
		if (spaceUse < spaceAll)
		{
			transform.Find("top/ziyuan/ti/di_jindutiao3").localScale = new Vector3((float)spaceUse / (float)spaceAll, 1, 1);
		}
		else
		{
			transform.Find("top/ziyuan/ti/di_jindutiao3").localScale = new Vector3(1, 1, 1);
		}

		int populationNow = PlayerData.GetIslandPop(mainlandId);
		int populationAll = PlayerData.GetPeopleAll(mainlandId);
		transform.Find("top/ziyuan/qi/ziyuan2").GetComponent<UILabel>().text = populationNow + "/" + populationAll;
		if (populationNow < populationAll)
		{
			transform.Find("top/ziyuan/qi/di_jindutiao2").localScale = new Vector3((float)populationNow / (float)populationAll, 1, 1);
		}
		else
		{
			transform.Find("top/ziyuan/qi/di_jindutiao2").localScale = new Vector3(1, 1, 1);
		}

		long goldNow = PlayerData.GetIslandCash(mainlandId);
		long goldAll = PlayerData.GetCashMaxNum(mainlandId);
		// Unlike the other two bars, the cash label shows only the current amount, not "now/max".
		transform.Find("top/ziyuan/zi/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(goldNow);
		if (goldNow < goldAll)
		{
			transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3((float)goldNow / (float)goldAll, 1, 1);
		}
		else
		{
			transform.Find("top/ziyuan/zi/di_jindutiao1").localScale = new Vector3(1, 1, 1);
		}
	}

	private List<GameObject> m_ListObj = new List<GameObject>();
	private Dictionary<int, List<UnitsDB>> m_FyList = new Dictionary<int, List<UnitsDB>>();
	/// <summary>
	/// Keys are "buildingId|localized name" and values are icon objects; setObj fills it and
	/// PlayUnlockAnim consumes it.
	/// </summary>
	private Dictionary<string, GameObject> m_UnlockList = new Dictionary<string, GameObject>();

	private void refreshFrame()
	{
		// Only cloned icons are destroyed; cloned headers stay and are found again by name further
		// down.
		for (int i = 0; i < m_ListObj.Count; ++i)
		{
			Destroy(m_ListObj[i]);
		}
		m_ListObj.Clear();
		m_UnlockList.Clear();

		GameObject obj = transform.Find("sc/ScrollView/taitou1").gameObject;
		GameObject pre = transform.Find("sc/ScrollView/icon1").gameObject;
		pre.SetActive(false);

		// w and h are the column and row steps, and titleH is the offset between a header and the
		// first row beneath it.
		float w = transform.Find("sc/ScrollView/ckao1").localPosition.x - pre.transform.localPosition.x;
		float h = transform.Find("sc/ScrollView/ckao2").localPosition.y - pre.transform.localPosition.y;
		float titleH = pre.transform.localPosition.y - obj.transform.localPosition.y;

		m_FyList = GameLocalData.GetFyBuild();
		List<int> mKeyList = new List<int>(m_FyList.Keys);
		for (int i = 0; i < mKeyList.Count; ++i)
		{
			for (int j = 0; j < m_FyList[mKeyList[i]].Count; ++j)
			{
				GameObject bNew = Instantiate(pre) as GameObject;
				bNew.transform.parent = pre.transform.parent;
				bNew.transform.localScale = new Vector3(1, 1, 1);
				// Groups after the first are positioned from their own header (obj). Five items
				// fit in each row: j = 7 gives column 7 % 5 = 2 and row 7 / 5 = 1.
				if (i > 0)
				{
					bNew.transform.localPosition = new Vector3(0, obj.transform.localPosition.y + j / 5 * h + titleH, 0);
					bNew.transform.localPosition = new Vector3(pre.transform.localPosition.x + j % 5 * w, bNew.transform.localPosition.y, 0);
				}
				else
				{
					bNew.transform.localPosition = pre.transform.localPosition + new Vector3(j % 5 * w, j / 5 * h, 0);
				}
				bNew.transform.Find("dengji1/jinduhuang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
				bNew.transform.Find("lvup1/jin").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
				setObj(mKeyList[i], j, m_FyList[mKeyList[i]][j], bNew);

				UITool.AddBoxCollider(bNew.transform);
				// The handler reads the key and index from the clicked object's name rather than
				// capturing i and j. An existing building is passed with state 3 when its endTime
				// is 0 and 1 otherwise; a building the player lacks is passed with state 3 and
				// zeroed counts.
				UIEventListener.Get(bNew).onClick = delegate(GameObject clickObj)
				{
					long mainlandId = PlayerData.GetMotherIslandID();

					string[] arr = clickObj.name.Split(new char[] { '_' });

					int star = int.Parse(arr[0]);
					int index = int.Parse(arr[1]);

					FangyuBuildingInfo tmp = PlayerData.GetFyBuilding(mainlandId, m_FyList[star][index].BuildingID);

					BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(m_FyList[star][index].BuildingID, 1);
					int tmp4 = UI_Building1.GetFrameBuildType(db);
					int tmp5 = PlayerData.GetFyBuildMax(m_FyList[star][index].BuildingID);

					if (tmp != null)
					{
						int tmp2 = PlayerData.GetFyBuildSecSubAll(m_FyList[star][index].BuildingID, (int)tmp.count, tmp5);
						UI_BuildingPopup2.OpenUIBuildingPopup2(
							BuildingData.CreateData(tmp.tmpId,
												m_FyList[star][index].BuildingID,
												tmp.endTime == 0 ? 3 : 1,
												GameLocalData.GetLocalText(m_FyList[star][index].Name),
												1,
												GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(m_FyList[star][index].BuildingID, 1).Desc),
												m_FyList[star][index].Icon,
												GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_FyList[star][index].BuildingID, 1),
												tmp.endTime,
												tmp2,
												true,
												GameLocalData.GetBuildingCostDict(m_FyList[star][index].BuildingID, 1),
												tmp4,
												0,
												string.Empty,
												(int)tmp.count,
												tmp5,
												m_FyList[star][index].Star,
    											string.Empty,
												tmp.guildhelp));
					}
					else
					{
						int tmp2 = PlayerData.GetFyBuildSecSubAll(m_FyList[star][index].BuildingID, 0, tmp5);
						UI_BuildingPopup2.OpenUIBuildingPopup2(
							BuildingData.CreateData(0,
												m_FyList[star][index].BuildingID,
												3,
												GameLocalData.GetLocalText(m_FyList[star][index].Name),
												1,
												GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(m_FyList[star][index].BuildingID, 1).Desc),
												m_FyList[star][index].Icon,
												GameLocalData.GetUnlockConditionByBIdLv(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_FyList[star][index].BuildingID, 1),
												0,
												tmp2,
												true,
												GameLocalData.GetBuildingCostDict(m_FyList[star][index].BuildingID, 1),
												tmp4,
												0,
												string.Empty,
												0,
												tmp5,
												m_FyList[star][index].Star,
												string.Empty,
												0));
					}
				};

				bNew.SetActive(true);

				m_ListObj.Add(bNew);
			}

			if (i + 1 < mKeyList.Count)
			{
				// The next group's header is reused if it already exists. Otherwise it is cloned,
				// placed titleH below the last icon, left-aligned with taitou1, and titled with
				// the next key.
				Transform t = transform.Find("sc/ScrollView/taitou" + mKeyList[i + 1]);
				if (null == t)
				{
					GameObject bNew = Instantiate(obj) as GameObject;
					bNew.name = "taitou" + mKeyList[i + 1];
					bNew.transform.parent = obj.transform.parent;
					bNew.transform.localScale = new Vector3(1, 1, 1);
					bNew.transform.localPosition = m_ListObj[m_ListObj.Count - 1].transform.localPosition + new Vector3(0, titleH, 0);
					bNew.transform.localPosition = new Vector3(transform.Find("sc/ScrollView/taitou1").localPosition.x, bNew.transform.localPosition.y, 0);
					bNew.transform.Find("xiaobiaoti").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("starfybuild"), mKeyList[i + 1]);

					obj = bNew;
				}
				else
				{
					obj = t.gameObject;
				}
			}
		}
	}

	private void setObj(int star, int index, UnitsDB db, GameObject obj)
	{
		long mainlandId = PlayerData.GetMotherIslandID();

		// This name is the lookup key parsed by the click handler and by PlayUnlockAnim.
		obj.name = star + "_" + index;
		UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), db.Icon);

		// Even star counts use the four-slot row and odd counts use the five-slot row. xing1 is
		// copied into slots 2 through Star, so Star = 3 fills xing1 to xing3.
		if (0 == db.Star % 2)
		{
			obj.transform.Find("4xing").gameObject.SetActive(true);
			obj.transform.Find("5xing").gameObject.SetActive(false);
			GameObject tmpStar = obj.transform.Find("4xing/xing1").gameObject;
			for (int i = 1; i < 4; ++i)
			{
				if (i < db.Star)
				{
					GameObject bNew = Instantiate(tmpStar) as GameObject;
					bNew.transform.parent = obj.transform.Find("4xing/xing" + (i + 1));
					bNew.transform.localScale = new Vector3(1, 1, 1);
					bNew.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
		else
		{
			obj.transform.Find("5xing").gameObject.SetActive(true);
			obj.transform.Find("4xing").gameObject.SetActive(false);
			GameObject tmpStar = obj.transform.Find("5xing/xing1").gameObject;
			for (int i = 1; i < 5; ++i)
			{
				if (i < db.Star)
				{
					GameObject bNew = Instantiate(tmpStar) as GameObject;
					bNew.transform.parent = obj.transform.Find("5xing/xing" + (i + 1));
					bNew.transform.localScale = new Vector3(1, 1, 1);
					bNew.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}

		obj.transform.Find("thj").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);

		bool isLevelEnough = GameLocalData.GetIsUnlockConditionByBIdLv(mainlandId, db.BuildingID, 1);
		if (isLevelEnough)
		{
			// An empty local flag means the unlock has not yet been shown. The entry is queued and
			// drawn locked so PlayUnlockAnim can reveal it, and that method then sets the flag to
			// "1".
			if (GameLocalFlag.GetValue("FangyuDB" + db.BuildingID, "lv") == string.Empty)
			{
				string key = db.BuildingID + "|" + GameLocalData.GetLocalText(db.Name);
				if (!m_UnlockList.ContainsKey(key))
				{
					m_UnlockList.Add(key, obj.transform.Find("icon").gameObject);
				}

				obj.transform.Find("suo").gameObject.SetActive(true);
				// Equal RGB components below one tint the locked icon grey.
				obj.transform.Find("icon").GetComponent<UISprite>().color = new Color(0.32941176470588235294117647058824f, 0.32941176470588235294117647058824f, 0.32941176470588235294117647058824f);
				obj.transform.Find("zhezhao").gameObject.SetActive(true);
			}
			else
			{
				obj.transform.Find("suo").gameObject.SetActive(false);
				obj.transform.Find("icon").GetComponent<UISprite>().color = Color.white;
				obj.transform.Find("zhezhao").gameObject.SetActive(false);
			}
		}
		else
		{
			obj.transform.Find("suo").gameObject.SetActive(true);
			obj.transform.Find("icon").GetComponent<UISprite>().color = new Color(0.32941176470588235294117647058824f, 0.32941176470588235294117647058824f, 0.32941176470588235294117647058824f);
			obj.transform.Find("zhezhao").gameObject.SetActive(true);
		}

		FangyuBuildingInfo tmp = PlayerData.GetFyBuilding(mainlandId, db.BuildingID);

		int lv = 0;
		if (tmp != null)
		{
			lv = (int)tmp.count;
		}
		int lvMax = PlayerData.GetFyBuildMax(db.BuildingID);

		obj.transform.Find("dengji1/dengji").GetComponent<UILabel>().text = lv + "/" + lvMax;
		// When lvMax is 0 the level bar is hidden, which also avoids dividing by zero; lv 2 of 5
		// scales it to 0.4.
		if (0 < lvMax)
		{
			obj.transform.Find("dengji1").gameObject.SetActive(true);
			if (lv < lvMax)
			{
				obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3((float)lv / (float)lvMax, 1, 1);
			}
			else
			{
				obj.transform.Find("dengji1/jinduhuang").localScale = new Vector3(1, 1, 1);
			}
		}
		else
		{
			obj.transform.Find("dengji1").gameObject.SetActive(false);
		}

		if (tmp != null && tmp.endTime > 0)
		{
			int spanTime = TimeTools.GetSpanTime2(tmp.endTime);
			int allSec = PlayerData.GetFyBuildSecSubAll(db.BuildingID, lv, lvMax);
			obj.transform.Find("lvup1").gameObject.SetActive(true);
			float per = 0.0f;
			{
				// The bar fills as the remaining time shrinks: spanTime 300 with allSec 60 gives 1
				// - 300/600 = 0.5. It is clamped to the range 0 to 1.
				per = 1.0f - (float)spanTime / (allSec * 10);
				if (per >= 1)
				{
					per = 1;
				}
				if (per < 0)
				{
					per = 0;
				}
			}
			obj.transform.Find("lvup1/jin").localScale = new Vector3(per, 1, 1);
		}
		else
		{
			obj.transform.Find("lvup1").gameObject.SetActive(false);
		}
	}

	private void Init()
	{
		refreshRes();
		refreshFrame();
	}

	/// <summary>
	/// Clears m_IsPlayingAnim on the next frame, which releases PlayUnlockAnim's wait loop so the
	/// next unlock can proceed.
	/// </summary>
	public void PlayUnlockAnmi(GameObject obj)
	{
		StartCoroutine(UnlockAnim(obj));
	}

	private IEnumerator UnlockAnim(GameObject obj)
	{
		m_IsPlayingAnim = false;

		yield return null;
	}

	/// <summary>
	/// Each queued unlock runs in turn: find the grid item, scroll it into view, unlock its
	/// visuals, play the effect, open UI_Unlock, save the flag, and wait for PlayUnlockAnmi.
	/// </summary>
	private IEnumerator PlayUnlockAnim()
	{
		UI_Waiting.ShowWaiting();

		List<string> nameList = new List<string>(m_UnlockList.Keys);
		for (int i = 0; i < nameList.Count; ++i)
		{
			m_IsPlayingAnim = true;

			string[] arr = nameList[i].Split(new char[] { '|' });

			GameObject iconObj = null;
			// Finds the first grid item whose building ID matches the queued key. The 0.5 second
			// wait happens only on a match, before the loop breaks.
			for (int j = 0; j < m_ListObj.Count; j++)
			{
				string[] _arr = m_ListObj[j].name.Split(new char[] { '_' });

				int _star = int.Parse(_arr[0]);
				int _index = int.Parse(_arr[1]);

				if (m_FyList[_star][_index].BuildingID != int.Parse(arr[0]))
				{
					continue;
				}

				iconObj = m_ListObj[j];

				float posy = m_ListObj[j].transform.localPosition.y - transform.Find("sc/ScrollView").GetComponent<UIPanel>().clipOffset.y;
				float clientH = transform.Find("sc/ScrollView").GetComponent<UIPanel>().baseClipRegion.w;
				float selfH = m_ListObj[j].GetComponent<BoxCollider>().size.y;

				// posy is the item's centre relative to the visible clip region. If its bottom
				// edge falls below the region, the view scrolls by enough to bring it up, plus 40.
				if (posy - selfH / 2.0f < -clientH / 2.0f)
				{
					Vector3 vp = UIFactory.GetUICamera().WorldToViewportPoint(m_ListObj[j].transform.position);
					iAction.AddAction(transform.Find("sc/ScrollView").gameObject, new ActionScrvMoveBy(0.5f, new Vector3(0.0f, posy + clientH / 2.0f - selfH + 40.0f, 0.0f)));
				}

				yield return new WaitForSeconds(0.5f);

				break;
			}

			if (iconObj != null)
			{
				iconObj.transform.Find("suo").gameObject.SetActive(false);
				iconObj.transform.Find("icon").GetComponent<UISprite>().color = Color.white;
				iconObj.transform.Find("zhezhao").gameObject.SetActive(false);
			}

			UITool.CreateAnim(m_UnlockList[nameList[i]].transform, "SE_jiesuo2", 10);

			yield return new WaitForSeconds(1.0f);

			UI_Unlock.CreateFYBuild(m_UnlockList[nameList[i]], arr[1]);
			GameLocalFlag.SetValue("FangyuDB" + arr[0], "lv", "1");

			// Blocks until PlayUnlockAnmi is called; meanwhile Update does not refresh the grid.
			while (m_IsPlayingAnim)
			{
				yield return null;
			}
		}

		m_UnlockList.Clear();

		UI_Waiting.DestroyWaiting(false);
	}
}
