/*
 * Popup for one team: the owner and guild, a team name, a total count, a countdown and one row per
 * unit type. Create loads the prefab through ResourceMgr on the shared coroutine host and calls
 * Init on the new UI. Awake wires a close button and two buttons that call NetCmd.Qianfan and
 * NetCmd.TeamReturn; both read m_Data, so they depend on Init having run. Update refreshes the
 * countdown on a frame interval.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_AssemblePopup : MonoBehaviour {

	private AssemblePopupData m_Data;
	private long m_Ticks;

	/// <summary>
	/// Both overloads only wrap their position data in an AssemblePopupData.
	/// </summary>
	public static void Create(int type,AssemblePosData posData,int x,int y)
	{
		Create(AssemblePopupData.createData(type,posData,x,y));
	}

	public static void Create(int type,YijiPosData posData,int x,int y)
	{
		Create(AssemblePopupData.createData(type,posData,x,y));
	}

	public static void Create(AssemblePopupData apd)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> uiResList = new List<string>();
		uiResList.Add(UIFactory.GetResPath<UI_AssemblePopup>());
		// LoadResBundle calls back before its first yield, so the UI is created and given its data
		// during this StartCoroutine call.
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(uiResList, (LoadAssetBundle_Callback)(() =>
		{
			UI_AssemblePopup ui = UIFactory.CreateGetUI<UI_AssemblePopup>();
			ui.Init(apd);
		}),true));
	}

	/// <summary>
	/// Runs during instantiation, before Init, so it only wires handlers; they read m_Data when
	/// clicked.
	/// </summary>
	void Awake () {
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade(-1, gameObject,0.7f);

		UIEventListener.Get(transform.Find("fanhui").gameObject ).onClick = 
			delegate(GameObject clickObj ) {
				UIFactory.DestroyUI<UI_AssemblePopup>();
			};

		UIEventListener.Get(transform.Find("bgroup1/an").gameObject ).onClick = 
			delegate(GameObject clickObj ) {
				// The request runs on this popup, and the popup is destroyed only in the callback
				// passed to NetCmd.
				StartCoroutine(NetCmd.Qianfan(m_Data.islandid,m_Data.teamid,m_Data.wartype,()=>{
					UIFactory.DestroyUI<UI_AssemblePopup>();
				},m_Data.endx,m_Data.endY));
			};

		UIEventListener.Get(transform.Find("bgroup2/an").gameObject ).onClick = 
			delegate(GameObject clickObj ) {
				StartCoroutine(NetCmd.TeamReturn(m_Data.islandid,m_Data.teamid,()=>{
					UIFactory.DestroyUI<UI_AssemblePopup>();
				}));
			};

		UITool.UIPopUp(gameObject);
	}

	void Update () {
		// m_Ticks starts at 0, so the label refreshes on the first frame and then every fifth
		// frame (0, 5, 10 and so on).
		if (m_Ticks%5 == 0) {
			RefreshTime();
		}
		m_Ticks++;
	}

	private void Init(AssemblePopupData data)
	{
		m_Data = data;
		// A non-empty gname goes in parentheses before the name, so gname ABC and name Bob show
		// '(ABC) Bob'.
		if(data.gname!=null && data.gname!=string.Empty)
		{
			transform.Find("toubu/wjmc").GetComponent<UILabel>().text = "("+data.gname+") " + data.name;
		}
		else
		{
			transform.Find("toubu/wjmc").GetComponent<UILabel>().text = data.name;
		}
		transform.Find("toubu/cdmc").GetComponent<UILabel>().text = data.tname;
		transform.Find("toubu/shuliang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Allteam") + data.num;
		// bgroup1 shows only for a type 1 popup owned by another role, and bgroup2 only for the
		// current role's own, so both are never visible together.
		transform.Find("bgroup1").gameObject.SetActive(data.type == 1 && data.roleid != PlayerData.Roleid);
		transform.Find("bgroup2").gameObject.SetActive(data.roleid == PlayerData.Roleid);

		// zu1 is a hidden template. Rows are cloned from it and spaced by the offset between line2
		// and zu1, so an offset of -60 puts row 2 at -120 from zu1.
		GameObject orignobj = transform.Find("sc/ScrollView/zu1").gameObject;
		orignobj.SetActive(false);
		float perPos = transform.Find("sc/ScrollView/line2").localPosition.y - orignobj.transform.localPosition.y;
		transform.Find("sc/ScrollView/line2").gameObject.SetActive(false);
		for(int i=0;i<data.ulist.Count;i++)
		{
			// Every unit id in ulist must have a UnitsDB row, since udb is used directly.
			UnitsDB udb = GameLocalData.GetUnitsDBByID(data.ulist[i].id);
			GameObject obj = Instantiate(orignobj) as GameObject;
			obj.name = i.ToString();
			obj.transform.parent = orignobj.transform.parent;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = orignobj.transform.localPosition + new Vector3(0, perPos*i, 0);
			obj.SetActive(true);
			UITool.ChangeSprIcon(obj.transform.Find("touxiang11").GetComponent<UISprite>(),udb.Icon);
			obj.transform.Find("wjmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(udb.Name);
			obj.transform.Find("shuliang").GetComponent<UILabel>().text = data.ulist[i].c + string.Empty;
		}
		RefreshTime();
	}

	private void RefreshTime()
	{
		// span is divided by 10 before formatting, so 1234 passes 123 to ChangeSecToTime; zero or
		// below shows the hasjijie text instead.
		int span = TimeTools.GetSpanTime(m_Data.time);
		if(span>0)
		{
			transform.Find("toubu/daojishi11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("jijieCooldown2")+UITool.ChangeSecToTime(span/10);
		}
		else
		{
			transform.Find("toubu/daojishi11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("hasjijie");
		}
	}
}
