/*
 * A Unity NGUI panel that lists the player's alliance gifts and shows the alliance buff level,
 * experience bar and buff values. The static opener loads the panel's asset bundle, creates it and
 * calls Init, which builds the gift rows, the summary buff grid and the detail popup grid in that
 * order. Each frame, Update sets every row's widgets from its gift's status and end time. It also
 * recycles the at most seven row objects as the scroll view moves, using an index window over the
 * sorted gift copy and the row-to-gift dictionary that setObjData keeps current.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AllianceGifts :MonoBehaviour
{
	/// <summary>
	/// Sorted copy of PlayerData.GuildGifts; the index window in Update points into this list.
	/// </summary>
	List<GuildGiftInfo> m_GuildGifts = new List<GuildGiftInfo> ();
	/// <summary>
	/// Row objects cloned from the scroll view template; RefreshObj destroys and rebuilds them, and
	/// Update moves them instead of creating more.
	/// </summary>
	public List<GameObject> m_ObjList = new List<GameObject>();
	/// <summary>
	/// Maps each live row to the gift it shows, so Update can read status and end time per row.
	/// </summary>
	Dictionary<GameObject, GuildGiftInfo> m_TimeObjDic = new Dictionary<GameObject, GuildGiftInfo>();
	/// <summary>
	/// Starts the bundle load on the shared coroutine host, which exists even before this panel
	/// does. The panel is created, initialised and the optional callback run only inside the load's
	/// completion delegate.
	/// </summary>
	public static void OpenUISevenDayActivty(System.Action callback=null)
	{
		CoroutineHost ch = CoroutineHost.GetCoroutineHost();
		List<string> assetbundles = new List<string>();
		assetbundles.Add(UIFactory.GetResPath<UI_AllianceGifts>());
		ch.StartCoroutine(ResourceMgr.LoadResBundle(assetbundles,delegate() {
			UI_AllianceGifts ui = UIFactory.CreateGetUI<UI_AllianceGifts>(null,false);
			ui.Init();
			if(callback!=null) {
				callback();
			}
		}));
	}


	/// <summary>
	/// Fills the bar once per whole expMax contained in expCur, resetting it to empty each time,
	/// then scales it to the remainder. Example: expCur 150, addexp 80, expMax 100 gives one 0.06 s
	/// fill, leaving 50, then a 0.1 s tween to half scale.
	/// </summary>
	System.Collections.IEnumerator StartLvup(int expCur, int addexp, int expMax)
	{		
		while (expCur > expMax)
		{
			// Duration is 0.2 s times the fraction of the bar still empty before the gain.
			float t = 0.2f * (expMax - (expCur - addexp)) / (float)expMax;
			iAction.AddAction (transform.Find ("xiangqing/zuocenr/herolv/jindutiao").gameObject, new ActionScaleTo (t, new Vector3 (1, 1, 1)));
			yield return new WaitForSeconds (t);
			transform.Find ("xiangqing/zuocenr/herolv/jindutiao").localScale = new Vector3 (0, 1, 1);
			int lv = int.Parse (transform.Find ("xiangqing/zuocenr/herolv/99").GetComponent<UILabel> ().text) + 1;
			expCur -= expMax;
			yield return null;
		}
		float _t = 0.2f * (expMax - expCur) / (float)expMax;
		iAction.AddAction (transform.Find ("xiangqing/zuocenr/herolv/jindutiao").gameObject, new ActionScaleTo (_t, new Vector3 ((float)expCur / (float)expMax, 1f, 1f)));
	}
	
	/// <summary>
	/// The tween coroutine starts first; both grids are then refreshed at once from the alliance
	/// exp held in PlayerData.
	/// </summary>
	public void addexp(long expCur, long addexp, long expMax)
	{
		StartCoroutine(StartAddexpAnim(expCur, addexp, expMax));
		setoutsidInfo();
		setDetailBuff();
	}
	/// <summary>
	/// Clones the hidden "100" label as a floating "EXP +n" text that rises 75 units while fading,
	/// and tweens the bar to expCur/expMax. Example: expCur 60, addexp 20, expMax 100 gives a 0.12
	/// s tween to 0.6 scale.
	/// </summary>
	System.Collections.IEnumerator StartAddexpAnim(long expCur, long addexp, long expMax)
	{
		GameObject _obj = transform.Find ("gerenxinxi/jindu00/100").gameObject;
		GameObject obj = Instantiate (_obj) as GameObject;
		obj.transform.parent = _obj.transform.parent;
		obj.transform.localScale = new Vector3 (1, 1, 1);
		obj.transform.localPosition = _obj.transform.localPosition;
		obj.SetActive (true);
		obj.GetComponent<UILabel> ().text = "EXP +" + addexp;
		float t = 0.2f * (expMax - (expCur - addexp)) / (float)expMax;
		UITool.PlaySound ("m_experience");
		iAction.AddAction (transform.Find ("gerenxinxi/jindu00/jindut00").gameObject, new ActionScaleTo (t, new Vector3 ((float)expCur / (float)expMax, 1f, 1f)));
		transform.Find ("gerenxinxi/jindu00/jd").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("blessexp") + expCur.ToString () + "/" + expMax.ToString ();
		iAction.AddAction (obj, new ActionMoveBy (1.5f, new Vector3 (0, 75, 0)));
		iAction.AddAction (obj, new ActionFadeOutNGUI (1.5f));
		// The wait matches the 1.5 s move and fade, so the clone is destroyed only after both
		// finish.
		yield return new WaitForSeconds (1.5f);
		Destroy (obj);
	}

	/// <summary>
	/// Gift rows come first because RefreshObj fills the row dictionary and index window that
	/// Update reads.
	/// </summary>
	void Init()
	{
		RefreshObj ();
		setoutsidInfo ();
		setDetailBuff ();
	}

	/// <summary>
	/// Summary grid rows, kept between calls and reused by position; the loop below never adds more
	/// than six.
	/// </summary>
	List<GameObject> m_BuffObjs1 = new List<GameObject> ();
	/// <summary>
	/// Level comes from the alliance exp, and the buff list for that level fills a two-column grid
	/// of at most six entries.
	/// </summary>
	void setoutsidInfo()
	{
		transform.Find("gerenxinxi/wjxx").GetComponent<UILabel>().text = "LV."+GameLocalData.GetAllianceBuffLvByExp(PlayerData.MyAlliance.info.exp)+GameLocalData.GetLocalText("abless");
		int lv = GameLocalData.GetAllianceBuffLvByExp(PlayerData.MyAlliance.info.exp);
		List<AllianceBuffDB> lstDBs = GameLocalData.GetAllianceBuffDBbyLv(lv);
		// The "more" button appears only when the level has more buffs than the six-entry grid can
		// show.
		transform.Find("gerenxinxi/gengduo").gameObject.SetActive(lstDBs.Count>6);
		long Cur = PlayerData.MyAlliance.info.exp;
		long Max = GameLocalData.GetAllianceExpMax();
		transform.Find("gerenxinxi/jindu00/jindut00").localScale = new Vector3((float)Cur/(float)Max,1,1);
		transform.Find("gerenxinxi/jindu00/jd").GetComponent<UILabel>().text = GameLocalData.GetLocalText("blessexp")+Cur.ToString()+"/"+Max.ToString();

		GameObject tempObj = transform.Find("gerenxinxi/shuxing1").gameObject;
		// Column and row spacing come from the offsets of the marker objects that Awake hides; a
		// hidden object keeps its position.
		float deltX = transform.Find("gerenxinxi/shuxingcz1").localPosition.x - tempObj.transform.localPosition.x;
		float deltY = tempObj.transform.localPosition.y-transform.Find("gerenxinxi/shuxingcz2").localPosition.y;
		tempObj.SetActive(false);
		// Rows beyond the current buff count are hidden rather than destroyed, so a later level
		// change can reuse them.
		for(int i=0;i<m_BuffObjs1.Count;i++)
		{
			if(i>lstDBs.Count-1)
			{
				m_BuffObjs1[i].gameObject.SetActive(false);
			}
		}
		for(int i=0;i<lstDBs.Count && i<6;i++)
		{
			GameObject obj;
			if(i<m_BuffObjs1.Count)
			{
				obj=m_BuffObjs1[i];
			}
			else
			{
				obj = Instantiate(tempObj) as GameObject;
				obj.transform.parent = tempObj.transform.parent;
				obj.transform.localScale = new Vector3(1,1,1);
				// Even indices take the left column and odd the right; i/2 is the row. Example: i
				// 3 sits at (deltX, -deltY) from the template.
				obj.transform.localPosition = tempObj.transform.localPosition+new Vector3(i%2*deltX,-i/2*deltY,0);
				m_BuffObjs1.Add(obj);
			}
			obj.SetActive(true);
			string Name = GameLocalData.GetLocalText(lstDBs[i].Desc1);
			BuffDB dbbuff = GameLocalData.GetBuffDBByID(lstDBs[i].BuffId);
			string Value="";
			// ValueType 1 prints the raw value; any other type divides by 100 and adds a percent
			// sign, so 1250 becomes "12.5%".
			if(dbbuff.ValueType==1)
			{
				Value = dbbuff.Value.ToString();
			}
			else{
				Value = (dbbuff.Value/100f).ToString()+"%";
			}
			obj.transform.Find("shuxingzhi").GetComponent<UILabel>().text = Name;
			obj.transform.Find("shuzi").GetComponent<UILabel>().text = Value;
		}
	}
	List<GameObject> m_BuffObjs2 = new List<GameObject> ();
	/// <summary>
	/// Same layout and reuse as the summary grid, but every buff of the level is listed, with no
	/// six-entry cap, inside the detail popup.
	/// </summary>
	void setDetailBuff()
	{
		int lv = GameLocalData.GetAllianceBuffLvByExp(PlayerData.MyAlliance.info.exp);
		List<AllianceBuffDB> lstDBs = GameLocalData.GetAllianceBuffDBbyLv(lv);

		GameObject tempObj = transform.Find("gerenxinxi/shuxing2/shuxing22").gameObject;
		float deltX = transform.Find("gerenxinxi/shuxing2/shuxing2cz1").localPosition.x - tempObj.transform.localPosition.x;
		float deltY = tempObj.transform.localPosition.y-transform.Find("gerenxinxi/shuxing2/shuxing2cz2").localPosition.y;
		tempObj.SetActive(false);
		for(int i=0;i<m_BuffObjs2.Count;i++)
		{
			if(i>lstDBs.Count-1)
			{
				m_BuffObjs2[i].gameObject.SetActive(false);
			}
		}
		for(int i=0;i<lstDBs.Count;i++)
		{
			GameObject obj;
			if(i<m_BuffObjs2.Count)
			{
				obj=m_BuffObjs2[i];
			}
			else
			{
				obj = Instantiate(tempObj) as GameObject;
				obj.transform.parent = tempObj.transform.parent;
				obj.transform.localScale = new Vector3(1,1,1);
				obj.transform.localPosition = tempObj.transform.localPosition+new Vector3(i%2*deltX,-i/2*deltY,0);
				m_BuffObjs2.Add(obj);
			}
			obj.SetActive(true);
			string Name = GameLocalData.GetLocalText(lstDBs[i].Desc1);
			BuffDB dbbuff = GameLocalData.GetBuffDBByID(lstDBs[i].BuffId);
			string Value="";
			if(dbbuff.ValueType==1)
			{
				Value = dbbuff.Value.ToString();
			}
			else{
				Value = (dbbuff.Value/100f).ToString()+"%";
			}
			obj.transform.Find("shuxingzhi").GetComponent<UILabel>().text = Name;
			obj.transform.Find("shuzi").GetComponent<UILabel>().text = Value;
		}
	}

	/// <summary>
	/// Ascending by status, so gifts with lower status codes come first in the list.
	/// </summary>
	int sortlist(GuildGiftInfo a,GuildGiftInfo b)
	{
		return a.status-b.status;
	}
	/// <summary>
	/// Rebuilds every row from scratch, so it is called after any delete, including from the button
	/// delegates.
	/// </summary>
	void RefreshObj()
	{
		m_GuildGifts = new List<GuildGiftInfo> (PlayerData.GuildGifts);
		m_GuildGifts.Sort (sortlist);
		transform.Find ("jingbao/sc1/ScrollView").GetComponent<UIScrollView> ().ResetPosition ();
		// The "mssm" object is shown only when there are no gifts.
		transform.Find ("jingbao/sc1/ScrollView/mssm").gameObject.SetActive (m_GuildGifts.Count <= 0);
		// Shows the gift count against the "AllianceGiftNum" setting.
		transform.Find ("gerenxinxi/giftsx").GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("giftUPLi") + m_GuildGifts.Count + "/" + GameLocalData.GetSettingDBByParam ("AllianceGiftNum").Value;
		for (int i=0; i<m_ObjList.Count; i++)
		{
			Destroy (m_ObjList [i]);
		}
		m_ObjList.Clear ();
		m_TimeObjDic.Clear ();
		GameObject tempObj = transform.Find ("jingbao/sc1/ScrollView/1").gameObject;
		tempObj.SetActive (false);
		// Row spacing is the template's offset to the "canzhao1" marker; rows are placed at
		// template + i × spacing.
		float deltY = transform.Find ("jingbao/sc1/ScrollView/canzhao1").localPosition.y - tempObj.transform.localPosition.y;
		for (int i=0; i<m_GuildGifts.Count && i<7; i++)
		{
			GameObject obj = Instantiate (tempObj) as GameObject;
			obj.transform.parent = tempObj.transform.parent;
			obj.transform.localScale = new Vector3 (1, 1, 1);
			obj.transform.localPosition = tempObj.transform.localPosition + new Vector3 (0, i * deltY, 0);
			obj.SetActive (true);
			m_ObjList.Add (obj);
			setObjData (obj, m_GuildGifts [i],i);
		}
		m_IndexMin = 0;
		// The window starts at gifts 0 to min(Count-1, 6); with no gifts it is 0 to -1.
		m_IndexMax = m_GuildGifts.Count-1>=6?6:m_GuildGifts.Count-1;
		m_FirstPos = tempObj.transform.localPosition;
		// Recycling thresholds sit one slot before the first row and at the seventh slot, measured
		// from the template.
		m_MinY = tempObj.transform.localPosition.y - deltY;
		m_MaxY = tempObj.transform.localPosition.y +  6* deltY;
		m_DeltaY = deltY;
	}
	/// <summary>
	/// Renames the row to its list index, records its gift in the dictionary, and fills the labels
	/// and buttons. It runs both on creation and whenever Update recycles a row.
	/// </summary>
	void setObjData(GameObject obj,GuildGiftInfo data,int index)
	{
		obj.name = index.ToString ();
		// Captured into a local so each button delegate sends this gift's own index, not whatever
		// the row shows later.
		int iidex = data.index;
		if (!m_TimeObjDic.ContainsKey (obj))
		{
			m_TimeObjDic.Add (obj, data);
		}
		else
		{
			m_TimeObjDic [obj] = data;
		}
		ItemDB dbItem = GameLocalData.GetItemDBByID (data.id);
		// On a missing item the row keeps whatever labels it had, but its dictionary entry is
		// already updated.
		if (dbItem == null) {
			Debug.LogError("itemdb is null id is:"+data.id);
			return;
		}
		obj.transform.Find ("wjxx").GetComponent<UILabel> ().text = GameLocalData.GetLocalText (dbItem.Name);
		UITool.ChangeSprIcon (obj.transform.Find ("tou").GetComponent<UISprite> (), dbItem.Icon1);

		DropDB dbDrop = GameLocalData.GetDropDBByID (dbItem.DropId);
		if (dbItem == null) {
			Debug.LogError("DropDB is null id is:"+dbItem.DropId);
			return;
		}
		List<string> lstDropText = new List<string> ();
		ItemDB dbItemReward = GameLocalData.GetItemDBByID (data.rewardid);
		// Only one reward line is built, so the loop below shows "neirong1" and hides "neirong2".
		string DropText = GameLocalData.GetLocalText (dbItemReward.Name) + "x1";
		lstDropText.Add (DropText);
		GameObject[] neironglabels = new GameObject[] {
			obj.transform.Find ("jiangli/neirong1").gameObject,
			obj.transform.Find ("jiangli/neirong2").gameObject
		};
		for (int i=0; i<neironglabels.Length; i++)
		{
			if (i < lstDropText.Count) {
				neironglabels [i].SetActive (true);
				neironglabels [i].GetComponent<UILabel> ().text = lstDropText [i];
			} else {
				neironglabels [i].SetActive (false);
			}
		}
		// "neirong2" is then turned back on to show the item's exp value.
		neironglabels [1].SetActive (true);
		neironglabels [1].GetComponent<UILabel> ().text = GameLocalData.GetLocalText ("blessexp")+GameLocalData.GetItemDBByID (data.id).UseExp.ToString();
		// onClick is assigned, not added to, so a recycled row holds only the delegate for its
		// current gift.
		UIEventListener.Get (obj.transform.Find ("qingchuan/an1").gameObject).onClick = delegate(GameObject btn) {
			StartCoroutine(NetCmd.DelGuildGiftSingle(iidex,delegate() {
				RefreshObj();
			}));
		};
		// After the server accepts the claim, a reward popup is built from a "2|id|1" string for
		// the reward item.
		UIEventListener.Get (obj.transform.Find ("kaiqian/an").gameObject).onClick = delegate(GameObject btn) {
			StartCoroutine(NetCmd.GetGuildGiftReward(iidex,delegate() {
				string str="2|"+dbItemReward.Id+"|"+1;
				StartCoroutine(UI_Reward.CreateReward(str));
			}));
		};
	}

	/// <summary>
	/// Index window: the first and last gift indices currently shown, and the position limits
	/// Update uses to decide when to move a row.
	/// </summary>
	int m_IndexMin = 0;
	int m_IndexMax = -1;
	float m_MinY = 0;
	float m_MaxY = 0;
	float m_DeltaY = 0;
	Vector3 m_FirstPos = new Vector3 (0,0,0);
	GameObject m_details;
	/// <summary>
	/// Sets up fixed widgets once before Init. The left pivot makes x scale grow the exp bar from
	/// its left edge.
	/// </summary>
	void Awake()
	{
		transform.Find ("gerenxinxi/shuxing2/shuxing2cz2").gameObject.SetActive(false);
		transform.Find ("gerenxinxi/shuxing2/shuxing2cz3").gameObject.SetActive(false);
		transform.Find ("gerenxinxi/shuxing2/shuxing2cz1").gameObject.SetActive(false);
		// Marker objects only supply positions and stay hidden.
		transform.Find ("gerenxinxi/shuxingcz1").gameObject.SetActive(false);
		transform.Find ("gerenxinxi/shuxingcz2").gameObject.SetActive(false);
		transform.Find ("gerenxinxi/shuxingcz3").gameObject.SetActive(false);
		transform.Find("gerenxinxi/jindu00/jindut00").GetComponent<UISprite>().pivot=UIWidget.Pivot.Left;
		transform.Find ("gerenxinxi/jindu00/100").gameObject.SetActive (false);
		m_details = transform.Find("gerenxinxi/shuxing2").gameObject;
		m_details.gameObject.SetActive(false);

		// Keeps the detail popup drawn above the scroll view's panel.
		m_details.GetComponent<UIPanel>().depth = transform.Find("jingbao/sc1/ScrollView").GetComponent<UIPanel>().depth +1;

		// Rotates the "bxdi" object 90 degrees every half second, without end.
		iAction.AddAction (transform.Find ("gerenxinxi/bxdi").gameObject,new ActionForever(new ActionRotateBySimple (0.5f, new Vector3 (0, 0, 90))));

		// Colliders on the row markers are disabled so the markers take no clicks.
		transform.Find ("jingbao/sc1/ScrollView/canzhao1").GetComponent<BoxCollider> ().enabled = false;
		transform.Find ("jingbao/sc1/ScrollView/canzhao2").GetComponent<BoxCollider> ().enabled = false;
		// Starting scroll view y; Update adds the current scroll offset to row positions and
		// compares them with thresholds shifted by this baseline.
		m_ScY = transform.Find ("jingbao/sc1/ScrollView").localPosition.y;
		UIEventListener.Get (transform.Find ("jingbao/fanhui").gameObject).onClick = delegate(GameObject btn) {
			UITool.ReturnLastUI();
		};
		UIEventListener.Get (transform.Find ("jingbao/clearall/an11").gameObject).onClick = delegate(GameObject btn) {
			StartCoroutine (NetCmd.DelGuildGiftAll (delegate() {
				RefreshObj ();
			}));
		};

		UITool.AddBoxCollider (transform.Find ("gerenxinxi/gengduo"));
		UIEventListener.Get (transform.Find ("gerenxinxi/gengduo").gameObject).onClick = delegate(GameObject btn) {
			m_details.SetActive(true);
		};
		UIEventListener.Get (transform.Find ("gerenxinxi/shuxing2/guanbi").gameObject).onClick = delegate(GameObject btn) {
			m_details.SetActive(false);
		};
		UIEventListener.Get (transform.Find ("jingbao/wenhao").gameObject).onClick = delegate(GameObject btn) {
	    	UI_CaptainQuality.Create(1,GameLocalData.GetLocalText("AllianceBuffhelp"));
		};
	}
	float m_ScY = 0;
	/// <summary>
	/// Sets the popup depth again in Start, after every Awake in the scene has run.
	/// </summary>
	void Start()
	{
		m_details.GetComponent<UIPanel> ().depth = transform.Find ("jingbao/sc1/ScrollView").GetComponent<UIPanel> ().depth + 1;
	}
	void Update()
	{
		// Status 2 shows the claimed state. Otherwise a positive remaining span shows the
		// countdown and open button, and a non-positive one shows the expired state with the
		// delete button.
		foreach (GameObject obj in m_TimeObjDic.Keys)
		{
			if (m_TimeObjDic [obj].status == 2) {
				obj.transform.Find ("xstime").gameObject.SetActive (false);
				obj.transform.Find ("kaiqian").gameObject.SetActive (false);
				obj.transform.Find ("qingchuan").gameObject.SetActive (true);
				obj.transform.Find ("max").gameObject.SetActive (true);
				obj.transform.Find ("max/manji").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("HasGetReward");
				obj.transform.Find ("jiangli").gameObject.SetActive (true);
				continue;
			}
			// The span is passed through ss/10 before formatting.
			int ss=TimeTools.GetSpanTime(m_TimeObjDic[obj].endtime);
			if (ss > 0)
			{
				obj.transform.Find ("xstime").gameObject.SetActive (true);
				obj.transform.Find ("kaiqian").gameObject.SetActive (true);
				obj.transform.Find ("qingchuan").gameObject.SetActive (false);
				obj.transform.Find ("max").gameObject.SetActive (false);
				obj.transform.Find ("jiangli").gameObject.SetActive (false);
				obj.transform.Find ("xstime/time").GetComponent<UILabel> ().text = UITool.ChangeSecToTime (ss/10);
			}
			else
			{
				obj.transform.Find ("xstime").gameObject.SetActive (false);
				obj.transform.Find ("kaiqian").gameObject.SetActive (false);
				obj.transform.Find ("qingchuan").gameObject.SetActive (true);
				obj.transform.Find ("max").gameObject.SetActive (true);
				obj.transform.Find ("jiangli").gameObject.SetActive (false);
				obj.transform.Find ("max/manji").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("timeover");
			}

		}

		// Each row's on-screen y is its local y plus the scroll view's y.
		for (int i=0; i<m_ObjList.Count; i++)
		{
			// A row past the threshold before the first slot moves to the slot after m_IndexMax; a
			// row past the seventh slot in the other direction moves before m_IndexMin. Example:
			// with 10 gifts and window 0–6, one move gives window 1–7, and the row shows gift 7.
			if (m_ObjList [i].transform.localPosition.y + transform.Find ("jingbao/sc1/ScrollView").localPosition.y > m_MinY+m_ScY)
			{
				// Stops at the last gift, so the window never reads past the list end.
				if (m_IndexMax >= m_GuildGifts.Count-1) {
					continue;
				}
				m_IndexMin++;
				m_IndexMax++;
				m_ObjList [i].SetActive (true);
				m_ObjList[i].transform.parent = transform.Find("jingbao/sc1/ScrollView");
				m_ObjList[i].transform.localScale = new Vector3(1,1,1);
				m_ObjList[i].transform.localPosition = m_FirstPos+new Vector3(0, m_IndexMax * m_DeltaY,0);
				setObjData(m_ObjList[i], m_GuildGifts[m_IndexMax],m_IndexMax);
			}
			else if(m_ObjList [i].transform.localPosition.y + transform.Find ("jingbao/sc1/ScrollView").localPosition.y < m_MaxY+m_ScY)
			{
				// Stops at index 0, so the window never goes negative.
				if(m_IndexMin<=0)
				{
					continue;
				}

				m_IndexMin--;
				m_IndexMax--;
				m_ObjList [i].SetActive (true);
				m_ObjList[i].transform.parent = transform.Find("jingbao/sc1/ScrollView");
				m_ObjList[i].transform.localScale = new Vector3(1,1,1);
				m_ObjList[i].transform.localPosition = m_FirstPos+new Vector3(0, m_IndexMin * m_DeltaY,0);
				setObjData(m_ObjList[i], m_GuildGifts[m_IndexMin],m_IndexMin);
			}
		}
	}
}
