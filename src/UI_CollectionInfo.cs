/*
 * Info popup for a resource collection point. It shows the point's name, icon, capacity, hourly
 * rate, collecting player, the speed bonus from buffs and the point's loot, and counts down a type
 * 7 city buff. OpenUICollectionInfo loads the bundle, creates the popup, shades the background and
 * calls Init with the data. Every fifth frame Update recomputes the amount collected so far from
 * m_data1 and redraws the countdown. The jcanniu button opens the city buff list on its type 7
 * page and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 采集buffinfo
/// </summary>
public class UI_CollectionInfo : MonoBehaviour
{
	private long m_ticks;
	private CaijiData m_data1;

	public static void OpenUICollectionInfo(CaijiData data)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_CollectionInfo>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(list, () => {
			UI_CollectionInfo info = UIFactory.CreateGetUI<UI_CollectionInfo>();
			UIFactory.GrayShade(-1, info.gameObject, 0.7f);
			info.Init(data);
		}));
	}
	private void Awake()
	{
		transform.Find("caiji/shiu3").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("totalRes"),string.Empty);//"累计采集：";
		
		UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate(GameObject btn) {
			UIFactory.DestroyUI<UI_CollectionInfo>();
		};
		UITool.UIPopUp(gameObject);

		UIEventListener.Get(transform.Find("caiji/anniu/jcanniu").gameObject).onClick = delegate(GameObject btn) {
			// The bottom bar is called with 39, and its callback then switches the buff list to
			// the type 7 page, the same buff type that settime counts down.
			UIFactory.FindUI<UI_Bottom>().Init(39, ()=>{
				UI_CityBuffList ccl = UIFactory.FindUI<UI_CityBuffList>();
				ccl.GoToPage2ByType(7);
			});
			UIFactory.DestroyUI<UI_CollectionInfo>();
		};
	}

	private void settime()
	{
		long endtime = 0;
		List<CityBuffData> list = UI_CityBuffList.GetDataList();
		// If several buffs have type 7, the last one in the list wins. With none, endtime stays 0.
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j].type == 7)
			{
				endtime = list[j].time;
			}
		}
		int spancnt = TimeTools.GetSpanTime2(endtime);
		if (spancnt > 0)
		{
			// spancnt / 100 is treated as seconds. Example: 90061 gives day 1 and shows 1d
			// 01:01:01 followed by the endend text. Under a day the day part is dropped, and under
			// an hour only mm:ss is shown.
			int spantime = spancnt / 100;
			int day = spantime / 60 / 60 / 24;
			if (day > 0)
			{
				transform.Find("caiji/shiu55").GetComponent<UILabel>().text =
					day + "d " +
						(spantime / 60 / 60 % 24).ToString("00") + ":"
						+ (spantime / 60 % 60).ToString("00") + ":"
						+ (spantime % 60).ToString("00") + GameLocalData.GetLocalText("endend");//" 后结束";
			}
			else
			{
				if (spantime / 60 / 60 % 24 > 0)
				{
					transform.Find("caiji/shiu55").GetComponent<UILabel>().text =
						(spantime / 60 / 60 % 24).ToString("00") + ":"
							+ (spantime / 60 % 60).ToString("00") + ":"
							+ (spantime % 60).ToString("00") + GameLocalData.GetLocalText("endend");//" 后结束";
				}
				else
				{
					transform.Find("caiji/shiu55").GetComponent<UILabel>().text =
						(spantime / 60 % 60).ToString("00") + ":"
							+ (spantime % 60).ToString("00") + GameLocalData.GetLocalText("endend");//" 后结束";
				}
			}
		}
		else
		{
			// A zero or negative span shows a zeroed clock without the endend text.
			transform.Find("caiji/shiu55").GetComponent<UILabel>().text = "00:00:00";
		}
	}

	private void Init(CaijiData data)
	{
		m_data1 = data;
		transform.Find("caiji/shiu").GetComponent<UILabel>().text = data.name;
		UITool.ChangeSprIcon(transform.Find("caiji/tubiao").GetComponent<UISprite>(), data.icon);
		transform.Find("caiji/shiu33").GetComponent<UILabel>().text = data.capacity + "";
		// collectSpe is a per-second rate, so 0.5 shows as 1800/h.
		transform.Find("caiji/shiu44").GetComponent<UILabel>().text = (int)(data.collectSpe * 3600) + "/h";
		
		// Without a collecting player, both the player line and the collected amount are hidden.
		// Refresh still writes to the hidden amount label.
		if (data.playerName == string.Empty)
		{
			transform.Find("caiji/shiu1").gameObject.SetActive(false);
			transform.Find("caiji/shiu22").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("caiji/shiu1").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("collectPlayer"),data.playerName);
		}

		// Collect speed bonus from buffs for the main island, shown as +N/s only when positive.
		long spe = PlayerData.GetTrueNumByBuff(0, GameLocalData.BUFFTYPE.AddCaijiSpe, PlayerData.IslandList[PlayerData.MainLandIndex].id, false, 1);
		if (spe > 0)
		{
			transform.Find("caiji/lvzi").GetComponent<UILabel>().text = "+" + spe+"/s";
		}
		else
		{
			transform.Find("caiji/lvzi").GetComponent<UILabel>().text = string.Empty;
		}

		//掉落物设置
		GameObject changeObj = transform.Find("caiji/icon/ScrollView/icon1").gameObject;
		changeObj.SetActive(false);
		transform.Find("caiji/icon/ScrollView/icon2").gameObject.SetActive(false);
		transform.Find("caiji/icon/ScrollView/canzhao").GetComponent<UISprite>().alpha = 0;
		// icon1 is the hidden template and icon2 only supplies the horizontal spacing. Clones are
		// placed i * diff along x from icon1.
		float diff = transform.Find("caiji/icon/ScrollView/icon2").localPosition.x - changeObj.transform.localPosition.x;
		
		List<int> keyList = new List<int>(data.lootList.Keys);
		for (int i = 0; i < keyList.Count; i++)
		{
			GameObject obj = GameObject.Instantiate(changeObj) as GameObject;
			obj.transform.parent = changeObj.transform.parent;
			obj.transform.localScale = new Vector3(1, 1,1);
			obj.transform.localPosition =
				new Vector3(
					i * diff
				, 0) + changeObj.transform.localPosition;
			UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), data.lootList[keyList[i]].icon);
			obj.transform.Find("shuliang").GetComponent<UILabel>().text = data.lootList[keyList[i]].cnt + "";
			obj.SetActive(true);

			//点击
			LootInfo loot = data.lootList[keyList[i]];
			UIEventListener.Get(obj.gameObject).onClick = delegate(GameObject btn) {
				UI_ItemTips.Create(ItemTips.createData(loot.type,loot.id,0));
			};
		}
	}

	private void Start()
	{
	}
	private void Refresh()
	{
		if (m_data1 != null)
		{
			// The amount shown is the span divided by 10, negated, multiplied by collectSpe and
			// truncated. For example, a span of -1200 gives -120, and with collectSpe 0.5 the
			// label shows 60.
			int spantime = TimeTools.GetSpanTime(m_data1.playertime) / 10;
			transform.Find("caiji/shiu22").GetComponent<UILabel>().text = (int)(-spantime * m_data1.collectSpe) + "";
		}
	}
	private void Update()
	{
		if (m_ticks % 5 == 0)
		{
			Refresh();
			settime();
		}
		m_ticks++;
	}

}
