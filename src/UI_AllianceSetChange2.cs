/*
 * Shows a picker that fills two alliance label slots, each showing either a label or an empty
 * placeholder. Create loads the resource bundle and then builds the screen and calls init. init
 * records the mode, builds the label grid, copies the starting Ids and redraws the slots. Grid
 * clicks fill the first empty slot, and the close icons clear one. On return or back key, mode 1
 * sends the pair to the server and stores it on the player's alliance, while mode 2 hands it to
 * the open alliance-creation screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceSetChange2 : MonoBehaviour
{
	/// <summary>
	/// Mode passed to Create: 1 saves through the server and 2 returns the labels to
	/// UI_AllianceCreate. Any other value makes return and back do nothing.
	/// </summary>
	private int m_Type;

	/// <summary>
	/// Holds one label Id per slot, with 0 meaning empty. Its length of 2 matches the gp1 and gp2
	/// groups that the loops address by index.
	/// </summary>
	private List<int> m_CurList = new List<int>
	{
		0,
		0
	};

	private List<LabelDB> m_LabelList;

	/// <summary>
	/// The bundle loads asynchronously, so the screen appears and init runs only inside the
	/// completion callback.
	/// </summary>
	public static void Create(int type, List<int> list)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list2 = new List<string>();
		list2.Add(UIFactory.GetResPath<UI_AllianceSetChange2>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list2, delegate
		{
			UI_AllianceSetChange2 uI_AllianceSetChange = UIFactory.CreateGetUI<UI_AllianceSetChange2>(null, false);
			uI_AllianceSetChange.init(type, list);
		}, resbundle: true));
	}

	private void Awake()
	{
		UICommon.ScreenAutoFit(base.gameObject, true);
		UIFactory.GrayShade(-1, base.gameObject, 0.7f);
		UIEventListener.Get(base.transform.Find("anniu/gp1/lbl/guanbi").gameObject).onClick = delegate
		{
			// Setting the slot back to 0 lets the next grid click fill it again.
			m_CurList[0] = 0;
			base.transform.Find("anniu/gp1/lbl").gameObject.SetActive(value: false);
			base.transform.Find("anniu/gp1/kb").gameObject.SetActive(value: true);
		};
		UIEventListener.Get(base.transform.Find("anniu/gp2/lbl/guanbi").gameObject).onClick = delegate
		{
			m_CurList[1] = 0;
			base.transform.Find("anniu/gp2/lbl").gameObject.SetActive(value: false);
			base.transform.Find("anniu/gp2/kb").gameObject.SetActive(value: true);
		};
		UIEventListener.Get(base.transform.Find("anniu/gp1/kb/xuxian").gameObject).onClick = delegate
		{
			StartCoroutine(playAnim());
		};
		UIEventListener.Get(base.transform.Find("anniu/gp2/kb/xuxian").gameObject).onClick = delegate
		{
			StartCoroutine(playAnim());
		};
		UIEventListener.Get(base.transform.Find("fanhui").gameObject).onClick = delegate
		{
			if (m_Type == 1)
			{
				StartCoroutine(NetCmd.ChangeSetting2(m_CurList, delegate
				{
					PlayerData.MyAlliance.info.label = m_CurList;
					UIFactory.DestroyUI<UI_AllianceSetChange2>();
				}));
			}
			else if (m_Type == 2)
			{
				UIFactory.FindUI<UI_AllianceCreate>().SetLbl(m_CurList);
				UIFactory.DestroyUI<UI_AllianceSetChange2>();
			}
		};
	}

	private void Start()
	{
		// Hardware back applies the same save rules as the return button. OnDestroy clears this
		// static callback.
		UIFactory.BackKeyCallback = delegate
		{
			if (m_Type == 1)
			{
				StartCoroutine(NetCmd.ChangeSetting2(m_CurList, delegate
				{
					PlayerData.MyAlliance.info.label = m_CurList;
					UIFactory.DestroyUI<UI_AllianceSetChange2>();
				}));
			}
			else if (m_Type == 2)
			{
				UIFactory.FindUI<UI_AllianceCreate>().SetLbl(m_CurList);
				UIFactory.DestroyUI<UI_AllianceSetChange2>();
			}
		};
	}

	private void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

	private void Update()
	{
	}

	private void init(int type, List<int> list)
	{
		if (type == 2)
		{
			UIFactory.GrayShade2(-1, base.gameObject, 0.7f);
		}
		base.transform.Find("dikuang/jianbian").gameObject.SetActive(value: false);
		m_Type = type;
		initData();
		// Only the first two incoming Ids are copied, and a shorter list leaves the remaining
		// slots at 0. initData runs first, so the grid exists before refresh draws the slots.
		for (int i = 0; i < list.Count && i < 2; i++)
		{
			m_CurList[i] = list[i];
		}
		refresh();
	}

	private void initData()
	{
		m_LabelList = GameLocalData.GetAllianceLblList();
		GameObject gameObject = base.transform.Find("xiaanniu/item1").gameObject;
		gameObject.SetActive(value: false);
		// Column step is the x distance from item1 to item2, and row step is the y distance from
		// item1 to item3. With four cells per row, index 5 lands at column 1, row 1.
		float x = base.transform.Find("xiaanniu/item2").localPosition.x - gameObject.transform.localPosition.x;
		float y = base.transform.Find("xiaanniu/item3").localPosition.y - gameObject.transform.localPosition.y;
		for (int i = 0; i < m_LabelList.Count; i++)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject2.transform.parent = gameObject.transform.parent;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject2.transform.localPosition = gameObject.transform.localPosition + new Vector3((float)(i % 4) * x, (float)(i / 4) * y, 0f);
			gameObject2.SetActive(value: true);
			// The clone's name is its index in m_LabelList, and the click handler reads it back
			// from the button's parent.
			gameObject2.name = i.ToString();
			gameObject2.transform.Find("meiju").GetComponent<UILabel>().text = m_LabelList[i].Name;
			UIEventListener.Get(gameObject2.transform.Find("anniu").gameObject).onClick = delegate(GameObject clickobj)
			{
				int id = int.Parse(clickobj.transform.parent.name);
				for (int j = 0; j < m_CurList.Count; j++)
				{
					if (m_CurList[j] == 0)
					{
						// The click fills the first empty slot. If that is slot 2 and slot 1
						// already holds the clicked Id, nothing changes. For example, with {5,0},
						// clicking Id 5 leaves {5,0}, and clicking Id 7 gives {5,7}. When both
						// slots are full the click does nothing.
						if (j > 0 && m_CurList[0] == m_LabelList[id].Id)
						{
							break;
						}
						m_CurList[j] = m_LabelList[id].Id;
						base.transform.Find("anniu/gp" + (j + 1) + "/lbl").gameObject.SetActive(value: true);
						base.transform.Find("anniu/gp" + (j + 1) + "/kb").gameObject.SetActive(value: false);
						base.transform.Find("anniu/gp" + (j + 1) + "/lbl/chihuo").GetComponent<UILabel>().text = GameLocalData.GetAllianceLblByID(m_CurList[j]);
						break;
					}
				}
			};
		}
	}

	private void refresh()
	{
		for (int i = 0; i < m_CurList.Count; i++)
		{
			if (m_CurList[i] == 0)
			{
				base.transform.Find("anniu/gp" + (i + 1) + "/lbl").gameObject.SetActive(value: false);
				base.transform.Find("anniu/gp" + (i + 1) + "/kb").gameObject.SetActive(value: true);
				continue;
			}
			base.transform.Find("anniu/gp" + (i + 1) + "/lbl").gameObject.SetActive(value: true);
			base.transform.Find("anniu/gp" + (i + 1) + "/kb").gameObject.SetActive(value: false);
			base.transform.Find("anniu/gp" + (i + 1) + "/lbl/chihuo").GetComponent<UILabel>().text = GameLocalData.GetAllianceLblByID(m_CurList[i]);
		}
	}

	private IEnumerator playAnim()
	{
		base.transform.Find("dikuang/jianbian").gameObject.SetActive(value: true);
		yield return null;
		iAction.AddAction(base.transform.Find("dikuang/jianbian").gameObject, new ActionBlink(1f, 3));
		yield return new WaitForSeconds(1f);
		base.transform.Find("dikuang/jianbian").gameObject.SetActive(value: false);
	}
}
