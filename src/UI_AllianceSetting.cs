/*
 * Drives the alliance settings screen. Each button first checks the member's post for a right
 * number, then either opens the matching editor or shows a no-rights hint. Create loads the
 * resource bundle, builds the screen, calls Init with the post and then runs the caller's
 * callback. Init must run before any click because hasRight reads the post it stores. The exit
 * button asks for confirmation, then dismisses the alliance for post 1 and leaves it for any other
 * post, and refreshes the bottom bar on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_AllianceSetting : MonoBehaviour
{
	/// <summary>
	/// Post id from Create. Post 1 also switches the exit button to dismiss.
	/// </summary>
	public int m_post;

	public static void Create(int post, Action callback)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_AllianceSetting>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate
		{
			UI_AllianceSetting uI_AllianceSetting = UIFactory.CreateGetUI<UI_AllianceSetting>(null, false);
			uI_AllianceSetting.Init(post);
			callback();
		}, resbundle: true));
	}

	private void Awake()
	{
		UIEventListener.Get(base.transform.Find("fanhui").gameObject).onClick = delegate
		{
			UITool.ReturnLastUI();
		};
		UIEventListener.Get(base.transform.Find("anniu/xiugai/anniu").gameObject).onClick = delegate
		{
			if (hasRight(1))
			{
				TypedefDB typedefDBByID = GameLocalData.GetTypedefDBByID(1);
				// Shows the cost by formatting the Consume text with the NAlliance setting value
				// joined to the localized name of typedef 1.
				UI_FleetPopup3.CreateFleetPopup3(-1L, string.Empty, 3, string.Format(GameLocalData.GetLocalText("Consume"), GameLocalData.GetSettingDBByParam("NAlliance").Value + GameLocalData.GetLocalText(typedefDBByID.Name)));
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/qizhi/anniu").gameObject).onClick = delegate
		{
			if (hasRight(2))
			{
				// Finds the flag entry whose icon matches the alliance's current icon and passes
				// its id, or 0 if none matches.
				int num = 0;
				List<AllianceIconDB> allianceIconList = GameLocalData.GetAllianceIconList();
				for (int i = 0; i < allianceIconList.Count; i++)
				{
					if (allianceIconList[i].icon == PlayerData.MyAlliance.info.icon)
					{
						num = allianceIconList[i].id;
						break;
					}
				}
				UI_AllianceSetting3.Create(1, num);
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/xuanyan/anniu").gameObject).onClick = delegate
		{
			if (hasRight(5))
			{
				UI_AllianceDeclaration.Create();
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/yuyan/anniu").gameObject).onClick = delegate
		{
			if (hasRight(3))
			{
				UI_AllianceSetting3.Create(0, PlayerData.MyAlliance.info.langtype);
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/tiaojian/anniu").gameObject).onClick = delegate
		{
			if (hasRight(6))
			{
				UI_AllianceSetChange1.Create(PlayerData.MyAlliance.info.addtype);
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/biaoqian/anniu").gameObject).onClick = delegate
		{
			if (hasRight(4))
			{
				// Opens the label picker in mode 1, so its choice is saved through the server.
				UI_AllianceSetChange2.Create(1, PlayerData.MyAlliance.info.label);
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		UIEventListener.Get(base.transform.Find("anniu/tuichu/anniu").gameObject).onClick = delegate
		{
			if (m_post == 1)
			{
				if (hasRight(11))
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(CommonPopup.PopupType.QUERY, GameLocalData.GetLocalText("isDismissAlliance"), string.Empty, delegate
					{
						StartCoroutine(NetCmd.JiesanGuild(new Action(UI_AllianceSetting.OnAllianceDismissed)));
					}));
				}
				else
				{
					UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
				}
			}
			else if (hasRight(107))
			{
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(CommonPopup.PopupType.QUERY, GameLocalData.GetLocalText("isQuitAlliance"), string.Empty, delegate
				{
					StartCoroutine(NetCmd.Leave(new Action(UI_AllianceSetting.OnAllianceLeft)));
				}));
			}
			else
			{
				UI_Tips.MessageHint(base.gameObject, GameLocalData.GetLocalText("Noright"));
			}
		};
		// This button is switched off three ways (component, visual state and collider) and its
		// group is hidden, so it can't be clicked.
		base.transform.Find("anniu/quantiyoujian/anniu").GetComponent<UIButton>().enabled = false;
		base.transform.Find("anniu/quantiyoujian/anniu").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
		base.transform.Find("anniu/quantiyoujian/anniu").GetComponent<BoxCollider>()
			.enabled = false;
		base.transform.Find("anniu/quantiyoujian").gameObject.SetActive(value: false);
	}

	private void Start()
	{
		// The back key opens the main alliance screen, whereas the return button goes to the
		// previous UI.
		UIFactory.BackKeyCallback = delegate
		{
			UI_AllianceMain.Create(null, null);
			UIFactory.DestroyUI<UI_AllianceSetting>();
		};
	}

	private void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Reads the PostDB row for m_post and scans both '|'-separated lists, Right1 and Right2,
	/// returning true on the first match. With Right1 "1|2|5" and Right2 empty, hasRight(5) is true
	/// and hasRight(3) is false. Empty lists are skipped because splitting an empty string yields
	/// one empty entry, which int.Parse would reject.
	/// </summary>
	private bool hasRight(int right)
	{
		PostDB postDBByID = GameLocalData.GetPostDBByID(m_post);
		if (postDBByID.Right1 != string.Empty)
		{
			string[] array = postDBByID.Right1.Split('|');
			foreach (string s in array)
			{
				if (int.Parse(s) == right)
				{
					return true;
				}
			}
		}
		if (postDBByID.Right2 != string.Empty)
		{
			string[] array2 = postDBByID.Right2.Split('|');
			foreach (string s2 in array2)
			{
				if (int.Parse(s2) == right)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void Init(int post)
	{
		m_post = post;
		if (post == 1)
		{
			base.transform.Find("anniu/tuichu/zhijie").GetComponent<UILabel>().text = GameLocalData.GetLocalText("dismissGuild");
		}
	}

	/// <summary>
	/// Rebuilds the bottom bar in its current mode when that mode is 0 or 2, and leaves any other
	/// mode as is. OnAllianceLeft does the same.
	/// </summary>
	private static void OnAllianceDismissed()
	{
		if (UIFactory.FindUI<UI_Bottom>().GetCurType2() == 0)
		{
			UIFactory.FindUI<UI_Bottom>().Init(0);
		}
		else if (UIFactory.FindUI<UI_Bottom>().GetCurType2() == 2)
		{
			UIFactory.FindUI<UI_Bottom>().Init(2);
		}
	}

	private static void OnAllianceLeft()
	{
		if (UIFactory.FindUI<UI_Bottom>().GetCurType2() == 0)
		{
			UIFactory.FindUI<UI_Bottom>().Init(0);
		}
		else if (UIFactory.FindUI<UI_Bottom>().GetCurType2() == 2)
		{
			UIFactory.FindUI<UI_Bottom>().Init(2);
		}
	}
}
