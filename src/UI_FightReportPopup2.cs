/*
 * Shows a fight report popup listing each team and its fleets. CreateData packs a
 * FightReportRoleInfo, captain experience and honor into a FightReportPopup2. Create loads the
 * popup's resource bundle and then calls Init with that data. Init clones hidden template objects
 * from the prefab to build one block per team and one row per fleet inside it. Awake runs when the
 * UI is created, before Init, and hides the reference objects whose positions Init later measures.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightReportPopup2{
	public int honor; //军衔增减
	public int captainExp; //舰长经验
	public List<FightReportTeamData> teamList = new List<FightReportTeamData>();
	public bool isHelp = false; //是否增援
	public string pname; //增援时的玩家名称
}
public class UI_FightReportPopup2 : MonoBehaviour {
	
	public static FightReportPopup2 CreateData(FightReportRoleInfo r, int cexp, int honor){
		FightReportPopup2 tempInfo=new FightReportPopup2();
		tempInfo.honor = honor;
		tempInfo.captainExp = cexp;
		tempInfo.isHelp = r.isHelper;
		tempInfo.pname=r.name;
		// A new list is made so later changes to the role's list do not add or remove teams here;
		// the team objects themselves are shared.
		tempInfo.teamList = new List<FightReportTeamData>(r.teamList);
		return tempInfo;
	}
	public static void Create(FightReportPopup2 data){
		CoroutineHost host=CoroutineHost.GetCoroutineHost();
		List<string> tempList=new List<string>();
		tempList.Add(UIFactory.GetResPath<UI_FightReportPopup2>());
		// Init can only run once the bundle has loaded, so it is called from the load callback
		// rather than directly.
		host.StartCoroutine(ResourceMgr.LoadResBundle(tempList, delegate() {
			UI_FightReportPopup2 tempUI=UIFactory.CreateGetUI<UI_FightReportPopup2>();
			tempUI.Init(data);
		}, true));
	}
	void Awake () {
		UICommon.ScreenAutoFit(gameObject, true);
		UIFactory.GrayShade(-1,gameObject,0.7f);
		UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate(GameObject _obj) {
			UIFactory.DestroyUI<UI_FightReportPopup2>();
		};
		transform.Find("sc/ScrollView/team/ckao1").gameObject.SetActive(false);
		transform.Find("sc/ScrollView/ckao2").GetComponent<UISprite>().enabled=false;
		UITool.UIPopUp(this.gameObject);
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	private void Init(FightReportPopup2 data){
		if(data.isHelp){
			transform.Find("biaoti").GetComponent<UILabel>().text=data.pname+"("+GameLocalData.GetLocalText("Help")+")";
		}else{
			transform.Find("biaoti").GetComponent<UILabel>().text=data.pname;
		}
		transform.Find("gongxun/num1").GetComponent<UILabel>().text=""+data.honor;
		GameObject templete=transform.Find("sc/ScrollView/team").gameObject;
		float tempH=NGUIMath.CalculateRelativeWidgetBounds(templete.transform).size.y;
		templete.SetActive(false);
		GameObject templeteI=transform.Find("sc/ScrollView/team/feichuan").gameObject;
		templeteI.SetActive(false);
		// Row step taken from the vertical distance between two template children; each fleet row
		// inside a team is placed j steps from the fleet template, and the inactive ckao1 still
		// reports its position.
		float tempu=transform.Find("sc/ScrollView/team/ckao1").localPosition.y - transform.Find("sc/ScrollView/team/feichuan").localPosition.y;
		GameObject tempP=null;
		int count=0;
		for(int i=0; i<data.teamList.Count; i++){
			GameObject temp=Instantiate(templete) as GameObject;
			temp.transform.parent=templete.transform.parent;
			temp.transform.localScale=new Vector3(1f,1f,1f);
			temp.SetActive(true);
			temp.transform.Find("chuanduim").GetComponent<UILabel>().text=GameLocalData.GetLocalText("FleetName")+data.teamList[i].tname;
			temp.transform.localPosition=templete.transform.localPosition;
			// The first team stays at the template position; each later team is shifted by count
			// rows, where count is the number of fleet rows in all earlier teams and each row
			// counts as tempu minus 20. For example, tempu 60 and three earlier fleets give an
			// offset of 120.
			if(tempP != null){
				float nh=count*(tempu-20);
				temp.transform.localPosition=templete.transform.localPosition+new Vector3(0,nh,0);
			}
			for(int j=0; j<data.teamList[i].fleetList.Count; j++){
				GameObject tempf=Instantiate(templeteI) as GameObject;
				tempf.transform.parent=temp.transform;
				tempf.transform.localScale=new Vector3(1f,1f,1f);
				tempf.transform.localPosition=templeteI.transform.localPosition+new Vector3(0,j*tempu ,0);
				tempf.SetActive(true);
				count ++;
				UITool.ChangeSprIcon(tempf.transform.Find("feiji1/Unit_chaowuweijian").GetComponent<UISprite>(), data.teamList[i].fleetList[j].icon);
				tempf.transform.Find("feiji1/thj1").GetComponent<UILabel>().text=data.teamList[i].fleetList[j].name;
				tempf.transform.Find("num2").GetComponent<UILabel>().text=data.teamList[i].fleetList[j].restNum.ToString();
				tempf.transform.Find("num1").GetComponent<UILabel>().text=data.teamList[i].fleetList[j].injuryNum.ToString();
				tempf.transform.Find("num3").GetComponent<UILabel>().text=data.teamList[i].fleetList[j].lostNum.ToString();
				tempf.transform.Find("num4").GetComponent<UILabel>().text=data.teamList[i].fleetList[j].recoverNum.ToString();
				Transform tempRT=null;
				GameObject tempRG=null;
				// Even star counts use the four-slot star group and odd counts the five-slot
				// group; the group not used is hidden.
				if(data.teamList[i].fleetList[j].star % 2 == 0){
					tempf.transform.Find("feiji1/5xing").gameObject.SetActive(false);
					tempRT = tempf.transform.Find("feiji1/4xing");
					tempRG = tempf.transform.Find("feiji1/4xing/xing1").gameObject;
				}else{
					tempf.transform.Find("feiji1/4xing").gameObject.SetActive(false);
					tempRT = tempf.transform.Find("feiji1/5xing");
					tempRG = tempf.transform.Find("feiji1/5xing/xing1").gameObject;
				}
				// The template star xing1 already shows one star, so star minus one clones are
				// added at slots xing2 onward; a star of 3 adds clones at xing2 and xing3.
				for(int k=1; k<(int)data.teamList[i].fleetList[j].star; k++){
					GameObject tempstar=Instantiate(tempRG) as GameObject;
					tempstar.transform.parent=tempRT;
					tempstar.transform.localScale=new Vector3(1f,1f,1f);
					tempstar.transform.localPosition=tempRT.transform.Find("xing"+(k+1).ToString()).localPosition;
				}
			}
			tempP= templete;
		}
	}
}
