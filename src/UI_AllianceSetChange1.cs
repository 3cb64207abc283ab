/*
 * A popup with four mutually exclusive options. Each click stores the option number in m_curType
 * and refreshType ticks only that option. The confirm button sends m_curType through
 * NetCmd.ChangeSetting1 and closes the popup only in the reply callback. Create loads the bundle
 * and then calls Init with the starting option.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AllianceSetChange1 : MonoBehaviour {

	public static void Create(int type)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> list = new List<string>();
		list.Add(UIFactory.GetResPath<UI_AllianceSetChange1>());
		
		host.StartCoroutine(ResourceMgr.LoadResBundle(list,
		                                              delegate() {		
			UI_AllianceSetChange1 ui = UIFactory.CreateGetUI<UI_AllianceSetChange1>();
			ui.Init(type);
		}, true));
	}

	void Awake()
	{
		UICommon.ScreenAutoFit (gameObject);
		// Dims what lies behind the popup before the buttons are wired.
		UIFactory.GrayShade(-1, gameObject, 0.7f);
		UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = delegate (GameObject _obj) {
			UIFactory.DestroyUI<UI_AllianceSetChange1>();
		};

		UIEventListener.Get(transform.Find("neirong/wenzi/tiaojian1/yuan").gameObject).onClick = delegate (GameObject _obj) {
			m_curType = 1;
			refreshType(m_curType);
		};

		UIEventListener.Get(transform.Find("neirong/wenzi/tiaojian2/yuan").gameObject).onClick = delegate (GameObject _obj) {
			m_curType = 2;
			refreshType(m_curType);
		};

		UIEventListener.Get(transform.Find("neirong/wenzi/tiaojian3/yuan").gameObject).onClick = delegate (GameObject _obj) {
			m_curType = 3;
			refreshType(m_curType);
		};

		UIEventListener.Get(transform.Find("neirong/wenzi/tiaojian4/yuan").gameObject).onClick = delegate (GameObject _obj) {
			m_curType = 4;
			refreshType(m_curType);
		};

		UIEventListener.Get(transform.Find("neirong/anniu/anniu").gameObject).onClick = delegate (GameObject _obj) {
			// The popup stays open until the request's callback runs.
			StartCoroutine(NetCmd.ChangeSetting1(m_curType, delegate(){
				UIFactory.DestroyUI<UI_AllianceSetChange1>();
			}));
		};
	
		UITool.UIPopUp(gameObject);
	}

	void Start()
	{
		// The back key closes the popup while it is open; OnDestroy clears the hook again.
		UIFactory.BackKeyCallback = delegate() {
			UIFactory.DestroyUI<UI_AllianceSetChange1>();
		};
	}

	void OnDestroy()
	{
		UIFactory.BackKeyCallback = null;
	}

	void Update()
	{
	}


	void Init(int type)
	{
		m_curType = type;
		refreshType(type);
	}

	void refreshType(int type)
	{
		// Every tick is hidden first, so at most one shows.
		transform.Find("neirong/wenzi/tiaojian1/gouzi").gameObject.SetActive(false);
		transform.Find("neirong/wenzi/tiaojian2/gouzi").gameObject.SetActive(false);
		transform.Find("neirong/wenzi/tiaojian3/gouzi").gameObject.SetActive(false);
		transform.Find("neirong/wenzi/tiaojian4/gouzi").gameObject.SetActive(false);
		// Values outside 1 to 4 leave every tick hidden.
		switch (type)
		{
		case 1:
			transform.Find("neirong/wenzi/tiaojian1/gouzi").gameObject.SetActive(true);
			break;
		case 2:
			transform.Find("neirong/wenzi/tiaojian2/gouzi").gameObject.SetActive(true);
			break;
		case 3:
			transform.Find("neirong/wenzi/tiaojian3/gouzi").gameObject.SetActive(true);
			break;
		case 4:
			transform.Find("neirong/wenzi/tiaojian4/gouzi").gameObject.SetActive(true);
			break;
		}
	}

	int m_curType;

}
