/*
 * Static helpers for an NGUI-based Unity interface. Many visual helpers funnel into ChangeSprIcon:
 * it looks an icon ID up in GameLocalData, swaps the sprite's atlas and name, and for animated
 * icons attaches a sprFrames counter that the RefreshSprName coroutine advances. AddLastUI and
 * ReturnLastUI form a back stack in PlayerData: the push side stores a screen's type name with
 * string parameters, and the pop side parses those parameters by position to rebuild that screen.
 * Other helpers format numbers, durations and display widths, align effect renderers and mask
 * shaders with NGUI draw calls, and play sounds. The only mutable shared state is the per-clip
 * play-time table behind the sound throttle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITool
{
	/// <summary>
	/// UI_Building1 and UI_Alliance equal the frame numbers that ReturnLastUI passes to
	/// UI_Bottom.Init for those screens (3 and 4).
	/// </summary>
	public enum UIType { UI_Building1 = 3, UI_Alliance = 4, UI_Themail = 23, UI_groupChat = 30 }

	public static T GetAssetFromDict<T>(string name) where T : UnityEngine.Object
	{
		// Forwards straight to ResourceMgr.GetRes with its flag set to true; no caching happens
		// here.
		return ResourceMgr.GetRes<T>(name, true);
	}

	public static void ReleaseAssetFromDict(List<string> resName)
	{
		// Builds a new list so the caller's list is left unchanged.
		List<string> list = new List<string>();
		for (int i = 0; i < resName.Count; i++)
		{
            // Names that already hold a "Prefabs/" or "LightMap/" segment count as full paths;
            // every other name is treated as a bare UI prefab name, so "UI_Task" becomes
            // "Prefabs/UI/UI_Task".
            if (resName[i].Contains("Prefabs/") || resName[i].Contains("LightMap/"))
            {
				list.Add(resName[i]);
			}
			else
			{
				list.Add("Prefabs/UI/" + resName[i]);
			}
			
		}
		ResourceMgr.ReleaseRes(list);
	}

	public static void DelMono(GameObject go)
	{
		// Walks the hierarchy breadth-first from go through every descendant; GetComponent returns
		// only the first MonoBehaviour on each transform, so objects carrying several keep the
		// rest, and Destroy takes effect at the end of the frame.
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(go.transform);
		while (queue.Count > 0)
		{
			Transform transform = queue.Dequeue();
			UnityEngine.Object.Destroy(transform.GetComponent<MonoBehaviour>());
			int i = 0;
			int childCount = transform.childCount;
			while (i < childCount)
			{
				queue.Enqueue(transform.GetChild(i));
				i++;
			}
		}
	}

	private static IEnumerator RefreshSprName(UISprite spr, string sprName, int maxFrame, int speed)
	{
		// Runs until the sprite is destroyed or its sprFrames component is removed; ChangeSprIcon
		// relies on removing that component to end the animation of a static icon.
		while (spr != null && spr.GetComponent<sprFrames>() != null)
		{
			// Frames are 1-based and wrap after maxFrame: with sprName "fx" and maxFrame 3 the
			// sprite shows fx1, fx2, fx3, fx1, and so on.
			if (spr.GetComponent<sprFrames>().frames > maxFrame)
			{
				spr.GetComponent<sprFrames>().frames = 1;
			}
			spr.spriteName = sprName + spr.GetComponent<sprFrames>().frames;
			spr.GetComponent<sprFrames>().frames = spr.GetComponent<sprFrames>().frames + 1;
			// Holds each frame for speed rendered frames before advancing.
			for (int i = 0; i < speed; i++)
			{
				yield return null;
			}
		}
		yield break;
	}

	public static void SetFrameByQuality(GameObject obj, int quality)
	{
		// The fourth frame object is hidden in every case. For quality 1–4, exactly one of the
		// other four frame objects is shown. Any other quality leaves those four as they were.
		// Each Find must succeed or the call throws.
		obj.transform.Find("touxiangkuang4").gameObject.SetActive(false);
		switch (quality)
		{
		case 1:
			obj.transform.Find("kuang").gameObject.SetActive(true);
			obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			break;
		case 2:
			obj.transform.Find("kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang1").gameObject.SetActive(true);
			obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			break;
		case 3:
			obj.transform.Find("kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang2").gameObject.SetActive(true);
			obj.transform.Find("touxiangkuang3").gameObject.SetActive(false);
			break;
		case 4:
			obj.transform.Find("kuang").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang1").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang2").gameObject.SetActive(false);
			obj.transform.Find("touxiangkuang3").gameObject.SetActive(true);
			break;
		}
	}

	public static void ChangeIslandIcon(UISprite spr, int lv)
	{
		// The "BuildShow" setting holds level groups split by '|' with levels split by ','. A
		// level's group position (1-based) picks the icon. With "1,2|3,4", level 3 gives num 2 and
		// icon 90001.
		string value = GameLocalData.GetSettingDBByParam("BuildShow").Value;
		string[] array = value.Split(new char[]
		{
			'|'
		});
		// A level found in no group keeps group 1. If a level appears in several groups, the last
		// one wins. int.Parse throws on any non-numeric entry.
		int num = 1;
		for (int i = 0; i < array.Length; i++)
		{
			string[] array2 = array[i].Split(new char[]
			{
				','
			});
			for (int j = 0; j < array2.Length; j++)
			{
				if (lv == int.Parse(array2[j]))
				{
					num = i + 1;
				}
			}
		}
		// Only groups 1 to 7 map to icons; a higher group number leaves the sprite unchanged.
		switch (num)
		{
		case 1:
			UITool.ChangeSprIcon(spr, 90000);
			break;
		case 2:
			UITool.ChangeSprIcon(spr, 90001);
			break;
		case 3:
			UITool.ChangeSprIcon(spr, 90002);
			break;
		case 4:
			UITool.ChangeSprIcon(spr, 90003);
			break;
		case 5:
			UITool.ChangeSprIcon(spr, 90004);
			break;
		case 6:
			UITool.ChangeSprIcon(spr, 90005);
			break;
		case 7:
			UITool.ChangeSprIcon(spr, 90006);
			break;
		}
	}

	public static void ChangeSprIcon(UISprite spr, int icon)
	{
		// IDs of zero or below, and IDs with no ResourcesDB row, leave the sprite untouched.
		if (icon <= 0)
		{
			return;
		}
		ResourcesDB iconPathByID = GameLocalData.GetIconPathByID(icon);
		if (iconPathByID == null)
		{
			return;
		}
		if (spr.spriteName != null)
		{
			// Only the part before '@' is compared with the row's base name.
			string[] array = spr.spriteName.Split(new char[]
			{
				'@'
			});
			// Icon1 is the animation frame count; 0 marks a static icon. A static icon that is
			// already shown returns early, avoiding an atlas reload.
			if (iconPathByID.Icon1 == 0)
			{
				if (array[0].Equals(iconPathByID.icon1))
				{
					return;
				}
			}
			else if (array[0].Contains(iconPathByID.icon1))
			{
				sprFrames component = spr.gameObject.GetComponent<sprFrames>();
				// StartCoroutine fails on an inactive object, so the restart is skipped while the
				// sprite is hidden.
				if (component != null && component.gameObject.activeInHierarchy)
				{
					component.StopAllCoroutines();
					component.StartCoroutine(UITool.RefreshSprName(spr, iconPathByID.icon1, iconPathByID.Icon1, iconPathByID.speed));
				}
				return;
			}
		}
		// The atlas is resolved from the row's resPath on every full switch; the sprite name must
		// exist in that atlas.
		spr.atlas = UIFactory.GetStaticObj(iconPathByID.resPath).GetComponent<UIAtlas>();
		// Turning the object off and on runs the disable and enable callbacks of the sprite and
		// its components after the atlas change.
		spr.gameObject.SetActive(false);
		spr.gameObject.SetActive(true);
		if (iconPathByID.Icon1 == 0)
		{
			sprFrames component2 = spr.gameObject.GetComponent<sprFrames>();
			if (component2 != null)
			{
				// Destroying sprFrames also ends any coroutine hosted on it, which stops an old
				// animation on this sprite.
				UnityEngine.Object.Destroy(spr.gameObject.GetComponent<sprFrames>());
			}
			spr.spriteName = iconPathByID.icon1;
		}
		else
		{
			sprFrames sprFrames = spr.gameObject.GetComponent<sprFrames>();
			if (sprFrames == null)
			{
				sprFrames = spr.gameObject.AddComponent<sprFrames>();
			}
			// The first name shown continues from the component's current counter, which starts at
			// 1 on a fresh component.
			spr.spriteName = iconPathByID.icon1 + sprFrames.frames.ToString();
			if (sprFrames != null && sprFrames.gameObject.activeInHierarchy)
			{
				sprFrames.StopAllCoroutines();
				sprFrames.StartCoroutine(UITool.RefreshSprName(spr, iconPathByID.icon1, iconPathByID.Icon1, iconPathByID.speed));
			}
		}
	}

	public static void AddBoxCollider(Transform trans)
	{
		// Bounds include children, so the collider covers the widget together with its child
		// widgets.
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans, true);
		BoxCollider boxCollider = trans.GetComponent<BoxCollider>();
		if (boxCollider == null)
		{
			boxCollider = trans.gameObject.AddComponent<BoxCollider>();
		}
		boxCollider.size = new Vector3(bounds.size.x, bounds.size.y, 1f);
		UIWidget component = trans.GetComponent<UIWidget>();
		if (component != null)
		{
			// Offsets the center so the collider covers the widget's area when the pivot is not at
			// its middle. A TopLeft pivot with 100x40 bounds gives center (50, -20, 0). Center and
			// any unlisted pivot keep the existing center, which is zero on a freshly added
			// collider.
			switch (component.pivot)
			{
			case UIWidget.Pivot.Top:
				boxCollider.center = new Vector3(0f, -bounds.size.y / 2f, 0f);
				break;
			case UIWidget.Pivot.TopLeft:
				boxCollider.center = new Vector3(bounds.size.x / 2f, -bounds.size.y / 2f, 0f);
				break;
			case UIWidget.Pivot.Right:
				boxCollider.center = new Vector3(-bounds.size.x / 2f, 0f, 0f);
				break;
			case UIWidget.Pivot.Left:
				boxCollider.center = new Vector3(bounds.size.x / 2f, 0f, 0f);
				break;
			case UIWidget.Pivot.TopRight:
				boxCollider.center = new Vector3(-bounds.size.x / 2f, -bounds.size.y / 2f, 0f);
				break;
			case UIWidget.Pivot.BottomRight:
				boxCollider.center = new Vector3(-bounds.size.x / 2f, bounds.size.y / 2f, 0f);
				break;
			case UIWidget.Pivot.Bottom:
				boxCollider.center = new Vector3(0f, bounds.size.y / 2f, 0f);
				break;
			case UIWidget.Pivot.BottomLeft:
				boxCollider.center = new Vector3(bounds.size.x / 2f, bounds.size.y / 2f, 0f);
				break;
			}
		}
	}

	public static void ReturnLastUI(Action callback = null)
	{
		// Pops the most recent entry pushed by AddLastUI; the name must match one of the case
		// strings below, or nothing happens.
		string item = PlayerData.UIStackPOP();
		// The parameters are strings stored by the push side in a fixed order per screen. Each
		// case reads them by index, so changing the push order breaks the matching case here.
		// Parsing happens in the callbacks passed to Init, not here.
		List<string> valueList = PlayerData.UIStackValue(item);
		string text = item;
		if (text != null)
		{
			switch (text)
			{
			case "UI_Building1":
				UIFactory.FindUI<UI_Bottom>().Init(3, delegate
				{
					// The stored pair is parsed in order and passed to refreshListButtonLine.
					UIFactory.FindUI<UI_Building1>().refreshListButtonLine(int.Parse(valueList[0]), int.Parse(valueList[1]));
				});
				return;
			case "UI_Main_New":
				UIFactory.FindUI<UI_Bottom>().Init(0, null);
				return;
			case "UI_FleetMain":
				UIFactory.FindUI<UI_Bottom>().Init(1, null);
				return;
			case "UI_CaptainList":
				UIFactory.FindUI<UI_Bottom>().Init(18, delegate
				{
					UIFactory.FindUI<UI_CaptainList>().Init(UI_CaptainList.CreateData(), int.Parse(valueList[0]));
				});
				return;
			case "UI_CaptainProtecter":
				UIFactory.FindUI<UI_Bottom>().Init(19, delegate
				{
					UIFactory.FindUI<UI_CaptainProtecter>().Init(UI_CaptainProtecter.CreateData(), int.Parse(valueList[0]));
				});
				return;
			case "UI_Task":
				UIFactory.FindUI<UI_Bottom>().Init(14, delegate
				{
				});
				return;
			case "UI_ExpeditionMain":
				UIFactory.FindUI<UI_Bottom>().Init(2, null);
				return;
			case "UI_AllianceRank":
				UIFactory.FindUI<UI_Bottom>().Init(4, delegate
				{
					// The ranking list is recreated only while the player has no alliance info.
					if (PlayerData.MyAlliance.info == null)
					{
						UI_AllianceRank.CreateData(int.Parse(valueList[0]), int.Parse(valueList[1]), float.Parse(valueList[2]), float.Parse(valueList[3]), delegate
						{
							UIFactory.FindUI<UI_Bottom>().closeCurFrame(4);
						});
					}
				});
				return;
			case "UI_AllianceMain":
				UIFactory.FindUI<UI_Bottom>().Init(4, null);
				return;
			case "UI_AllianceHelp":
				UIFactory.FindUI<UI_Bottom>().Init(27, null);
				return;
			case "UI_MailMain":
				UIFactory.FindUI<UI_Bottom>().Init(9, delegate
				{
					UI_MailMain mailMain = UIFactory.FindUI<UI_MailMain>();
					if (mailMain != null)
					{
						mailMain.Init(UI_MailMain.GetMailData(int.Parse(valueList[0]), int.Parse(valueList[1]), int.Parse(valueList[2])), int.Parse(valueList[1]), int.Parse(valueList[2]), float.Parse(valueList[3]), float.Parse(valueList[4]));
					}
				});
				return;
			case "UI_AllianceOtherInfo":
			{
				// These five parameters are handed to UI_Bottom before Init, in their stored
				// order, rather than parsed here.
				UI_Bottom uI_Bottom = UIFactory.FindUI<UI_Bottom>();
				uI_Bottom.AddInitParam(valueList[0]);
				uI_Bottom.AddInitParam(valueList[1]);
				uI_Bottom.AddInitParam(valueList[2]);
				uI_Bottom.AddInitParam(valueList[3]);
				uI_Bottom.AddInitParam(valueList[4]);
				uI_Bottom.Init(29, null);
				return;
			}
			case "UI_AllianceMember":
				UIFactory.FindUI<UI_Bottom>().Init(26, delegate
				{
					UI_AllianceMember.Create(int.Parse(valueList[1]), int.Parse(valueList[0]), float.Parse(valueList[2]), float.Parse(valueList[3]), delegate
					{
						UIFactory.FindUI<UI_Bottom>().closeCurFrame(26);
					}, float.Parse(valueList[4]));
				});
				return;
			case "UI_Friend":
				// Reopens directly without going through UI_Bottom.
				UI_Friend.Create(int.Parse(valueList[0]), int.Parse(valueList[1]), float.Parse(valueList[2]), float.Parse(valueList[3]));
				return;
			case "UI_MainChat":
				UIFactory.FindUI<UI_Bottom>().Init(15, delegate
				{
					UI_MainChat.CreateFrame(1, ServerData.SystemTime, int.Parse(valueList[0]), delegate
					{
						UIFactory.FindUI<UI_Bottom>().closeCurFrame(15);
					});
				});
				return;
			case "UI_FactoryUnlock":
				UIFactory.FindUI<UI_Bottom>().Init(6, delegate
				{
					UI_Factory01 factory = UIFactory.FindUI<UI_Factory01>();
					// This entry needs at least twelve values. Index 1 is the recipe ID and the
					// others feed the factory list in a shuffled order: 2, 9, 3, 4, then 5–8 as
					// floats, then 10 and 11.
					factory.Init(UI_Factory01.CreateData(), int.Parse(valueList[2]), int.Parse(valueList[9]), int.Parse(valueList[3]), int.Parse(valueList[4]), float.Parse(valueList[5]), float.Parse(valueList[6]), float.Parse(valueList[7]), float.Parse(valueList[8]), int.Parse(valueList[10]), int.Parse(valueList[11]));
					string unlockName = string.Empty;
					PartRecipeDB recipe = GameLocalData.GetPartRecipeDBByID(int.Parse(valueList[1]));
					// WorkShop 1 recipes append the unit's position text to the name.
					if (recipe.WorkShop == 1)
					{
						UnitsDB unit = GameLocalData.GetUnitsDBByID(recipe.ItemId);
						unlockName = GameLocalData.GetLocalText(recipe.Name) + "(" + unit.UnitPosition + ")";
					}
					else
					{
						unlockName = GameLocalData.GetLocalText(recipe.Name);
					}
					UI_FactoryUnlock.Crefate(recipe.WorkShop, recipe.Id, unlockName);
				});
				return;
			case "UI_Factory01":
				UIFactory.FindUI<UI_Bottom>().Init(6, delegate
				{
					UI_Factory01 factory = UIFactory.FindUI<UI_Factory01>();
					// Same factory restore as the unlock case with the indices shifted down by
					// two: nine values, and 0 in the last argument.
					factory.Init(UI_Factory01.CreateData(), int.Parse(valueList[0]), int.Parse(valueList[7]), int.Parse(valueList[1]), int.Parse(valueList[2]), float.Parse(valueList[3]), float.Parse(valueList[4]), float.Parse(valueList[5]), float.Parse(valueList[6]), int.Parse(valueList[8]), 0);
				});
				return;
			case "UI_FactoryDetail":
				UI_FactoryDetail.Create(int.Parse(valueList[0]));
				return;
			case "UI_CaptainEnhance":
				UI_CaptainEnhance.CreateCaptainEnhance(long.Parse(valueList[0]));
				return;
			case "UI_MainPop1":
				UIFactory.FindUI<UI_Bottom>().Init(10, null);
				return;
			case "UI_Rank":
				UIFactory.FindUI<UI_Bottom>().Init(22, delegate
				{
					// Keeps the current x of the scroll position and clip and restores only the
					// stored y values from indices 3 and 4.
					UI_Rank rank = UIFactory.CreateGetUI<UI_Rank>(null, false);
					Vector3 rankScPos = new Vector3(rank.m_Sc.x, float.Parse(valueList[3]), 0f);
					Vector2 rankScClip = new Vector2(rank.m_ScClip.x, float.Parse(valueList[4]));
					rank.Init(UI_Rank.s_LastData, int.Parse(valueList[0]), int.Parse(valueList[1]), int.Parse(valueList[2]), rankScPos, rankScClip);
				});
				return;
			case "UI_Rank1":
				UIFactory.FindUI<UI_Bottom>().Init(22, null);
				return;
			case "UI_Rank2":
			{
				// The scroll values are parsed immediately, while the tab index in valueList[0] is
				// parsed inside the callback and also picks the PlayerData.Paihangbang entry.
				Vector3 _scPos = new Vector3(0f, float.Parse(valueList[1]), 0f);
				Vector2 _scClip = new Vector2(0f, float.Parse(valueList[2]));
				UIFactory.FindUI<UI_Bottom>().Init(25, delegate
				{
					UIFactory.FindUI<UI_Rank2>().init(int.Parse(valueList[0]), PlayerData.Paihangbang[int.Parse(valueList[0])], _scPos, _scClip);
				});
				return;
			}
			case "UI_SevenDayActivty":
				UIFactory.FindUI<UI_Bottom>().Init(31, null);
				return;
			case "UI_Tech_New":
				UIFactory.FindUI<UI_Bottom>().Init(5, null);
				return;
			case "UI_GONGYEKEji":
				UIFactory.FindUI<UI_Bottom>().Init(35, null);
				return;
			case "UI_FYKeji":
				UIFactory.FindUI<UI_Bottom>().Init(33, null);
				return;
			}
		}
	}

	public static void AddLastUI<T>(List<string> valueList = null) where T : MonoBehaviour
	{
		// Uses the bare class name as the stack key, so it must equal a case label in ReturnLastUI
		// for the screen to be restorable.
		string name = typeof(T).Name;
		PlayerData.UIStackPush(name, valueList);
	}

	public static void ActionSprHelper(UISprite spr, int action)
	{
		// Action codes 0–16 map to icons. Codes 10, 12 and any other value leave the sprite
		// unchanged. Codes 11 and 14 share 40136, and codes 4 and 15 share 40137.
		switch (action)
		{
		case 0:
			UITool.ChangeSprIcon(spr, 40135);
			break;
		case 1:
			UITool.ChangeSprIcon(spr, 40131);
			break;
		case 2:
			UITool.ChangeSprIcon(spr, 40139);
			break;
		case 3:
			UITool.ChangeSprIcon(spr, 40132);
			break;
		case 4:
			UITool.ChangeSprIcon(spr, 40137);
			break;
		case 5:
			UITool.ChangeSprIcon(spr, 40144);
			break;
		case 6:
			UITool.ChangeSprIcon(spr, 40142);
			break;
		case 7:
			UITool.ChangeSprIcon(spr, 40141);
			break;
		case 8:
			UITool.ChangeSprIcon(spr, 40143);
			break;
		case 9:
			UITool.ChangeSprIcon(spr, 40130);
			break;
		case 10:
			break;
		case 11:
			UITool.ChangeSprIcon(spr, 40136);
			break;
		case 12:
			break;
		case 13:
			UITool.ChangeSprIcon(spr, 40134);
			break;
		case 14:
			UITool.ChangeSprIcon(spr, 40136);
			break;
		case 15:
			UITool.ChangeSprIcon(spr, 40137);
			break;
		case 16:
			UITool.ChangeSprIcon(spr, 40138);
			break;
		default:
			return;
		}
	}

	public static void ActionLabelHelper(UILabel lbl, int action)
	{
		// Uses the same action codes as ActionSprHelper. Codes 11 and 14 both show "Detail". Codes
		// outside 0–16 leave the label text unchanged.
		switch (action)
		{
		case 0:
			lbl.text = GameLocalData.GetLocalText("jinru");
			break;
		case 1:
			lbl.text = GameLocalData.GetLocalText("Collect");
			break;
		case 2:
			lbl.text = GameLocalData.GetLocalText("Occupy");
			break;
		case 3:
			lbl.text = GameLocalData.GetLocalText("Attack");
			break;
		case 4:
			lbl.text = GameLocalData.GetLocalText("Help");
			break;
		case 5:
			lbl.text = GameLocalData.GetLocalText("Transport");
			break;
		case 6:
			lbl.text = GameLocalData.GetLocalText("Recycle");
			break;
		case 7:
			lbl.text = GameLocalData.GetLocalText("Spy");
			break;
		case 8:
			lbl.text = GameLocalData.GetLocalText("Dispatch");
			break;
		case 9:
			lbl.text = GameLocalData.GetLocalText("Move");
			break;
		case 10:
			lbl.text = GameLocalData.GetLocalText("Explore");
			break;
		case 11:
			lbl.text = GameLocalData.GetLocalText("Detail");
			break;
		case 12:
			lbl.text = GameLocalData.GetLocalText("Forgive");
			break;
		case 13:
			lbl.text = GameLocalData.GetLocalText("Assemble2");
			break;
		case 14:
			lbl.text = GameLocalData.GetLocalText("Detail");
			break;
		case 15:
			lbl.text = GameLocalData.GetLocalText("zengyuan");
			break;
		case 16:
			lbl.text = GameLocalData.GetLocalText("zengyi");
			break;
		}
	}

	public static Camera GetUICamera()
	{
		// Relies on a camera object at the path "UI Root/Camera"; without it the call throws.
		return GameObject.Find("UI Root/Camera").GetComponent<Camera>();
	}

	public static string ChangeNumToStr(long num)
	{
		string text = string.Empty;
		// Thresholds are strict, so exactly 1000 prints "1000" and exactly 1,000,000 prints
		// "1000.00K". 1500 gives "1.50K". Negative values always fall through to the plain form.
		if (num > 1000000000000L)
		{
			// The value is converted to float before dividing, so very large counts lose low
			// digits before the two decimals are printed.
			float num2 = (float)num * 1f / 1E+12f;
			text = num2.ToString("0.00") + "T";
		}
		else if (num > 1000000000L)
		{
			float num3 = (float)num * 1f / 1E+09f;
			text = num3.ToString("0.00") + "B";
		}
		else if (num > 1000000L)
		{
			float num4 = (float)num * 1f / 1E+06f;
			text = num4.ToString("0.00") + "M";
		}
		else if (num > 1000L)
		{
			text = ((float)num * 1f / 1000f).ToString("0.00") + "K";
		}
		else
		{
			text = num.ToString();
		}
		return text;
	}

	public static string ChangeSecToTime(int sec)
	{
		string text = string.Empty;
		// 90061 gives "1d 01:01:01" and 3661 gives "01:01:01". Because the checks are strict,
		// exactly 3600 falls to the minutes branch as "60:00", and exactly 86400 prints
		// "24:00:00".
		if (sec > 86400)
		{
			text = string.Concat(new object[]
			{
				sec / 86400,
				"d ",
				(sec / 3600 % 24).ToString("00"),
				":",
				(sec / 60 % 60).ToString("00"),
				":",
				(sec % 60).ToString("00")
			});
		}
		else if (sec > 3600)
		{
			text = (sec / 3600).ToString("00") + ":" + (sec / 60 % 60).ToString("00") + ":" + (sec % 60).ToString("00");
		}
		else if (sec > 60)
		{
			int num = sec / 60;
			text = num.ToString("00") + ":" + (sec % 60).ToString("00");
		}
		else
		{
			// Sixty seconds and below use the localized "Sceond" format string, with sec as its
			// {0} argument.
			text = string.Format(GameLocalData.GetLocalText("Sceond"), sec);
		}
		return text;
	}

	public static string ChangeSecToTime2(int sec)
	{
		string text = string.Empty;
		if (sec > 86400)
		{
			// Unlike ChangeSecToTime, the day form drops the remainder: 90061 gives "1d ".
			text = sec / 86400 + "d ";
		}
		else if (sec > 3600)
		{
			text = (sec / 3600).ToString("00") + ":" + (sec / 60 % 60).ToString("00") + ":" + (sec % 60).ToString("00");
		}
		else if (sec > 60)
		{
			int num = sec / 60;
			text = num.ToString("00") + ":" + (sec % 60).ToString("00");
		}
		else
		{
			text = string.Format(GameLocalData.GetLocalText("Sceond"), sec);
		}
		return text;
	}

	public static void ResAddAnim(UISprite spr, int addNum)
	{
		// The floating "+N" label is a new object placed beside the sprite under its parent. Its
		// depth is one above the sprite, so it draws on top.
		GameObject gameObject = new GameObject();
		UILabel uILabel = gameObject.AddComponent<UILabel>();
		uILabel.transform.parent = spr.transform.parent;
		uILabel.transform.localScale = new Vector3(1f, 1f, 1f);
		uILabel.depth = spr.depth + 1;
		uILabel.pivot = UIWidget.Pivot.Left;
		uILabel.text = "+" + addNum.ToString();
		uILabel.effectStyle = UILabel.Effect.Outline;
		uILabel.effectDistance = new Vector2(1f, 1f);
		// Starts 20 units below and moves toward (0,0,0) while fading over 1.5 seconds. The
		// label's own sequence destroys it after the same 1.5 seconds.
		uILabel.transform.localPosition = new Vector3(0f, -20f, 0f);
		iAction.AddAction(gameObject, new ActionMoveTo(1.5f, new Vector3(0f, 0f, 0f)));
		iAction.AddAction(gameObject, new ActionFadeOutNGUI(1.5f, -1f));
		ActionBase[] sequence = new ActionBase[2];
		sequence[0] = new ActionInterval(1.5f);
		sequence[1] = new ActionCallback(new Action_CallbackO(delegate(UnityEngine.Object obj)
		{
			UnityEngine.Object.Destroy((GameObject)obj);
		}), null);
		iAction.AddAction(gameObject, new ActionSequence(sequence));
		// Five back-to-back 0.3 second scale pulses on the sprite, together matching the label's
		// 1.5 second life.
		iAction.AddAction(spr.gameObject, new ActionSequence(new ActionBase[]
		{
			new ActionBezierScaleTo(0.3f, new Vector3(1f, 1f, 1f), new Vector3(1.3f, 1.3f, 1f), new Vector3(1f, 1f, 1f)),
			new ActionBezierScaleTo(0.3f, new Vector3(1f, 1f, 1f), new Vector3(1.3f, 1.3f, 1f), new Vector3(1f, 1f, 1f)),
			new ActionBezierScaleTo(0.3f, new Vector3(1f, 1f, 1f), new Vector3(1.3f, 1.3f, 1f), new Vector3(1f, 1f, 1f)),
			new ActionBezierScaleTo(0.3f, new Vector3(1f, 1f, 1f), new Vector3(1.3f, 1.3f, 1f), new Vector3(1f, 1f, 1f)),
			new ActionBezierScaleTo(0.3f, new Vector3(1f, 1f, 1f), new Vector3(1.3f, 1.3f, 1f), new Vector3(1f, 1f, 1f))
		}));
	}

	public static int GetObjRenderQueue(GameObject go)
	{
		UIPanel uIPanel = null;
		Transform transform = go.transform;
		// Walks up from go to the nearest ancestor (or go itself) that has a UIPanel.
		while (transform != null)
		{
			if (transform.GetComponent<UIPanel>() != null)
			{
				break;
			}
			transform = transform.parent;
		}
		if (transform != null)
		{
			uIPanel = transform.GetComponent<UIPanel>();
			UIWidget uIWidget = go.GetComponent<UIWidget>();
			if (uIWidget == null)
			{
				// A UIWidget is added to go when missing so the panel can be asked for its draw
				// call; the added component stays on the object.
				uIWidget = go.AddComponent<UIWidget>();
			}
			UIDrawCall uIDrawCall = uIPanel.FindDrawCall(uIWidget);
			int result = 0;
			if (uIDrawCall != null)
			{
				result = uIDrawCall.renderQueue;
			}
			else
			{
				Debug.LogError(go.name);
				// With no draw call found the object's name is logged and a fixed fallback queue
				// is returned.
				result = 3010;
			}
			return result;
		}
		// -1 means no UIPanel exists above go.
		return -1;
	}

	public static void SetRenderQueue(GameObject p, GameObject go, bool up = true)
	{
		Renderer[] componentsInChildren = go.GetComponentsInChildren<Renderer>(true);
		int objRenderQueue = UITool.GetObjRenderQueue(p);
		Renderer[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Renderer renderer = array[i];
			// Setting a renderer's name renames its GameObject, so every renderer object is
			// labelled with the queue it was given.
			renderer.name = objRenderQueue.ToString();
			// Reassigns the shader found by its own name before the queue is set.
			renderer.sharedMaterial.shader = Shader.Find(renderer.sharedMaterial.shader.name);
			if (up)
			{
				// sharedMaterial is changed, so every renderer using the same material gets the
				// new queue. up places effects one queue above the panel's draw call, otherwise
				// one below. If p has no panel the base is -1.
				renderer.sharedMaterial.renderQueue = objRenderQueue + 1;
			}
			else
			{
				renderer.sharedMaterial.renderQueue = objRenderQueue - 1;
			}
		}
	}

	public static void SetSpriteMask2(UISprite uiSprite, string name, int icon)
	{
		// If ChangeSprIcon leaves the sprite name unchanged, the existing mask setup is kept and
		// nothing below runs.
		string spriteName = uiSprite.spriteName;
		UITool.ChangeSprIcon(uiSprite, icon);
		if (spriteName == uiSprite.spriteName)
		{
			return;
		}
		Transform transform = uiSprite.transform.Find(name);
		UIAtlas component = UIFactory.GetStaticObj("Mask_Atlas").GetComponent<UIAtlas>();
		Shader shader = component.spriteMaterial.shader;
		UIAtlas uIAtlas;
		if (transform != null)
		{
			uIAtlas = transform.GetComponent<UIAtlas>();
		}
		else
		{
			uIAtlas = (UnityEngine.Object.Instantiate(uiSprite.atlas) as UIAtlas);
		}
		uIAtlas.transform.parent = uiSprite.gameObject.transform;
		uIAtlas.name = name;
		uiSprite.atlas = uIAtlas;
		// The sprite gets its own material copy using the mask atlas's shader, so the mask values
		// set below do not touch other sprites of the original atlas.
		uIAtlas.spriteMaterial = (UnityEngine.Object.Instantiate(uiSprite.material) as Material);
		uIAtlas.spriteMaterial.shader = shader;
		float num = 0f;
		float num2 = 0f;
		float num3 = 1f;
		float num4 = 1f;
		UISpriteData sprite = uIAtlas.GetSprite(uiSprite.spriteName);
		UISpriteData sprite2 = component.GetSprite(name);
		// u/v here are texture-space edges. NGUI y counts from the top, hence 1 - y/height. The
		// values solve (uv + offset) * scale = mask uv at both edges of the sprite. Example: a
		// sprite spanning u 0–0.25 of a 256-wide texture and a mask filling a 128-wide texture
		// give offset 0 and scale 4, so u 0.25 maps to 1. When the sprite is missing, the identity
		// factor (0, 0, 1, 1) is sent.
		if (sprite != null)
		{
			float num5 = (float)sprite.x / (float)uIAtlas.texture.width;
			float num6 = (float)(sprite.x + sprite.width) / (float)uIAtlas.texture.width;
			float num7 = 1f - (float)sprite.y / (float)uIAtlas.texture.height;
			float num8 = 1f - (float)(sprite.y + sprite.height) / (float)uIAtlas.texture.height;
			float num9 = (float)sprite2.x / (float)component.texture.width;
			float num10 = (float)(sprite2.x + sprite2.width) / (float)component.texture.width;
			float num11 = 1f - (float)sprite2.y / (float)component.texture.height;
			float num12 = 1f - (float)(sprite2.y + sprite2.height) / (float)component.texture.height;
			num = (num6 * num9 - num10 * num5) / (num10 - num9);
			num2 = (num7 * num12 - num11 * num8) / (num11 - num12);
			num3 = (float)sprite2.width * (float)uIAtlas.texture.width / sprite.width / (float)component.texture.width;
			num4 = (float)sprite2.height * (float)uIAtlas.texture.height / sprite.height / (float)component.texture.height;
		}
		uiSprite.material.SetVector("_MaskFactor", new Vector4(num, num2, num3, num4));
		uiSprite.material.SetTexture("_MaskTex", component.spriteMaterial.mainTexture);
	}

	public static void SetSpriteMask(UISprite uiSprite, string name, UIAtlas atlasMask)
	{
		// Destroy runs only at the end of the frame, so the doomed child is renamed at once; a
		// later Find for this name in the same frame then skips it.
		if (uiSprite.transform.Find(name) != null)
		{
			UnityEngine.Object.Destroy(uiSprite.transform.Find(name).gameObject);
			uiSprite.transform.Find(name).name = "del";
		}
		Shader shader = atlasMask.spriteMaterial.shader;
		// Unlike SetSpriteMask2, a fresh atlas copy is always made, from whatever atlas the sprite
		// currently uses. The mask atlas is supplied by the caller.
		UIAtlas uIAtlas = UnityEngine.Object.Instantiate(uiSprite.atlas) as UIAtlas;
		uIAtlas.transform.parent = uiSprite.gameObject.transform;
		uIAtlas.name = name;
		uiSprite.atlas = uIAtlas;
		uIAtlas.spriteMaterial = (UnityEngine.Object.Instantiate(uiSprite.material) as Material);
		uIAtlas.spriteMaterial.shader = shader;
		float num = 0f;
		float num2 = 0f;
		float num3 = 1f;
		float num4 = 1f;
		UISpriteData sprite = uIAtlas.GetSprite(uiSprite.spriteName);
		UISpriteData sprite2 = atlasMask.GetSprite(name);
		if (sprite != null)
		{
			float num5 = (float)sprite.x / (float)uIAtlas.texture.width;
			float num6 = (float)(sprite.x + sprite.width) / (float)uIAtlas.texture.width;
			float num7 = 1f - (float)sprite.y / (float)uIAtlas.texture.height;
			float num8 = 1f - (float)(sprite.y + sprite.height) / (float)uIAtlas.texture.height;
			float num9 = (float)sprite2.x / (float)atlasMask.texture.width;
			float num10 = (float)(sprite2.x + sprite2.width) / (float)atlasMask.texture.width;
			float num11 = 1f - (float)sprite2.y / (float)atlasMask.texture.height;
			float num12 = 1f - (float)(sprite2.y + sprite2.height) / (float)atlasMask.texture.height;
			// Same edge-mapping math as SetSpriteMask2, measured against the given mask atlas.
			num = (num6 * num9 - num10 * num5) / (num10 - num9);
			num2 = (num7 * num12 - num11 * num8) / (num11 - num12);
			num3 = (float)sprite2.width * (float)uIAtlas.texture.width / sprite.width / (float)atlasMask.texture.width;
			num4 = (float)sprite2.height * (float)uIAtlas.texture.height / sprite.height / (float)atlasMask.texture.height;
		}
		uiSprite.material.SetVector("_MaskFactor", new Vector4(num, num2, num3, num4));
		uiSprite.material.SetTexture("_MaskTex", atlasMask.spriteMaterial.mainTexture);
	}

	public static string SetTextColorByQuailty(string txt, int q)
	{
		// Wraps text in an NGUI color tag for qualities 1–5; any other quality returns the text
		// untagged.
		switch (q)
		{
		case 1:
			return "[ffffff]" + txt + "[-]";
		case 2:
			return "[6895fb]" + txt + "[-]";
		case 3:
			return "[cf3bff]" + txt + "[-]";
		case 4:
			return "[ff3b3b]" + txt + "[-]";
		case 5:
			return "[ffde00]" + txt + "[-]";
		default:
			return txt;
		}
	}

	public static void SetLblColorByQuailty(UILabel lbl, int q)
	{
		// Uses the same five colors as SetTextColorByQuailty as float channels, so 104/255 matches
		// hex 68. Other qualities keep the label's color.
		switch (q)
		{
		case 1:
			lbl.color = new Color(1f, 1f, 1f);
			break;
		case 2:
			lbl.color = new Color(104f / 255f, 149f / 255f, 251f / 255f);
			break;
		case 3:
			lbl.color = new Color(207f / 255f, 59f / 255f, 1f);
			break;
		case 4:
			lbl.color = new Color(1f, 59f / 255f, 59f / 255f);
			break;
		case 5:
			lbl.color = new Color(1f, 222f / 255f, 0f);
			break;
		}
	}

	public static void CreateAnim(Transform p, string animName, int sec = -1, Action callback = null, bool isInitPos = true, bool up = true, int layer = 5)
	{
		// A child already named animName means the effect is present, so repeated calls never
		// stack duplicates.
		if (p.Find(animName) != null)
		{
			return;
		}
		// Coroutines cannot start on an inactive object, so nothing is created while the parent is
		// hidden.
		if (!p.gameObject.activeInHierarchy)
		{
			return;
		}
		// Coroutines run on the parent's first MonoBehaviour when there is one, so destroying that
		// object also cancels the pending render queue update and the timed destroy.
		MonoBehaviour monoBehaviour = p.gameObject.GetComponent<MonoBehaviour>();
		if (monoBehaviour == null)
		{
			monoBehaviour = CoroutineHost.GetCoroutineHost();
		}
		GameObject gameObject = ResourceMgr.CreateObject(UIFactory.GetStaticObj(animName), animName, p.gameObject, isInitPos);
		gameObject.SetActive(true);
		// The queue is applied two frames later by _SetRenderQueue. This gives the panel time to
		// build the draw call GetObjRenderQueue reads; without one it falls back and logs an
		// error.
		monoBehaviour.StartCoroutine(UITool._SetRenderQueue(p.gameObject, gameObject, up));
		UICommon.SetLayerWithChild(gameObject, layer);
		// A positive sec destroys the effect after that many seconds; the default -1 keeps it
		// until removed elsewhere.
		if (sec > 0)
		{
			monoBehaviour.StartCoroutine(UITool.destoryAnim(gameObject, sec));
		}
		if (callback != null)
		{
			// The callback runs right after creation, not when the animation or its timer ends.
			callback();
		}
	}

	private static IEnumerator _SetRenderQueue(GameObject p, GameObject go, bool up = true)
	{
		yield return null;
		yield return null;
		UITool.SetRenderQueue(p, go, up);
		yield break;
	}

	private static IEnumerator destoryAnim(GameObject obj, int sec)
	{
		yield return new WaitForSeconds((float)sec);
		UnityEngine.Object.Destroy(obj);
		yield break;
	}

	public static void PlayBgm(string name, bool isloop = true)
	{
		// Turning the music setting off only blocks new tracks here; a track already playing is
		// not stopped.
		if (!PlayerData.gameSetting.gameBgm)
		{
			return;
		}
		AudioSource audioSourceBGM = CoroutineHost.GetCoroutineHost().AudioSourceBGM;
		if (audioSourceBGM != null)
		{
			// Clips load from m_BgmPrefabPath plus the name, replacing whatever clip the shared
			// source held.
			audioSourceBGM.clip = ResourceMgr.GetRes<AudioClip>(UITool.m_BgmPrefabPath + name, true);
			audioSourceBGM.loop = isloop;
			audioSourceBGM.volume = 100f;
			audioSourceBGM.Play();
		}
	}

	public static void PlaySound(string fileName, float delay)
	{
		if (!PlayerData.gameSetting.gameSe)
		{
			return;
		}
		// A zero or negative delay plays at once; otherwise the sound is scheduled on the
		// coroutine host's object. The delayed call does not recheck the sound setting when it
		// fires.
		if (delay <= 0f)
		{
			UITool.PlaySound(fileName);
			return;
		}
		iAction.AddAction(CoroutineHost.GetCoroutineHost().gameObject, new ActionSequence(new ActionBase[]
		{
			new ActionInterval(delay),
			new ActionCallback(new Action_Callback(delegate
			{
				UITool.PlaySound(fileName);
			}))
		}));
	}

	public static void PlaySound(string fileName)
	{
		if (string.IsNullOrEmpty(fileName))
		{
			return;
		}
		AudioSource audioSourceSE = CoroutineHost.GetCoroutineHost().AudioSourceSE;
		if (audioSourceSE != null)
		{
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			float num = 0f;
			if (UITool.m_SePlayTime.ContainsKey(fileName))
			{
				num = UITool.m_SePlayTime[fileName];
			}
			// Drops repeats of the same clip within 0.05 s of real time. A click at 10.00 plays,
			// and one at 10.03 is ignored. Before any play the stored time is 0, so a clip
			// requested in the first 0.05 s after startup is skipped too.
			if (realtimeSinceStartup - num < 0.05f)
			{
				return;
			}
			// The time is stored before loading, and one entry per distinct file name stays in the
			// table.
			UITool.m_SePlayTime[fileName] = realtimeSinceStartup;
			AudioClip res = ResourceMgr.GetRes<AudioClip>(UITool.m_SoundPrefabPath + fileName, true);
			audioSourceSE.volume = 100f;
			// PlayOneShot lets several effects overlap on the single shared source.
			audioSourceSE.PlayOneShot(res);
		}
	}

	public static int caluStrLen(string str)
	{
		int num = 0;
		for (int i = 0; i < str.Length; i++)
		{
			// Characters in U+4E00–U+9FA5, the CJK unified ideographs, count as width 2 and
			// everything else as 1, so "ab中" measures 4.
			if (str[i] >= '\u4e00' && str[i] <= '\u9fa5')
			{
				num += 2;
			}
			else
			{
				num++;
			}
		}
		return num;
	}

	public static string subStrLen(string str, int len2)
	{
		int num = 0;
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] >= '\u4e00' && str[i] <= '\u9fa5')
			{
				num += 2;
			}
			else
			{
				num++;
			}
			// Returns the shortest prefix whose width reaches len2, which can exceed len2 by one
			// when it ends on a wide character. With "ab中文" and len2 3 the result is "ab中", width
			// 4. len2 of 0 or less still returns the first character. A string too narrow comes
			// back whole.
			if (len2 <= num)
			{
				return str.Substring(0, i + 1);
			}
		}
		return str;
	}

	public static void UIPopUp(GameObject gameObject)
	{
		// Starts one scale pulse on the object through iAction, using 1.1 and 1 as the two scale
		// points.
		iAction.AddAction(gameObject, new ActionBezierScaleTo(0.2f, new Vector3(1.1f, 1.1f, 1f), new Vector3(1f, 1f, 1f)));
	}

	public static void ChangeSmallKuang(UISprite spr, int quailty)
	{
		// Qualities 1–5 pick one icon each; any other value leaves the sprite as it is.
		// ChangeKuang and ChangeXunzhang follow the same pattern with their own ID ranges.
		switch (quailty)
		{
		case 1:
			UITool.ChangeSprIcon(spr, 50053);
			break;
		case 2:
			UITool.ChangeSprIcon(spr, 50054);
			break;
		case 3:
			UITool.ChangeSprIcon(spr, 50055);
			break;
		case 4:
			UITool.ChangeSprIcon(spr, 50056);
			break;
		case 5:
			UITool.ChangeSprIcon(spr, 50057);
			break;
		}
	}

	public static void ChangeKuang(UISprite spr, int quailty)
	{
		switch (quailty)
		{
		case 1:
			UITool.ChangeSprIcon(spr, 50043);
			break;
		case 2:
			UITool.ChangeSprIcon(spr, 50044);
			break;
		case 3:
			UITool.ChangeSprIcon(spr, 50045);
			break;
		case 4:
			UITool.ChangeSprIcon(spr, 50046);
			break;
		case 5:
			UITool.ChangeSprIcon(spr, 50047);
			break;
		}
	}

	public static void ChangeXunzhang(UISprite spr, int quailty)
	{
		switch (quailty)
		{
		case 1:
			UITool.ChangeSprIcon(spr, 50048);
			break;
		case 2:
			UITool.ChangeSprIcon(spr, 50049);
			break;
		case 3:
			UITool.ChangeSprIcon(spr, 50050);
			break;
		case 4:
			UITool.ChangeSprIcon(spr, 50051);
			break;
		case 5:
			UITool.ChangeSprIcon(spr, 50052);
			break;
		}
	}

	/// <summary>
	/// Prefix prepended to every sound effect name before loading through ResourceMgr.
	/// </summary>
	public static string m_SoundPrefabPath = "SE/";

	/// <summary>
	/// Prefix prepended to every background music name in PlayBgm.
	/// </summary>
	public static string m_BgmPrefabPath = "BGM/";

	/// <summary>
	/// Last real-time play per sound file name, read and written only by PlaySound's repeat
	/// throttle.
	/// </summary>
	private static SortedDictionary<string, float> m_SePlayTime = new SortedDictionary<string, float>();

	/// <summary>
	/// Per-sprite animation counter attached by ChangeSprIcon and read and advanced by
	/// RefreshSprName; removing it ends the animation.
	/// </summary>
	public class sprFrames : MonoBehaviour
	{

		public int maxf;

		public string sprName;

		/// <summary>
		/// Next frame number to show, 1-based; RefreshSprName resets it to 1 once it passes the
		/// frame count.
		/// </summary>
		public int frames = 1;
	}
}
