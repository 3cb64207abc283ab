/*
 * Edit panel for one saved map point, where the player picks a relation type, edits a name of up
 * to 20 characters, and either saves it to the server or shares the coordinates to chat.
 * CreateCollect loads the bundle and calls Init with the point's coordinates and current name. The
 * three type buttons move the selection marker and set state, which the save button sends along
 * with the name. Update copies the input text into the visible name label every other frame and
 * advances the share cooldown timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Collect2 : MonoBehaviour
{
	private int x;
	private int y;
	private string name;
	private long m_ticks;

	private GameObject selectObj;
	/// <summary>
	/// Relation type sent on save: 1, 2 or 3, the codes UI_Collect labels as hostile, friendly and
	/// neutral. It defaults to 1 until a type button is pressed.
	/// </summary>
	private int state = 1; //1：地人 2：胖友 3：中立

	/// <summary>
	/// Seconds since the last share. Starting at 10 lets the first share go through at once.
	/// </summary>
	private float time = 10;
	public static void CreateCollect(int x, int y, string name)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_Collect2>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(list, () => {
			UI_Collect2 c2 = UIFactory.CreateGetUI<UI_Collect2>();
			c2.Init(x, y, name);
		}));
	}
	private void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade(-1, this.gameObject, 0.7f);

		selectObj = transform.Find("leixing/xuanzhong").gameObject;

		//地人
		UIEventListener.Get(transform.Find("leixing/diren").gameObject).onClick = delegate(GameObject obj) {
			// Reparenting the single marker and zeroing its local position places it on the chosen
			// button. The other two type handlers do the same.
			selectObj.transform.parent = transform.Find("leixing/diren");
			selectObj.transform.localScale = new Vector3(1, 1, 1);
			selectObj.transform.localPosition = new Vector3(0, 0, 0);
			state = 1;
		};

		//胖友
		UIEventListener.Get(transform.Find("leixing/py").gameObject).onClick = delegate(GameObject obj) {
			selectObj.transform.parent = transform.Find("leixing/py");
			selectObj.transform.localScale = new Vector3(1, 1, 1);
			selectObj.transform.localPosition = new Vector3(0, 0, 0);
			state = 2;
		};

		//中立
		UIEventListener.Get(transform.Find("leixing/zhongli").gameObject).onClick = delegate(GameObject obj) {
			selectObj.transform.parent = transform.Find("leixing/zhongli");
			selectObj.transform.localScale = new Vector3(1, 1, 1);
			selectObj.transform.localPosition = new Vector3(0, 0, 0);
			state = 3;
		};

		//分享
		UIEventListener.Get(transform.Find("fenxiang").gameObject).onClick = delegate(GameObject obj) {
			// Shares at most once every 10 seconds, and earlier taps only show a warning hint. The
			// chat callback ignores its result.
			if( time >= 10 )
			{
				StartCoroutine(NetCmd.SendChat(string.Format(GameLocalData.GetLocalText("soucangmsg"), x, y), PlayerData.RoleInfo.name, 2, 0, 0, (groupid) => {
					
				}));

				time = 0;
			}
			else
			{
				UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("clientfast"));
			}

		};

		//名字编辑
		UIEventListener.Get(transform.Find("mingzi/bianji").gameObject).onClick = delegate(GameObject obj) {
			transform.Find("mingzi/inputBox").GetComponent<UIInput>().OnSelectEvent();
		};

		//保存
		UIEventListener.Get(transform.Find("anniu/an1").gameObject).onClick = delegate(GameObject obj) {

			// Save requires a non-empty name. The panel closes first and the request runs on the
			// network coroutine host, so it doesn't depend on this panel staying alive. The
			// completion callback does nothing.
			if (transform.Find("mingzi/inputBox").GetComponent<UIInput>().value != string.Empty)
			{
				UIFactory.DestroyUI<UI_Collect2>();
				CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.Shoucang(x, y, state, transform.Find("mingzi/inputBox").GetComponent<UIInput>().value, () => {

				}));
			}
		};

		//关闭
		UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate(GameObject obj) {
			UIFactory.DestroyUI<UI_Collect2>();
			return;
		};
		UIEventListener.Get(transform.Find("anniu/an").gameObject).onClick = delegate(GameObject obj) {
			UIFactory.DestroyUI<UI_Collect2>();
			return;
		};
		transform.Find("mingzi/inputBox/Label").GetComponent<UILabel>().trueTypeFont = null;
		transform.Find("mingzi/inputBox").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
		transform.Find("mingzi/inputBox").GetComponent<UIInput>().validation = UIInput.Validation.None;
		transform.Find("mingzi/inputBox").GetComponent<UIInput>().characterLimit = 20;
		// Typed text renders into mingc, the same label refreshName keeps in sync.
		transform.Find("mingzi/inputBox").GetComponent<UIInput>().label = transform.Find("mingzi/mingc").GetComponent<UILabel>();
		UITool.UIPopUp(gameObject);
	}

	private void Start()
	{
		UIFactory.BackKeyCallback = ()=> {
			UIFactory.DestroyUI<UI_Collect2>();
		};
	}
	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}
	private void Update()
	{

		// Every other frame the input's current text is copied to the name label, and the label is
		// written only when the text differs.
		if (m_ticks % 2 == 0) {
			refreshName();
		}
		
		m_ticks ++;

		time += Time.deltaTime;
	}

	private void Init(int _x, int _y, string _name)
	{
		x = _x;
		y = _y;
		name = _name;
		transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = name;
		transform.Find("zuobiao").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Pos2"), _x, _y);
	}

	private void refreshName()
	{
		string name = transform.Find("mingzi/inputBox").GetComponent<UIInput>().value;
		UILabel label = transform.Find("mingzi/mingc").GetComponent<UILabel>();
		if (name != label.text)
		{
			label.text = name;
		}
	}
}
