/*
 * Displays a single fight report in a scrolling window and decides which reports use this window.
 * IsNeedOpenByInfo checks the report's type and type2 pair against a fixed set and, on a match,
 * calls Create, which loads the bundle and then calls Init. Init turns the report into a
 * ReportSpecialInfo, fills icon, name, coordinates, description, title and time, then lays out
 * attacking teams through setTeamsInfo, setPlayerTeam and setbgHeight, which share the running
 * offsets m_ymove and m_itemmove. Awake caches the widgets and wires the coordinate, back and
 * delete clicks.
 */
using UnityEngine;
using System.Collections.Generic;
internal class ReportSpecialInfo{
	public int x;
	public int y;
	public int icon;
	public int quality = -1;
	public string name;
	public string guildName = string.Empty;
	public List<RoleInfoBean> teams = new List<RoleInfoBean>();

	/// <summary>
	/// Takes the first non-null bean in the order fight, yunshu, spy, caiji, normal and ignores any
	/// later ones; if none is set, every field keeps its default, with quality at -1 and an empty
	/// teams list. Only the fight branch fills teams, so other reports show no team section.
	/// </summary>
	public ReportSpecialInfo(FightReportDetailInfo info){
		if (info.fightBean != null) {
			// The icon comes from the first entry of def.fs, so that list must hold at least one
			// element.
			this.icon = info.fightBean.def.fs[0].icon;
			this.quality = info.fightBean.def.pz;
			this.teams = info.fightBean.atk.tm;
			this.name = info.fightBean.def.name;
			this.x = info.fightBean.x;
			this.y = info.fightBean.y;
			this.guildName = info.fightBean.atk.guildName;
		} else if (info.yunshuBean != null) {
			this.x = info.yunshuBean.x;
			this.y = info.yunshuBean.y;
			this.name = info.yunshuBean.name;
		} else if (info.spyBean != null) {
			this.x = info.spyBean.x;
			this.y = info.spyBean.y;
			this.name = info.spyBean.name;
			this.icon = info.spyBean.icon;
			this.guildName = info.spyBean.gname;
		} else if (info.caijiBean != null) {
			this.x = info.caijiBean.x;
			this.y = info.caijiBean.y;
			// The name and icon come from the local creature table; if no record matches the id,
			// both stay at their defaults.
			CreatureDB tempInfo = GameLocalData.GetCreatureDBByID(info.caijiBean.id);
			if(tempInfo != null){
				this.name = tempInfo.Name;
				this.icon = tempInfo.Icon;
			}
		} else if (info.normalBean != null) {
			this.x = info.normalBean.x;
			this.y = info.normalBean.y;

			// A type of 1 shows the name as sent; any other type treats it as a key into the
			// localized text table.
			if(info.normalBean.type == 1){
				this.name = info.normalBean.name;
			}else{
				this.name = GameLocalData.GetLocalText(info.normalBean.name);
			}
			this.icon = info.normalBean.icon;
		}
	}
}
public class UI_FightReportSpecial : MonoBehaviour {
	private FightReportDetailInfo m_info;
	private ReportSpecialInfo m_ReportSpecialInfo;

	private UIScrollView m_Scrollview;
	private UISprite m_sprIcon;
	private GameObject m_goIconGroup;
	private UILabel m_labName;
	private UILabel m_labXY;
	private UILabel m_labDes;
	private UILabel m_labTitle;
	private UILabel m_labTime;
	private GameObject m_goAttInfo;
	private UIButton m_btnBack;
	private UIButton m_btnDel;

