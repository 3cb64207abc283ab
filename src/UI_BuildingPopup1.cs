/*
 * A confirmation popup for building, upgrading or researching. The static opener loads the bundle,
 * creates the popup and calls Init, which fills the cost, level, time and production labels from a
 * BuildingPopupData and wires the confirm button to callback1. The diamond button runs the
 * optional callback2, and every path closes the popup through UIFactory.DestroyUI. Start and
 * OnDestroy set and clear the shared back-key handler.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain values shown by the popup; type picks the layout that Init uses.
/// </summary>
public class BuildingPopupData {
	public int costCash;
	public int costPop;
	public int costSpace;
	public int costSec;
	public int nextLv;
	public int proCnt1;
	public int proCnt2;
    public string name;
	public int costdiamond;
	public int type;
    public int costitem;
    public int costitemnum;
	/// <summary>
	/// Fills every field. Space, diamond and item costs default to 0, and a costitem of 0 means no
	/// item cost is shown.
	/// </summary>
	public static BuildingPopupData CreateData(int type, string name, int costCash, int costPop, int costSec, int nextLv, int proCnt1, int proCnt2, int costSpace = 0,int costDia=0, int costitem =0 , int costitemnum = 0){
		BuildingPopupData retval = new BuildingPopupData ();
		retval.type = type;
        retval.name = name;
		retval.costCash = costCash;
		retval.costPop = costPop;
		retval.costSec = costSec;
		retval.nextLv = nextLv;
		retval.proCnt1 = proCnt1;
		retval.proCnt2 = proCnt2;
		retval.costdiamond=costDia;
		retval.costSpace=costSpace;
        retval.costitem = costitem;
        retval.costitemnum = costitemnum;

		return retval;
	}
}


public class UI_BuildingPopup1 : MonoBehaviour {

	System.Action m_Callback1;
    System.Action m_Callback2;

	public static void CreateBuildingPopup1(BuildingPopupData data, System.Action callback1, System.Action callback2=null){
        CoroutineHost.GetCoroutineHost().StartCoroutine (ResourceMgr.LoadResBundle(new List<string> {
            UIFactory.GetResPath<UI_BuildingPopup1>()
        }, new LoadAssetBundle_Callback(()=>{
            UI_BuildingPopup1 ui = UIFactory.CreateGetUI<UI_BuildingPopup1>(null, false);
            ui.Init(data, callback1, callback2);
        }), true));
	}

	/// <summary>
	/// Fits and shades the screen, and wires the diamond button, which runs callback2 only when one
	/// was given and then closes the popup.
	/// </summary>
	void Awake(){
		UICommon.ScreenAutoFit (gameObject, true);
		UIFactory.GrayShade (-1, gameObject, 0.7f);
		UIEventListener.Get (transform.Find ("anniu/lijishengji/anniu").gameObject).onClick = (GameObject _obj) => {
            if(m_Callback2!= null){
			    m_Callback2 ();
            }
			UIFactory.DestroyUI<UI_BuildingPopup1>();
		};
		UIEventListener.Get (transform.Find ("guanbi").gameObject).onClick = (GameObject _obj) => {
			UIFactory.DestroyUI<UI_BuildingPopup1>();
        };
        UITool.UIPopUp(gameObject);
    }

	/// <summary>
	/// UIFactory.BackKeyCallback is one shared static, so this popup takes it over while open, and
	/// OnDestroy clears it so the back key does not target a destroyed popup.
	/// </summary>
	void Start(){
		UIFactory.BackKeyCallback = () => {
			UIFactory.DestroyUI<UI_BuildingPopup1> ();
		};
	}

	void OnDestroy(){
		UIFactory.BackKeyCallback = null;
	}

	void Update () {
	
	}

	/// <summary>
	/// callback1 is invoked without a null check on every confirm path, so callers must pass one;
	/// callback2 may be null.
	/// </summary>
	void Init(BuildingPopupData data, System.Action callback1, System.Action callback2){
		m_Callback1 = callback1;
		m_Callback2 = callback2;
        string itemstr = string.Empty;
        // Item name and count are joined with no space, so a name "Wood" and a count of 3 give
        // "Wood3".
        if (data.costitem > 0) {
            itemstr=  GameLocalData.GetLocalText(GameLocalData.GetItemDBByID (data.costitem).Name) + data.costitemnum;
        }
        // Types below 3 show cash, population, space and item cost; type 3 shows cash and
        // population; type 4 shows population only and hides the time label. Other types leave the
        // cost text as it is.
        if (data.type < 3) {
            ((UILabel)transform.Find ("shang/shiu").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("costCashPop"),data.costCash,data.costPop,data.costSpace,itemstr);
        }
		else if (data.type == 3) {
			((UILabel)transform.Find ("shang/shiu").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("costCashTechP"), data.costCash, data.costPop);
		}
		else if(data.type==4){
			((UILabel)transform.Find ("shang/shiu").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("costCashTechP2"),data.costPop);
			transform.Find ("shang/xuyaio").gameObject.SetActive (false);
		}
		((UILabel)transform.Find ("shang/wenzi2/tisheng").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("lvupto"),data.name,data.nextLv);
		// Time uses the largest unit present: 90061 seconds shows "01d 01:01:01", 3725 shows
		// "01:02:05" and 125 shows "02:05".
		if (data.costSec / 86400 > 0) {
			((UILabel)transform.Find ("shang/xuyaio").GetComponent<UILabel> ()).text =  string.Format(GameLocalData.GetLocalText("Need"), ((data.costSec / 86400).ToString ("00")+"d "+ (data.costSec / 3600 %24).ToString ("00") + ":" + (data.costSec / 60 %60).ToString ("00") + ":" + (data.costSec % 60).ToString ("00")));
		} else if (data.costSec / 3600 > 0) {
			((UILabel)transform.Find ("shang/xuyaio").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("Need"),  ((data.costSec / 3600).ToString ("00") + ":" + (data.costSec / 60 %60).ToString ("00") + ":" + (data.costSec % 60).ToString ("00")));
		} else {
			((UILabel)transform.Find ("shang/xuyaio").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("Need"), ((data.costSec / 60 %60).ToString ("00") + ":" + (data.costSec % 60).ToString ("00")));
		}
		// Only type 1 shows current and next production counts; other types hide that block and
		// its divider line.
		if (data.type == 1) {
			((UILabel)transform.Find ("jindu/shuzi").GetComponent<UILabel> ()).text =string.Format(GameLocalData.GetLocalText("ProductCnt"), data.proCnt1);
			((UILabel)transform.Find ("jindu/shuzi2").GetComponent<UILabel> ()).text = string.Format(GameLocalData.GetLocalText("ProductCnt"), data.proCnt2);
		} else {
			transform.Find ("shang/xian").gameObject.SetActive (false);
			transform.Find ("jindu").gameObject.SetActive (false);
		}
		((UILabel)transform.Find ("anniu/lijishengji/zuans").GetComponent<UILabel> ()).text = data.costdiamond.ToString();
		// Types 1 to 3 use the build button at level 1 and the upgrade button above it, and type 3
		// relabels the build button as research. Any other type always uses the upgrade button.
		if (data.type == 1 || data.type == 2 ||data.type==3) {
			if (data.nextLv == 1) {
				//直接建造 
				transform.Find ("anniu/shengji").gameObject.SetActive (false);
				UIEventListener.Get (transform.Find ("anniu/jianzao/an11").gameObject).onClick = (GameObject _obj) => {
					m_Callback1.Invoke();
					UIFactory.DestroyUI<UI_BuildingPopup1>();
				};
				if (data.type == 3) {
					((UILabel)transform.Find ("anniu/jianzao/queren").GetComponent<UILabel> ()).text =GameLocalData.GetLocalText("Research");
				}
			} else {
				//升级 走面板
				transform.Find ("anniu/jianzao").gameObject.SetActive (false);
				UIEventListener.Get (transform.Find ("anniu/shengji/an1").gameObject).onClick = (GameObject _obj) => {
					m_Callback1.Invoke();
					UIFactory.DestroyUI<UI_BuildingPopup1>();
				};
			}
		} else {
			//只显示升级
			transform.Find ("anniu/jianzao").gameObject.SetActive (false);
			UIEventListener.Get (transform.Find ("anniu/shengji/an1").gameObject).onClick = (GameObject _obj) => {
				m_Callback1.Invoke();
				UIFactory.DestroyUI<UI_BuildingPopup1>();
			};
		}
	}
}
