/*
 * Provides one grid picker shared by three choices: language (type 0), alliance flag (type 1) and
 * player avatar (type 2). Create loads the resource bundle, builds the screen and calls Init. Init
 * fills m_SettingList from the matching table, marks the entry with the current id as selected and
 * clones one grid cell per entry. Clicking an unselected cell makes it the only selected entry.
 * The confirm button applies the selection to whichever caller screen is open, either locally or
 * through a server call, and then closes the picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One grid entry. name is the caption and is filled only for languages, icon is passed to the
/// cell's sprite mask, and isSelect marks the chosen entry.
/// </summary>
public class AllianceSetting3Data
{
	public string name;

	public int id;

	public int icon;

	public bool isSelect;
}

public class UI_AllianceSetting3 : MonoBehaviour
{
	/// <summary>
	/// Picker kind 0, 1 or 2, set by Init. Other values build an empty grid, and confirm then only
	/// closes the picker.
	/// </summary>
	private int m_Type;

	private List<AllianceSetting3Data> m_SettingList = new List<AllianceSetting3Data>();

	/// <summary>
	/// Cloned cells, in the same order as m_SettingList, each named by its index.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	public static void Create(int type, int curId)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_AllianceSetting3>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate
		{
			UI_AllianceSetting3 uI_AllianceSetting = UIFactory.CreateGetUI<UI_AllianceSetting3>(null, false);
			uI_AllianceSetting.Init(type, curId);
		}, resbundle: true));
	}

	private void Awake()
	{
		UICommon.ScreenAutoFit(base.gameObject, true);
		UIFactory.GrayShade(-1, base.gameObject, 0.7f);
		UIEventListener.Get(base.transform.Find("guanbi").gameObject).onClick = delegate
		{
			UIFactory.DestroyUI<UI_AllianceSetting3>();
		};
		UIEventListener.Get(base.transform.Find("anniu/anniu").gameObject).onClick = delegate
		{
			int i;
			// Types 0 and 1 go to the alliance-creation screen when it is open, otherwise to the
			// alliance settings screen, otherwise to the game settings screen's language setter.
			// Type 2 goes to UI_Protecter1.
			if (m_Type == 0 || m_Type == 1)
			{
				UI_AllianceCreate uI_AllianceCreate = UIFactory.FindUI<UI_AllianceCreate>();
				if (uI_AllianceCreate != null)
				{
					if (m_Type == 0)
					{
						for (i = 0; i < m_SettingList.Count; i++)
						{
							if (m_SettingList[i].isSelect)
							{
								uI_AllianceCreate.SetLangType(m_SettingList[i].id);
								break;
							}
						}
					}
					else if (m_Type == 1)
					{
						for (i = 0; i < m_SettingList.Count; i++)
						{
							if (m_SettingList[i].isSelect)
							{
								uI_AllianceCreate.SetAllianceIcon(m_SettingList[i].id);
								break;
							}
						}
					}
				}
				else
				{
					UI_AllianceSetting uI_AllianceSetting = UIFactory.FindUI<UI_AllianceSetting>();
					if (uI_AllianceSetting != null)
					{
						if (m_Type == 0)
						{
							for (int j = 0; j < m_SettingList.Count; j++)
							{
								if (m_SettingList[j].isSelect)
								{
									// The success callback reads j after the loop has exited, and
									// the break keeps j at the selected index.
									StartCoroutine(NetCmd.ChangeSetting6(m_SettingList[j].id, delegate
									{
										PlayerData.MyAlliance.info.langtype = m_SettingList[j].id;
										PlayerData.DataHasChanged();
									}));
									break;
								}
							}
						}
						else if (m_Type == 1)
						{
							for (int k = 0; k < m_SettingList.Count; k++)
							{
								if (m_SettingList[k].isSelect)
								{
									// Flag changes send and store the icon value, not the id.
									StartCoroutine(NetCmd.ChangeSetting5(m_SettingList[k].icon, delegate
									{
										PlayerData.MyAlliance.info.icon = m_SettingList[k].icon;
									}));
									break;
								}
							}
						}
					}
					else
					{
						UI_GameSetting uI_GameSetting = UIFactory.FindUI<UI_GameSetting>();
						if (uI_GameSetting != null)
						{
							for (int l = 0; l < m_SettingList.Count; l++)
							{
								if (m_SettingList[l].isSelect)
								{
									// This loop has no break, so SetLang is called for each
									// selected entry.
									uI_GameSetting.SetLang(m_SettingList[l].id);
								}
							}
						}
					}
				}
			}
			else
			{
				UI_Protecter1 uI_Protecter = UIFactory.FindUI<UI_Protecter1>();
				if (uI_Protecter != null && m_Type == 2)
				{
					for (int m = 0; m < m_SettingList.Count; m++)
					{
						if (m_SettingList[m].isSelect)
						{
							uI_Protecter.setPlayerIcon(m_SettingList[m].icon);
							StartCoroutine(NetCmd.ChangeIcon(m_SettingList[m].icon));
							break;
						}
					}
				}
			}
			// The picker closes on every confirm, whether or not a selection or caller screen was
			// found.
			UIFactory.DestroyUI<UI_AllianceSetting3>();
		};
		// Reference cells in the scroll view lose their colliders so they take no clicks. faguo
		// and hanguo also set the grid spacing in Init.
		base.transform.Find("sc1/ScrollView/faguo").GetComponent<BoxCollider>()
			.enabled = false;
		base.transform.Find("sc1/ScrollView/hanguo").GetComponent<BoxCollider>()
			.enabled = false;
		base.transform.Find("sc1/ScrollView/nuowei").GetComponent<BoxCollider>()
			.enabled = false;
		base.transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		UITool.UIPopUp(base.gameObject);
	}

	private void Start()
	{
		UIFactory.BackKeyCallback = delegate
		{
			UIFactory.DestroyUI<UI_AllianceSetting3>();
		};
	}

	private void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

	private void Update()
	{
	}

	private void Init(int type, int curid)
	{
		m_Type = type;
		int i;
		if (type == 0)
		{
			List<LangureSettingDB> list = GameLocalData.LangNameList();
			for (i = 0; i < list.Count; i++)
			{
				AllianceSetting3Data item = new AllianceSetting3Data();
				item.id = list[i].Id;
				item.icon = list[i].Icon;
				item.name = list[i].Name;
				// The entry whose id equals curid starts selected, but its highlight stays hidden
				// until clicked, because each cell's xuanzhong is turned off below.
				item.isSelect = ((item.id == curid) ? true : false);
				m_SettingList.Add(item);
				// The title is set inside the loop, so an empty table leaves it unchanged.
				base.transform.Find("tan/yuyan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Language");
			}
		}
		else if (type == 1)
		{
			List<AllianceIconDB> allianceIconList = GameLocalData.GetAllianceIconList();
			for (i = 0; i < allianceIconList.Count; i++)
			{
				AllianceSetting3Data item = new AllianceSetting3Data();
				item.id = allianceIconList[i].id;
				item.icon = allianceIconList[i].icon;
				item.isSelect = ((item.id == curid) ? true : false);
				m_SettingList.Add(item);
				base.transform.Find("tan/yuyan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Flag");
			}
		}
		else if (type == 2)
		{
			List<AvatarDB> avatarList = GameLocalData.GetAvatarList();
			for (i = 0; i < avatarList.Count; i++)
			{
				AllianceSetting3Data item = new AllianceSetting3Data();
				item.id = avatarList[i].id;
				// Avatars use the table's name field as the icon value.
				item.icon = avatarList[i].name;
				item.isSelect = ((item.id == curid) ? true : false);
				m_SettingList.Add(item);
				base.transform.Find("tan/yuyan").GetComponent<UILabel>().text = GameLocalData.GetLocalText("PlayerIcon");
			}
		}
		GameObject gameObject = base.transform.Find("sc1/ScrollView/meiying").gameObject;
		gameObject.SetActive(value: false);
		float x = base.transform.Find("sc1/ScrollView/faguo").localPosition.x - gameObject.transform.localPosition.x;
		float y = base.transform.Find("sc1/ScrollView/hanguo").localPosition.y - gameObject.transform.localPosition.y;
		for (i = 0; i < m_SettingList.Count; i++)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject2.name = i.ToString();
			gameObject2.transform.parent = gameObject.transform.parent;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			// Four cells per row. Column step is faguo minus meiying in x, and row step is hanguo
			// minus meiying in y, so cell 6 sits at column 2, row 1.
			gameObject2.transform.localPosition = gameObject.transform.localPosition + new Vector3((float)(i % 4) * x, (float)(i / 4) * y, 0f);
			gameObject2.SetActive(value: true);
			m_ObjList.Add(gameObject2);
			gameObject2.transform.Find("english").GetComponent<UILabel>().text = m_SettingList[i].name;
			UITool.SetSpriteMask2(gameObject2.transform.Find("meiying").GetComponent<UISprite>(), "mask_MainUI", m_SettingList[i].icon);
			gameObject2.transform.Find("xuanzhong").gameObject.SetActive(value: false);
			if (m_Type == 1)
			{
				gameObject2.transform.Find("yuanhuan1").gameObject.SetActive(value: false);
			}
			UIEventListener.Get(gameObject2).onClick = delegate(GameObject clickobj)
			{
				int num2 = int.Parse(clickobj.transform.name);
				// Clicking a selected cell hides its highlight but leaves isSelect true, so
				// confirm still applies it. Clicking another cell clears every other entry and its
				// highlight, then selects this one.
				if (m_SettingList[num2].isSelect)
				{
					clickobj.transform.Find("xuanzhong").gameObject.SetActive(value: false);
				}
				else
				{
					for (int j = 0; j < m_ObjList.Count; j++)
					{
						int num3 = int.Parse(m_ObjList[j].name);
						if (num3 != num2)
						{
							m_SettingList[num3].isSelect = false;
							m_ObjList[j].transform.Find("xuanzhong").gameObject.SetActive(value: false);
						}
					}
					m_SettingList[num2].isSelect = true;
					clickobj.transform.Find("xuanzhong").gameObject.SetActive(value: true);
				}
			};
		}
	}
}
