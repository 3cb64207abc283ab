/*
 * Builds and runs a two-tab screen: a handbook that lists every distinct hero grouped by star, and
 * a list of idle captains the player can select for decomposition. CreateCaptainHandbook loads the
 * UI bundle, assembles a CaptainHandbookData from game tables and player data, then calls Init,
 * which picks the visible tab and builds both lists. Each list instantiates only a small pool of
 * row objects from a hidden template. Update moves pooled rows that scroll past one edge of the
 * window to the other edge and refills them, tracking the first and last data index on show.
 * Selection is kept in m_DecomposeSelectSet, keyed by data index, so recycled rows restore their
 * highlight, and each click recomputes the four material totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptainHandbook : MonoBehaviour
{
	/// <summary>
	/// Tab shown by RefreshType: 0 shows the handbook, 1 shows the decompose list.
	/// </summary>
	private int m_type;

	private CaptainHandbookData m_Data;

	/// <summary>
	/// Star value mapped to its cloned group title; Update reads each title's y to place rows of
	/// that group.
	/// </summary>
	private Dictionary<int, GameObject> m_HandbookTitleObjDict = new Dictionary<int, GameObject>();

	/// <summary>
	/// Pool of at most 21 handbook rows, reused while scrolling.
	/// </summary>
	private List<GameObject> m_HandbookObjList = new List<GameObject>();

	/// <summary>
	/// Encoded index of the top pooled handbook row: (5 - star) * 100000 + position within that
	/// star group, so 5-star entries start at 0 and 1-star entries at 400000.
	/// </summary>
	private int m_IndexMin1;

	/// <summary>
	/// Encoded index of the bottom pooled handbook row, in the same encoding.
	/// </summary>
	private int m_IndexMax1;

	private Vector3 m_FirstPos1;

	/// <summary>
	/// Y threshold three rows from the first row; a row whose scrolled position passes it is moved
	/// to the end.
	/// </summary>
	private float m_MinY1;

	/// <summary>
	/// Y threshold nine rows from the first row on the other side; a row passing it is moved to the
	/// front.
	/// </summary>
	private float m_MaxY1;

	private float m_DeltaX1;

	private float m_DeltaY1;

	/// <summary>
	/// Gap between a group title and its first row.
	/// </summary>
	private float m_DeltaY12;

	/// <summary>
	/// Starting local y of the scroll view, so thresholds compare against the distance scrolled
	/// since Awake.
	/// </summary>
	private float m_ScY1;

	/// <summary>
	/// Pool of at most 14 decompose rows.
	/// </summary>
	private List<GameObject> m_DecomposeList = new List<GameObject>();

	/// <summary>
	/// Indexes into decomposeList of the selected entries, independent of which pooled object shows
	/// them.
	/// </summary>
	private HashSet<int> m_DecomposeSelectSet = new HashSet<int>();

	/// <summary>
	/// decomposeList index shown by the top pooled row; m_IndexMax2 moves with it and starts 13
	/// higher.
	/// </summary>
	private int m_IndexMin2;

	private int m_IndexMax2;

	private Vector3 m_FirstPos2;

	/// <summary>
	/// One row from the first row; crossing it recycles a row to the end.
	/// </summary>
	private float m_MinY2;

	/// <summary>
	/// Six rows from the first row on the other side; crossing it recycles a row to the front.
	/// </summary>
	private float m_MaxY2;

	private float m_DeltaX2;

	private float m_DeltaY2;

	private float m_ScY2;

	/// <summary>
	/// Comparison for List.Sort that puts higher Star first; equal stars return 0, and List.Sort is
	/// unstable, so their relative order is not kept.
	/// </summary>
	private static int sortHero(HerosDB a, HerosDB b)
	{
		int result;
		if (a.Star < b.Star)
		{
			result = 1;
		}
		else if (a.Star == b.Star)
		{
			result = 0;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// The bundle loads in a coroutine, so the screen is created and filled only in the completion
	/// callback; type selects the first tab shown.
	/// </summary>
	public static void CreateCaptainHandbook(int type = 0)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_CaptainHandbook>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate
		{
			UI_CaptainHandbook uI_CaptainHandbook = UIFactory.CreateGetUI<UI_CaptainHandbook>(null, false);
			CaptainHandbookData captainHandbookData = new CaptainHandbookData();
			List<HerosDB> list2 = new List<HerosDB>(GameLocalData.GetHerosDBList());
			// Keep the first HerosDB per Id so a duplicate appears once in the handbook.
			Dictionary<int, HerosDB> dictionary = new Dictionary<int, HerosDB>();
			for (int i = 0; i < list2.Count; i++)
			{
				if (!dictionary.ContainsKey(list2[i].Id))
				{
					dictionary.Add(list2[i].Id, list2[i]);
				}
			}
			list2 = new List<HerosDB>(dictionary.Values);
			// Highest star first, so star groups are added to handbookList from the top star
			// downward.
			list2.Sort(new Comparison<HerosDB>(UI_CaptainHandbook.sortHero));
			for (int j = 0; j < list2.Count; j++)
			{
				if (!captainHandbookData.handbookList.ContainsKey(list2[j].Star))
				{
					captainHandbookData.handbookList.Add(list2[j].Star, new List<CaptainData>());
				}
				// lv is filled from PlayerData.GetCaptainNum here; setHandbookObj hides the level
				// label anyway.
				CaptainData item = new CaptainData
				{
					icon = list2[j].Icon,
					starNum = list2[j].Star,
					name = GameLocalData.GetLocalText(list2[j].Name),
					lv = PlayerData.GetCaptainNum(list2[j].Id, -1)
				};
				captainHandbookData.handbookList[list2[j].Star].Add(item);
			}
			for (int k = 0; k < PlayerData.CaptainList.Count; k++)
			{
				HerosDB herosDBByID = GameLocalData.GetHerosDBByID(PlayerData.CaptainList[k].tmpId, PlayerData.CaptainList[k].quality);
				// Only captains with team ID 0 and islandId 0 are offered for decomposition.
				if (PlayerData.GetTeamIDByCaptain(PlayerData.CaptainList[k].id) == 0L && PlayerData.CaptainList[k].islandId == 0L)
				{
					// decomposeItem takes the shop record's Price string, later parsed as
					// comma-separated id|amount pairs.
					CaptainData item2 = new CaptainData
					{
						icon = herosDBByID.Icon,
						id = PlayerData.CaptainList[k].id,
						lv = PlayerData.CaptainList[k].lv,
						name = GameLocalData.GetLocalText(herosDBByID.Name),
						starNum = herosDBByID.Star,
						quality = PlayerData.CaptainList[k].quality,
						decomposeItem = GameLocalData.GetHreoShopDB(PlayerData.CaptainList[k].tmpId).Price
					};
					captainHandbookData.decomposeList.Add(item2);
				}
			}
			// Init runs only after both lists are complete.
			uI_CaptainHandbook.Init(captainHandbookData, type);
		}, true));
	}

	private void Awake()
	{
		UICommon.ScreenAutoFit(base.gameObject, true);
		UIEventListener.Get(base.transform.Find("fanhui").gameObject).onClick = delegate(GameObject obj)
		{
			UIFactory.DestroyUI<UI_CaptainHandbook>();
			UITool.ReturnLastUI(null);
		};
		// Does nothing when the selection is empty; otherwise gathers the captain ids of the
		// selected data indexes and plays the sound.
		UIEventListener.Get(base.transform.Find("fenjie/fenjie1").gameObject).onClick = delegate(GameObject obj)
		{
			if (m_DecomposeSelectSet.Count == 0)
			{
				return;
			}
			List<long> list = new List<long>();
			foreach (int current in m_DecomposeSelectSet)
			{
				list.Add(m_Data.decomposeList[current].id);
			}
			UITool.PlaySound("m_resolve", 0f);
		};
		// yin2 to yin4 are layout references whose positions give column and row spacing; their
		// colliders are off so they take no clicks.
		base.transform.Find("tujian/sc1/ScrollView/yin2").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("tujian/sc1/ScrollView/yin3").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("tujian/sc1/ScrollView/yin4").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("fenjie/sc1/ScrollView/yin2").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("fenjie/sc1/ScrollView/yin3").GetComponent<BoxCollider>().enabled = false;
		base.transform.Find("fenjie/sc1/ScrollView/yin4").GetComponent<BoxCollider>().enabled = false;
		// Read before any scrolling; Update and InitDecompose measure scrolling against these
		// values.
		m_ScY1 = base.transform.Find("tujian/sc1/ScrollView").localPosition.y;
		m_ScY2 = base.transform.Find("fenjie/sc1/ScrollView").localPosition.y;
	}

	private void Start()
	{
		// The back key does the same as the fanhui button, in the reverse order.
		UIFactory.BackKeyCallback = delegate
		{
			UITool.ReturnLastUI(null);
			UIFactory.DestroyUI<UI_CaptainHandbook>();
		};
	}

	private void OnDestroy()
	{
		// Clear the global callback so it does not outlive this screen.
		UIFactory.BackKeyCallback = null;
	}

	private void Update()
	{
		for (int i = 0; i < m_HandbookObjList.Count; i++)
		{
			// The row has scrolled past the m_MinY1 edge, so it is moved to just after the bottom
			// row.
			if (m_HandbookObjList[i].transform.localPosition.y + base.transform.Find("tujian/sc1/ScrollView").localPosition.y > m_MinY1 + m_ScY1)
			{
				// Stop at the last 1-star entry, encoded 400000 + count - 1; this and the lookups
				// below need handbookList keys 1 through 5.
				if (m_IndexMax1 >= 400000 + m_Data.handbookList[1].Count - 1)
				{
					continue;
				}
				// At the end of a star group, jump to the next group's first entry; with three
				// 5-star entries, index 2 becomes 100000.
				if (m_IndexMin1 % 100000 >= m_Data.handbookList[5 - m_IndexMin1 / 100000].Count - 1)
				{
					m_IndexMin1 = (m_IndexMin1 / 100000 + 1) * 100000;
				}
				else
				{
					m_IndexMin1++;
				}
				if (m_IndexMax1 % 100000 >= m_Data.handbookList[5 - m_IndexMax1 / 100000].Count - 1)
				{
					m_IndexMax1 = (m_IndexMax1 / 100000 + 1) * 100000;
				}
				else
				{
					m_IndexMax1++;
				}
				int num = m_IndexMax1 / 100000;
				int num2 = m_IndexMax1 % 100000;
				// Column is position % 2 and row is position / 2 under the group title; position 3
				// gives column 1, row 1, at title y + row spacing + title gap.
				m_HandbookObjList[i].transform.localPosition = new Vector3(m_FirstPos1.x + (float)(num2 % 2) * m_DeltaX1, m_HandbookTitleObjDict[5 - num].transform.localPosition.y + (float)(num2 / 2) * m_DeltaY1 + m_DeltaY12, 0f);
				Debug.LogWarning("index1 " + num);
				Debug.LogWarning("index2 " + num2);
				this.setHandbookObj(m_HandbookObjList[i], m_Data.handbookList[5 - num][num2], num2);
			}
			else if (m_HandbookObjList[i].transform.localPosition.y + base.transform.Find("tujian/sc1/ScrollView").localPosition.y < m_MaxY1 + m_ScY1)
			{
				// Already showing the first 5-star entry, so there is nothing earlier to bring
				// back.
				if (m_IndexMin1 <= 0)
				{
					continue;
				}
				// At a group's first entry, step back to the last entry of the previous,
				// higher-star group; 100000 becomes the 5-star count minus 1.
				if (m_IndexMin1 % 100000 <= 0)
				{
					m_IndexMin1 = (m_IndexMin1 / 100000 - 1) * 100000 + (m_Data.handbookList[5 - m_IndexMin1 / 100000 + 1].Count - 1);
				}
				else
				{
					m_IndexMin1--;
				}
				if (m_IndexMax1 % 100000 <= 0)
				{
					m_IndexMax1 = (m_IndexMax1 / 100000 - 1) * 100000 + (m_Data.handbookList[5 - m_IndexMax1 / 100000 + 1].Count - 1);
				}
				else
				{
					m_IndexMax1--;
				}
				int num3 = m_IndexMin1 / 100000;
				int num4 = m_IndexMin1 % 100000;
				// The recycled row takes the position of the new top index.
				m_HandbookObjList[i].transform.localPosition = new Vector3(m_FirstPos1.x + (float)(num4 % 2) * m_DeltaX1, m_HandbookTitleObjDict[5 - num3].transform.localPosition.y + (float)(num4 / 2) * m_DeltaY1 + m_DeltaY12, 0f);
				Debug.LogWarning("index1 " + num3);
				Debug.LogWarning("cnt " + m_Data.handbookList[5 - num3].Count);
				Debug.LogWarning("index2 " + num4);
				this.setHandbookObj(m_HandbookObjList[i], m_Data.handbookList[5 - num3][num4], num4);
			}
		}
		for (int j = 0; j < m_DecomposeList.Count; j++)
		{
			if (m_DecomposeList[j].transform.localPosition.y + base.transform.Find("fenjie/sc1/ScrollView").localPosition.y > m_MinY2 + m_ScY2)
			{
				// Flat list: stop once the bottom row shows the last entry, otherwise shift both
				// ends by one and refill this row with the new bottom entry.
				if (m_IndexMax2 >= m_Data.decomposeList.Count - 1)
				{
					continue;
				}
				this.m_IndexMin2++;
				this.m_IndexMax2++;
				m_DecomposeList[j].transform.localPosition = m_FirstPos2 + new Vector3((float)(m_IndexMax2 % 2) * m_DeltaX2, (float)(m_IndexMax2 / 2) * m_DeltaY2, 0f);
				this.setDecompose(m_DecomposeList[j], m_Data.decomposeList[m_IndexMax2], m_IndexMax2);
			}
			else if (m_DecomposeList[j].transform.localPosition.y + base.transform.Find("fenjie/sc1/ScrollView").localPosition.y < m_MaxY2 + m_ScY2 && this.m_IndexMin2 > 0)
			{
				// Shift the window back by one and refill this row with the new top entry.
				this.m_IndexMin2--;
				this.m_IndexMax2--;
				m_DecomposeList[j].transform.localPosition = m_FirstPos2 + new Vector3((float)(m_IndexMin2 % 2) * m_DeltaX2, (float)(m_IndexMin2 / 2) * m_DeltaY2, 0f);
				this.setDecompose(m_DecomposeList[j], m_Data.decomposeList[m_IndexMin2], m_IndexMin2);
			}
		}
	}

	private void Init(CaptainHandbookData data, int type)
	{
		m_type = type;
		m_Data = data;
		this.RefreshType(m_type);
		// Both tabs are built whichever one is visible.
		this.InitHandbook(m_Data.handbookList);
		this.InitDecompose(m_Data.decomposeList);
		// Totals start at zero because nothing is selected yet.
		this.refreshDecomposeItem(0, 0, 0, 0);
	}

	private void RefreshType(int type)
	{
		// Values other than 0 and 1 leave both tabs as the prefab has them.
		switch (type)
		{
		case 0:
			base.transform.Find("tujian").gameObject.SetActive(true);
			base.transform.Find("fenjie").gameObject.SetActive(false);
			break;
		case 1:
			base.transform.Find("tujian").gameObject.SetActive(false);
			base.transform.Find("fenjie").gameObject.SetActive(true);
			break;
		}
	}

	private void InitHandbook(Dictionary<int, List<CaptainData>> handbookList)
	{
		// biaoti1 and yin1 are hidden templates; clones copy them and take their positions as the
		// origin.
		GameObject gameObject = base.transform.Find("tujian/sc1/ScrollView/biaoti1").gameObject;
		gameObject.SetActive(false);
		GameObject gameObject2 = base.transform.Find("tujian/sc1/ScrollView/yin1").gameObject;
		gameObject2.SetActive(false);
		// num is row spacing, num2 is the gap from title to first row, num3 is column spacing, all
		// measured between template objects.
		float num = base.transform.Find("tujian/sc1/ScrollView/yin3").localPosition.y - gameObject2.transform.localPosition.y;
		float num2 = gameObject2.transform.localPosition.y - gameObject.transform.localPosition.y;
		float num3 = base.transform.Find("tujian/sc1/ScrollView/yin2").localPosition.x - gameObject2.transform.localPosition.x;
		int num4 = 0;
		// Groups are laid out in the dictionary's key enumeration order.
		List<int> list = new List<int>(handbookList.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			GameObject gameObject3 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject3.transform.parent = gameObject.transform.parent;
			gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
			// Offset by the rows of all earlier groups at two entries per row; earlier groups of 3
			// and 4 entries give y = (2 + 2) * num, added to i title gaps.
			float y = 0f;
			for (int j = 0; j < i; j++)
			{
				y += (float)Mathf.CeilToInt((float)handbookList[list[j]].Count / 2f) * num;
			}
			gameObject3.transform.localPosition = gameObject.transform.localPosition + new Vector3(0f, (float)i * num2 + y, 0f);
			gameObject3.SetActive(true);
			// The title shows as many of s1 to s5 as its star value.
			for (int k = 0; k < 5; k++)
			{
				if (k < list[i])
				{
					gameObject3.transform.Find("s" + (k + 1)).gameObject.SetActive(true);
				}
				else
				{
					gameObject3.transform.Find("s" + (k + 1)).gameObject.SetActive(false);
				}
			}
			this.m_HandbookTitleObjDict.Add(list[i], gameObject3);
			for (int l = 0; l < handbookList[list[i]].Count; l++)
			{
				// Caps the pool at 21 rows in total; this break only ends the inner loop, so later
				// groups still get a title but no rows.
				if (num4 > 20)
				{
					break;
				}
				GameObject gameObject4 = UnityEngine.Object.Instantiate(gameObject2) as GameObject;
				gameObject4.transform.parent = gameObject2.transform.parent;
				gameObject4.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject4.transform.localPosition = new Vector3(gameObject2.transform.localPosition.x + (float)(l % 2) * num3, this.m_HandbookTitleObjDict[list[i]].transform.localPosition.y + (float)(l / 2) * num + num2, 0f);
				gameObject4.SetActive(true);
				this.m_HandbookObjList.Add(gameObject4);
				this.setHandbookObj(gameObject4, handbookList[list[i]][l], l);
				num4++;
			}
		}
		if (m_HandbookObjList.Count > 0)
		{
			// The names of the first and last pooled rows seed the window Update tracks.
			m_IndexMin1 = int.Parse(m_HandbookObjList[0].name);
			m_IndexMax1 = int.Parse(m_HandbookObjList[m_HandbookObjList.Count - 1].name);
		}
		this.m_FirstPos1 = gameObject2.transform.localPosition;
		this.m_MinY1 = gameObject2.transform.localPosition.y - 3f * num;
		this.m_MaxY1 = gameObject2.transform.localPosition.y + 9f * num;
		this.m_DeltaX1 = num3;
		this.m_DeltaY1 = num;
		this.m_DeltaY12 = num2;
	}

	private void setHandbookObj(GameObject obj, CaptainData data, int index)
	{
		// Encoded name, so a 4-star entry at position 7 is named 100007, matching Update's index
		// scheme.
		obj.name = ((5 - data.starNum) * 100000 + index).ToString();
		obj.transform.Find("chuanzmz").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("dengji").gameObject.SetActive(false);
		UITool.ChangeSprIcon(obj.transform.Find("touxiang/tou").GetComponent<UISprite>(), data.icon);
		for (int i = 0; i < 5; i++)
		{
			if (i < data.starNum)
			{
				obj.transform.Find("s" + (i + 1)).gameObject.SetActive(true);
			}
			else
			{
				obj.transform.Find("s" + (i + 1)).gameObject.SetActive(false);
			}
		}
	}

	private void InitDecompose(List<CaptainData> decomposeList)
	{
		// Destroy rows from an earlier build so repeated calls do not stack pools.
		for (int i = 0; i < m_DecomposeList.Count; i++)
		{
			UnityEngine.Object.Destroy(m_DecomposeList[i]);
		}
		this.m_DecomposeList.Clear();
		// Reset the scroll view to its recorded start and zero the clip offset so the new pool
		// lines up with the top.
		base.transform.Find("fenjie/sc1/ScrollView").localPosition = new Vector3(base.transform.Find("fenjie/sc1/ScrollView").localPosition.x, this.m_ScY2, 0f);
		base.transform.Find("fenjie/sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
		GameObject gameObject = base.transform.Find("fenjie/sc1/ScrollView/yin1").gameObject;
		gameObject.SetActive(false);
		float num = base.transform.Find("fenjie/sc1/ScrollView/yin3").localPosition.y - gameObject.transform.localPosition.y;
		float num2 = base.transform.Find("fenjie/sc1/ScrollView/yin2").localPosition.x - gameObject.transform.localPosition.x;
		for (int i = 0; i < decomposeList.Count; i++)
		{
			// The pool holds at most 14 rows, seven rows of two.
			if (i >= 14)
			{
				break;
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject2.transform.parent = gameObject.transform.parent;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject2.transform.localPosition = gameObject.transform.localPosition + new Vector3(num2 * (float)(i % 2), num * (float)(i / 2), 0f);
			gameObject2.SetActive(true);
			this.m_DecomposeList.Add(gameObject2);
			this.setDecompose(gameObject2, decomposeList[i], i);
			UIEventListener.Get(gameObject2).onClick = delegate(GameObject __obj)
			{
				// The row name is the data index set by setDecompose, so a click maps to the entry
				// the row currently shows.
				int num3 = int.Parse(__obj.name);
				if (__obj.transform.Find("xuanzhong").gameObject.activeInHierarchy)
				{
					__obj.transform.Find("xuanzhong").gameObject.SetActive(false);
				}
				else
				{
					__obj.transform.Find("xuanzhong").gameObject.SetActive(true);
				}
				if (m_DecomposeSelectSet.Contains(num3))
				{
					this.m_DecomposeSelectSet.Remove(num3);
				}
				else
				{
					this.m_DecomposeSelectSet.Add(num3);
				}
				// Totals are rebuilt from the whole selection on each click rather than adjusted.
				int num4 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				foreach (int current in m_DecomposeSelectSet)
				{
					// Entries are comma-separated id|amount pairs; "200001|50,200003|2" adds 50 to
					// the first total and 2 to the third, and ids outside the four cases are
					// skipped.
					string[] array = m_Data.decomposeList[current].decomposeItem.Split(new char[]
					{
						','
					});
					string[] array2 = array;
					for (int j = 0; j < array2.Length; j++)
					{
						string text = array2[j];
						string[] array3 = text.Split(new char[]
						{
							'|'
						});
						switch (int.Parse(array3[0]))
						{
						case 200001:
							num4 += int.Parse(array3[1]);
							break;
						case 200002:
							num5 += int.Parse(array3[1]);
							break;
						case 200003:
							num6 += int.Parse(array3[1]);
							break;
						case 200004:
							num7 += int.Parse(array3[1]);
							break;
						}
					}
				}
				this.refreshDecomposeItem(num4, num5, num6, num7);
			};
		}
		this.m_IndexMin2 = 0;
		// Assumes a full pool of 14; with fewer entries, Update's end check blocks forward moves
		// at once.
		this.m_IndexMax2 = 13;
		this.m_FirstPos2 = gameObject.transform.localPosition;
		this.m_MinY2 = gameObject.transform.localPosition.y - num;
		this.m_MaxY2 = gameObject.transform.localPosition.y + 6f * num;
		this.m_DeltaX2 = num2;
		this.m_DeltaY2 = num;
	}

	private void setDecompose(GameObject obj, CaptainData data, int index)
	{
		// The flat data index, read back by the click handler.
		obj.name = index.ToString();
		UITool.ChangeSprIcon(obj.transform.Find("touxiang/tou").GetComponent<UISprite>(), data.icon);
		obj.transform.Find("touxiang/touxiangkuang4").gameObject.SetActive(false);
		int quality = data.quality;
		// Quality 1 to 4 shows exactly one of four frames; any other value leaves these frames as
		// they were.
		switch (quality)
		{
		case 1:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(true);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
			break;
		case 2:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(true);
			obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
			break;
		case 3:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(true);
			obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(false);
			break;
		case 4:
			obj.transform.Find("touxiang/kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiang/touxiangkuang3").gameObject.SetActive(true);
			break;
		}
		obj.transform.Find("chuanzmz").GetComponent<UILabel>().text = data.name;
		obj.transform.Find("dengji").GetComponent<UILabel>().text = "Lv" + data.lv;
		for (int i = 0; i < 5; i++)
		{
			if (i < data.starNum)
			{
				obj.transform.Find("xing/s" + (i + 1)).gameObject.SetActive(true);
			}
			else
			{
				obj.transform.Find("xing/s" + (i + 1)).gameObject.SetActive(false);
			}
		}
		// Restore the highlight from the selection set, since pooled rows are reused for different
		// entries.
		if (m_DecomposeSelectSet.Contains(index))
		{
			obj.transform.Find("xuanzhong").gameObject.SetActive(true);
		}
		else
		{
			obj.transform.Find("xuanzhong").gameObject.SetActive(false);
		}
	}

	private void refreshDecomposeItem(int item1, int item2, int item3, int item4)
	{
		// Writes the four totals to labels 1 to 4 in order.
		base.transform.Find("fenjie/fenjieliebiao/fenjieliebiao/1").GetComponent<UILabel>().text = item1.ToString();
		base.transform.Find("fenjie/fenjieliebiao/fenjieliebiao/2").GetComponent<UILabel>().text = item2.ToString();
		base.transform.Find("fenjie/fenjieliebiao/fenjieliebiao/3").GetComponent<UILabel>().text = item3.ToString();
		base.transform.Find("fenjie/fenjieliebiao/fenjieliebiao/4").GetComponent<UILabel>().text = item4.ToString();
	}
}
