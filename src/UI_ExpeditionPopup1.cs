/*
 * Shows a popup with two whole-number inputs (x and y) and, on confirm, passes them to
 * UI_ExpeditionMain.RefreshFrame. CreateExpeditionPopup1 loads the popup's resource bundle,
 * creates the UI and calls Init. Init fills both inputs and registers each input with the label
 * that mirrors it. From then on, Update clamps the inputs every frame and copies them into the
 * static s_x and s_y. The next popup opens with those values in place of the caller's x and y.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UI_ExpeditionPopup1 : MonoBehaviour {

	/// <summary>
	/// Maps each coordinate input to the label that mirrors it; it stays empty until Init runs, so
	/// Update does nothing before then.
	/// </summary>
	Dictionary<UIInput, UILabel> m_CntLabelDic = new Dictionary<UIInput, UILabel>();


	/// <summary>
	/// The UI is created and filled only inside the bundle-load completion delegate, and the
	/// callback runs after Init there.
	/// </summary>
	public static void CreateExpeditionPopup1(int x, int y,Action callback=null)
	{
		var coroutinehost = CoroutineHost.GetCoroutineHost();
		var resPaths = new List<string> { UIFactory.GetResPath<UI_ExpeditionPopup1>() };
		coroutinehost.StartCoroutine(
			ResourceMgr.LoadResBundle(resPaths, delegate() {
				var group = UIFactory.CreateGetUI<UI_ExpeditionPopup1>();
				// Saved coordinates win only when both have been set; both start at -1 and
				// refreshNumInput only stores values of 0 or more.
				if(s_x>-1 && s_y>-1)
				{
					group.Init(s_x,s_y); 
				}
				else
				{
					group.Init(x,y); 
				}

				if(callback!=null)
				{
					callback();
				}

			}, isGroup: true));
	}
	/// <summary>
	/// Shared by every popup instance, so the last values typed survive closing and reopening the
	/// popup.
	/// </summary>
	static int s_x = -1;
	static int s_y = -1;

	void Awake () 
	{
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade (-1, gameObject);

		UIEventListener li;

		li = UIEventListener.Get(transform.Find("guanbi").gameObject);
		li.onClick = delegate(GameObject _obj) {
			UIFactory.DestroyUI<UI_ExpeditionPopup1>();
		};


		li = UIEventListener.Get(transform.Find("tan/anniu").gameObject);
		li.onClick = delegate(GameObject _obj) {

			// Reads the mirror labels rather than the inputs; refreshNumInput keeps both holding
			// the same clamped number, so the parse sees digits.
			int x = int.Parse(transform.Find("tan/zuobiao/num1").GetComponent<UILabel>().text);
			int y = int.Parse(transform.Find("tan/zuobiao/num2").GetComponent<UILabel>().text);	
			UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(x,y);

			UIFactory.DestroyUI<UI_ExpeditionPopup1>();
		};

		transform.Find("tan/zuobiao/num11/Label").GetComponent<UILabel>().trueTypeFont = null;

		// Each input is tied to its mirror label here; Init later links the same pairs in
		// m_CntLabelDic.
		transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
		transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
		transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().characterLimit = 20;	
		transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().label = transform.Find("tan/zuobiao/num1").GetComponent<UILabel>();


		transform.Find("tan/zuobiao/num21/Label").GetComponent<UILabel>().trueTypeFont = null;
		transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
		transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
		transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().characterLimit = 20;	
		transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().label = transform.Find("tan/zuobiao/num2").GetComponent<UILabel>();

		UITool.UIPopUp(this.gameObject);
	}
	
	void Start()
	{

	}
	
	void Update () 
	{
		refreshNumInput();
	}


	/// <summary>
	/// Dictionary.Add throws on a repeated key, so Init must run only once per instance.
	/// </summary>
	void Init(int x,int y)
	{	
	
		transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().value = x.ToString();
		transform.Find("tan/zuobiao/num1").GetComponent<UILabel>().text  = x.ToString();	
		m_CntLabelDic.Add(transform.Find("tan/zuobiao/num11").GetComponent<UIInput>(),transform.Find("tan/zuobiao/num1").GetComponent<UILabel>());		

		transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().value = y.ToString();	
		transform.Find("tan/zuobiao/num2").GetComponent<UILabel>().text  = y.ToString();	
		m_CntLabelDic.Add(transform.Find("tan/zuobiao/num21").GetComponent<UIInput>(),transform.Find("tan/zuobiao/num2").GetComponent<UILabel>());		
	}
	void refreshNumInput()
	{
		foreach(KeyValuePair<UIInput,UILabel> kv in m_CntLabelDic)
		{
			
			int cnt = 0;
			// Worked values: "1500" becomes 999, "-3" becomes 0, and text that fails to parse,
			// such as an empty box or a number too large for int, becomes 0.
			if(int.TryParse(kv.Key.value,out cnt))
			{			

				Transform parentTrans = kv.Key.transform.parent;

				int cntMax = 999;
				

				if(cnt < 0)
				{
					cnt = 0;
				}
				if(cnt > cntMax)
				{
					cnt = cntMax;
				}
			}
			else
			{
				cnt = 0;
			}			
			kv.Value.text = cnt.ToString();
			kv.Key.value = cnt.ToString();	

			// The label's object name decides which static coordinate gets the value.
			if(kv.Value.name == "num1")
			{
				s_x = cnt;
			}
			else if(kv.Value.name == "num2")
			{
				s_y = cnt;
			}
		}
	}
}
