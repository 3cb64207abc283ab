/*
 * Search panel that lists the search categories from MapSearchData and lets the player pick a
 * difficulty level before sending a search. Create loads the bundle, builds the window, fills it
 * through init with fresh data, slides it up into place and then runs the optional callback. init
 * clones one template element per category and names each clone with its index; refreshClickObj
 * reads that name back to select the matching entry. The level is set with the plus and minus
 * buttons, by dragging, or by typing. refreshBar copies the typed value into the shuzi1 label and
 * redraws the bar from it, and Update repeats this every third frame for some types. After a
 * search, updatesearchtimes rebuilds the data and relabels the remaining count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class UI_MapSearch : MonoBehaviour 
{

	
	//动态更新对象
	private MapSearchData m_Data;
	
	
	//更新时钟
	private long m_Ticks;
	
	//当前选中列表idx
	private int m_CurSelectIndex;


	/// <summary>
	/// Written only by refreshType.
	/// </summary>
	private int m_SelectType;


	/// <summary>
	/// Clones in creation order; index i matches typeLList[i] and the clone's name.
	/// </summary>
	private List<GameObject> m_ObjList = new List<GameObject>();

	public static void Create(System.Action callback = null)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_MapSearch>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate {
			UI_MapSearch ui = UIFactory.CreateGetUI<UI_MapSearch>();
			ui.init(MapSearchData.createData());
			// The window starts 400 units lower and moves up by 400 over 0.25 s, so it ends where
			// it was created.
			ui.transform.localPosition -=new Vector3(0,400);
			iAction.AddAction(ui.gameObject,new ActionMoveBy (0.25f,new Vector3(0,400)));
			if(callback != null)
			{
				callback();
			}
		}, true));
	}



	void Awake()
	{
		UICommon.ScreenAutoFit(gameObject,true);
		UIFactory.GrayShade(-1,gameObject,0.01f);

		//关闭wanjia
		base.transform.Find ("sousuo/wanjia").gameObject.SetActive (false);
		if(base.transform.Find ("sousuo/dy/ScrollView/yuansu2").GetComponent<BoxCollider>()!= null)
		base.transform.Find ("sousuo/dy/ScrollView/yuansu2").GetComponent<BoxCollider>().enabled = false;
		if(base.transform.Find ("sousuo/dy/ScrollView/dw").GetComponent<BoxCollider>()!= null)
		base.transform.Find ("sousuo/dy/ScrollView/dw").GetComponent<BoxCollider>().enabled = false;


		UIEventListener.Get (base.transform.Find ("sousuo/anniu/anniu").gameObject).onClick = (UIEventListener.VoidDelegate)((GameObject _obj) => {

			// 0 means no searches left; -1 (unlimited) passes this check.
			if(m_Data.time == 0)
			{
				UI_Tips.MessageHint(null,GameLocalData.GetLocalText("NoSearchTimes"));
				return;
			}
			CreatureDB cdb = null;
			//提交搜索请求
			if(m_Data.typeLList[m_CurSelectIndex].type < 0)
			{
				// The negative-type entry searches with id -1 and ignores the level. The button's
				// collider stays off until the reply arrives, which blocks repeated clicks.
				_obj.GetComponent<BoxCollider>().enabled = false;
				StartCoroutine(NetCmd.SousuoPoint(-1,(count)=>{
					Debug.Log("SousuoPoint");
					_obj.GetComponent<BoxCollider>().enabled = true;
					updatesearchtimes();
				}));
				return;
			}
			else
			{
				// The level comes from the input field, combined with the selected entry's type.
				cdb = GameLocalData.GetCreatureDBByType(m_Data.typeLList[m_CurSelectIndex].type,
				                                        int.Parse(base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput> ().value));
			}
		


			// When no record matches the type and level, nothing is sent.
			if(cdb == null)
			{
				return;
			}
			StartCoroutine(NetCmd.SousuoPoint(cdb.Id,(count)=>{
				Debug.Log("SousuoPoint");
				// The returned count is stored before the rebuild so that createData computes the
				// remaining searches from it.
				PlayerData.RoleInfo.searchcount = count;
				updatesearchtimes();
			}));
			
		});
		
		UIEventListener.Get (base.transform.Find ("sousuo/tj2/jindutiao/jian").gameObject).onClick = delegate(GameObject _obj) {
			// Steps from the shuzi1 label, which refreshBar last copied from the input, not from
			// the input itself; for example, 3 becomes 2, and 0 stays 0.
			int n111 = int.Parse(base.transform.Find ("sousuo/tj2/shuzi1").GetComponent<UILabel>().text);
			
			if(n111 > 0)
			{
				n111 --;
			}
			base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().value = n111.ToString();
			refreshBar();
		};

		
		UIEventListener.Get (base.transform.Find ("sousuo/tj2/jindutiao/jia").gameObject).onClick = (UIEventListener.VoidDelegate)((GameObject _obj) => {
			
			// The plus step stops at the selected entry's lvMax.
			int n111 = int.Parse(base.transform.Find ("sousuo/tj2/shuzi1").GetComponent<UILabel>().text);
			
			if(n111 < m_Data.typeLList[m_CurSelectIndex].lvMax)
			{
				n111 ++;
			}
			base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().value = n111.ToString();
			refreshBar();
		});


		UIEventListener.Get (base.transform.Find ("sousuo/wenhao").gameObject).onClick = (UIEventListener.VoidDelegate)((GameObject _obj) => {

			UI_CaptainQuality.Create(1,GameLocalData.GetLocalText("searchhelp"));
		});

		// This uses the same percent mapping as a drag in the give-up popup, but the floor is 1
		// instead of 0. For example, t=50 with lvMax 30 gives level 15.
		UIEventListener.Get (base.transform.Find ("sousuo/tj2/jindutiao/yuan").gameObject).onDrag = delegate(GameObject _go, Vector2 _delta) {
			
			Transform tr = _go.transform.parent;
			Transform changtr = tr.Find ("chang");
			float tempy = _go.transform.localPosition.y;
			_go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
			_go.transform.localPosition = new Vector3(_go.transform.localPosition.x,tempy,0);
			
			float temp = (_go.transform.localPosition.x - changtr.localPosition.x);
			int t = (int)(temp/changtr.GetComponent<UISprite>().width * 100);
			
			int n = 1;
			if(_delta.x > 0)
			{
				n = Mathf.CeilToInt(t * m_Data.typeLList[m_CurSelectIndex].lvMax / 100f);
			}else
			{
				n = (int)(t * m_Data.typeLList[m_CurSelectIndex].lvMax / 100f);
			}
			
			if(n <= 0) 
			{
				n = 1;
			}
			if(n > m_Data.typeLList[m_CurSelectIndex].lvMax)
			{
				n = m_Data.typeLList[m_CurSelectIndex].lvMax;
			}
			
			base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().value = n.ToString();

			refreshBar();
			
		};
		//改变绑定关系
		base.transform.Find ("sousuo/tj2/jindutiao/chang").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
		
		//去掉UILable(Input)原有title 字体
		base.transform.Find ("sousuo/tj2/num1/Label").GetComponent<UILabel> ().trueTypeFont = null;
		// A number pad, integer validation and a two-character limit keep typed levels at 99 or
		// below.
		base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
		base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
		base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().characterLimit = 2;

        UITool.UIPopUp(gameObject);
	}


	/// <summary>
	/// Only m_Data is replaced; the clones from init stay, and m_CurSelectIndex is used unchanged
	/// against the new list.
	/// </summary>
	private void updatesearchtimes()
	{
		m_Data = MapSearchData.createData ();
		if(m_Data.time >= 0)
		{
			base.transform.Find ("sousuo/anniu/shengyucishu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("researchTimes") + m_Data.time;
		}else
		{
			base.transform.Find ("sousuo/anniu/shengyucishu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("researchMax");
		}
	}
	
	void Start()
	{
	}
	


	
	void Update()
	{
		// This runs every third frame, and only once data exists and the list is not empty.
		if(m_Ticks % 3 ==0 && m_Data!= null && m_Data.typeLList.Count  > 0)
		{

			// && binds before ||, so types 1–9 and types above 14 pick up typed levels here; types
			// 10–14 and non-positive types do not.
			if(m_Data.typeLList[m_CurSelectIndex].type > 0 && m_Data.typeLList[m_CurSelectIndex].type < 10 || 
			   m_Data.typeLList[m_CurSelectIndex].type > 14
			   )
			{
				//判断lineedit的值进行修改
				refreshBar();
			}
		}
		m_Ticks ++;
	}


	
	private void init(MapSearchData data)
	{
		m_Data = data;

		GameObject lineObj = base.transform.Find ("sousuo/dy/ScrollView/yuansu1").gameObject;

		lineObj.SetActive (false);

		// The x gap between the two template elements sets the spacing; clone i is placed i gaps
		// to the right of the hidden yuansu1.
		float dianszie = (base.transform.Find ("sousuo/dy/ScrollView/yuansu2").localPosition.x - base.transform.Find ("sousuo/dy/ScrollView/yuansu1").localPosition.x);
		for(int i = 0;i < data.typeLList.Count;i++)
		{
			GameObject clon = GameObject.Instantiate(lineObj) as GameObject;
			clon.transform.parent = lineObj.transform.parent;
			clon.transform.localScale = new Vector3(1,1,1);
			clon.transform.localPosition = lineObj.transform.localPosition +
				new Vector3(i * dianszie,0,0);
			clon.SetActive(true);

			UITool.AddBoxCollider(clon.transform);
			// setObj names the clone with i, which the click handler parses back into the selected
			// index.
			setObj(clon,data.typeLList[i],i);
			m_ObjList.Add (clon);

			UIEventListener.Get (clon).onClick = delegate(GameObject clickObj) {
				refreshClickObj(clickObj);
			};
		}
		//默认选中第一个
		if(m_ObjList.Count > 0)
		{
			// Selecting the first entry here also sets the starting level and bar before the count
			// label is written.
			refreshClickObj(m_ObjList[0]);
		}

		if(data.time >= 0)
		{
			base.transform.Find ("sousuo/anniu/shengyucishu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("researchTimes") + data.time;
		}else
		{
			base.transform.Find ("sousuo/anniu/shengyucishu").GetComponent<UILabel> ().text = GameLocalData.GetLocalText("researchMax");
		}
	}
	
	private void setObj(GameObject obj,ItemType type,int index)
	{
		obj.name = index.ToString();
		UITool.ChangeSprIcon (obj.transform.Find ("icon").GetComponent<UISprite> (),type.icon);
		obj.transform.Find ("xuanzhongk").gameObject.SetActive (false);
		obj.transform.Find ("mingc1").GetComponent<UILabel>().text = type.name;
	}
	
	 
	/// <summary>
	/// The index must be within m_ObjList, which has one clone per entry in typeLList.
	/// </summary>
	public void setobjbyindex(int index)
	{
		refreshClickObj (m_ObjList[index]);
	}




	/// <summary>
	/// Only the clicked clone shows its highlight frame. Its name gives the index into typeLList,
	/// and that entry's type decides which sub-panel appears.
	/// </summary>
	void refreshClickObj(GameObject obj)
	{
		for(int i = 0; i < m_ObjList.Count ; i++)
		{
			if(m_ObjList[i] != obj)
			{
				m_ObjList[i].transform.Find ("xuanzhongk").gameObject.SetActive (false);
			}else
			{
				m_ObjList[i].transform.Find ("xuanzhongk").gameObject.SetActive (true);
			}
		}
		
		int n = int.Parse(obj.name);
		
		m_CurSelectIndex = n;
		
		//控制玩家显示 或帮助按钮
		if(m_Data.typeLList[n].type < 0)
		{
			// The negative-type entry shows the player view and hides the level picker.
			base.transform.Find ("sousuo/wanjia").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj2").gameObject.SetActive (false);
		}else
		{

			int curc =1;
			// Types 10–14 start at level 1, and other types start at the player's level plus one,
			// capped at lvMax. For example, CurLv 5 with lvMax 20 gives 6, and with lvMax 4 gives
			// 4.
			if(m_Data.typeLList[n].type > 9 && m_Data.typeLList[n].type <= 14)
			{
				curc = 1;
			}
			else
			{
				curc = PlayerData.CurLv +1;
			}
			if(curc >= m_Data.typeLList[n].lvMax)
			{
				curc = m_Data.typeLList[n].lvMax;
			}
			//调整难度UI
			base.transform.Find ("sousuo/tj2").gameObject.SetActive (true);
			
			base.transform.Find ("sousuo/wanjia").gameObject.SetActive (false);

			base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput>().value =  curc.ToString();
			

			refreshBar();
		}
	}

	/// <summary>
	/// The input text goes to the shuzi1 label, is parsed, and scales the bar to n/lvMax. The knob
	/// sits at width times that scale; for example, n 6, lvMax 20 and width 300 give scale 0.3 and
	/// an offset of 90.
	/// </summary>
	private void refreshBar()
	{
		Transform _parent = base.transform.Find ("sousuo/tj2/jindutiao");
		Transform changtr = _parent.Find ("chang");
		Transform yuantr = _parent.Find ("yuan");

		base.transform.Find ("sousuo/tj2/shuzi1").GetComponent<UILabel> ().text 
			= base.transform.Find ("sousuo/tj2/num1").GetComponent<UIInput> ().value;
		
		//进度改变
		int n = int.Parse(base.transform.Find ("sousuo/tj2/shuzi1").GetComponent<UILabel> ().text);
		
		base.transform.Find ("sousuo/tj2/shuzi2").GetComponent<UILabel> ().text =  "/" + m_Data.typeLList[m_CurSelectIndex].lvMax;
		
		
		base.transform.Find ("sousuo/tj2/jindutiao/chang").localScale = new Vector3 ((float)n / (float)(m_Data.typeLList[m_CurSelectIndex].lvMax), 1, 1);
		
		yuantr.localPosition = changtr.localPosition + 
			new Vector3(base.transform.Find ("sousuo/tj2/jindutiao/chang").GetComponent<UISprite> ().width * base.transform.Find 
			            ("sousuo/tj2/jindutiao/chang").localScale.x,0,0);
	}


	/// <summary>
	/// Shows tjan1 on the chosen group of g1–g3 and tjan2 on the other two; any other value changes
	/// nothing.
	/// </summary>
	private void refreshType(int type)
	{
		m_SelectType = type;
		switch (type) {
		case 0:
			base.transform.Find ("sousuo/tj1/g1/tjan2").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g2/tjan2").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g3/tjan2").gameObject.SetActive (true);
			
			base.transform.Find ("sousuo/tj1/g1/tjan1").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g2/tjan1").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g3/tjan1").gameObject.SetActive (false);
			break;
		case 1:
			base.transform.Find ("sousuo/tj1/g1/tjan2").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g2/tjan2").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g3/tjan2").gameObject.SetActive (true);
			
			base.transform.Find ("sousuo/tj1/g1/tjan1").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g2/tjan1").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g3/tjan1").gameObject.SetActive (false);
			break;
		case 2:
			base.transform.Find ("sousuo/tj1/g1/tjan2").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g2/tjan2").gameObject.SetActive (true);
			base.transform.Find ("sousuo/tj1/g3/tjan2").gameObject.SetActive (false);
			
			base.transform.Find ("sousuo/tj1/g1/tjan1").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g2/tjan1").gameObject.SetActive (false);
			base.transform.Find ("sousuo/tj1/g3/tjan1").gameObject.SetActive (true);
			break;
			
		default:
			break;
		}
	}
}