	private float m_ymove = 0;
	private float m_itemmove = 0;
	public static void Create(FightReportDetailInfo info){
		CoroutineHost host=CoroutineHost.GetCoroutineHost();
		List<string> tempList=new List<string>();
		tempList.Add(UIFactory.GetResPath<UI_FightReportSpecial>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(tempList, delegate() {
			UI_FightReportSpecial tempUI=UIFactory.CreateGetUI<UI_FightReportSpecial>();
			tempUI.Init(info);
		}, true));
	}
	/// <summary>
	/// Returns whether the pair is in the accepted set and also opens the window when it is, so
	/// callers should not call Create again after a true result.
	/// </summary>
	public static bool IsNeedOpenByInfo(FightReportDetailInfo info){
		int type = info.type;
		int type2 = info.type2;
		bool open = false;
		if (type == 1 && type2 == 23) {
			open = true;
		}
		else if (type == 2 && type2 == 21) {
			open = true;
		}
		else if (type == 2 && type2 == 22) {
			open = true;
		}
		else if (type == 2 && type2 == 20) {
			open = true;
		}
		else if (type == 2 && type2 == 19) {
			open = true;
		}
		else if (type == 2 && type2 == 8) {
			open = true;
		}
		else if (type == 2 && type2 == 7) {
			open = true;
		}
		else if (type == 2 && type2 == 6) {
			open = true;
		}
		else if (type == 2 && type2 == 5) {
			open = true;
		}
		else if (type == 2 && type2 == 4) {
			open = true;
		}
		else if (type == 3 && type2 == 23) {
			open = true;
		}
		else if (type == 3 && type2 == 22) {
			open = true;
		}
		else if (type == 3 && type2 == 12) {
			open = true;
		}
		else if (type == 3 && type2 == 3) {
			open = true;
		}
		else if (type == 3 && type2 == 6) {
			open = true;
		}
		else if (type == 4 && type2 == 8) {
			open = true;
		}
		else if (type == 4 && type2 == 9) {
			open = true;
		}
		else if (type == 4 && type2 == 7) {
			open = true;
		}
		else if (type == 4 && type2 == 6) {
			open = true;
		}
		else if (type == 4 && type2 == 5) {
			open = true;
		}
		else if (type == 6 && type2 == 5) {
			open = true;
		}
		else if (type == 6 && type2 == 21) {
			open = true;
		}
		else if (type == 7 && type2 == 16) {
			open = true;
		}
		else if (type == 7 && type2 == 15) {
			open = true;
		}
		else if (type == 7 && type2 == 12) {
			open = true;
		}
		else if (type == 7 && type2 == 3) {
			open = true;
		}
		else if (type == 7 && type2 == 8) {
			open = true;
		}
		else if (type == 7 && type2 == 7) {
			open = true;
		}
		else if (type == 7 && type2 == 6) {
			open = true;
		}
		else if (type == 7 && type2 == 11) {
			open = true;
		}
		else if (type == 7 && type2 == 5) {
			open = true;
		}
		else if (type == 7 && type2 == 28) {
			open = true;
		}
		else if (type == 7 && type2 == 30) {
			open = true;
		}
		else if (type == 7 && type2 == 31) {
			open = true;
		}
		else if (type == 10 && type2 == 23) {
			open = true;
		}
		else if (type == 13 && type2 == 9) {
			open = true;
		}
		else if (type == 13 && type2 == 26) {
			open = true;
		}
		else if (type == 13 && type2 == 25) {
			open = true;
		}
		else if (type == 13 && type2 == 24) {
			open = true;
		}
		else if (type == 1 && type2 == 5) {
			open = true;
		}
		else if (type == 1 && type2 == 3) {
			open = true;
		}
		else if (type == 1 && type2 == 6) {
			open = true;
		}
		else if (type == 1 && type2 == 12) {
			open = true;
		}
		else if (type == 5 && type2 == 5) {
			open = true;
		}
		else if (type == 5 && type2 == 6) {
			open = true;
		}
		else if (type == 5 && type2 == 7) {
			open = true;
		}
		else if (type == 5 && type2 == 8) {
			open = true;
		}
		else if (type == 7 && type2 == 22) {
			open = true;
		}
		else if (type == 8 && type2 == 5) {
			open = true;
		}
		else if (type == 8 && type2 == 6) {
			open = true;
		}
		else if (type == 8 && type2 == 7) {
			open = true;
		}
		else if (type == 8 && type2 == 8) {
			open = true;
		}
		else if (type == 10 && type2 == 5) {
			open = true;
		}
		else if (type == 10 && type2 == 3) {
			open = true;
		}
		else if (type == 10 && type2 == 6) {
			open = true;
		}
		else if (type == 10 && type2 == 12) {
			open = true;
		}
		if(open){
			UI_FightReportSpecial.Create(info);
		}
		return open;
	}
	public void Init(FightReportDetailInfo info){
		m_info = info;
		m_ReportSpecialInfo = new ReportSpecialInfo(info);
		FightReportDB tempFr=GameLocalData.GetFightReport(info.type,info.type2);
		// With no FightReportDB for the pair, the window stays open but none of its labels are
		// filled.
		if(tempFr==null){
			return;
		}

		UITool.ChangeSprIcon(m_sprIcon,m_ReportSpecialInfo.icon);
		m_labName.text = m_ReportSpecialInfo.name;
		m_labXY.text = "X:"+m_ReportSpecialInfo.x+"Y:"+m_ReportSpecialInfo.y;

		string tempStr=GameLocalData.GetLocalText(tempFr.Text);
		// Every type2 except 23 formats the localized text with normalBean.param as arguments, so
		// those reports need normalBean set; type2 23 builds the text from the fight result
		// instead, which needs fightBean.
		if(info.type2!=23){
			m_labDes.text=string.Format(tempStr,info.normalBean.param.ToArray());
		}else{
			string sReslut = string.Empty;
			sReslut += GameLocalData.GetLocalText("23typeReport") + "\n";
			sReslut += string.Format(GameLocalData.GetLocalText("fightreportresult1"), info.fightBean.res.atkhf, info.fightBean.res.atksb);
			if(info.type == 2){
				sReslut += "\n";
				if(info.type2 == 4){
					sReslut += string.Format(GameLocalData.GetLocalText("fight_zhanling_1_3"), info.fightBean.x, info.fightBean.y);
				}else{
					sReslut += GameLocalData.GetLocalText("fight_zhanling_2_3");
				}
			}

			m_labDes.text=sReslut;
				
		}
		// The description label grows downward from its top-left corner, so the team block is
		// pushed down by the label height beyond 66. A height of 130 moves it 64 down, and a
		// shorter label moves it up. This must follow the text assignment so the height is
		// current.
		m_goAttInfo.transform.localPosition-=new Vector3(0,m_labDes.height-66,0);
		m_labTitle.text = GameLocalData.GetLocalText(tempFr.MainTitle);
		m_labTime.text = TimeTools.GetTime2(info.time);

		setTeamsInfo(m_ReportSpecialInfo.teams);
	}
	private void setTeamsInfo(List<RoleInfoBean> teams){
		// No teams, which is the case for every report without a fightBean, hides the whole team
		// block.
		if(teams.Count <= 0){
			m_goAttInfo.SetActive(false);
			return;
		}
		var m_YangShi = m_goAttInfo.transform.Find("di3").GetComponent<UISprite>();
		m_YangShi.pivot = UIWidget.Pivot.Top;
		GameObject teamItem = m_goAttInfo.transform.Find("team").gameObject;
		teamItem.SetActive(false);
		// The header shows only the first role's name even when several roles are listed.
		m_goAttInfo.transform.Find("wjmcc").GetComponent<UILabel>().text = teams[0].name;
		for (int i=0; i<teams.Count;  i++) {
			for(int j=0;j<teams[i].teams.Count;j++){
				// One clone is made per named team across all roles, each started at the template
				// position; setPlayerTeam then moves it by the running offsets.
				GameObject mem = Instantiate(teamItem) as GameObject;
				mem.transform.parent = teamItem.transform.parent;
				mem.transform.localScale = new Vector3(1f, 1f, 1f);
				mem.transform.localPosition = teamItem.transform.localPosition;
				var teamName = teams[i].teams[j].teamName;
				setPlayerTeam(mem, teams[i].teams[j], teamName);
			}
		}
	}
	/// <summary>
	/// 设置战队
	/// </summary>
	/// <param name="go"></param>
	/// <param name="teams"></param>
	/// <param name="name"></param>
	private void setPlayerTeam(GameObject go, TeamNameBean teams, string name){
		//战队所需的偏移高度
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y-m_itemmove, 0);
		// Units sit two per row, so lines is the unit count halved and rounded up; only rows
		// beyond two add 28 each. For example, 5 units give 3 lines and 28 extra.
		int lines = teams.units.Count % 2 != 0 ? teams.units.Count / 2 + 1 : teams.units.Count / 2;
		int y = (lines - 2) > 0 ? (lines - 2) * 28 : 0;
		//战队所需修改背景高度
		m_ymove += y;
		// After the shift by m_itemmove, the team is lowered again by its own extra height, so a
		// first team of 5 units ends 28 below the template.
		go.transform.localPosition -= new Vector3(0, m_ymove, 0);
		go.SetActive(true);
		//战队名称
		go.transform.Find("cdmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText("FleetName") + name;
		//战队所需修改战队背景高度
		setbgHeight(teams.units.Count);
		//飞机
		GameObject fj = go.transform.Find("feiji").gameObject;
		fj.SetActive(false);
		// The column gap is twice the horizontal distance to feiji2 and the row gap is the
		// vertical distance to feiji3; these two templates only supply spacing and are then
		// hidden.
		var fjX = Mathf.Abs(go.transform.Find("feiji2").localPosition.x - fj.transform.localPosition.x) * 2;
		var fjY = Mathf.Abs(go.transform.Find("feiji3").localPosition.y - fj.transform.localPosition.y);
		go.transform.Find("feiji2").gameObject.SetActive(false);
		go.transform.Find("feiji3").gameObject.SetActive(false);
		for (int i=0; i<teams.units.Count; i++) {
			GameObject mem = Instantiate(fj) as GameObject;
			mem.transform.parent = fj.transform.parent;
			mem.transform.localScale = new Vector3(1f, 1f, 1f);
			mem.transform.localPosition = fj.transform.localPosition;
			// Even indexes go in the left column and odd ones one column gap to the right, while
			// i/2 gives the row; unit 3 lands one column gap across and one row gap down.
			mem.transform.localPosition += i % 2 != 0 ? new Vector3(fjX, -i / 2 * fjY, 0) : new Vector3(0, -i / 2 * fjY, 0);
			UnitsDB tempUnits = GameLocalData.GetUnitsDBByID(teams.units[i].id);
			UITool.ChangeSprIcon(mem.transform.Find("feiji1").GetComponent<UISprite>(), tempUnits.Icon);
			mem.transform.Find("feijimc").GetComponent<UILabel>().text = "[634e3c]"+tempUnits.Name1+"[-][8d4b27]["+teams.units[i].lost+"][-]";
			mem.SetActive(true);
		}
		// The next team starts 200 below this one plus this team's extra height; a first team of 5
		// units leaves m_itemmove at 228. m_ymove is reset so extra rows are not counted twice.
		m_itemmove += m_ymove + 200;
		m_ymove = 0;
	}
	/// <summary>
	/// 修改战队背景高度
	/// </summary>
	/// <param name="count"></param>
	private void setbgHeight(int count){
		var m_YangShi = m_goAttInfo.transform.Find("di3").GetComponent<UISprite>();
		m_YangShi.pivot = UIWidget.Pivot.Top;
		// Uses the same rounded-up row count as setPlayerTeam; because height is added to, the
		// background keeps growing with each team laid out.
		int lines = count % 2 != 0 ? count / 2 + 1 : count / 2;
		int y = (lines - 2) > 0 ? (lines - 2) * 28 : 0;
		m_YangShi.height += y;
	}
	void Awake () {
		m_Scrollview = transform.Find("sc/ScrollView").GetComponent<UIScrollView>();
		m_goIconGroup = transform.Find("sc/ScrollView/touxiang").gameObject;
		m_sprIcon = m_goIconGroup.transform.Find("tu").GetComponent<UISprite>();
		m_labName = m_goIconGroup.transform.Find("wanjiamc").GetComponent<UILabel>();
		m_labXY = m_goIconGroup.transform.Find("zuobiao").GetComponent<UILabel>();
		// A collider is added so the coordinate label receives clicks. The click closes this
		// window and the mail window, switches the bottom bar with 2, and once that is done
		// refreshes the expedition view at the report's coordinates.
		UITool.AddBoxCollider(m_labXY.transform);
		UIEventListener.Get(m_labXY.gameObject).onClick=delegate(GameObject clickobj) {
			UIFactory.DestroyUI<UI_FightReportSpecial>();
			UIFactory.DestroyUI<UI_MailMain>();
			UIFactory.FindUI<UI_Bottom>().Init(2,delegate{
				UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(m_ReportSpecialInfo.x,m_ReportSpecialInfo.y);
			});
		};
		m_labDes = transform.Find("sc/ScrollView/wenzi").GetComponent<UILabel>();
		m_labDes.pivot = UIWidget.Pivot.TopLeft;
		// The label resizes its height to fit its text, which Init relies on when it shifts the
		// team block.
		m_labDes.overflowMethod = UILabel.Overflow.ResizeHeight;
		m_labTitle = transform.Find("biaoti").GetComponent<UILabel>();
		m_labTime = transform.Find("sc/ScrollView/shijian").GetComponent<UILabel>();
		m_goAttInfo = transform.Find("sc/ScrollView/ziyuan3").gameObject;
		m_btnBack = transform.Find("anniu/fanhui").GetComponent<UIButton>();
		m_btnDel = transform.Find("anniu/shanchuicon").GetComponent<UIButton>();
		UIEventListener.Get(m_btnBack.gameObject).onClick =delegate(GameObject _btn) {
			UIFactory.DestroyUI<UI_FightReportSpecial>();
		};
		UIEventListener.Get(m_btnDel.gameObject).onClick = delegate(GameObject _btn) {
			// Deletes only this report; the window closes and the mail list is told only after the
			// server call's callback runs.
			List<long> tempIDs=new List<long>();
			tempIDs.Add(m_info.reportid);
			StartCoroutine(NetCmd.DelFightReport(tempIDs, delegate() {
				UIFactory.DestroyUI<UI_FightReportSpecial>();
				UIFactory.FindUI<UI_MailMain>().DelFigthReport();
			}));
		};
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
}
