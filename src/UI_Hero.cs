/*
 * Runs an NGUI hero screen with two tabs and a detail panel, all found by child path under this
 * transform. Page 1 lists heroes from the hero table that the player owns or holds the required
 * items for, in a two-column grid whose clones Update recycles as the view scrolls, plus summed
 * buff totals; page 2 lists shop rows in the same kind of grid, with four item counts. Clicking an
 * owned hero stores its captain id in m_HeroLongid, and RefreshXiangqing fills the detail panel;
 * the popup, upgrade and exchange buttons all look the captain up again through that id. Holding
 * an exp item icon makes Update call AddExp, which counts items locally and animates the bar,
 * while StartLvup plays level-ups; the count reaches the server through NetCmd.AddWujiangExp on
 * release or when the level-up ends. isBack and m_IsContiAdd keep these coroutines in step with
 * leaving the panel and with the hold, and Create loads the bundle, builds the UI and calls Init
 * so the page is set before Start shows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Hero : MonoBehaviour
{
	/// <summary>
	/// The values match the int page numbers 1 and 2 that switchPage and Init take; the code passes
	/// plain ints.
	/// </summary>
	public enum HERO_PAGE { HERO_HELP = 1, HERO_CALL = 2 }
	/// <summary>
	/// Current tab, 1 for the owned-hero list and 2 for the shop list; the back button returns to
	/// it from the detail panel.
	/// </summary>
	private int m_Page = 1;
	/// <summary>
	/// True once RefreshXiangqing has opened the detail panel; both back buttons use it to choose
	/// between leaving the screen through UITool.ReturnLastUI and returning to the current tab.
	/// </summary>
	private bool m_Isxiangqing = false;
	//已拥有英雄
	private List<GameObject> m_yiyongyouList = new List<GameObject>();
	/// <summary>
	/// Hidden template entry for the owned-hero grid; its clones fill m_yiyongyouList, at most 16
	/// of them. m_Hdx and m_Hdy are the column and row spacing measured from the herocz1 and
	/// herocz2 placeholders.
	/// </summary>
	private GameObject m_HObj;
	private float m_Hdx;
	private float m_Hdy;
	/// <summary>
	/// Heroes shown on the owned tab after filtering and sorting; each clone's GameObject name is
	/// its index in this list, which the click handler and refreshHasItem parse back.
	/// </summary>
	private List<HerosDB> m_ShowList = new List<HerosDB>();
	/// <summary>
	/// Local y of the hero ScrollView taken in Awake before any scrolling; Update adds it to the
	/// limits so they are measured against the change in scroll position.
	/// </summary>
	private float m_HScY;
	private Vector3 m_HFirstPos;
	/// <summary>
	/// m_HMinY and m_HMaxY are the y limits past which Update moves a clone to the other end of the
	/// window; m_HIndexMin and m_HIndexMax are the first and last m_ShowList indices currently held
	/// by clones.
	/// </summary>
	private float m_HMinY;
	private float m_HMaxY;
	private int m_HIndexMin;
	private int m_HIndexMax;
	//招募
	private List<GameObject> m_shopList = new List<GameObject>();
	/// <summary>
	/// Shop rows from GameLocalData.GetHreoShopDBList; the shop grid fields below follow the same
	/// recycling scheme as the hero grid, with 8 clones instead of 16.
	/// </summary>
	private List<HeroShopDB> m_HeroShopList = new List<HeroShopDB>();
	private GameObject m_SObj;
	private float m_Sdx;
	private float m_Sdy;
	private float m_SScY;
	private Vector3 m_SFirstPos;
	private float m_SMinY;
	private float m_SMaxY;
	private int m_SIndexMin;
	private int m_SIndexMax;
	//属性总和
	private List<GameObject> m_buffSmallList = new List<GameObject>();
	/// <summary>
	/// Keyed by buff type, each value is either empty or "ValueType|summed value";
	/// RefreshYiyongyouBuffSmall rebuilds it from scratch. m_buffSmallList holds the clones on the
	/// collapsed panel and m_buffList those on the expanded one.
	/// </summary>
	private Dictionary<int, string> m_BuffAddNum = new Dictionary<int, string>();
	private List<GameObject> m_buffList = new List<GameObject>();
	//写入经验
	private bool isclick = false;
	/// <summary>
	/// Item id of the exp item whose icon is held, or -1 when none; while it is 0 or more, Update
	/// counts frames in m_Ticks.
	/// </summary>
	private int m_Additem = -1;
	/// <summary>
	/// Frame counter for repeat adds. A press sets it to 0 and sets isclick, so the next Update
	/// adds once and the counter becomes 1; later adds fire at 5, 10, 15 and so on. Release puts it
	/// back to 1 with m_Additem at -1, so nothing fires while idle.
	/// </summary>
	private long m_Ticks = 1;
	/// <summary>
	/// Exp items used locally during the current hold and not yet sent to the server; AddExp takes
	/// it off the stock and multiplies it by the exp per item.
	/// </summary>
	private int m_AddCnt = 0;
	//详情
	private int m_XiangqingType = 1;
	/// <summary>
	/// Captain id of the hero in the detail panel, set when an owned hero is clicked; the detail
	/// handlers look the captain up by it.
	/// </summary>
	private long m_HeroLongid;
	/// <summary>
	/// Cleared while StartLvup plays a level-up, which makes AddExp return early; set again only in
	/// the callback of the server exp call that StartLvup makes.
	/// </summary>
	private bool m_IsContiAdd = true;
	/// <summary>
	/// Set when leaving the detail panel and cleared when a hero is clicked; while set,
	/// RefreshXiangqing returns at once and StartLvup leaves its level loop, so late coroutines do
	/// not reopen the panel.
	/// </summary>
	private bool isBack = false;

	/// <summary>
	/// Loads the resource bundle for this UI on the shared coroutine host, then in the load
	/// callback runs callback2, creates the UI, sets its page through Init and runs callback. Init
	/// runs right after creation, so m_Page is in place before Start reads it.
	/// </summary>
	public static void Create(int page, Action callback = null, Action callback2 = null)
	{
		CoroutineHost c = CoroutineHost.GetCoroutineHost();

        List<string> _res = new List<string>();
        _res.Add(UIFactory.GetResPath<UI_Hero>());
		c.StartCoroutine(ResourceMgr.LoadResBundle(_res, new LoadAssetBundle_Callback(
			delegate {
				if (callback2 != null)
				{
					callback2();
				}
				UI_Hero ui = UIFactory.CreateGetUI<UI_Hero>();
				ui.Init(page);
				if (callback != null)
				{
					callback();
				}
			}),
            true));
	}

    /// <summary>
    /// Redraws the detail panel from the stored captain data; does nothing when the panel is
    /// inactive or the captain cannot be found. Update calls it whenever PlayerData reports changed
    /// data.
    /// </summary>
    public void RefreshHeroExp()
    {
        if (!transform.Find("xiangqing").gameObject.activeInHierarchy)
        {
            return;
        }
        Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
        if (mCaptain == null)
        {
            return;
        }
        Debug.Log("RefreshHeroExp()");
        RefreshXiangqing(mCaptain.tmpId, mCaptain.exp, mCaptain.lv, m_XiangqingType);
    }

	void Awake()
	{
        UICommon.ScreenAutoFit(gameObject, true);
		// Each yeqian2 is the clickable tab button; _switchPage shows yeqian1 for the selected tab
		// and hides that tab's yeqian2.
		UIEventListener.Get(transform.Find("qieye/yongyou/yeqian2").gameObject).onClick = delegate(GameObject _obj) {
			switchPage(1);
		};
		UIEventListener.Get(transform.Find("qieye/zhaomu/yeqian2").gameObject).onClick = delegate(GameObject _obj) {
			switchPage(2);
		};
		// Both back buttons share this logic: outside the detail panel they close the screen;
		// inside it they set isBack, return to m_Page and destroy a leftover level-up effect under
		// the exp bar if there is one.
		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject _obj) {
			if (!m_Isxiangqing)
			{
				UITool.ReturnLastUI();
			}else{
                Debug.Log("setisback true");
                isBack = true;
                m_Isxiangqing = false;
				switchPage(m_Page);
				if (transform.Find("xiangqing/zuocenr/herolv/jindutiaodi/SE_herolvup") != null)
				{
					GameObject.Destroy(transform.Find("xiangqing/zuocenr/herolv/jindutiaodi/SE_herolvup").gameObject);
				}
			}
		};

		UIEventListener.Get(transform.Find("xiangqing/fanhui").gameObject).onClick = delegate(GameObject _obj) {
			if (!m_Isxiangqing)
			{
				UITool.ReturnLastUI();
			}else{
                Debug.Log("setisback true");
                isBack = true;
                m_Isxiangqing = false;
				switchPage(m_Page);
				if (transform.Find("xiangqing/zuocenr/herolv/jindutiaodi/SE_herolvup") != null)
				{
					GameObject.Destroy(transform.Find("xiangqing/zuocenr/herolv/jindutiaodi/SE_herolvup").gameObject);
				}
			}
		};
		//已拥有页面展开收缩按钮
		UIEventListener.Get(transform.Find("yiyongyou/shuxing/xiangshang").gameObject).onClick = delegate(GameObject _obj) {
			// Expanding swaps the shuxing panel, which shows at most six entries, for the
			// scrollable shuxing2 panel and hides the hero grid; the button on shuxing2 reverses
			// this.
			transform.Find("yiyongyou/shuxing2").gameObject.SetActive(true);
			transform.Find("yiyongyou/shuxing").gameObject.SetActive(false);
			transform.Find("yiyongyou/hero").gameObject.SetActive(false);
		};
		UIEventListener.Get(transform.Find("yiyongyou/shuxing2/xiangxia").gameObject).onClick = delegate(GameObject _obj) {
			transform.Find("yiyongyou/shuxing2").gameObject.SetActive(false);
			transform.Find("yiyongyou/shuxing").gameObject.SetActive(true);
			transform.Find("yiyongyou/hero").gameObject.SetActive(true);
		};

		//详情
		UIEventListener.Get(transform.Find("xiangqing/youcenr/sx1/wenhao").gameObject).onClick = delegate(GameObject _obj) {
			// The four stat help buttons open UI_HeroSkillPopup with kinds 1, 2, 5 and 6 for rows
			// sx1 to sx4, passing the current captain's template id, level and quality and -1 for
			// both talent and skill id.
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			UI_HeroSkillPopup.Create(1, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, -1);
		};
		UIEventListener.Get(transform.Find("xiangqing/youcenr/sx2/wenhao").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			UI_HeroSkillPopup.Create(2, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, -1);
		};
		UIEventListener.Get(transform.Find("xiangqing/youcenr/sx3/wenhao").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			UI_HeroSkillPopup.Create(5, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, -1);
		};
		UIEventListener.Get(transform.Find("xiangqing/youcenr/sx4/wenhao").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			UI_HeroSkillPopup.Create(6, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, -1);
		};


		//详情，三个按钮
		UIEventListener.Get(transform.Find("xiangqing/fenyeqian/dengji/anniu2").gameObject).onClick = delegate(GameObject _obj) {
			// Sub-tab buttons: dengji opens page 3, jineng page 2 and tianfu page 1 of
			// SwitchXiangqingPage.
			SwitchXiangqingPage(3);
		};
		UIEventListener.Get(transform.Find("xiangqing/fenyeqian/jineng/anniu2").gameObject).onClick = delegate(GameObject _obj) {
			SwitchXiangqingPage(2);
		};
		UIEventListener.Get(transform.Find("xiangqing/fenyeqian/tianfu/anniu2").gameObject).onClick = delegate(GameObject _obj) {
			SwitchXiangqingPage(1);
		};
		//兑换
		UIEventListener.Get(transform.Find("xiangqing/youcenr/youceshegnji/youcedh").gameObject).onClick = delegate(GameObject _obj) {
			// Opens the exchange UI for this hero; waitExchangeClose redraws the detail panel once
			// that UI has closed.
			UI_CaptainExchange.OpenUICaptainExchange(PlayerData.GetCaptain(m_HeroLongid).tmpId);
			StartCoroutine(waitExchangeClose());
		};
		//天赋、技能
		UITool.AddBoxCollider(transform.Find("xiangqing/tianfu/tianfu1/tficon1"));
		UIEventListener.Get(transform.Find("xiangqing/tianfu/tianfu1/tficon1").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(3, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, mHDB.Inborn1, -1);
		};
		UITool.AddBoxCollider(transform.Find("xiangqing/tianfu/tianfu2/tficon2"));
		UIEventListener.Get(transform.Find("xiangqing/tianfu/tianfu2/tficon2").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(3, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, mHDB.Inborn2, -1);
		};
		UITool.AddBoxCollider(transform.Find("xiangqing/tianfu/tianfu3/tficon3"));
		UIEventListener.Get(transform.Find("xiangqing/tianfu/tianfu3/tficon3").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(3, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, mHDB.Inborn3, -1);
		};
		UITool.AddBoxCollider(transform.Find("xiangqing/jineng/jineng1/jnicon1"));
		UIEventListener.Get(transform.Find("xiangqing/jineng/jineng1/jnicon1").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(4, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, mHDB.Skill1);
		};
		UITool.AddBoxCollider(transform.Find("xiangqing/jineng/jineng2/jnicon2"));
		UIEventListener.Get(transform.Find("xiangqing/jineng/jineng2/jnicon2").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(4, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, mHDB.Skill2);
		};
		UITool.AddBoxCollider(transform.Find("xiangqing/jineng/jineng3/jnicon3"));
		UIEventListener.Get(transform.Find("xiangqing/jineng/jineng3/jnicon3").gameObject).onClick = delegate(GameObject _obj) {
			Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB mHDB = GameLocalData.GetHerosDBByID(mCaptain.tmpId, mCaptain.quality);
			UI_HeroSkillPopup.Create(4, mCaptain.tmpId, mCaptain.lv, mCaptain.quality, -1, mHDB.Skill3);
		};

		//升级
		UIEventListener.Get(transform.Find("xiangqing/youcenr/shengji/anniu4").gameObject).onClick = delegate(GameObject _obj) {
			// After NetCmd.UpPinzhi succeeds, the quality-up UI opens and refreshHasItem redraws
			// the detail panel and the hero's grid entry half a second later; cp is read at click
			// time and captured by the callback.
			Captain cp = PlayerData.GetCaptain(m_HeroLongid);
			StartCoroutine(NetCmd.UpPinzhi(cp.tmpId,delegate(int obj) {
				UI_CaptainQualityUp.OpenUICaptainQualityUp(cp.tmpId);
				StartCoroutine(refreshHasItem(cp.tmpId));
			}));
		};

		//选中文本输入经验
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji1/expicon"));
		// Each of the six exp item icons gets its own press handler tied to one item id, 210000 to
		// 210005 in order; the handler receives true on press and false on release.
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji1/expicon").gameObject).onPress = OnPressExpItem1;
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji2/expicon"));
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji2/expicon").gameObject).onPress = OnPressExpItem2;
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji3/expicon"));
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji3/expicon").gameObject).onPress = OnPressExpItem3;
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji4/expicon"));
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji4/expicon").gameObject).onPress = OnPressExpItem4;
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji5/expicon"));
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji5/expicon").gameObject).onPress = OnPressExpItem5;
		UITool.AddBoxCollider(transform.Find("xiangqing/dengji/dengji6/expicon"));
		UIEventListener.Get(transform.Find("xiangqing/dengji/dengji6/expicon").gameObject).onPress = OnPressExpItem6;

		// herocz1 to herocz3 serve only as position references for the grid spacing, so their
		// colliders are turned off; the shuxing, shuxing2 and zmhero placeholders below are
		// likewise hidden or disabled.
		transform.Find("yiyongyou/hero/sc/ScrollView/herocz1").GetComponent<BoxCollider>().enabled = false;
		transform.Find("yiyongyou/hero/sc/ScrollView/herocz2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("yiyongyou/hero/sc/ScrollView/herocz3").GetComponent<BoxCollider>().enabled = false;
		transform.Find("yiyongyou/hero/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		transform.Find("yiyongyou/shuxing/shuxingcz1").gameObject.SetActive(false);
		transform.Find("yiyongyou/shuxing/shuxingcz2").gameObject.SetActive(false);
		transform.Find("yiyongyou/shuxing/shuxingcz3").gameObject.SetActive(false);
		transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing2cz1").gameObject.SetActive(false);
		transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing2cz2").gameObject.SetActive(false);
		transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing2cz3").gameObject.SetActive(false);

		transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmherocz1").GetComponent<BoxCollider>().enabled = false;
		transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmherocz2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmherocz3").GetComponent<BoxCollider>().enabled = false;
		// The 100 and gognji100 labels are templates that StartAddexpAnim and StartLvUpAnim clone
		// for floating text.
		transform.Find("xiangqing/zuocenr/100").gameObject.SetActive(false);
		transform.Find("xiangqing/zuocenr/gognji100").gameObject.SetActive(false);

		// Scroll positions are taken here, before the user can scroll, as the baseline for the
		// recycling checks in Update.
		m_HScY = transform.Find("yiyongyou/hero/sc/ScrollView").localPosition.y;
		m_SScY = transform.Find("zhaomu/zhaomuzu/sc3/ScrollView").localPosition.y;

		transform.Find("xiangqing").gameObject.SetActive(false);

		// A left pivot makes the exp bar grow from its left edge when its x scale is set to the
		// exp fraction; the talent and skill descriptions resize their height to fit the text.
		transform.Find("xiangqing/zuocenr/herolv/jindutiao").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("xiangqing/tianfu/tianfu1/tf1ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("xiangqing/tianfu/tianfu2/tf2ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("xiangqing/tianfu/tianfu3/tf3ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("xiangqing/jineng/jineng1/jn1ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("xiangqing/jineng/jineng2/jn2ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("xiangqing/jineng/jineng3/jn3ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
	}

	void Start()
	{
		// Depth is set on the detail panel before the page that Init stored is shown.
		UIFactory.SetDepth(transform.Find("xiangqing").gameObject);
		switchPage(m_Page);
	}

	/// <summary>
	/// Each frame drives held exp adds, reacts to data changes and recycles clones in both scroll
	/// grids.
	/// </summary>
	void Update()
	{
		// The first add after a press comes through isclick, since m_Ticks is 0 and fails the > 1
		// check; after that one add fires every fifth frame while the icon stays held.
		if (m_Ticks % 5 == 0 && m_Ticks > 1)
		{
			AddExp();
		}else if(isclick)
		{
			AddExp();
			isclick = false;
		}
		// Picks up data changes made elsewhere and acknowledges them, so each change is handled
		// once.
		if (PlayerData.DataChange)
		{
			RefreshHeroExp ();
			PlayerData.DataHasRefresh();
		}
		if (m_Additem >= 0)
		{
			m_Ticks++;
		}

		// A clone whose y plus the scroll position goes above m_HMinY + m_HScY moves to the index
		// after m_HIndexMax; one going below m_HMaxY + m_HScY moves to the index before
		// m_HIndexMin. With the first row at y 0 and a row spacing of -100, the limits are 100 and
		// -900, and index 16 lands at column 0, row 8, y -800.
		for (int i = 0; i < m_yiyongyouList.Count; i++)
		{
			Vector3 v = m_yiyongyouList[i].transform.localPosition;
			if (v.y + transform.Find("yiyongyou/hero/sc/ScrollView").localPosition.y > m_HMinY + m_HScY)
			{
				// At either end of m_ShowList the clone stays where it is and the window indices
				// do not change.
				if (m_HIndexMax >= m_ShowList.Count-1)
				{
					continue;
				}
				m_HIndexMin += 1;
				m_HIndexMax += 1;
				Destroy(m_yiyongyouList[i]);
				// The clone is destroyed and instantiated again from the template rather than
				// reused; the window moves by one index per clone, and the column follows the
				// parity of the index.
				m_yiyongyouList[i] = Instantiate(m_HObj) as GameObject;
				m_yiyongyouList[i].transform.parent = m_HObj.transform.parent;
				m_yiyongyouList[i].transform.localScale = new Vector3(1f, 1f, 1f);
				m_yiyongyouList[i].transform.localPosition = m_HFirstPos + new Vector3(m_HIndexMax % 2 * m_Hdx, m_HIndexMax / 2 * m_Hdy, 0);
				setYiyongyouObj(m_yiyongyouList[i], m_ShowList[m_HIndexMax], m_HIndexMax);
				m_yiyongyouList[i].SetActive(true);
			}else{
				Vector3 v2 = m_yiyongyouList[i].transform.localPosition;
				if (v2.y + transform.Find("yiyongyou/hero/sc/ScrollView").localPosition.y < m_HMaxY + m_HScY)
				{
					if (m_HIndexMin <= 0)
					{
						continue;
					}
					m_HIndexMin -= 1;
					m_HIndexMax -= 1;
					Destroy(m_yiyongyouList[i]);
					m_yiyongyouList[i] = Instantiate(m_HObj) as GameObject;
					m_yiyongyouList[i].transform.parent = m_HObj.transform.parent;
					m_yiyongyouList[i].transform.localScale = new Vector3(1f, 1f, 1f);
					m_yiyongyouList[i].transform.localPosition = m_HFirstPos + new Vector3(m_HIndexMin % 2 * m_Hdx, m_HIndexMin / 2 * m_Hdy, 0);
					setYiyongyouObj(m_yiyongyouList[i], m_ShowList[m_HIndexMin], m_HIndexMin);
					m_yiyongyouList[i].SetActive(true);
				}
			}
		}
		// The shop grid uses the same scheme with m_HeroShopList and the m_S fields.
		for (int i = 0; i < m_shopList.Count; i++)
		{
			Vector3 v = m_shopList[i].transform.localPosition;
			if (v.y + transform.Find("zhaomu/zhaomuzu/sc3/ScrollView").localPosition.y > m_SMinY + m_SScY)
			{
				if (m_SIndexMax >= m_HeroShopList.Count - 1)
				{
					continue;
				}
				m_SIndexMin += 1;
				m_SIndexMax += 1;
				Destroy(m_shopList[i]);
				m_shopList[i] = Instantiate(m_SObj) as GameObject;
				m_shopList[i].transform.parent = m_SObj.transform.parent;
				m_shopList[i].transform.localScale = new Vector3(1f, 1f, 1f);
				m_shopList[i].transform.localPosition = m_SFirstPos + new Vector3(m_SIndexMax % 2 * m_Sdx, m_SIndexMax / 2 * m_Sdy, 0);
				setShopObj(m_shopList[i], m_HeroShopList[m_SIndexMax], m_SIndexMax);
				m_shopList[i].SetActive(true);
			}else{
				Vector3 v2 = m_shopList[i].transform.localPosition;
				if (v2.y + transform.Find("zhaomu/zhaomuzu/sc3/ScrollView").localPosition.y < m_SMaxY + m_SScY)
				{
					if (m_SIndexMin <= 0)
					{
						continue;
					}
					m_SIndexMin -= 1;
					m_SIndexMax -= 1;
					Destroy(m_shopList[i]);
					m_shopList[i] = Instantiate(m_SObj) as GameObject;
					m_shopList[i].transform.parent = m_SObj.transform.parent;
					m_shopList[i].transform.localScale = new Vector3(1f, 1f, 1f);
					m_shopList[i].transform.localPosition = m_SFirstPos + new Vector3(m_SIndexMin % 2 * m_Sdx, m_SIndexMin / 2 * m_Sdy, 0);
					setShopObj(m_shopList[i], m_HeroShopList[m_SIndexMin], m_SIndexMin);
					m_shopList[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Comparison for List.Sort. An unowned hero sorts before an owned one; two unowned heroes
	/// order by Star, highest first; two owned heroes order by Star, then captain quality, then
	/// captain level, each highest first, and compare equal only when all three match. Owned heroes
	/// of equal star and quality at levels 10 and 20 put the level-20 one first.
	/// </summary>
	public static int sortHero1(HerosDB a, HerosDB b)
	{
		Captain aop = PlayerData.GetCaptainByTid(a.Id);
		Captain bop = PlayerData.GetCaptainByTid(b.Id);
		if (bop == null && aop != null)
		{
			return 1;
		}
		if (bop != null && aop != null)
		{
			if (a.Star < b.Star)
			{
				return 1;
			}
			else if (a.Star == b.Star)
			{
				if (aop.quality < bop.quality)
				{
					return 1;
				}
				else if (aop.quality == bop.quality)
				{
					if (aop.lv < bop.lv)
					{
						return 1;
					}
					else if (aop.lv == bop.lv)
					{
						return 0;
					}
					else
					{
						return -1;
					}
				}
				else
				{
					return -1;
				}
			}
			else
			{
				return -1;
			}
		}
		if (bop == null && aop == null)
		{
			if (a.Star < b.Star)
			{
				return 1;
			}
			else if (a.Star == b.Star)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		// Reached only when a is unowned and b is owned.
		return -1;
	}

	/// <summary>
	/// Adds one more held exp item to the local pending count and updates the display, with no
	/// server call. It returns early when nothing is held, a level-up is playing, the stock minus
	/// the pending count is used up, or GameLocalData.CheckHeroExp rejects the projected exp.
	/// </summary>
	void AddExp()
	{
		if (m_Additem < 0)
		{
			return;
		}
		if (!m_IsContiAdd)
		{
			return;
		}
		// AddExp does not change PlayerData's stock, so the pending count is taken off here to
		// find how many items remain.
		if (PlayerData.GetItemInfoCnt(m_Additem) - m_AddCnt <= 0)
		{
			return;
		}
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		ItemDB mDB = GameLocalData.GetItemDBByID(m_Additem);
		// The second '|' field of BuffE is the exp one item gives.
		int meAddExp = int.Parse(mDB.BuffE.Split('|')[1]);
		// The check receives the captain's exp plus the exp already pending, and the exp of this
		// one item.
		bool check = GameLocalData.CheckHeroExp(mCaptain.tmpId, mCaptain.lv, mCaptain.exp + meAddExp * m_AddCnt, meAddExp);
		if (!check)
		{
			return;
		}
		m_AddCnt += 1;
		// The level in label 99 can run ahead of the captain's stored level during a level-up, so
		// the cap is the threshold for the shown level plus one.
		int expMax = GameLocalData.GetHerosLevelDB(mCaptain.tmpId, int.Parse(transform.Find("xiangqing/zuocenr/herolv/99").GetComponent<UILabel>().text)+1);
		// Item ids map to rows by their last digit: 210000 goes to dengji1/cnt1 and 210005 to
		// dengji6/cnt6; the count shown is stock minus pending.
		transform.Find("xiangqing/dengji/dengji" + (m_Additem % 10 + 1) + "/cnt" + (m_Additem % 10 + 1)).GetComponent<UILabel>().text = string.Empty + (PlayerData.GetItemInfoCnt(m_Additem) - m_AddCnt);
		int exp = 0;
		// The six item ids are positive, so they take the first branch.
		if (m_Additem > 0)
		{
			exp = mCaptain.exp + m_AddCnt * int.Parse(GameLocalData.GetItemDBByID(m_Additem).BuffE.Split('|')[1]);
		}else{
			exp = mCaptain.exp;
		}
		// Passing the cap hands over to StartLvup, which takes the pending count as it is now and
		// sends it itself, and further adds are blocked.
		if (exp > expMax)
		{
			transform.Find("xiangqing/zuocenr/herolv/exp").GetComponent<UILabel>().text = string.Empty + expMax + "/" + expMax;
			StartCoroutine(StartLvup(m_Additem, exp, meAddExp, expMax, m_AddCnt));
			m_IsContiAdd = false;
		}else{
			// Otherwise the thresholds of the levels between the stored and the shown level are
			// subtracted, giving progress within the shown level. With both levels at 3, stored
			// exp 50, 100 exp per item and two items pending, exp is 250, and with a cap of 300
			// the label reads 250/300.
			int tempLv = int.Parse(transform.Find("xiangqing/zuocenr/herolv/99").GetComponent<UILabel>().text);
			for (int i = 0; i < tempLv - mCaptain.lv; i++)
			{
				exp -= GameLocalData.GetHerosLevelDB(mCaptain.tmpId, mCaptain.lv + i + 1);
			}
			Debug.LogError("exp: "+exp);
			Debug.LogError("expMax: "+expMax);
			transform.Find("xiangqing/zuocenr/herolv/exp").GetComponent<UILabel>().text = string.Empty + exp + "/" + expMax;
			StartCoroutine(StartAddexpAnim(exp, meAddExp, expMax));
		}
	}

	/// <summary>
	/// Waits half a second, then each frame until no UI_CaptainExchange is found, then redraws the
	/// detail panel from stored captain data on the current sub-tab.
	/// </summary>
	IEnumerator waitExchangeClose()
	{
		yield return new WaitForSeconds(0.5f);
		while(UIFactory.FindUI<UI_CaptainExchange>() != null)
		{
			yield return null;
		}
		Captain mCaptain2 = PlayerData.GetCaptain(m_HeroLongid);
		Debug.Log("waitExchangeClose()");
		RefreshXiangqing(mCaptain2.tmpId, mCaptain2.exp, mCaptain2.lv, m_XiangqingType);
	}

	/// <summary>
	/// Same wait as waitExchangeClose, used from the shop tab, then refreshes the four item counts.
	/// </summary>
	IEnumerator waitExchangeClose2()
	{
		yield return new WaitForSeconds(0.5f);
		while(UIFactory.FindUI<UI_CaptainExchange>() != null)
		{
			yield return null;
		}
		refreshXinghunCnt();
	}

	/// <summary>
	/// After half a second, redraws the detail panel for the template id, then finds the grid clone
	/// showing that hero by parsing its name as an m_ShowList index and rebuilds it; a hero outside
	/// the current window has no clone to rebuild.
	/// </summary>
	IEnumerator refreshHasItem(int id)
	{
		yield return new WaitForSeconds(0.5f);
		Captain mCaptain = PlayerData.GetCaptainByTid(id);
		Debug.Log("refreshHasItem()");
		RefreshXiangqing(id, mCaptain.exp, mCaptain.lv, m_XiangqingType);
		for (int i = 0; i < m_yiyongyouList.Count; i++)
		{
			int index = int.Parse(m_yiyongyouList[i].name);
			if (m_ShowList[index].Id == id)
			{
				setYiyongyouObj(m_yiyongyouList[i], m_ShowList[index], index);
				break;
			}
		}
	}

	/// <summary>
	/// Floating "EXP +n" text and bar tween for one add. The tween gets shorter as the starting
	/// point nears the cap: expMax 300, expCur 250 and addexp 100 give 0.2 * (300 - 150) / 300 =
	/// 0.1 seconds, with the bar scaled to 250/300. The clone rises 75 units while fading and is
	/// destroyed after 1.5 seconds.
	/// </summary>
	IEnumerator StartAddexpAnim(int expCur, int addexp, int expMax)
	{
		GameObject _obj = transform.Find("xiangqing/zuocenr/100").gameObject;
		GameObject obj = Instantiate(_obj) as GameObject;
		obj.transform.parent = _obj.transform.parent;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = _obj.transform.localPosition;
		obj.SetActive(true);
		obj.GetComponent<UILabel>().text = "EXP +" + addexp;
		float t = 0.2f * (expMax - (expCur - addexp)) / expMax;
        UITool.PlaySound ("m_experience");
		iAction.AddAction(transform.Find("xiangqing/zuocenr/herolv/jindutiao").gameObject, new ActionScaleTo(t, new Vector3((float)expCur / (float)expMax, 1f, 1f)));
		iAction.AddAction(obj, new ActionMoveBy(1.5f, new Vector3(0f, 75f, 0f)));
		iAction.AddAction(obj, new ActionFadeOutNGUI(1.5f));
		yield return new WaitForSeconds(1.5f);
		Destroy(obj);
	}

	/// <summary>
	/// Plays level-ups one by one while expCur exceeds the current cap, then sends addCnt items to
	/// the server. Each pass fills the bar, resets it to zero, takes the shown level plus one as
	/// the new level and subtracts the old cap. With shown level 4, cap 300 and expCur 450, one
	/// pass leaves 150 at level 5; if level 6 needs 400 the loop ends and the bar tweens to
	/// 150/400.
	/// </summary>
	IEnumerator StartLvup(int addexpid, int expCur, int addexp, int expMax, int addCnt)
	{
		while (expCur > expMax)
		{
            // Leaving the panel ends the level loop, but the send to the server after the loop
            // still happens.
            if(isBack)
            {
                break;
            }

			float t = 0.2f * (expMax - (expCur - addexp)) / expMax;
			iAction.AddAction(transform.Find("xiangqing/zuocenr/herolv/jindutiao").gameObject, new ActionScaleTo(t, new Vector3(1f, 1f, 1f)));
			yield return new WaitForSeconds(t);
			transform.Find("xiangqing/zuocenr/herolv/jindutiao").localScale = new Vector3(0f, 1f, 1f);
			Captain cp = PlayerData.GetCaptain(m_HeroLongid);
			HerosDB hdb = GameLocalData.GetHerosDBByID(cp.tmpId, cp.quality);
			// RefreshXiangqing writes the new level into label 99, so the next pass reads one
			// level higher.
			int lv = int.Parse(transform.Find("xiangqing/zuocenr/herolv/99").GetComponent<UILabel>().text)+1;
			int expMax2 = GameLocalData.GetHerosLevelDB(cp.tmpId, lv+1);
            Debug.Log("isBack----"+isBack);
            Debug.Log("StartLvup()1");
			expCur -= expMax;
			// If the next level is passed as well, the panel shows that level as full until the
			// following pass.
			if (expCur > expMax2)
			{
				RefreshXiangqing(cp.tmpId, expMax2, lv, m_XiangqingType);
			}else{
				RefreshXiangqing(cp.tmpId, expCur, lv, m_XiangqingType);
			}
			UITool.CreateAnim(transform.Find("xiangqing/zuocenr/herolv/jindutiaodi"), "SE_herolvup", 1, null, true, true, 5);
			// The floating text shows the second CommanderNumber field, the per-level amount that
			// RefreshXiangqing multiplies by level for row sx1.
			StartCoroutine(StartLvUpAnim(GameLocalData.GetLocalText("cpNum"), hdb.CommanderNumber.Split('|')[1]));
			expMax = expMax2;
			yield return null;
		}
		// Final tween to the leftover fraction of the last cap.
		float _t = 0.2f * (expMax - (expCur - 0)) / expMax;
		iAction.AddAction(transform.Find("xiangqing/zuocenr/herolv/jindutiao").gameObject, new ActionScaleTo(_t, new Vector3((float)expCur / (float)expMax, 1f, 1f)));
		// The server callback reloads the panel from the captain data unless the user has left,
		// then allows adding again and clears the pending count.
		if (addCnt > 0)
		{
			int temp = addexpid;
			yield return StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, addexpid, addCnt, delegate {
				Captain cp = PlayerData.GetCaptain(m_HeroLongid);
				if(!isBack)
				{
					RefreshXiangqing(cp.tmpId, cp.exp, cp.lv, m_XiangqingType);
				}
				m_IsContiAdd = true;
				m_AddCnt = 0;
			}));
		}
	}

	/// <summary>
	/// Floating text for a level-up, cloned from the gognji100 template and destroyed after its
	/// 1.5-second rise and fade.
	/// </summary>
	IEnumerator StartLvUpAnim(string addName,string add)
	{
		GameObject _obj = transform.Find("xiangqing/zuocenr/gognji100").gameObject;
		GameObject obj = Instantiate(_obj) as GameObject;
		obj.transform.parent = _obj.transform.parent;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = _obj.transform.localPosition;
		obj.SetActive(true);
		obj.GetComponent<UILabel>().text = addName + ": +" + add;
		iAction.AddAction(obj, new ActionMoveBy(1.5f, new Vector3(0f, 75f, 0f)));
		iAction.AddAction(obj, new ActionFadeOutNGUI(1.5f));
		yield return new WaitForSeconds(1.5f);
		Destroy(obj);
	}

	/// <summary>
	/// Fills one owned-tab clone and names it after its data index, which the click handler parses
	/// back rather than using index. Unowned heroes get the recruit overlay and frame 1; owned ones
	/// show their level and a frame for their quality.
	/// </summary>
	void setYiyongyouObj(GameObject obj, HerosDB hdb, int index)
	{
		obj.name = string.Empty + index;
		Captain captain = PlayerData.GetCaptainByTid(hdb.Id);
		if (captain == null)
		{
			obj.transform.Find("dengji").gameObject.SetActive(false);
			obj.transform.Find("dianjizhaomudi").gameObject.SetActive(true);
			obj.transform.Find("dianjizhaomu").gameObject.SetActive(true);
			UITool.ChangeSmallKuang(obj.transform.Find("touxiangkuang").GetComponent<UISprite>(), 1);
		}else{
			obj.transform.Find("dianjizhaomudi").gameObject.SetActive(false);
			obj.transform.Find("dianjizhaomu").gameObject.SetActive(false);
			obj.transform.Find("dengji").gameObject.SetActive(true);
			obj.transform.Find("dengji").GetComponent<UILabel>().text = "LV." + captain.lv;
			UITool.ChangeSmallKuang(obj.transform.Find("touxiangkuang").GetComponent<UISprite>(), captain.quality);
		}
		UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), hdb.Icon);
		obj.transform.Find("mingc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(hdb.Name);
		// The xing1 icon is cloned into slots xing2 up to xing{Star}, so a 3-star hero gets copies
		// in xing2 and xing3 beside the original.
		for (int i = 1; i < hdb.Star; i++)
		{
			GameObject _obj = Instantiate(obj.transform.Find("xing1").gameObject) as GameObject;
			_obj.transform.parent = obj.transform.Find("xing" + (i + 1).ToString());
			_obj.transform.localScale = new Vector3(1f, 1f, 1f);
			_obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		// Clicking an owned hero selects it, clears isBack and opens the detail panel on the last
		// sub-tab used; clicking an unowned one sends NetCmd.DuihuanHero and on success runs
		// zhaomuSuc.
		UIEventListener.Get(obj, string.Empty, false).onClick = delegate(GameObject _obj) {
			int _index = int.Parse(_obj.name);
			Captain captain2 = PlayerData.GetCaptainByTid(m_ShowList[_index].Id);
			if (captain2 != null)
			{
				m_HeroLongid = captain2.id;
                Debug.Log("set back false");
                isBack = false;
				RefreshXiangqing(captain2.tmpId, captain2.exp, captain2.lv, m_XiangqingType);
			}else{
				StartCoroutine(NetCmd.DuihuanHero(m_ShowList[_index].Id,delegate {
					StartCoroutine(zhaomuSuc(m_ShowList[_index].Id));
				}));
			}
		};
	}

	/// <summary>
	/// Rebuilds the owned-tab grid from the hero table. Rows with Quality above 1 are skipped; a
	/// hero is listed when owned, or when the player holds at least the count named in its
	/// UpQualityItem ("itemId|count"). At most 16 clones are made, eight rows of two.
	/// </summary>
	void RefreshYiyongyouhero()
	{
		for (int i = 0; i < m_yiyongyouList.Count; i++)
		{
			Destroy(m_yiyongyouList[i]);
		}
		m_yiyongyouList.Clear();

		transform.Find("yiyongyou/shuxing2").gameObject.SetActive(false);

		List<HerosDB> herosDBList = GameLocalData.GetHerosDBList();
		m_ShowList.Clear();
		for (int i = 0; i < herosDBList.Count; i++)
		{
			if (herosDBList[i].Quality > 1)
			{
				continue;
			}
			Captain cap = PlayerData.GetCaptainByTid(herosDBList[i].Id);
			if (cap != null)
			{
				m_ShowList.Add(herosDBList[i]);
			}else{
				string[] array = herosDBList[i].UpQualityItem.Split('|');
				if (PlayerData.GetItemInfoCnt(int.Parse(array[0])) >= int.Parse(array[1]))
				{
					m_ShowList.Add(herosDBList[i]);
				}
			}
		}
		if (m_ShowList.Count > 0)
		{
			m_ShowList.Sort(sortHero1);
		}

		m_HObj = transform.Find("yiyongyou/hero/sc/ScrollView/hero1").gameObject;
		m_HObj.SetActive(false);
		m_Hdx = transform.Find("yiyongyou/hero/sc/ScrollView/herocz1").localPosition.x - m_HObj.transform.localPosition.x;
		m_Hdy = transform.Find("yiyongyou/hero/sc/ScrollView/herocz2").localPosition.y - m_HObj.transform.localPosition.y;
		// The column comes from index parity and the row from index / 2: index 5 goes to column 1,
		// row 2.
		for (int i = 0; i < m_ShowList.Count && i < 16; i++)
		{
			GameObject _obj = Instantiate(m_HObj) as GameObject;
			_obj.transform.parent = m_HObj.transform.parent;
			_obj.transform.localScale = new Vector3(1f, 1f, 1f);
			_obj.transform.localPosition = m_HObj.transform.localPosition + new Vector3(i % 2 * m_Hdx, i / 2 * m_Hdy, 0);
			setYiyongyouObj(_obj, m_ShowList[i], i);
			_obj.SetActive(true);
			m_yiyongyouList.Add(_obj);
		}
		m_HFirstPos = m_HObj.transform.localPosition;
		m_HMinY = m_HObj.transform.localPosition.y - m_Hdy;
		// The lower limit sits two spacings past the last of the eight rows, the upper limit one
		// spacing before the first. m_HIndexMax is set to 15 even with fewer heroes, and the end
		// checks in Update then keep the window from moving.
		m_HMaxY = m_HObj.transform.localPosition.y + (7 + 2) * m_Hdy;
		m_HIndexMin = 0;
		m_HIndexMax = 7 * 2 + 1;
	}

	/// <summary>
	/// Shows the newly gained captain, waits half a second, then rebuilds the hero grid and the
	/// buff totals.
	/// </summary>
	IEnumerator zhaomuSuc(int id)
	{
		UI_GetCaptain.Create(id);
		yield return new WaitForSeconds(0.5f);
		RefreshYiyongyouhero();
		RefreshYiyongyouBuffSmall();
	}

	/// <summary>
	/// Sums buffs of subtype 6 from PlayerData.BufList by buff type and shows them on two panels.
	/// Values add up and the last buff's ValueType is kept: two buffs of one type worth 150 and 50
	/// with ValueType 2 give "2|200", shown as 2%; ValueType 1 shows the raw sum.
	/// </summary>
	void RefreshYiyongyouBuffSmall()
	{
		m_BuffAddNum.Clear();
		for (int i = 0; i < m_buffSmallList.Count; i++)
		{
			Destroy(m_buffSmallList[i]);
		}
		m_buffSmallList.Clear();
		for (int j = 0; j < m_buffList.Count; j++)
		{
			Destroy(m_buffList[j]);
		}
		m_buffList.Clear();
		// Each listed type starts with an empty value; buff types not in this list are ignored
		// below.
		List<int> list = new List<int>
		{
			66,
			32,
			31,
			38,
			87,
			39,
			2,
			7,
			82,
			20,
			21,
			22,
			15,
			4,
			5,
			3,
			33,
			90,
			84,
			86,
			85,
			91,
			92,
			88,
			89
		};
		for (int k = 0; k < list.Count; k++)
		{
			m_BuffAddNum.Add(list[k], string.Empty);
		}
		// Only subtype 6 buffs take part in the totals.
		List<BufferInfo> list2 = new List<BufferInfo>();
		for (int l = 0; l < PlayerData.BufList.Count; l++)
		{
			if (PlayerData.BufList[l].subtype == 6)
			{
				list2.Add(PlayerData.BufList[l]);
			}
		}
		for (int m = 0; m < list2.Count; m++)
		{
			BuffDB buffDBByID = GameLocalData.GetBuffDBByID(list2[m].bufId);
			if (!m_BuffAddNum.ContainsKey(buffDBByID.Type))
			{
				continue;
			}
			if (string.IsNullOrEmpty(m_BuffAddNum[buffDBByID.Type]))
			{
				m_BuffAddNum[buffDBByID.Type] = buffDBByID.ValueType + "|" + buffDBByID.Value;
				continue;
			}
			string[] array = m_BuffAddNum[buffDBByID.Type].Split('|');
			m_BuffAddNum[buffDBByID.Type] = buffDBByID.ValueType + "|" + (int.Parse(array[1]) + buffDBByID.Value);
		}
		// The collapsed panel shows the first six non-empty types in two columns; the expanded
		// panel below lists every non-empty type in the same key order.
		GameObject gameObject = transform.Find("yiyongyou/shuxing/shuxing11").gameObject;
		gameObject.SetActive(false);
		float dx = transform.Find("yiyongyou/shuxing/shuxingcz1").localPosition.x - gameObject.transform.localPosition.x;
		float dy = transform.Find("yiyongyou/shuxing/shuxingcz2").localPosition.y - gameObject.transform.localPosition.y;
		int count = 0;
		List<int> list3 = new List<int>(m_BuffAddNum.Keys);
		for (int n = 0; n < list3.Count; n++)
		{
			if (string.IsNullOrEmpty(m_BuffAddNum[list3[n]]))
			{
				continue;
			}
			// Empty types are skipped before this check, so the six counted are all non-empty.
			if (count == 6)
			{
				break;
			}
			GameObject gameObject2 = Instantiate(gameObject) as GameObject;
			gameObject2.transform.parent = gameObject.transform.parent;
			gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject2.transform.localPosition = gameObject.transform.localPosition + new Vector3(count % 2 * dx, count / 2 * dy, 0);
			string[] array2 = m_BuffAddNum[list3[n]].Split('|');
			gameObject2.transform.Find("shuxingzhi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("buffName" + list3[n]);
			// ValueType 1 is shown as the plain sum, any other as the sum divided by 100 with a
			// percent sign.
			if (int.Parse(array2[0]) == 1)
			{
				gameObject2.transform.Find("shuzi").GetComponent<UILabel>().text = array2[1];
			}
			else
			{
				gameObject2.transform.Find("shuzi").GetComponent<UILabel>().text = (float)int.Parse(array2[1]) / 100f + "%";
			}
			gameObject2.SetActive(true);
			m_buffSmallList.Add(gameObject2);
			count++;
		}
		gameObject = transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing22").gameObject;
		gameObject.SetActive(false);
		dx = transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing2cz1").localPosition.x - gameObject.transform.localPosition.x;
		dy = transform.Find("yiyongyou/shuxing2/sc2/ScrollView/shuxing2cz2").localPosition.y - gameObject.transform.localPosition.y;
		count = 0;
		for (int i = 0; i < list3.Count; i++)
		{
			if (!string.IsNullOrEmpty(m_BuffAddNum[list3[i]]))
			{
				GameObject gameObject3 = Instantiate(gameObject) as GameObject;
				gameObject3.transform.parent = gameObject.transform.parent;
				gameObject3.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject3.transform.localPosition = gameObject.transform.localPosition + new Vector3(count % 2 * dx, count / 2 * dy, 0);
				string[] array3 = m_BuffAddNum[list3[i]].Split('|');
				gameObject3.transform.Find("shuxingzhi").GetComponent<UILabel>().text = GameLocalData.GetLocalText("buffName" + list3[i]);
				if (int.Parse(array3[0]) == 1)
				{
					gameObject3.transform.Find("shuzi").GetComponent<UILabel>().text = array3[1];
				}
				else
				{
					gameObject3.transform.Find("shuzi").GetComponent<UILabel>().text = (float)int.Parse(array3[1]) / 100f + "%";
				}
				gameObject3.SetActive(true);
				m_buffList.Add(gameObject3);
				count++;
			}
		}
	}

	void RefreshPageYiyongyou()
	{
		RefreshYiyongyouhero();
		RefreshYiyongyouBuffSmall();
	}

	/// <summary>
	/// Fills one shop clone: owned marker, name, stars as in setYiyongyouObj, and the price from
	/// "itemId|amount", shown as that item's icon and the amount. Clicking the entry opens the hero
	/// info by the index parsed from its name.
	/// </summary>
	void setShopObj(GameObject obj, HeroShopDB hsdb, int index)
	{
		obj.name = string.Empty + index;
		Captain captain = PlayerData.GetCaptainByTid(hsdb.Id);
		obj.transform.Find("yiyongyou").gameObject.SetActive(captain != null);
		UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), hsdb.Icon);
		obj.transform.Find("mingc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(hsdb.Name);
		GameObject xingObj = obj.transform.Find("xing1").gameObject;
		for (int i = 1; i < hsdb.Star; i++)
		{
			GameObject gameObject = Instantiate(xingObj) as GameObject;
			gameObject.transform.parent = obj.transform.Find("xing" + (i + 1).ToString());
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		string[] array = hsdb.Price.Split('|');
		ItemDB itemDBByID = GameLocalData.GetItemDBByID(int.Parse(array[0]));
		UITool.ChangeSprIcon(obj.transform.Find("item").GetComponent<UISprite>(), itemDBByID.Icon1);
		obj.transform.Find("shuliang").GetComponent<UILabel>().text = array[1];
		UIEventListener.Get(obj, string.Empty, false).onClick = delegate(GameObject _obj) {
			int index2 = int.Parse(_obj.transform.name);
			UI_CaptianMaxInfo.OpenUICaptianMaxInfo(m_HeroShopList[index2].Id);
		};
		// The duihuan button parses its parent's name as the index, so it must stay a direct child
		// of the entry; the counts refresh once the exchange UI closes.
		UIEventListener.Get(obj.transform.Find("duihuan").gameObject).onClick = delegate(GameObject _obj) {
			int id = int.Parse(_obj.transform.parent.name);
			UI_CaptainExchange.OpenUICaptainExchange(m_HeroShopList[id].Id);
			StartCoroutine(waitExchangeClose2());
		};
	}

	/// <summary>
	/// Rebuilds the shop grid with up to 8 clones, four rows of two, resets the window to indices 0
	/// to 7, then refreshes the item counts.
	/// </summary>
	void RefreshPageZhaomu()
	{
		for (int i = 0; i < m_shopList.Count; i++)
		{
			Destroy(m_shopList[i]);
		}
		m_shopList.Clear();

		m_SObj = transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmhero").gameObject;
		m_SObj.SetActive(false);
		m_Sdx = transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmherocz1").localPosition.x - m_SObj.transform.localPosition.x;
		m_Sdy = transform.Find("zhaomu/zhaomuzu/sc3/ScrollView/zmherocz2").localPosition.y - m_SObj.transform.localPosition.y;

		m_HeroShopList = GameLocalData.GetHreoShopDBList();
		for (int i = 0; i < m_HeroShopList.Count && i < 8; i++)
		{
			GameObject _obj = Instantiate(m_SObj) as GameObject;
			_obj.transform.parent = m_SObj.transform.parent;
			_obj.transform.localScale = new Vector3(1f, 1f, 1f);
			_obj.transform.localPosition = m_SObj.transform.localPosition + new Vector3(i % 2 * m_Sdx, i / 2 * m_Sdy, 0);
			setShopObj(_obj, m_HeroShopList[i], i);
			_obj.SetActive(true);
			m_shopList.Add(_obj);
		}
		m_SFirstPos = m_SObj.transform.localPosition;
		m_SMinY = m_SObj.transform.localPosition.y - m_Sdy;
		// The lower limit sits one spacing past the last of the four rows, the upper limit one
		// spacing before the first.
		m_SMaxY = m_SObj.transform.localPosition.y + (3 + 1) * m_Sdy;
		m_SIndexMin = 0;
		m_SIndexMax = 3 * 2 + 1;

		refreshXinghunCnt();
	}

	/// <summary>
	/// Shows the player's stock of four fixed item ids on the shop tab.
	/// </summary>
	void refreshXinghunCnt()
	{
		transform.Find("zhaomu/xinghun/chuji/999").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(200001) + string.Empty;
		transform.Find("zhaomu/xinghun/zhongji/999").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(200002) + string.Empty;
		transform.Find("zhaomu/xinghun/gaoji/999").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(200003) + string.Empty;
		transform.Find("zhaomu/xinghun/teji/999").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(200004) + string.Empty;
	}

	/// <summary>
	/// Runs the switch as a coroutine on a MonoBehaviour of the qieye child, adding a CoroutineHost
	/// if none is found. Stopping that component's coroutines first cancels a switch still waiting
	/// for its frame, without touching coroutines started on this screen.
	/// </summary>
	void switchPage(int page)
	{
		MonoBehaviour mb = transform.Find("qieye").GetComponent<MonoBehaviour>();
		if (mb == null)
		{
			mb = transform.Find("qieye").gameObject.AddComponent<CoroutineHost>();
		}else{
			mb.StopAllCoroutines();
		}
		mb.StartCoroutine(_switchPage(page));
	}

	/// <summary>
	/// Hides the detail panel and records the page, turns on the new tab's objects, waits one
	/// frame, then turns off the other tab's objects and rebuilds the new tab's content.
	/// </summary>
	IEnumerator _switchPage(int page)
	{
        Debug.LogError("_switchPage");
        transform.Find("xiangqing").gameObject.SetActive(false);
		m_Page = page;
		switch (page)
		{
		case 1:
			transform.Find("qieye/yongyou/yeqian1").gameObject.SetActive(true);
			transform.Find("qieye/zhaomu/yeqian2").gameObject.SetActive(true);
			transform.Find("yiyongyou").gameObject.SetActive(true);
			yield return null;
			transform.Find("qieye/yongyou/yeqian2").gameObject.SetActive(false);
			transform.Find("qieye/zhaomu/yeqian1").gameObject.SetActive(false);
			transform.Find("zhaomu").gameObject.SetActive(false);
			RefreshPageYiyongyou();
			break;
		case 2:
			transform.Find("qieye/yongyou/yeqian2").gameObject.SetActive(true);
			transform.Find("qieye/zhaomu/yeqian1").gameObject.SetActive(true);
			transform.Find("zhaomu").gameObject.SetActive(true);
			yield return null;
			transform.Find("qieye/yongyou/yeqian1").gameObject.SetActive(false);
			transform.Find("qieye/zhaomu/yeqian2").gameObject.SetActive(false);
			transform.Find("yiyongyou").gameObject.SetActive(false);
			RefreshPageZhaomu();
			break;
		}
	}

	/// <summary>
	/// For the chosen sub-tab, anniu1 is shown, anniu2 (the clickable button bound in Awake) is
	/// hidden and the matching content panel is shown. The page is saved so later redraws reopen
	/// it; a value other than 1 to 3 changes no objects but is still saved.
	/// </summary>
	void SwitchXiangqingPage(int page)
	{
		switch (page)
		{
		case 1:
			transform.Find("xiangqing/fenyeqian/tianfu/anniu1").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/tianfu/anniu2").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/jineng/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/jineng/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/dengji/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/dengji/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/tianfu").gameObject.SetActive(true);
			transform.Find("xiangqing/jineng").gameObject.SetActive(false);
			transform.Find("xiangqing/dengji").gameObject.SetActive(false);
			break;
		case 2:
			transform.Find("xiangqing/fenyeqian/tianfu/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/tianfu/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/jineng/anniu1").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/jineng/anniu2").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/dengji/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/dengji/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/tianfu").gameObject.SetActive(false);
			transform.Find("xiangqing/jineng").gameObject.SetActive(true);
			transform.Find("xiangqing/dengji").gameObject.SetActive(false);
			break;
		case 3:
			transform.Find("xiangqing/fenyeqian/tianfu/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/tianfu/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/jineng/anniu1").gameObject.SetActive(false);
			transform.Find("xiangqing/fenyeqian/jineng/anniu2").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/dengji/anniu1").gameObject.SetActive(true);
			transform.Find("xiangqing/fenyeqian/dengji/anniu2").gameObject.SetActive(false);
			transform.Find("xiangqing/tianfu").gameObject.SetActive(false);
			transform.Find("xiangqing/jineng").gameObject.SetActive(false);
			transform.Find("xiangqing/dengji").gameObject.SetActive(true);
			break;
		}
		m_XiangqingType = page;
	}

	/// <summary>
	/// Opens and fills the detail panel for a template id with the given exp and level, which
	/// StartLvup uses to show levels ahead of the stored captain. Stars, talents, skills, exp items
	/// and the upgrade section come from the row for the captain's current quality. When no captain
	/// matches the id, the panel is shown with its previous content.
	/// </summary>
	void RefreshXiangqing(int id, int exp, int lv, int type)
	{
        if (isBack)
            return;
		m_Isxiangqing = true;
		transform.Find("xiangqing").gameObject.SetActive(true);
		transform.Find("zhaomu").gameObject.SetActive(false);
		transform.Find("yiyongyou").gameObject.SetActive(false);
		Captain captain = PlayerData.GetCaptainByTid(id);
		if (captain != null)
		{
			HerosDB heroDB = GameLocalData.GetHerosDBByID(id, captain.quality);
			// The next quality's row, read only for the upgrade cost; at quality 5 it is not used.
			HerosDB tmpWjsj = GameLocalData.GetHerosDBByID(id, captain.quality + 1);
			transform.Find("xiangqing/czmc1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(heroDB.Name);
			UITool.ChangeSprIcon(transform.Find("xiangqing/zuocenr/herobj").GetComponent<UISprite>(), heroDB.Paint1);
			UITool.ChangeKuang(transform.Find("xiangqing/zuocenr/bai").GetComponent<UISprite>(), captain.quality);
			transform.Find("xiangqing/zuocenr/s5").gameObject.SetActive(false);
			// The star row is rebuilt each time: the old "star" clone is destroyed and the hidden
			// s5 is cloned again, then xing1 copies are added as in the grid.
			if (transform.Find("xiangqing/zuocenr/star") != null)
			{
				Destroy(transform.Find("xiangqing/zuocenr/star").gameObject);
			}
			GameObject gameObject = Instantiate(transform.Find("xiangqing/zuocenr/s5").gameObject) as GameObject;
			gameObject.name = "star";
			gameObject.transform.parent = transform.Find("xiangqing/zuocenr");
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localPosition = transform.Find("xiangqing/zuocenr/s5").localPosition;
			gameObject.SetActive(true);
			for (int i = 1; i < heroDB.Star; i++)
			{
				GameObject _obj = Instantiate(transform.Find("xiangqing/zuocenr/s5/xing1").gameObject) as GameObject;
				_obj.transform.parent = gameObject.transform.Find("xing" + (i + 1).ToString());
				_obj.transform.localScale = new Vector3(1f, 1f, 1f);
				_obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			// Label 99 holds the shown level, which AddExp and StartLvup read back.
			transform.Find("xiangqing/zuocenr/herolv/99").GetComponent<UILabel>().text = lv.ToString();
			// At HeroMaxLevel the bar is full and shows the LvMax text; otherwise the label shows
			// exp over the next level's threshold, and the bar keeps its old scale if that
			// threshold is not positive.
			if (lv == int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
			{
				transform.Find("xiangqing/zuocenr/herolv/exp").GetComponent<UILabel>().text = GameLocalData.GetLocalText("LvMax");
				transform.Find("xiangqing/zuocenr/herolv/jindutiao").localScale = new Vector3(1f, 1f, 1f);
			}else{
				int expMax = GameLocalData.GetHerosLevelDB(id, lv + 1);
				Debug.LogError("exp: "+exp);
				Debug.LogError("expMax: "+expMax);
				transform.Find("xiangqing/zuocenr/herolv/exp").GetComponent<UILabel>().text = string.Empty + exp + "/" + expMax;
				if (expMax > 0)
				{
					transform.Find("xiangqing/zuocenr/herolv/jindutiao").localScale = new Vector3((float)exp / (float)expMax, 1f, 1f);
				}
			}
			// CommanderNumber is "base|perLevel": "100|5" at level 10 shows 150 in sx1, with the
			// two parts in sx2 and sx3; sx4 is FightScore plus FightScoreStar per level.
			string[] array = heroDB.CommanderNumber.Split('|');
			transform.Find("xiangqing/youcenr/sx1/sx9999").GetComponent<UILabel>().text = (int.Parse(array[0]) + lv * int.Parse(array[1])).ToString();
			transform.Find("xiangqing/youcenr/sx2/sx9999").GetComponent<UILabel>().text = array[0];
			transform.Find("xiangqing/youcenr/sx3/sx9999").GetComponent<UILabel>().text = array[1];
			transform.Find("xiangqing/youcenr/sx4/sx9999").GetComponent<UILabel>().text = (heroDB.FightScore + heroDB.FightScoreStar * lv).ToString();
			SkillDB sDB0 = GameLocalData.GetSkillDBByID(heroDB.Inborn1);
			UITool.ChangeSprIcon(transform.Find("xiangqing/tianfu/tianfu1/tficon1").GetComponent<UISprite>(), sDB0.Icon);
			transform.Find("xiangqing/tianfu/tianfu1/tf1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB0.Name);
			transform.Find("xiangqing/tianfu/tianfu1/tf1ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB0.Desc);
			SkillDB sDB2 = GameLocalData.GetSkillDBByID(heroDB.Inborn2);
			UITool.ChangeSprIcon(transform.Find("xiangqing/tianfu/tianfu2/tficon2").GetComponent<UISprite>(), sDB2.Icon);
			transform.Find("xiangqing/tianfu/tianfu2/tf2").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB2.Name);
			transform.Find("xiangqing/tianfu/tianfu2/tf2ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB2.Desc);
			SkillDB sDB3 = GameLocalData.GetSkillDBByID(heroDB.Inborn3);
			UITool.ChangeSprIcon(transform.Find("xiangqing/tianfu/tianfu3/tficon3").GetComponent<UISprite>(), sDB3.Icon);
			transform.Find("xiangqing/tianfu/tianfu3/tf3").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB3.Name);
			transform.Find("xiangqing/tianfu/tianfu3/tf3ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB3.Desc);
			// Talents are looked up by id alone, skills by id and level.
			SkillDB sDB4 = GameLocalData.GetSkillDBBySkillID(heroDB.Skill1, lv);
			UITool.ChangeSprIcon(transform.Find("xiangqing/jineng/jineng1/jnicon1").GetComponent<UISprite>(), sDB4.Icon);
			transform.Find("xiangqing/jineng/jineng1/jn1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB4.Name);
			transform.Find("xiangqing/jineng/jineng1/jn1ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB4.Desc);
			SkillDB sDB5 = GameLocalData.GetSkillDBBySkillID(heroDB.Skill2, lv);
			UITool.ChangeSprIcon(transform.Find("xiangqing/jineng/jineng2/jnicon2").GetComponent<UISprite>(), sDB5.Icon);
			transform.Find("xiangqing/jineng/jineng2/jn2").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB5.Name);
			transform.Find("xiangqing/jineng/jineng2/jn2ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB5.Desc);
			SkillDB sDB6 = GameLocalData.GetSkillDBBySkillID(heroDB.Skill3, lv);
			UITool.ChangeSprIcon(transform.Find("xiangqing/jineng/jineng3/jnicon3").GetComponent<UISprite>(), sDB6.Icon);
			transform.Find("xiangqing/jineng/jineng3/jn3").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB6.Name);
			transform.Find("xiangqing/jineng/jineng3/jn3ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(sDB6.Desc);
			// The six exp items, 210000 to 210005, each show icon, stock and exp per item from the
			// second BuffE field.
			ItemDB itemDBByID = GameLocalData.GetItemDBByID(210000);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji1/expicon").GetComponent<UISprite>(), itemDBByID.Icon1);
			transform.Find("xiangqing/dengji/dengji1/cnt1").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210000).ToString();
			transform.Find("xiangqing/dengji/dengji1/exp1").GetComponent<UILabel>().text = "Exp +" + itemDBByID.BuffE.Split('|')[1];
			ItemDB itemDBByID2 = GameLocalData.GetItemDBByID(210001);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji2/expicon").GetComponent<UISprite>(), itemDBByID2.Icon1);
			transform.Find("xiangqing/dengji/dengji2/cnt2").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210001).ToString();
			transform.Find("xiangqing/dengji/dengji2/exp2").GetComponent<UILabel>().text = "Exp +" + itemDBByID2.BuffE.Split('|')[1];
			ItemDB itemDBByID3 = GameLocalData.GetItemDBByID(210002);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji3/expicon").GetComponent<UISprite>(), itemDBByID3.Icon1);
			transform.Find("xiangqing/dengji/dengji3/cnt3").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210002).ToString();
			transform.Find("xiangqing/dengji/dengji3/exp3").GetComponent<UILabel>().text = "Exp +" + itemDBByID3.BuffE.Split('|')[1];
			ItemDB itemDBByID4 = GameLocalData.GetItemDBByID(210003);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji4/expicon").GetComponent<UISprite>(), itemDBByID4.Icon1);
			transform.Find("xiangqing/dengji/dengji4/cnt4").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210003).ToString();
			transform.Find("xiangqing/dengji/dengji4/exp4").GetComponent<UILabel>().text = "Exp +" + itemDBByID4.BuffE.Split('|')[1];
			ItemDB itemDBByID5 = GameLocalData.GetItemDBByID(210004);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji5/expicon").GetComponent<UISprite>(), itemDBByID5.Icon1);
			transform.Find("xiangqing/dengji/dengji5/cnt5").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210004).ToString();
			transform.Find("xiangqing/dengji/dengji5/exp5").GetComponent<UILabel>().text = "Exp +" + itemDBByID5.BuffE.Split('|')[1];
			ItemDB itemDBByID6 = GameLocalData.GetItemDBByID(210005);
			UITool.ChangeSprIcon(transform.Find("xiangqing/dengji/dengji6/expicon").GetComponent<UISprite>(), itemDBByID6.Icon1);
			transform.Find("xiangqing/dengji/dengji6/cnt6").GetComponent<UILabel>().text = PlayerData.GetItemInfoCnt(210005).ToString();
			transform.Find("xiangqing/dengji/dengji6/exp6").GetComponent<UILabel>().text = "Exp +" + itemDBByID6.BuffE.Split('|')[1];
			transform.Find("xiangqing/youcenr/xz_jin").gameObject.SetActive(false);
			// Quality 5 hides both upgrade sections and shows xz_jin. Below it, if the stock of
			// the next quality's UpQualityItem is short, youceshegnji shows "have/need" along with
			// its exchange button; if there is enough, shengji with the upgrade button is shown.
			if (captain.quality == 5)
			{
				transform.Find("xiangqing/youcenr/youceshegnji").gameObject.SetActive(false);
				transform.Find("xiangqing/youcenr/shengji").gameObject.SetActive(false);
				transform.Find("xiangqing/youcenr/jixian").gameObject.SetActive(false);
				transform.Find("xiangqing/youcenr/xz_jin").gameObject.SetActive(true);
			}else{
				string[] array2 = tmpWjsj.UpQualityItem.Split('|');
				int itemInfoCnt = PlayerData.GetItemInfoCnt(int.Parse(array2[0]));
				if (itemInfoCnt < int.Parse(array2[1]))
				{
					transform.Find("xiangqing/youcenr/youceshegnji").gameObject.SetActive(true);
					transform.Find("xiangqing/youcenr/shengji").gameObject.SetActive(false);
					transform.Find("xiangqing/youcenr/jixian").gameObject.SetActive(false);
					transform.Find("xiangqing/youcenr/xz_jin").gameObject.SetActive(false);
					transform.Find("xiangqing/youcenr/youceshegnji/xzsl").GetComponent<UILabel>().text = string.Empty + itemInfoCnt + "/" + int.Parse(array2[1]);
				}else{
					transform.Find("xiangqing/youcenr/youceshegnji").gameObject.SetActive(false);
					transform.Find("xiangqing/youcenr/shengji").gameObject.SetActive(true);
					transform.Find("xiangqing/youcenr/jixian").gameObject.SetActive(false);
				}
			}
			transform.Find("xiangqing/youcenr/xunzhang").GetComponent<UILabel>().text = GameLocalData.GetLocalText("xunzhang" + captain.quality);
			UITool.ChangeXunzhang(transform.Find("xiangqing/youcenr/youceshegnji/xunzhangicon").GetComponent<UISprite>(), captain.quality);
			// Reapplies the sub-tab passed in, which callers take from m_XiangqingType.
			SwitchXiangqingPage(type);
		}
	}

	/// <summary>
	/// Only stores the page; Start shows it.
	/// </summary>
	void Init(int page)
	{
		m_Page = page;
	}

	/// <summary>
	/// Held exp item handler for 210000; the five after it differ only in the item id. A press
	/// records the item and arms the first add for the next Update; a release sends any pending
	/// count and clears the hold state.
	/// </summary>
	void OnPressExpItem1(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210000);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210000;
			m_Ticks = 0;
			isclick = true;
		}else{
			// While StartLvup runs, m_IsContiAdd is false and that coroutine sends the count it
			// took, so release only clears the local count.
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}

	/// <summary>
	/// Same as OnPressExpItem1 for item 210001.
	/// </summary>
	void OnPressExpItem2(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210001);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210001;
			m_Ticks = 0;
			isclick = true;
		}else{
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}

	/// <summary>
	/// Same as OnPressExpItem1 for item 210002.
	/// </summary>
	void OnPressExpItem3(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210002);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210002;
			m_Ticks = 0;
			isclick = true;
		}else{
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}

	/// <summary>
	/// Same as OnPressExpItem1 for item 210003.
	/// </summary>
	void OnPressExpItem4(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210003);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210003;
			m_Ticks = 0;
			isclick = true;
		}else{
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}

	/// <summary>
	/// Same as OnPressExpItem1 for item 210004.
	/// </summary>
	void OnPressExpItem5(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210004);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210004;
			m_Ticks = 0;
			isclick = true;
		}else{
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}

	/// <summary>
	/// Same as OnPressExpItem1 for item 210005.
	/// </summary>
	void OnPressExpItem6(GameObject _obj, bool state)
	{
		Captain mCaptain = PlayerData.GetCaptain(m_HeroLongid);
		if (mCaptain.lv >= int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
		{
			return;
		}
		int temp = PlayerData.GetItemInfoCnt(210005);
		if (temp <= 0)
		{
			return;
		}
		if (state)
		{
			m_Additem = 210005;
			m_Ticks = 0;
			isclick = true;
		}else{
			if (m_AddCnt > 0 && m_IsContiAdd)
			{
				StartCoroutine(NetCmd.AddWujiangExp(m_HeroLongid, m_Additem, m_AddCnt, delegate { }));
			}
			m_AddCnt = 0;
			m_Additem = -1;
			m_Ticks = 1;
			isclick = false;
		}
	}
}
