/*
 * Popup for picking how many of a ship or a stored item to give up and then confirming it with the
 * server. The two static openers load the UI bundle, create the window over a shaded background
 * and call one of the two Init overloads, which set the upper bound m_Max. The count can be
 * changed by holding the minus or plus button, dragging the knob along the bar, or typing. Update
 * polls the held buttons and the typed value every third frame, and each path passes its result to
 * refreshCntUI. refreshCntUI writes the count to the input, the label, the bar and the knob, and
 * stores it in m_CurCount, which the confirm handler sends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class UI_GiveupShip : MonoBehaviour
{
	/// <summary>
	/// Upper bound for the count, set by Init; every count path clamps to 0..m_Max.
	/// </summary>
	private int m_Max;
	/// <summary>
	/// Set while the plus button is held and cleared on release; while it is non-null, Update adds
	/// one on every third frame.
	/// </summary>
	private GameObject m_AddObj; 
	private GameObject m_MinusObj;
	/// <summary>
	/// Frame counter for the every-third-frame polling; a press resets it to 0 so the first step
	/// happens on the next Update.
	/// </summary>
	private long m_ticks;
	private UnuseFleetData m_data;
	/// <summary>
	/// Count last written by refreshCntUI; the confirm popups send this value, not the input text.
	/// </summary>
	private int m_CurCount;
	private int m_ItemID;

	public static void OpenUIGiveupShip(UnuseFleetData data)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_GiveupShip>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate {
			UI_GiveupShip ui = UIFactory.CreateGetUI<UI_GiveupShip>();
			UIFactory.GrayShade(-1, ui.gameObject, 0.7f);
			ui.Init(data);
		}, true));
	}

	public static void OpenUIGiveupMaterial(int id, int count)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_GiveupShip>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate {
			UI_GiveupShip ui = UIFactory.CreateGetUI<UI_GiveupShip>();
			UIFactory.GrayShade(-1, ui.gameObject, 0.7f);
			ui.Init(id, count);
		}, true));
	}

	void Awake()
	{

		base.transform.Find ("tan/num1/Label").gameObject.SetActive (false);
		base.transform.Find ("tan/chang").GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;


		//放弃确认
		UIEventListener.Get (base.transform.Find ("tan/an2").gameObject).onClick = (UIEventListener.VoidDelegate)((GameObject btn) => {
			// The message is formatted when the button is clicked, so it shows the count chosen at
			// that moment; Init(int,int) replaces this handler for the item case.
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
				string.Format(GameLocalData.GetLocalText("qiansanfc"),m_CurCount.ToString(),m_data.name),"",
				() => {
					// The window is destroyed only in the success callback, so it stays open until
					// the server answers.
					StartCoroutine(NetCmd.FangqiFeichuan(m_data.id,m_CurCount,()=>{
						UI_Tips.MessageHint(null,GameLocalData.GetLocalText("qiansanchenggong"));
						UIFactory.DestroyUI<UI_GiveupShip>();
					} ));
				},0));

		});

		//减
		UIEventListener.Get (base.transform.Find ("tan/jian").gameObject).onPress = (UIEventListener.BoolDelegate)delegate(GameObject _obj,bool state) {
			// Pressing stores the button and restarts the tick count; releasing clears it, which
			// ends the repeat.
			if(state)
			{
				m_MinusObj = _obj;
				m_ticks = 0;
			}
			else
			{
				m_MinusObj = null;
			}
		};
		//加
		UIEventListener.Get (base.transform.Find ("tan/jia").gameObject).onPress = (UIEventListener.BoolDelegate)delegate(GameObject _obj,bool state) {
			if(state)
			{
				m_AddObj = _obj;
				m_ticks = 0;
			}
			else
			{
				m_AddObj = null;
			}
		};


		UIEventListener.Get (base.transform.Find ("tan/guanbi").gameObject).onClick = (UIEventListener.VoidDelegate)delegate(GameObject btn) {
			UIFactory.DestroyUI<UI_GiveupShip>();
		};



		//拖动黄线
		UITool.AddBoxCollider (base.transform.Find ("tan/yuan"));
		// The knob is moved to the touch x, keeping its own y. Its offset from the left-pivoted
		// bar becomes a whole percent t of the bar width, and t becomes a count. For example,
		// width 200 and offset 50 give t=25; with m_Max 7 that is 1.75, which dragging right
		// rounds up to 2 and dragging left truncates to 1.
		UIEventListener.Get (base.transform.Find ("tan/yuan").gameObject).onDrag = delegate(GameObject _go, Vector2 _delta) {
            Transform tr = _go.transform.parent;
            Transform changtr = tr.Find ("chang");
			float tempy = _go.transform.localPosition.y;
			_go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
			_go.transform.localPosition = new Vector3(_go.transform.localPosition.x,tempy,0);

			float temp = (_go.transform.localPosition.x - changtr.localPosition.x);
			int t = (int)(temp/changtr.GetComponent<UISprite>().width * 100);

			int n = 0;
			if(_delta.x > 0)
			{
				n = Mathf.CeilToInt(t * m_Max / 100f);
			}else
			{
				n = (int)(t * m_Max / 100f);
			}

			// A touch left of the bar gives a negative percent, and one past its end gives more
			// than 100, so both ends are clamped.
			if(n < 0) 
			{
				n = 0;
			}
			if(n > m_Max)
			{
				n = m_Max;
			}

			refreshCntUI(tr,n);
		};

	}

	/// <summary>
	/// TryParse leaves n at 0 on text that cannot be parsed, so a bad value steps to -1 and is
	/// clamped to 0.
	/// </summary>
	private void refreshMinus()
	{
		if(m_MinusObj != null)
		{
			Transform tr = m_MinusObj.transform.parent;
			Transform changtr = tr.Find ("chang");
		
			string str = tr.Find ("num1").GetComponent<UIInput> ().value;
			int n;
			int.TryParse (str, out n);
			n -= 1;
			if(n < 0)
			{
				n = 0;
			}
			if(n > m_Max)
			{
				n = m_Max;
			}
			
			refreshCntUI(tr,n);
		}
	}

	private void refreshAdd()
	{
		if(m_AddObj != null)
		{
			Transform tr = m_AddObj.transform.parent;
			Transform changtr = tr.Find ("chang");
			
			string str = tr.Find ("num1").GetComponent<UIInput> ().value;
			int n;
			int.TryParse (str, out n);
			// For example, "4" with m_Max 5 becomes 5, and a second step stays at 5.
			n += 1;
			if(n < 0)
			{
				n = 0;
			}
			if(n > m_Max)
			{
				n = m_Max;
			}

			refreshCntUI(tr,n);
		}
	}


	/// <summary>
	/// The bar scales to n/m_Max. Because Awake sets its pivot to Left, it grows from the left end,
	/// and the knob sits at that end plus width*n/m_Max. For example, width 200, n 3 and m_Max 6
	/// give scale 0.5 and a knob offset of 100.
	/// </summary>
	private void refreshCntUI(Transform _parent,int  n)
	{
		_parent.Find ("num1").GetComponent<UIInput>().value = n.ToString();
		Transform changtr = _parent.Find ("chang");
		Transform yuantr = _parent.Find ("yuan");
		changtr.localScale = new Vector3 ((float)n / (float)m_Max, 1, 1);

		yuantr.localPosition = changtr.localPosition + new Vector3((float)changtr.GetComponent<UISprite> ().width * (float)n / m_Max, 0, 0);
		base.transform.Find ("tan/num").GetComponent<UILabel> ().text = n.ToString ();
		m_CurCount = n;
	}

	//根据用户输入数值刷新UI
	private void refreshNumInput()
	{
		// Text that does not parse changes nothing. A parsed value is clamped and applied only
		// when it differs from the shown label, so steady input does not rewrite the bar every
		// poll.
		string inputString = base.transform.Find ("tan/num1").GetComponent<UIInput> ().value;
		int n111;
		if(int.TryParse(inputString,out n111))
		{
			Transform tr = base.transform.Find ("tan/num1").parent;
			
			if(n111 < 0)
			{
				n111 = 0;
			}
			if(n111 > m_Max)
			{
				n111 = m_Max;
			}
			if(base.transform.Find ("tan/num").GetComponent<UILabel>().text != n111.ToString())
			{
				base.transform.Find ("tan/num1").GetComponent<UIInput>().value = n111.ToString();

				refreshCntUI(tr,n111);
			}

		}
	}

	void Update()
	{
		// All three refresh paths run every third frame, which also sets the repeat speed of a
		// held button.
		if(m_ticks % 3 == 0)
		{
			refreshAdd();
			refreshMinus();
			refreshNumInput();
		}
		m_ticks++;
	}

	/// <summary>
	/// Ship mode. The range is the fleet's cnt and the input starts at "1"; the typed-value check
	/// in Update brings the bar and label in line when they differ from it.
	/// </summary>
	private void Init(UnuseFleetData data)
	{
		m_data = data;
		m_Max = data.cnt;
		base.transform.Find ("tan/num1").GetComponent<UIInput>().value = "1";
		UITool.ChangeSprIcon (base.transform.Find ("tan/reward/icon").GetComponent<UISprite> (),data.icon);
		base.transform.Find ("tan/reward/mzi1").GetComponent<UILabel> ().text = data.name;
		base.transform.Find ("tan/num2").GetComponent<UILabel> ().text = "/" + m_Max;


		UITool.AddBoxCollider (base.transform.Find ("tan/reward/icon"));
		// Clicking the icon opens the detail view for the fleet's tid.
		UIEventListener.Get (base.transform.Find ("tan/reward/icon").gameObject).onClick = (UIEventListener.VoidDelegate)delegate(GameObject obj) {
			UI_FactoryDetail.Create(m_data.tid);
		};

	}

	/// <summary>
	/// Item mode. If the item record is missing, this logs and returns before any range, label or
	/// handler is set.
	/// </summary>
	private void Init(int id,int count)
	{
		m_ItemID = id;
		ItemDB db = GameLocalData.GetItemDBByID (id);
		if (db == null) {
			Debug.LogError("item "+id+"is null");
			return;
		}
		m_Max = count;
		base.transform.Find ("tan/num1").GetComponent<UIInput>().value = "1";
		UITool.ChangeSprIcon (base.transform.Find ("tan/reward/icon").GetComponent<UISprite> (),db.Icon1);
		base.transform.Find ("tan/reward/mzi1").GetComponent<UILabel> ().text 	= GameLocalData.GetLocalText (db.Name);
		base.transform.Find ("tan/num2").GetComponent<UILabel> ().text 			= "/" + m_Max;
		base.transform.Find ("tan/biaoti").GetComponent<UILabel> ().text 		= GameLocalData.GetLocalText ("lost");
		base.transform.Find ("tan/qiansan").GetComponent<UILabel> ().text 		= GameLocalData.GetLocalText ("lost");

		// Replaces the ship confirm handler from Awake so that the button drops the stored item
		// instead.
		UIEventListener.Get (base.transform.Find ("tan/an2").gameObject).onClick = (UIEventListener.VoidDelegate)((GameObject btn) => {
			UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1,
				string.Format(GameLocalData.GetLocalText("diuqiqueren"),m_CurCount.ToString(),
			            GameLocalData.GetLocalText(db.Name)),"",
				() => {
				// The storage entry is looked up on the main island by m_ItemID at confirmation
				// time, and its itemId is what the drop command sends.
				long storageGid = PlayerData.GetStorageInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id,m_ItemID).itemId;
				StartCoroutine(NetCmd.DropItem(storageGid,m_CurCount,()=>{
					UI_Tips.MessageHint(null,GameLocalData.GetLocalText("lostsuc"));
					UIFactory.DestroyUI<UI_GiveupShip>();
				} ));
			},0));
			
		});
	}
}
