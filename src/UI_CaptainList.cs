/*
 * Shows the player's captains and a captain shop as two tabbed, scrolling panels, each drawn with
 * at most 16 reused row objects. CreateData gathers item counts, shop entries and a sorted list of
 * owned captains into a CaptainListData. CreateCaptainList loads the panel's bundle and builds it,
 * and Init fills both panels; after that, Update moves and refills rows as the views scroll. Each
 * row is named after the data index it shows, and the click handlers parse that name to find their
 * entry in m_Data. A shop purchase goes through a confirm popup and a network call, then updates
 * counts in place; clicking an owned captain switches to the enhance screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UI_CaptainList : MonoBehaviour 
{
	/// <summary>
	/// Row pools for the shop panel (duihuan) and the owned panel (yongyou); Update rewrites their
	/// positions and contents as the views scroll.
	/// </summary>
	private List<GameObject> m_csObjList = new List<GameObject>();
	private List<GameObject> m_cdObjList = new List<GameObject>();
	/// <summary>
	/// Data currently shown; set at the end of Init and read by Update and the click handlers to
	/// map a row's index to its entry.
	/// </summary>
	private CaptainListData m_Data;
	private int m_Type;		// 0 owned, 1 shop

	/// <summary>
	/// Scroll state for the owned two-column grid: first and last index the pool holds, grid
	/// origin, y limits past which a row is moved, cell spacing and the scroll view's starting y.
	/// </summary>
	private int m_IndexMin1;
	private int m_IndexMax1;
	private Vector3 m_FirstPos1;
	private float m_MinY1;
	private float m_MaxY1;
	private float m_DeltaX1;
	private float m_DeltaY1;
	private float m_ScY1;

	/// <summary>
	/// Same scroll state for the single-column shop list.
	/// </summary>
	private int m_IndexMin2;
	private int m_IndexMax2;
	private Vector3 m_FirstPos2;
	private float m_MinY2;
	private float m_MaxY2;
	private float m_DeltaX2;
	private float m_DeltaY2;
	private float m_ScY2;

	private float m_TabY1;
	private float m_TabY2;

	/// <summary>
	/// Builds one display entry per captain in PlayerData.CaptainList, taking icon, localized name
	/// and stars from the hero table by template id and quality, then sorts them.
	/// </summary>
	public static List<CaptainData> createcdList()
	{
		List<CaptainData> cdList = new List<CaptainData>();
		for (int i = 0; i < PlayerData.CaptainList.Count; i++)
		{
			CaptainData cd = new CaptainData();
			cd.id = PlayerData.CaptainList[i].id;
			HerosDB hd = GameLocalData.GetHerosDBByID( PlayerData.CaptainList[i].tmpId,PlayerData.CaptainList[i].quality);
			cd.icon = hd.Icon;
			cd.lv = PlayerData.CaptainList[i].lv;
			cd.name = GameLocalData.GetLocalText(hd.Name);
			cd.starNum = hd.Star;
			cd.quality = PlayerData.CaptainList[i].quality;
			cdList.Add(cd);
		}
		cdList.Sort(sortcdList);
		return cdList;
	}

	/// <summary>
	/// Comparison for List.Sort: higher quality first, then higher level; e.g. (quality 3, lv 10)
	/// comes before (quality 2, lv 50), and (2, 50) before (2, 20). Equal quality and level return
	/// 0, and List.Sort is unstable, so such ties have no fixed order.
	/// </summary>
	public static int sortcdList(CaptainData c1, CaptainData c2) 
	{
		if(c1.quality < c2.quality)
		{
			return 1;
		}
		if (c1.quality == c2.quality) 
		{
			if(c1.lv < c2.lv)
			{
				return 1;
			}
			if (c1.lv == c2.lv)
			{
				return 0;
			}
		}
		// Reached when c1 has higher quality, or the same quality and a higher level, so c1 goes
		// first.
		return -1;
	}

	// Create data
	public static CaptainListData CreateData()
	{
		// Snapshots the four header item counts; the same four ids are the only currencies the
		// price parsing below recognises.
		CaptainListData ld = new CaptainListData();
		ld.item1 = PlayerData.GetItemInfoCnt(200001);
		ld.item2 = PlayerData.GetItemInfoCnt(200002);
		ld.item3 = PlayerData.GetItemInfoCnt(200003);
		ld.item4 = PlayerData.GetItemInfoCnt(200004);
		List<HeroShopDB> csList = GameLocalData.GetHreoShopDBList();
		for (int i = 0; i < csList.Count; i++) 
		{
			CaptainShopData cd = new CaptainShopData();
			cd.id = csList[i].Id;
			cd.icon = csList[i].Icon;
			cd.name = csList[i].Name;
			cd.starNum = csList[i].Star;
			cd.hasCnt = PlayerData.GetHeroCntByID(csList[i].Id);
			// Price is read as "itemId|cost": e.g. "200003|500" gives costType 3 and cost 500. An
			// id outside the four leaves costType unchanged, and a missing or non-numeric part
			// makes the index or int.Parse throw.
			string[] pri = csList[i].Price.Split('|');
			switch(int.Parse(pri[0]))
			{
			case 200001:
				cd.costType = 1;
				break;
			case 200002:
				cd.costType = 2;
				break;
			case 200003:
				cd.costType = 3;
				break;
			case 200004:
				cd.costType = 4;
				break;
			default:
				break;
			}
			cd.cost = int.Parse(pri[1]);
			ld.csList.Add(cd);
		}
		ld.cdList = createcdList();
		return ld;
	}

	// Create UI
	public static void CreateCaptainList(Action callback=null)
	{
		// The panel is created only after the bundle finishes loading in a coroutine, so anything
		// that needs the created UI must wait for callback.
		CoroutineHost ch = CoroutineHost.GetCoroutineHost();
		List<string> urlList = new List<string>();
		urlList.Add(UIFactory.GetResPath<UI_CaptainList>());
		ch.StartCoroutine(ResourceMgr.LoadResBundle(urlList, delegate
		{
			UI_CaptainList scLogo = UIFactory.CreateGetUI<UI_CaptainList>();
			if(callback != null)
			{
				callback();
			}
		},true));
	}

	/// <summary>
	/// Wires the back and tab buttons, hides the layout reference rows and records each scroll
	/// view's starting y, against which Update measures scrolling.
	/// </summary>
	void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);

		// return
		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject obj) 
		{
			UITool.ReturnLastUI();
			UIFactory.DestroyUI<UI_CaptainList>();
		};

		// tab
		UIEventListener.Get(transform.Find("anniu1/dise2").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj) 
		{
			RefreshTab(0);
		};

		UIEventListener.Get(transform.Find("anniu2/dise2").gameObject, "m_bookmark", true).onClick = delegate(GameObject obj) 
		{
			RefreshTab(1);
		};

		// Get scroll size
		transform.Find("duihuan/sc1/ScrollView/yin2").gameObject.SetActive(false);
		// yin2, yin3 and yin4 are kept only as position references; the CreatCapList methods read
		// yin2 and yin3 offsets for row spacing, so they are hidden rather than removed, and yin4
		// has its collider turned off.
		transform.Find("duihuan/sc1/ScrollView/yin4").gameObject.GetComponent<BoxCollider>().enabled = false;

		transform.Find("yongyou/sc2/ScrollView/yin2").gameObject.SetActive(false);
		transform.Find("yongyou/sc2/ScrollView/yin3").gameObject.SetActive(false);
		transform.Find("yongyou/sc2/ScrollView/yin4").gameObject.GetComponent<BoxCollider>().enabled = false;
		// Starting y of each scroll view; list 1 is the owned grid (yongyou/sc2), list 2 the shop
		// (duihuan/sc1).
		m_ScY1 = transform.Find("yongyou/sc2/ScrollView").localPosition.y;
		m_ScY2 = transform.Find("duihuan/sc1/ScrollView").localPosition.y;
	}

	void Start () {}
	
	/// <summary>
	/// Each frame, a row whose y plus the scroll offset passes the top limit moves to the slot
	/// after m_IndexMax and is refilled, and one that passes the bottom limit moves to the slot
	/// before m_IndexMin. Min and max shift together by one per moved row, so the gap between them
	/// stays fixed; at either end of the data the row stays put.
	/// </summary>
	void Update()
	{
		// cs
		for (int i = 0; i < m_csObjList.Count; i++)
		{
			// Larger y counts as further up: with a negative step (rows placed downward), m_MinY2
			// is one row above the first slot and m_MaxY2 fifteen rows below it.
			if (m_csObjList[i].transform.localPosition.y + transform.Find("duihuan/sc1/ScrollView").localPosition.y > m_MinY2 + m_ScY2)
			{
				if (m_IndexMax2 >= m_Data.csList.Count - 1)
				{
					continue;
				}
				m_IndexMin2++;
				m_IndexMax2++;
				// Example: with m_DeltaY2 = -100 and m_IndexMax2 now 16, the row moves 1600 below
				// the first slot and shows csList[16].
				m_csObjList[i].transform.localPosition = m_FirstPos2 + new Vector3(0, m_IndexMax2 * m_DeltaY2, 0);
				setCsObj(m_csObjList[i], m_Data.csList[m_IndexMax2], m_IndexMax2);
				continue;
			} 
			else if(m_csObjList[i].transform.localPosition.y + transform.Find("duihuan/sc1/ScrollView").localPosition.y < m_MaxY2 + m_ScY2)
			{
				if (m_IndexMin2 <= 0)
				{
					continue;
				}
				m_IndexMin2--;
				m_IndexMax2--;
				m_csObjList[i].transform.localPosition = m_FirstPos2 + new Vector3(0, m_IndexMin2 * m_DeltaY2, 0);
				setCsObj(m_csObjList[i], m_Data.csList[m_IndexMin2], m_IndexMin2);
				continue;
			}
		}

		// cd
		for (int i = 0; i < m_cdObjList.Count; i++)
		{
			// The owned grid works the same way, except that each index is one cell of a
			// two-column grid.
			if (m_cdObjList[i].transform.localPosition.y + transform.Find("yongyou/sc2/ScrollView").localPosition.y > m_MinY1 + m_ScY1)
			{
				if(m_IndexMax1 >= m_Data.cdList.Count-1)
				{
					continue;
				}
				m_IndexMin1++;
				m_IndexMax1++;
				// Index k goes to column k % 2, row k / 2; e.g. index 17 lands in column 1, row 8.
				m_cdObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMax1 % 2 * m_DeltaX1, m_IndexMax1 / 2 * m_DeltaY1, 0);
				setCdObj(m_cdObjList[i], m_Data.cdList[m_IndexMax1], m_IndexMax1);
				continue;
			} 
			else if(m_cdObjList[i].transform.localPosition.y + transform.Find("yongyou/sc2/ScrollView").localPosition.y < m_MaxY1 + m_ScY1)
			{
				if (m_IndexMin1 <= 0)
				{
					continue;
				}
				m_IndexMin1--;
				m_IndexMax1--;
				m_cdObjList[i].transform.localPosition = m_FirstPos1 + new Vector3(m_IndexMin1 % 2 * m_DeltaX1, m_IndexMin1 / 2 * m_DeltaY1, 0);
				setCdObj(m_cdObjList[i], m_Data.cdList[m_IndexMin1], m_IndexMin1);
				continue;
			}
		}
	}

	/// <summary>
	/// m_Data is stored only after both pools are built; the build steps do not read it, but Update
	/// and the click handlers do afterwards.
	/// </summary>
	public void Init(CaptainListData data, int type = 0)
	{
		m_Type = type;
		RefreshItem (data.item1, data.item2, data.item3, data.item4);
		RefreshTab (m_Type);
		CreatCapList1 (data.cdList);
		CreatCapList2 (data.csList);
		m_Data = data;
	}
	
	void RefreshItem(int cnt1, int cnt2, int cnt3, int cnt4)
	{
		transform.Find("duihuan/xinghun/1").GetComponent<UILabel>().text = cnt1.ToString();
		transform.Find("duihuan/xinghun/2").GetComponent<UILabel>().text = cnt2.ToString();
		transform.Find("duihuan/xinghun/3").GetComponent<UILabel>().text = cnt3.ToString();
		transform.Find("duihuan/xinghun/4").GetComponent<UILabel>().text = cnt4.ToString();
	}

	/// <summary>
	/// Type 0 shows the owned panel (yongyou) and 1 the shop panel (duihuan), flipping the matching
	/// highlight objects on both buttons. Any other value changes no objects but is still stored in
	/// m_Type.
	/// </summary>
	void RefreshTab(int type)
	{
		switch (type) 
		{
		case 0:
			transform.Find ("anniu1/dise").gameObject.SetActive (true);
			transform.Find ("anniu1/dise2").gameObject.SetActive (false);
			transform.Find ("anniu2/dise2").gameObject.SetActive (true);
			transform.Find ("anniu2/dise").gameObject.SetActive (false);
			transform.Find ("duihuan").gameObject.SetActive (false);
			transform.Find ("yongyou").gameObject.SetActive (true);
			transform.Find ("anniu1/yongyou1").gameObject.SetActive (true);
			transform.Find ("anniu2/duihuan2").gameObject.SetActive (true);
			transform.Find ("anniu1/yongyou2").gameObject.SetActive (false);
			transform.Find ("anniu2/duihuan1").gameObject.SetActive (false);
			break;
		case 1:
			transform.Find ("anniu1/dise2").gameObject.SetActive (true);
			transform.Find ("anniu1/dise").gameObject.SetActive (false);
			transform.Find ("anniu2/dise").gameObject.SetActive (true);
			transform.Find ("anniu2/dise2").gameObject.SetActive (false);
			transform.Find ("duihuan").gameObject.SetActive (true);
			transform.Find ("yongyou").gameObject.SetActive (false);
			transform.Find ("anniu1/yongyou1").gameObject.SetActive (false);
			transform.Find ("anniu2/duihuan2").gameObject.SetActive (false);
			transform.Find ("anniu1/yongyou2").gameObject.SetActive (true);
			transform.Find ("anniu2/duihuan1").gameObject.SetActive (true);
			break;
		default:
			break;
		}
		m_Type = type;
	}

	/// <summary>
	/// Clones up to 16 rows from the hidden template yin1, each deltaY apart, where deltaY is
	/// yin2's y minus yin1's; Update reuses these rows for later entries.
	/// </summary>
	void CreatCapList2(List<CaptainShopData> csList)
	{
		GameObject tObj = transform.Find ("duihuan/sc1/ScrollView/yin1").gameObject;
		tObj.SetActive (false);
		float deltaY = transform.Find ("duihuan/sc1/ScrollView/yin2").localPosition.y - tObj.transform.localPosition.y;
		for (int i = 0; i < 16 && i < csList.Count; i++) 
		{
			GameObject _obj = Instantiate (tObj) as GameObject;
			_obj.transform.parent = tObj.transform.parent;
			_obj.transform.localScale = new Vector3 (1, 1, 1);
			_obj.transform.localPosition = tObj.transform.localPosition + new Vector3 (0, deltaY * i, 0);
			_obj.SetActive (true);
			setCsObj (_obj, csList [i], i);
			m_csObjList.Add (_obj);

			// The index comes from the name of the button's parent row, which setCsObj rewrites on
			// every refill, so a click acts on the entry the row currently shows.
			UIEventListener.Get (_obj.transform.Find ("anniu").gameObject).onClick = delegate(GameObject __obj) 
			{
				int _index = int.Parse(__obj.transform.parent.name);
				// Turns costType back into the item id it was parsed from in CreateData, so the
				// player's stock of that item can be checked.
				int tmpItemId = 0;
				switch(m_Data.csList[_index].costType)
				{
				case 1:
					tmpItemId = 200001;
					break;
				case 2:
					tmpItemId = 200002;
					break;
				case 3:
					tmpItemId = 200003;
					break;
				case 4:
					tmpItemId = 200004;
					break;
				default:
					break;
				}
				// Stock is read from PlayerData at click time, not from the counts saved in
				// m_Data.
				if(PlayerData.GetItemInfoCnt(tmpItemId) >= m_Data.csList[_index].cost)
				{
					UI_CaptainExchangeConfirm.CreateCaptainExchangeConfirm(CaptainExchangeConfirm.createData(m_Data.csList[_index].icon, 
				                                                                                             m_Data.csList[_index].name, 
				                                                                                             m_Data.csList[_index].starNum, 
				                                                                                             m_Data.csList[_index].cost, 
				                                                                                             PlayerData.GetItemInfoCnt(tmpItemId),
				                                                                                             GameLocalData.GetItemDBByID(tmpItemId).Icon1),

					                                                      delegate()
					{
						// On success, the header counts are reread, and hasCnt and the clicked
						// row's label are updated in place without rebuilding the list.
						StartCoroutine(NetCmd.GetBuyChuanzhangShop(m_Data.csList[_index].id, delegate() 
						{
							UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("cpExSuc"));
							m_Data.item1 = PlayerData.GetItemInfoCnt(200001);
							m_Data.item2 = PlayerData.GetItemInfoCnt(200002);
							m_Data.item3 = PlayerData.GetItemInfoCnt(200003);
							m_Data.item4 = PlayerData.GetItemInfoCnt(200004);
							RefreshItem(m_Data.item1, m_Data.item2, m_Data.item3, m_Data.item4);
							m_Data.csList[_index].hasCnt++;
							__obj.transform.parent.Find("yongyou").GetComponent<UILabel>().text = GameLocalData.GetLocalText("has") + ": " + m_Data.csList[_index].hasCnt;
						}));
					});
				} else
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(CommonPopupType.OneButton, GameLocalData.GetLocalText("CanNotExchange"), string.Empty, delegate() 
                                                                                {return;}));
				}
            };
		}
		// The pool starts at indices 0 to 15; m_MinY2 lies one step before the first slot and
		// m_MaxY2 fifteen steps after it.
		m_IndexMin2 = 0;
		m_IndexMax2 = 15;
		m_FirstPos2 = tObj.transform.localPosition;
		m_MinY2 = m_FirstPos2.y - deltaY;
		m_MaxY2 = m_FirstPos2.y + deltaY * 15;
		m_DeltaY2 = deltaY;
	}

	/// <summary>
	/// Needs m_Data from Init; CreatCapList1 destroys the old rows first, so this can be called
	/// more than once.
	/// </summary>
	public void RefreshCdList()
	{
		m_Data.cdList = createcdList ();
		CreatCapList1 (m_Data.cdList);
	}

	void CreatCapList1(List<CaptainData> cdList)
	{
		// Removes rows from an earlier build so that a rebuild does not add a second pool.
		for (int i = 0; i < m_cdObjList.Count; i++) 
		{
			Destroy(m_cdObjList[i]);
		}
		m_cdObjList.Clear();

		GameObject tObj = transform.Find ("yongyou/sc2/ScrollView/yin1").gameObject;
		tObj.SetActive (false);
		// deltaX comes from yin3 (the second column) and deltaY from yin2 (the next row), both
		// relative to the template yin1.
		float deltaX = transform.Find ("yongyou/sc2/ScrollView/yin3").localPosition.x - tObj.transform.localPosition.x;
		float deltaY = transform.Find ("yongyou/sc2/ScrollView/yin2").localPosition.y - tObj.transform.localPosition.y;
		for (int i = 0; i < 16 && i < cdList.Count; i++) 
		{
			GameObject _obj = Instantiate (tObj) as GameObject;
			_obj.transform.parent = tObj.transform.parent;
			_obj.transform.localScale = new Vector3 (1, 1, 1);
			_obj.transform.localPosition = tObj.transform.localPosition + new Vector3 (deltaX * (i%2), deltaY * (i/2), 0);
			_obj.SetActive (true);
			setCdObj (_obj, cdList [i], i);
			m_cdObjList.Add (_obj);

			// Opens the enhance screen for this captain, destroys the list and passes the current
			// tab to UITool.AddLastUI.
			UIEventListener.Get (_obj).onClick = delegate(GameObject __obj) 
			{
				
					int _index = int.Parse(_obj.name);
					UI_CaptainEnhance.CreateCaptainEnhance(m_Data.cdList[_index].id);
					UIFactory.DestroyUI<UI_CaptainList>();
					List<string> param = new List<string>(){m_Type.ToString()};
					UITool.AddLastUI<UI_CaptainList>(param);
				};
		}
		// 16 cells fill rows 0 to 7, so m_MaxY1 is seven steps after the first row and m_MinY1 one
		// step before it.
		m_IndexMin1 = 0;
		m_IndexMax1 = 15;
		m_FirstPos1 = tObj.transform.localPosition;
		m_MinY1 = m_FirstPos1.y - deltaY;
		m_MaxY1 = m_FirstPos1.y + deltaY * 7;
		m_DeltaX1 = deltaX;
		m_DeltaY1 = deltaY;
	}

	/// <summary>
	/// Renames the row to its data index, which Update and the click handler depend on; because
	/// recycled rows come through here again, the star container is cleared before new stars are
	/// cloned.
	/// </summary>
	void setCdObj(GameObject obj, CaptainData cd, int index)
	{
		obj.name = index.ToString ();
		obj.transform.Find ("chuanzhang").GetComponent<UILabel> ().text = cd.name;
		obj.transform.Find ("Lv50").GetComponent<UILabel> ().text = "Lv" + cd.lv.ToString ();
		UICommon.DestroyCloneChild(obj.transform.Find ("xing"));
		UITool.ChangeSprIcon(obj.transform.Find("touxiang/tou").GetComponent<UISprite> (), cd.icon);
		obj.transform.Find ("touxiang/touxiangkuang4").gameObject.SetActive (false);
		// Qualities 1 to 4 each show one frame and hide the other three; any other quality leaves
		// the frames as they were. touxiangkuang4 is hidden in all cases.
		switch(cd.quality)
		{
		case 1:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(true);
			obj.transform.Find ("touxiang/touxiangkuang1").gameObject.SetActive (false);
			obj.transform.Find ("touxiang/touxiangkuang2").gameObject.SetActive (false);
			obj.transform.Find ("touxiang/touxiangkuang3").gameObject.SetActive (false);
			break;
		case 2:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(true);
			obj.transform.Find ("touxiang/touxiangkuang2").gameObject.SetActive (false);
			obj.transform.Find ("touxiang/touxiangkuang3").gameObject.SetActive (false);
			break;
		case 3:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find ("touxiang/touxiangkuang2").gameObject.SetActive (true);
			obj.transform.Find ("touxiang/touxiangkuang3").gameObject.SetActive (false);
			break;
		case 4:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find ("touxiang/touxiangkuang2").gameObject.SetActive (false);
			obj.transform.Find ("touxiang/touxiangkuang3").gameObject.SetActive (true);
			break;
		default:
			break;
		}

		// The star template xing1 is hidden, and starNum copies are cloned beside it, spaced by
		// xing2's x minus xing1's.
		GameObject tObj = obj.transform.Find ("xing/xing1").gameObject;
		tObj.SetActive (false);
		float deltaX = obj.transform.Find ("xing/xing2").localPosition.x - tObj.transform.localPosition.x;
		for (int i = 0; i < cd.starNum; i++) 
		{
			CreateStar(tObj, i, deltaX);
		}
	}

	/// <summary>
	/// Shop version of setCdObj, with cost, owned count and a currency badge chosen by costType; a
	/// costType outside 1 to 4 leaves the badges unchanged.
	/// </summary>
	void setCsObj(GameObject obj, CaptainShopData cd, int index)
	{
		obj.name = index.ToString ();
		obj.transform.Find ("chuanzhang").GetComponent<UILabel> ().text = cd.name;
		obj.transform.Find ("99999").GetComponent<UILabel> ().text = cd.cost.ToString ();
		UICommon.DestroyCloneChild(obj.transform.Find ("xing"));
		obj.transform.Find ("yongyou").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("has") + ": " + cd.hasCnt;
		UITool.ChangeSprIcon(obj.transform.Find("touxiang/tou").GetComponent<UISprite> (), cd.icon);
		
		GameObject tObj = obj.transform.Find ("xing/xing1").gameObject;
		tObj.SetActive (false);
		float deltaX = obj.transform.Find ("xing/xing2").localPosition.x - tObj.transform.localPosition.x;
		for (int i = 0; i < cd.starNum; i++) 
		{
			CreateStar(tObj, i, deltaX);
		}

		switch (cd.costType) 
		{
		case 1:
			obj.transform.Find("chuji").gameObject.SetActive(true);
			obj.transform.Find("zhongji").gameObject.SetActive(false);
			obj.transform.Find("gaoji").gameObject.SetActive(false);
			obj.transform.Find("teji").gameObject.SetActive(false);
			break;
		case 2:
			obj.transform.Find("chuji").gameObject.SetActive(false);
			obj.transform.Find("zhongji").gameObject.SetActive(true);
			obj.transform.Find("gaoji").gameObject.SetActive(false);
			obj.transform.Find("teji").gameObject.SetActive(false);
			break;
		case 3:
			obj.transform.Find("chuji").gameObject.SetActive(false);
			obj.transform.Find("zhongji").gameObject.SetActive(false);
			obj.transform.Find("gaoji").gameObject.SetActive(true);
			obj.transform.Find("teji").gameObject.SetActive(false);
			break;
		case 4:
			obj.transform.Find("chuji").gameObject.SetActive(false);
			obj.transform.Find("zhongji").gameObject.SetActive(false);
			obj.transform.Find("gaoji").gameObject.SetActive(false);
			obj.transform.Find("teji").gameObject.SetActive(true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Clones the star into the template's parent at offset deltaX * index; e.g. three stars sit at
	/// 0, deltaX and 2 * deltaX from the template.
	/// </summary>
	void CreateStar(GameObject tobj, int index, float deltaX)
	{
		GameObject _obj = Instantiate (tobj) as GameObject;
		_obj.transform.parent = tobj.transform.parent;
		_obj.transform.localScale = new Vector3 (1, 1, 1);
		_obj.transform.localPosition = tobj.transform.localPosition + new Vector3 (deltaX * index, 0, 0);
		_obj.SetActive (true);
	}
}

/// <summary>
/// The constructor creates cpList, so a new instance starts with an empty list rather than null.
/// </summary>
public class CaptainProtecterData
{ 
	public List<CaptainDetailData2> cpList;

	public CaptainProtecterData()
	{
		cpList = new List<CaptainDetailData2>();
	}
}
