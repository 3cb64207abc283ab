/*
 * Shows a popup for finishing or shortening a timed task with diamonds or speed-up items. The
 * public CreateSpeedUpPopup builds one option per item of type1, with its owned count and shop
 * price, plus a leading instant-finish option unless type1 is 6. It prices instant finish from the
 * remaining time, loads the UI bundle and calls Init, which lays out one cell per option and
 * selects the first. Update clamps and steps the chosen quantity and redraws the countdown each
 * frame. Confirming hands the callback the id, the item id and a cost or quantity, then destroys
 * the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_SpeedUpPopup : MonoBehaviour
{
	/// <summary>
	/// Receives the task id, the chosen option's item id (0 for instant finish) and either a
	/// diamond cost, the option's cost or the chosen quantity.
	/// </summary>
	private Action<long, int, int> m_callback;
	private SpeedUpPopupData m_Data;
	/// <summary>
	/// Index into m_Data.itemlist of the selected cell; each cell GameObject is named by its index.
	/// </summary>
	private int m_CurIndex = 0;
	private List<GameObject> m_ObjList = new List<GameObject>();
	/// <summary>
	/// Frames counted since a +/- press changed; stepping happens only when this is a multiple of
	/// 3.
	/// </summary>
	private long m_ticks = 0;
	private bool m_IsAdd = false;
	private bool m_IsMins = false;
	/// <summary>
	/// Holds type1 from CreateSpeedUpPopup; 6 switches to a description layout with no quantity
	/// bar.
	/// </summary>
	private int m_Type = 0;

	public static void CreateSpeedUpPopup(long id, long endtime, int secAll, int type1, int type2, Action<long, int, int> callback)
	{
		List<SpeUpItem> _list = new List<SpeUpItem>();
		List<ItemDB> itemList = GameLocalData.GetItemByType(type1);

		// The tid 0 entry stands for finishing at once with diamonds; setObjData and the confirm
		// handler treat tid 0 that way.
		if (type1 != 6) {
			_list.Add (SpeUpItem.CreateData (GameLocalData.GetTypedefDBByID (1).icon1, 0, 0, string.Empty, 0));
		}
		for (int i = 0; i < itemList.Count; i++) {
			var itemInfo = PlayerData.GetItemInfo(itemList[i].Id);
			// A missing inventory or shop record leaves count or price at 0.
			var _cnt = 0;
			if (itemInfo != null) {
				_cnt = (int)itemInfo.count;
			}
			var _shopItem = GameLocalData.GetShopDBByID (itemList [i].Shop);
			var _price = 0;
			if (_shopItem != null) {
				_price = _shopItem.Price;
			}
			_list.Add (SpeUpItem.CreateData (itemList[i].Icon1, itemList[i].Id, _cnt, itemList[i].Name1, _price));
		}

		// With no end time the full secAll is used; otherwise GetSpanTime's value is divided by 10
		// to reach the seconds scale that Update formats as hh:mm:ss.
		int _leftTime = endtime <= 0 ? secAll : TimeTools.GetSpanTime(endtime) / 10;

		// ParameterA is read as ten-thousandths per second: A=5000, B=2 and 301 seconds left give
		// ceil(0.5*301)=151, plus 2, so 153 diamonds. Both lookups are keyed by type2 and the
		// remaining time.
		var _diamondNum = Mathf.CeilToInt((float)GameLocalData.GetResourceDiscountDBByType(type2, _leftTime).ParameterA / (float)10000 * _leftTime) + 
			GameLocalData.GetResourceDiscountDBByType(type2, _leftTime).ParameterB;

		CreateSpeedUpPopup(SpeedUpPopupData.CreateData(id, endtime, secAll, _diamondNum, _list), type1, callback);
	}

	private static void CreateSpeedUpPopup(SpeedUpPopupData data, int type, Action<long, int, int> callback)
	{
		CoroutineHost _host = CoroutineHost.GetCoroutineHost ();
		List<string> _abNameList = new List<string>();
		_abNameList.Add(UIFactory.GetResPath<UI_SpeedUpPopup>());
		// The popup is created and initialised only after its asset bundle has loaded, so Init
		// directly follows creation in the same callback.
		_host.StartCoroutine (ResourceMgr.LoadResBundle(_abNameList, delegate {
			UI_SpeedUpPopup _ui = UIFactory.CreateGetUI<UI_SpeedUpPopup>(null, false);
			_ui.Init(data, type, callback);
		}, true));
	}

	void Awake()
	{
		UICommon.ScreenAutoFit(this.gameObject, true);
		UIFactory.GrayShade (-1, gameObject, 0.7f);
		transform.Find ("neirong/neirong2/fangxiang").gameObject.SetActive(false);
        // A left pivot makes the localScale.x set in Update grow the time bar from its left edge.
        transform.Find("neirong/jindu2/bar2/jindu2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        UIEventListener.Get (transform.Find ("guanbi").gameObject).onClick = delegate {
            UIFactory.DestroyUI<UI_SpeedUpPopup>();
        };
		// For item options outside type 6 the quantity comes from the input field, with unparsable
		// text read as 0 and the value clamped to the owned count; type 6 passes the option's cost
		// instead.
		UIEventListener.Get (transform.Find ("di/anniu").gameObject).onClick = (_obj) => {
			if (m_Type == 6) {
				if (m_Data.itemlist [m_CurIndex].tid == 0) {
					m_callback (m_Data.id, m_Data.itemlist [m_CurIndex].tid, m_Data.diamondCost);
				} else {
					m_callback (m_Data.id, m_Data.itemlist [m_CurIndex].tid, m_Data.itemlist [m_CurIndex].cost);
				}
			} else {
                if (m_Data.itemlist[m_CurIndex].tid == 0)
                {
                    m_callback(m_Data.id, m_Data.itemlist[m_CurIndex].tid, m_Data.diamondCost);
                }
                else
                {
                    int _num;
                    int.TryParse(transform.Find("neirong/bar/num1").GetComponent<UIInput>().value, out _num);
                    _num = Mathf.Clamp(_num, 0, m_Data.itemlist[m_CurIndex].cnt);
                    m_callback(m_Data.id, m_Data.itemlist[m_CurIndex].tid, _num);
                }
			}
			UIFactory.DestroyUI<UI_SpeedUpPopup>();
		};
		transform.Find ("neirong/bar/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
		// The quantity field accepts only integers of up to 20 characters.
		transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().keyboardType = UIInput.KeyboardType.NumberPad;
		transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().validation = UIInput.Validation.Integer;
		transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().characterLimit = 20;
		// Left pivot so the x scaling in refreshNumInput fills the bar from its left end.
		transform.Find ("neirong/bar/jindu").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
		// Holding + or - only sets a flag; Update does the stepping. Resetting m_ticks makes the
		// first step happen on the next frame, then every third frame.
		UIEventListener.Get (transform.Find ("neirong/bar/jiahao").gameObject).onPress = (_obj, state) => {
			m_IsAdd = state;
			m_ticks = 0;
		};
		UIEventListener.Get (transform.Find ("neirong/bar/jianhao").gameObject).onPress = (_obj, state) => {
			m_IsMins = state;
			m_ticks = 0;
		};
		UITool.AddBoxCollider (this.transform.Find ("neirong/bar/dian"));
		UIEventListener.Get (transform.Find ("neirong/bar/dian").gameObject).onDrag = (_go, _delta) => {
			Transform _PanelT = _go.transform.parent;
			Transform _progressT=_PanelT.Find("jindu");
			_go.transform.localPosition += new Vector3(_delta.x, 0);
			// The handle's offset from the bar start becomes a whole percent, then a count,
			// rounded up when moving right and down when moving left: width 200, offset 101 and 7
			// owned give 50%, so 4 going right and 3 going left. refreshNumInput then snaps the
			// handle to that count.
			float _val=_go.transform.localPosition.x-_progressT.localPosition.x;
			int _perVal=(int)((_val / _progressT.GetComponent<UISprite>().width)*100);
			int _newNumVal=0;
			if(_delta.x>0){
				_newNumVal=Mathf.CeilToInt((float)_perVal * (float)m_Data.itemlist[m_CurIndex].cnt / 100.0f);
			}else{
				_newNumVal=(int)((float)_perVal * (float)m_Data.itemlist[m_CurIndex].cnt / 100.0f);
			}
			if (_newNumVal < 0) {
				_newNumVal = 0;
			}
			if (_newNumVal > m_Data.itemlist [m_CurIndex].cnt) {
				_newNumVal = m_Data.itemlist [m_CurIndex].cnt;
			}
			refreshCntUI (_newNumVal);
		};
		UITool.UIPopUp(this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{
        // The back key closes the popup; OnDestroy clears the hook so it does not outlive the
        // popup.
        UIFactory.BackKeyCallback = () =>
        {
            UIFactory.DestroyUI<UI_SpeedUpPopup>();
        };
	}

	void OnDestroy(){
        UIFactory.BackKeyCallback = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Update relies on Init having set m_Data and the item list.
		refreshNumInput ();
		if (m_ticks % 3 == 0) {
			refreshAdd ();
			refreshMinus ();
		}
		m_ticks++;
		// Works in tenths of a second: secAll is scaled by 10 while GetSpanTime is used directly,
		// and left converts back to seconds.
		int _leftTime = m_Data.timeEnd <= 0 ? m_Data.secAll * 10 : TimeTools.GetSpanTime(m_Data.timeEnd);
		if (_leftTime > 0) {
			int left=_leftTime/10;
			// Fraction of the task elapsed, clamped to 0..1: secAll 100 with 250 tenths remaining
			// gives 1 - 250/1000 = 0.75.
			float _progress=1-((float)_leftTime/(float)(m_Data.secAll*10));
			if(_progress>1){
				_progress=1;
			}
			if(_progress<0){
				_progress=0;
			}
			transform.Find ("neirong/jindu2/bar2/jindu2").localScale = new Vector3 (_progress,1.0f,1.0f);
			// Hours wrap at 24, and a day count is prefixed only above 86400 seconds.
			string _leftTimeStr=((left/3600)%24).ToString("00")+":"+((left/60)%60).ToString("00")+":"+(left%60).ToString("00");
			if (left > 86400) {
				_leftTimeStr=(left/86400)+"d "+_leftTimeStr;
			}
			transform.Find ("neirong/jindu2/time2").GetComponent<UILabel> ().text = _leftTimeStr;
		} else {
			// The popup closes itself once the timer reaches zero.
			UIFactory.DestroyUI<UI_SpeedUpPopup>();
		}
	}

	private void Init(SpeedUpPopupData data, int type, Action<long, int, int> callback)
	{
		m_Data = data;
		m_callback = callback;
		m_Type = type;
		var _obj=transform.Find("neirong/neirong2/anniu/yuan").gameObject;
		_obj.SetActive(false);
		// Template cells yuan2 and yuan3 supply the column and row spacing relative to yuan, then
		// are hidden.
		var xoff = transform.Find("neirong/neirong2/anniu/yuan2").localPosition.x-_obj.transform.localPosition.x;
		var yoff =transform.Find("neirong/neirong2/anniu/yuan3").localPosition.y-_obj.transform.localPosition.y;
		transform.Find("neirong/neirong2/anniu/yuan2").gameObject.SetActive(false);
		transform.Find("neirong/neirong2/anniu/yuan3").gameObject.SetActive(false);
		// Type 6 hides the quantity bar and time text and shows a top-anchored, height-growing
		// description instead.
		if (m_Type == 6) {
			transform.Find("neirong/bar").gameObject.SetActive(false);
			transform.Find("neirong/jiasushijian").gameObject.SetActive(false);
			transform.Find("neirong/miaosu").GetComponent<UILabel>().pivot=UILabel.Pivot.TopLeft;
			transform.Find("neirong/miaosu").GetComponent<UILabel>().overflowMethod=UILabel.Overflow.ResizeHeight;
		} else {
			transform.Find("neirong/miaosu").gameObject.SetActive(false);
		}

		for (int i = 0; i < m_Data.itemlist.Count; i++) {
			GameObject _tempObj = Instantiate (_obj) as GameObject;
			_tempObj.transform.parent = _obj.transform.parent;
			_tempObj.transform.localScale = new Vector3 (1, 1, 1);
			// Three cells per row: index 4 lands in column 1, row 1, offset (xoff, yoff) from the
			// template.
			_tempObj.transform.localPosition = _obj.transform.localPosition + new Vector3 ((i % 3) * xoff, (i / 3) * yoff, 0);
			_tempObj.SetActive (true);
			m_ObjList.Add (_tempObj);
			setObjData (_tempObj, m_Data.itemlist [i], i);
			if (i == 0) {
				// Selecting the first cell sets m_CurIndex and fills the quantity controls before
				// the first Update.
				refreshItemBlock (_tempObj.transform.Find("ann").gameObject);
			}
		}
	}

	private void setObjData(GameObject obj, SpeUpItem data, int index)
	{
		// The name holds the index so refreshItemBlock can parse it back into m_CurIndex.
		obj.name = index.ToString ();
		obj.transform.Find ("selectdi").gameObject.SetActive(false);
		UITool.ChangeSprIcon (obj.transform.Find ("tu").GetComponent<UISprite>(), data.icon);
		UITool.AddBoxCollider (obj.transform.Find ("gary"));
		UITool.AddBoxCollider (obj.transform.Find ("ann"));
		// The gray overlay stays visible only for items with none owned, outside type 6.
		if (m_Type == 6) {
			obj.transform.Find ("gary").gameObject.SetActive(false);
		} else {
			if (data.cnt > 0 || data.tid == 0) {
				obj.transform.Find ("gary").gameObject.SetActive(false);
			}
		}
		// The count and its background appear only for real items; the instant option shows a
		// localized label instead of a name.
		if (data.tid > 0) {
			obj.transform.Find ("shuliangg").GetComponent<UILabel> ().text = data.cnt.ToString ();
		} else {
			obj.transform.Find ("shuliangg").gameObject.SetActive(false);
			obj.transform.Find ("cntbg").gameObject.SetActive (false);
		}
		if (data.tid > 0) {
			obj.transform.Find ("5jiasu").GetComponent<UILabel> ().text = data.name;
		} else {
			obj.transform.Find ("5jiasu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("FinishAtOnce");
		}
		
		UIEventListener.Get (obj.transform.Find ("ann").gameObject).onClick = (_obj) => {
			refreshItemBlock(_obj);
		};
	}

	private void freshSpeUpGroup(SpeUpItem data){
		// Quantity controls are shown only for items; instant finish has no quantity.
		if (data.tid > 0) {
			transform.Find("neirong/bar/num1").gameObject.SetActive(true);
			transform.Find("neirong/bar/num").gameObject.SetActive(true);
			transform.Find("neirong/bar/jiahao").gameObject.SetActive(true);
			transform.Find("neirong/bar/jianhao").gameObject.SetActive(true);
			transform.Find("neirong/bar/dian").gameObject.SetActive(true);
			transform.Find("neirong/bar/jindu").gameObject.SetActive(true);
			transform.Find("neirong/bar/jindudi").gameObject.SetActive(true);
		} else {
			transform.Find("neirong/bar/num1").gameObject.SetActive(false);
			transform.Find("neirong/bar/num").gameObject.SetActive(false);
			transform.Find("neirong/bar/jiahao").gameObject.SetActive(false);
			transform.Find("neirong/bar/jianhao").gameObject.SetActive(false);
			transform.Find("neirong/bar/dian").gameObject.SetActive(false);
			transform.Find("neirong/bar/jindu").gameObject.SetActive(false);
			transform.Find("neirong/bar/jindudi").gameObject.SetActive(false);
		}
		if (data.tid > 0) {
			// The second '|' field of the item's BuffE is used as the seconds one item removes.
			string[] vals = GameLocalData.GetItemDBByID (data.tid).BuffE.Split('|');
			int _smin = int.Parse (vals [1]);
			int _leftTime = TimeTools.GetSpanTime(m_Data.timeEnd) / 10;
			// The suggested count is the remaining time divided by that amount, at least 1 and at
			// most the owned count: 1000 s left, 300 s per item and 2 owned give 3, then 2.
			int _suse = _leftTime / _smin > 1 ? _leftTime / _smin : 1;
			if (_suse > data.cnt) {
				_suse = data.cnt;
			}
			transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().value = _suse.ToString();
			transform.Find ("neirong/jiasushijian").GetComponent<UILabel> ().text = string.Format (GameLocalData.GetLocalText("SpeupTime"), UITool.ChangeSecToTime (_smin * _suse));
		} else {
			transform.Find ("neirong/jiasushijian").GetComponent<UILabel> ().text = string.Format (GameLocalData.GetLocalText("SpendDiaFinish"), m_Data.diamondCost);
		}
	}

	private void refreshItemBlock(GameObject _obj){
		// Every cell is reset first so only the clicked cell ends up marked selected, with its
		// click target hidden.
		for (int i = 0; i < m_ObjList.Count; i++) {
			m_ObjList[i].transform.Find("selectdi").gameObject.SetActive(false);
			m_ObjList[i].transform.Find("ann").gameObject.SetActive(true);
		}
		var _tempPanel = _obj.transform.parent;
		_tempPanel.transform.Find("selectdi").gameObject.SetActive(true);
		_tempPanel.transform.Find("ann").gameObject.SetActive(false);
		m_CurIndex = int.Parse (_tempPanel.name);
		freshSpeUpGroup (m_Data.itemlist [m_CurIndex]);
		// Type 6 shows the localized shop description of the selected item.
		if (m_Type == 6) {
			transform.Find("neirong/miaosu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText (
					GameLocalData.GetShopDBByID (GameLocalData.GetItemDBByID (m_Data.itemlist [m_CurIndex].tid).Shop).Desc);
		}
	}

	private void refreshCntUI(int n){
		transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().value = n.ToString();
		if (m_Type != 6) {
		// The shown time is the seconds per item times n.
		transform.Find ("neirong/jiasushijian").GetComponent<UILabel> ().text = string.Format (GameLocalData.GetLocalText("SpeupTime"), UITool.ChangeSecToTime (int.Parse (GameLocalData.GetItemDBByID (m_Data.itemlist [m_CurIndex].tid).BuffE.Split ('|') [1]) * n));
		}
	}

	private void refreshAdd(){
		if (m_IsAdd) {
			var _str=transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().value;
			int _cur;
			int.TryParse (_str, out _cur);
			var _val = _cur+1;
			// Unparsable text counts as 0; the step is capped at the owned count.
			if (m_Data.itemlist [m_CurIndex].cnt < _val) {
				_val = m_Data.itemlist [m_CurIndex].cnt;
			}
			refreshCntUI (_val);
		}
	}
	private void refreshMinus(){
		if (m_IsMins) {
			var _str=transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().value;
			int _cur;
			int.TryParse (_str, out _cur);
			var _val = _cur-1;
			// Floored at 0.
			if (_val < 0) {
				_val = 0;
			}
			refreshCntUI (_val);
		}
	}
	private void refreshNumInput(){
		int _val;
		// Only the label, bar and handle show the clamped value; the input text stays as typed.
		// Unparsable text leaves them unchanged.
		if (int.TryParse (transform.Find ("neirong/bar/num1").GetComponent<UIInput> ().value, out _val)) {
			if (m_Data.itemlist [m_CurIndex].cnt < _val) {
				_val = m_Data.itemlist [m_CurIndex].cnt;
			}
			if (_val < 0) {
				_val = 0;
			}
			transform.Find ("neirong/bar/num").GetComponent<UILabel> ().text = _val.ToString ();
			if (m_Data.itemlist [m_CurIndex].cnt > 0) {
				// With 8 owned, 2 chosen and a bar width of 200, the bar scales to 0.25 and the
				// handle sits 50 units right of the bar's origin.
				transform.Find("neirong/bar/jindu").localScale = new Vector3((float)_val/(float)m_Data.itemlist [m_CurIndex].cnt,1,1);
				transform.Find("neirong/bar/dian").localPosition = transform.Find("neirong/bar/jindu").localPosition+new Vector3((float)transform.Find("neirong/bar/jindu").GetComponent<UISprite>().width*(float)_val/m_Data.itemlist [m_CurIndex].cnt,0,0);
			} else {
				transform.Find("neirong/bar/jindu").localScale = new Vector3(0,1,1);
				transform.Find("neirong/bar/dian").localPosition = transform.Find("neirong/bar/jindu").localPosition+new Vector3(0,0,0);
			}
		}
	}
}
