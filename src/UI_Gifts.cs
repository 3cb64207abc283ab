/*
 * Shows a gift-pack shop screen that the player pages through group by group, each group's current
 * entry showing its name, icon, reward list and price. A group is available based on its sub-ID 1
 * config row, the player's progress and the server time, and that same test drives the tab
 * markers, the group count and left/right paging. OpenUIGifts loads the bundle and calls Init,
 * which first moves m_CurGroup onto an available group; setGiftGroup then draws it, fetching the
 * entry, filling m_Rewards and laying out pooled reward rows. Awake caches the tabs, the icon rest
 * position and the button handlers that later calls rely on, and Update refreshes the countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_Gifts : MonoBehaviour {

	/// <summary>
	/// Config row for the group and sub-ID currently shown; set in setGiftGroup and read by the
	/// reward, price, buy-button and timer code.
	/// </summary>
	private GiftsDB m_GDB;
	/// <summary>
	/// 1-based number of the group being shown; moved by CheckGroup, AddGroup and MinusGroup.
	/// </summary>
	private int m_CurGroup =  1;
	/// <summary>
	/// Sub-ID within m_CurGroup; only the parameterless CheckGiftGroup sets it, and only when the
	/// group passes.
	/// </summary>
	private int m_CurSubID = 1;
	/// <summary>
	/// Rest position of the icon sprites, captured in Awake so playAnim can reset both before each
	/// slide.
	/// </summary>
	private Vector3 m_oldpos;
	/// <summary>
	/// Pool of reward rows cloned from the template; it grows to the largest reward count seen and
	/// is reused, with surplus rows hidden.
	/// </summary>
	private List<GameObject> m_Objs = new List<GameObject>();
	private List<GameObject> m_TabsAll=new List<GameObject>();
	private List<GiftsRewardInfo> m_Rewards = new List<GiftsRewardInfo>();

	public UI_Gifts()
	{
	}

	/// <summary>
	/// Shows as many tabs as there are available groups, choosing by the number in each tab's name:
	/// with 3 available groups, tabs 1, 2 and 3 show. The shown tabs are then paired by position
	/// with GetGiftsGrouplist, so the i-th shown tab in m_TabsAll order shows yuan1a when the i-th
	/// available group is the current one, otherwise yuan1b.
	/// </summary>
	private void SetTab()
	{
		List<GameObject> temp = new List<GameObject>();
		for (int i = 0; i < m_TabsAll.Count; i++)
		{
			if (int.Parse(m_TabsAll[i].name) <= GetGiftsGroupNum())
			{
				m_TabsAll[i].SetActive(true);
				temp.Add(m_TabsAll[i]);
			}
			else
			{
				m_TabsAll[i].SetActive(false);
			}
		}
		for (int i = 0; i < temp.Count; i++)
		{
			if (GetGiftsGrouplist()[i] == m_CurGroup)
			{
				temp[i].transform.Find("yuan1a").gameObject.SetActive(true);
				temp[i].transform.Find("yuan1b").gameObject.SetActive(false);
			}
			else
			{
				temp[i].transform.Find("yuan1a").gameObject.SetActive(false);
				temp[i].transform.Find("yuan1b").gameObject.SetActive(true);
			}
		}
		
	}

	/// <summary>
	/// Collects available group numbers in ascending order from 1 to the configured maximum; e.g.
	/// if only groups 2 and 5 pass, returns [2, 5].
	/// </summary>
	private List<int> GetGiftsGrouplist()
	{
		List<int> gl = new List<int>();
		for (int i = 0; i < GameLocalData.GetgiftsMaxGroup(); i++)
		{
			if (CheckGiftGroup(i+1))
			{
				gl.Add(i+1);
			}
		}

		return gl;
	}

	/// <summary>
	/// Counts the same groups GetGiftsGrouplist collects, so it equals that list's length; callers
	/// use it to guard the list's first and last index.
	/// </summary>
	private int GetGiftsGroupNum()
	{
		int idx = 0;
		for (int i = 0; i < GameLocalData.GetgiftsMaxGroup(); i++)
		{
			if (CheckGiftGroup(i + 1))
			{
				idx++;
			}
		}

		return idx;
	}

	/// <summary>
	/// Decides whether m_CurGroup can be shown, from its sub-ID 1 row. IsTurn 0 and 4 need the
	/// player's current sub-ID below the group maximum; 2, 3 and 4 need server time inside the
	/// group's start and end times; 2 also needs the sub-ID below the maximum, but only when
	/// StartTimes equals the player's stored version. Any other IsTurn passes. On pass it also
	/// picks the sub-ID to show.
	/// </summary>
	private bool CheckGiftGroup()
	{
		GiftsDB gdb = GameLocalData.GetgiftsDBbyGroupandSubId(m_CurGroup, 1);
		if (gdb == null)
		{
			Debug.LogError("GiftsDB is null group subid is:" + m_CurGroup + " " + 1);
			return false;
		}
		if (gdb.IsTurn == 0)
		{
			if (PlayerData.GetGiftNowSubIDByIndex(m_CurGroup) >= GameLocalData.GetgiftsMaxSubIDByIndex(m_CurGroup))
			{
				return false;
			}
		}
		else if (gdb.IsTurn == 2 || gdb.IsTurn == 3 || gdb.IsTurn == 4)
		{
			if (ServerData.SystemTime < GameLocalData.GetGiftsLimitstartTimeByGroup(m_CurGroup) ||
			    ServerData.SystemTime > GameLocalData.GetGiftsLimitTimeByGroup(m_CurGroup))
			{
				return false;
			}
			if (gdb.IsTurn == 2)
			{
				if (gdb.StartTimes == PlayerData.GetGiftVersionByIndex(m_CurGroup))
				{
					if (PlayerData.GetGiftNowSubIDByIndex(m_CurGroup) >= GameLocalData.GetgiftsMaxSubIDByIndex(m_CurGroup))
					{
						return false;
					}
				}
			}
			else if (gdb.IsTurn == 4)
			{
				if (PlayerData.GetGiftNowSubIDByIndex(m_CurGroup) >= GameLocalData.GetgiftsMaxSubIDByIndex(m_CurGroup))
				{
					return false;
				}
			}
		}

		// For IsTurn 2 and 3, a StartTimes that differs from the player's stored version restarts
		// the group at sub-ID 1; otherwise the player's next sub-ID is used.
		if (gdb.IsTurn == 2 || gdb.IsTurn == 3)
		{
			if (gdb.StartTimes != PlayerData.GetGiftVersionByIndex(m_CurGroup))
			{
				m_CurSubID = 1;
			}
			else
			{
				m_CurSubID = PlayerData.GetGiftNextSubIDByIndex(m_CurGroup);
			}
		}
		else
		{
			m_CurSubID = PlayerData.GetGiftNextSubIDByIndex(m_CurGroup);
		}
		return true;
	}

    /// <summary>
    /// Same availability test for any group, without touching m_CurSubID, so the list and count
    /// helpers can scan every group.
    /// </summary>
    private bool CheckGiftGroup(int group)
    {
        GiftsDB gdb = GameLocalData.GetgiftsDBbyGroupandSubId(group, 1);
        if (gdb == null)
        {
            Debug.LogError("GiftsDB is null group subid is:" + group + " " + 1);
            return false;
        }
        if (gdb.IsTurn == 0)
        {
            if (PlayerData.GetGiftNowSubIDByIndex(group) >= GameLocalData.GetgiftsMaxSubIDByIndex(group))
            {
                return false;
            }
        }
        else if (gdb.IsTurn == 2 || gdb.IsTurn == 3 || gdb.IsTurn == 4)
        {
            if (ServerData.SystemTime < GameLocalData.GetGiftsLimitstartTimeByGroup(group) ||
                ServerData.SystemTime > GameLocalData.GetGiftsLimitTimeByGroup(group))
            {
                return false;
            }
            if (gdb.IsTurn == 2)
            {
                if (gdb.StartTimes == PlayerData.GetGiftVersionByIndex(group))
                {
                    if (PlayerData.GetGiftNowSubIDByIndex(group) >= GameLocalData.GetgiftsMaxSubIDByIndex(group))
                    {
                        return false;
                    }
                }
            }
            else if (gdb.IsTurn == 4)
            {
                if (PlayerData.GetGiftNowSubIDByIndex(group) >= GameLocalData.GetgiftsMaxSubIDByIndex(group))
                {
                    return false;
                }
            }
        }

        return true;
    }

	/// <summary>
	/// Moves off m_CurGroup only when it fails the check. At or past the last available group it
	/// steps back, otherwise forward; e.g. with available [2, 5], current 6 steps down to 5 and
	/// current 1 steps up to 2. With no available group, m_CurGroup stays unchanged.
	/// </summary>
	private void CheckGroup()
	{
		if (!CheckGiftGroup())
		{
			if (GetGiftsGroupNum() == 0)
			{
				return;
			}
			if (m_CurGroup >= GetGiftsGrouplist()[GetGiftsGroupNum()-1])
			{
				MinusGroup();
			}
			else
			{
				
				AddGroup();
			}
		}
		else
		{
			return;
		}
	}

	/// <summary>
	/// Steps to the next available group, wrapping from past the last to the first, and recurses
	/// until CheckGiftGroup passes. For example, with available [1, 3, 5], 3 goes to 4, fails, then
	/// goes to 5, and 5 goes to 6, which wraps to 1.
	/// </summary>
	private void AddGroup()
	{
		if (GetGiftsGroupNum() == 0)
		{
			return;
		}
		m_CurGroup ++;

		if (m_CurGroup > GetGiftsGrouplist()[GetGiftsGroupNum()-1])
		{
			m_CurGroup = GetGiftsGrouplist()[0];
		}

		if (CheckGiftGroup()) return;

		AddGroup();
	}

	/// <summary>
	/// Mirror of AddGroup going down: below the first available group it wraps to the last; e.g.
	/// with available [1, 3, 5], 1 goes to 0, which wraps to 5.
	/// </summary>
	private void MinusGroup()
	{
		if (GetGiftsGroupNum() == 0)
		{
			return;
		}
		m_CurGroup --;

		if (m_CurGroup < GetGiftsGrouplist()[0])
		{
			m_CurGroup = GetGiftsGrouplist()[GetGiftsGroupNum()-1];
		}

		if (CheckGiftGroup()) return;

		MinusGroup();
	}

	/// <summary>
	/// Loads the screen's resource bundle on the shared coroutine host, and only once it is loaded
	/// creates the view, runs Init and then invokes the optional callback.
	/// </summary>
	public static void OpenUIGifts(Action callback)
	{
		CoroutineHost mCoroutineHost = CoroutineHost.GetCoroutineHost ();
		List<string> list = new List<string> ();
		list.Add (UIFactory.GetResPath<UI_Gifts>());
		mCoroutineHost.StartCoroutine (ResourceMgr.LoadResBundle (list, delegate {
			UI_Gifts view = UIFactory.CreateGetUI<UI_Gifts> ();
			view.Init();
			if (callback!=null)
			    callback();
		}));
	}

	/// <summary>
	/// Redraws the current entry. It refreshes the tabs and looks up the row for m_CurGroup and
	/// m_CurSubID, and if the row is missing it logs an error and stops, leaving the old rewards on
	/// screen. isdoAnim slides the icons, and isleft sets the direction of both the icon and reward
	/// slides.
	/// </summary>
	private void setGiftGroup(bool isdoAnim = false,bool isleft = false)
	{
		SetTab();
		m_GDB = GameLocalData.GetgiftsDBbyGroupandSubId(m_CurGroup, m_CurSubID);
		if (m_GDB == null)
		{
			Debug.LogError("GiftsDB is null group subid is:" + m_CurGroup + " "+ m_CurSubID);
			return;
		}
		transform.Find("toubu/lbmc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(m_GDB.Name);
		transform.Find("toubu/miaoshu1").GetComponent<UILabel>().text = string.Empty;
		// xctu1 gets the new icon before any slide, so it is the sprite that slides in.
		UITool.ChangeSprIcon(transform.Find("toubu/xctu1").GetComponent<UISprite>(), m_GDB.Icon);

		if(isdoAnim)
		{
			StartCoroutine(playAnim(isleft));
		}
		else
		{
			UITool.ChangeSprIcon(transform.Find("toubu/xctu1").GetComponent<UISprite>(), m_GDB.Icon);
 			UITool.ChangeSprIcon(transform.Find("toubu/xctu").GetComponent<UISprite>(), m_GDB.Icon);			
		}

		// miaoshu2 shows only for the IsTurn values whose availability depends on sub-ID progress.
		if (m_GDB.IsTurn == 0 || m_GDB.IsTurn == 2 || m_GDB.IsTurn == 4)
		{
			transform.Find("toubu/miaoshu2").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("toubu/miaoshu2").gameObject.SetActive(false);
		}
		// m_Rewards must be rebuilt after m_GDB changes, since GetRewards reads m_GDB.
		m_Rewards = GetRewards();
		setReward(isleft);
	}


	/// <summary>
	/// Both sprites start at m_oldpos and xctu1 is offset 700 units to the left (isleft) or right.
	/// Over 0.2 s xctu1 moves to xctu's spot while xctu moves 700 toward the opposite side.
	/// Afterwards xctu also takes the new icon, so both hold the same icon before the next slide.
	/// </summary>
	private IEnumerator playAnim(bool isleft)
	{
		transform.Find("toubu/xctu1").localPosition = m_oldpos;
 		transform.Find("toubu/xctu").localPosition = m_oldpos;
		if (isleft)
		{
			transform.Find("toubu/xctu1").localPosition -= new Vector3(700, 0, 0);
		}
		else
		{
			transform.Find("toubu/xctu1").localPosition += new Vector3(700, 0, 0);
		}
		
		if (isleft)
		{
			iAction.AddAction(transform.Find("toubu/xctu1").gameObject, new ActionMoveTo(0.2f, transform.Find("toubu/xctu").localPosition));
			iAction.AddAction(transform.Find("toubu/xctu").gameObject, new ActionMoveBy(0.2f, new Vector3(700, 0, 0)));
		}
		else
		{
			iAction.AddAction(transform.Find("toubu/xctu1").gameObject, new ActionMoveTo(0.2f, transform.Find("toubu/xctu").localPosition));
			iAction.AddAction(transform.Find("toubu/xctu").gameObject, new ActionMoveBy(0.2f, new Vector3(-700, 0, 0)));
		}

		

		yield return new WaitForSeconds(0.2f);
		UITool.ChangeSprIcon(transform.Find("toubu/xctu").GetComponent<UISprite>(), m_GDB.Icon);

	}

	/// <summary>
	/// Serialises the current rewards as comma-separated type|id|count entries with the type raised
	/// by one; e.g. entries (type 0, id 1, count 50) and (type 1, id 2005, count 3) give
	/// "1|1|50,2|2005|3". Reads m_GDB through GetRewards, so a row must be loaded.
	/// </summary>
	public string GetRewardsStr()
	{
		string rstr = string.Empty;
		List<GiftsRewardInfo> lisr = GetRewards();
		for (int i = 0; i < lisr.Count; i++)
		{
			string t = string.Empty;
			if (i == 0)
			{
				t = (lisr[i].type +1).ToString() + "|" + lisr[i].id + "|" +lisr[i].count;
			}
			else
			{
				t = "," + (lisr[i].type + 1).ToString() + "|" + lisr[i].id + "|" + lisr[i].count;
			}
			rstr += t;
		}
		return rstr;
	}

	/// <summary>
	/// Builds the reward list for m_GDB in a fixed order. The first entry comes from type-def 1
	/// with DiamondNum as its amount, then Item0 with count 1 if set, then Item1 to Item20.
	/// </summary>
	private List<GiftsRewardInfo> GetRewards()
	{
		List<GiftsRewardInfo> rstr = new List<GiftsRewardInfo>();
		rstr.Add(new GiftsRewardInfo(1, 0, GameLocalData.GetTypedefDBByID(1).icon1, m_GDB.DiamondNum, GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(1).Name)));
		
		List<string> list = new List<string>();

		list.Add(m_GDB.Item1);
		list.Add(m_GDB.Item2);
		list.Add(m_GDB.Item3);
		list.Add(m_GDB.Item4);
		list.Add(m_GDB.Item5);
		list.Add(m_GDB.Item6);
		list.Add(m_GDB.Item7);
		list.Add(m_GDB.Item8);
		list.Add(m_GDB.Item9);
		list.Add(m_GDB.Item10);
		list.Add(m_GDB.Item11);
		list.Add(m_GDB.Item12);
		list.Add(m_GDB.Item13);
		list.Add(m_GDB.Item14);
		list.Add(m_GDB.Item15);
		list.Add(m_GDB.Item16);
		list.Add(m_GDB.Item17);
		list.Add(m_GDB.Item18);
		list.Add(m_GDB.Item19);
		list.Add(m_GDB.Item20);


		if (m_GDB.Item0 != string.Empty)
		{
			rstr.Add(new GiftsRewardInfo(int.Parse(m_GDB.Item0), 1, GameLocalData.GetItemDBByID(int.Parse(m_GDB.Item0)).Icon1, 1, GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(int.Parse(m_GDB.Item0)).Name)));
		}
		// Each slot holds "id|count", e.g. "2005|3" gives item 2005 with count 3. The loop stops
		// at the first empty slot, so slots after a gap are ignored.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] == string.Empty) break;


			string[] l  = list[i].Split('|');
			rstr.Add(new GiftsRewardInfo(int.Parse(l[0]), 1, GameLocalData.GetItemDBByID(int.Parse(l[0])).Icon1, int.Parse(l[1]), GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(int.Parse(l[0])).Name)));
		}
		return rstr;
	}


	private void setReward(bool isleft)
	{
		transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().ResetPosition();
		

		GameObject one = transform.Find("sc1/ScrollView/1").gameObject;
		one.SetActive(false);
		Vector3 onepos = one.transform.localPosition;
		// Row spacing is the vertical gap between the template and list2; row i sits i times that
		// gap below the template, e.g. a gap of 120 puts row 3 at 360 below it.
		float height =onepos.y - transform.Find("sc1/ScrollView/list2").localPosition.y;

		transform.Find("sc1/ScrollView/list2").gameObject.SetActive(false);
		transform.Find("sc1/ScrollView/list3").gameObject.SetActive(false);

		// Every pooled row is hidden first so rows left over from a longer previous list stay
		// hidden.
		for (int i = 0; i < m_Objs.Count; i++)
		{
			m_Objs[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < m_Rewards.Count; i++)
		{
			GameObject ob = null;
			if (i < m_Objs.Count)
			{
				ob = m_Objs[i];
			}
			else
			{
				ob = GameObject.Instantiate(one) as GameObject;
				ob.transform.parent = one.transform.parent;
				ob.transform.localScale = new Vector3(1, 1, 1);
				ob.transform.name = i.ToString();
				ob.transform.localPosition = one.transform.localPosition - new Vector3(0, i*height, 0);
				m_Objs.Add(ob);
			}
			// Reused rows are placed again here, since the slide below offsets each row from this
			// spot.
			ob.transform.localPosition = one.transform.localPosition - new Vector3(0, i * height, 0);
			ob.SetActive(true);

			UITool.ChangeSprIcon(ob.transform.Find("icon").GetComponent<UISprite>(), m_Rewards[i].icon);
			ob.transform.Find("iconmc").GetComponent<UILabel>().text = m_Rewards[i].name;
			ob.transform.Find("iconsl").GetComponent<UILabel>().text = m_Rewards[i].count + string.Empty;

			// Copying the entry into a per-iteration local gives each click handler its own
			// reward.
			GiftsRewardInfo iteminfo = m_Rewards[i];
			UITool.AddBoxCollider(ob.transform.Find("icon"));
			UIEventListener.Get(ob.transform.Find("icon").gameObject).onClick = delegate(GameObject btn) {
				// Items linked to a hero open the hero info view; anything else, including ids
				// with no item row, opens the generic item tip.
				if(GameLocalData.GetItemDBByID(iteminfo.id)!=null&&GameLocalData.GetItemDBByID(iteminfo.id).HerosId>0){
					UI_CaptianMaxInfo.OpenUICaptianMaxInfo(GameLocalData.GetItemDBByID(iteminfo.id).HerosId);
				}else{
					UI_ItemTips.Create(ItemTips.createData(iteminfo.type, iteminfo.id, iteminfo.count));
				}
				};

			// Each row starts 700 units off on the side the slide comes from and moves back over
			// 0.2 s; with isleft false, as on Init, rows still enter from the right.
			if(isleft)
			{
				ob.transform.localPosition -= new Vector3(700, 0, 0);
				iAction.AddAction(ob, new ActionMoveBy(0.2f, new Vector3(700, 0, 0)));
			}
			else
			{
				ob.transform.localPosition += new Vector3(700, 0, 0);
				iAction.AddAction(ob, new ActionMoveBy(0.2f, new Vector3(-700, 0, 0)));
			}
		}

		// Price lookup is by the row Id; without a price row the price label keeps its old text.
		PayDB pdb = GameLocalData.GetGiftsPriceByID(m_GDB.Id);
		if(pdb==null)
		    {
			Debug.LogError("PayDB is null id is" + m_GDB.Id);
			return;}

		transform.Find("shuju/shuaxinshij/an/zuanshi").GetComponent<UILabel>().text = "¥ " + pdb.cnPay;
	}


	/// <summary>
	/// CheckGroup must run before setGiftGroup so the first draw uses an available group and the
	/// sub-ID picked for it.
	/// </summary>
	public void Init()
	{
		CheckGroup();
		setGiftGroup();
	}

	// Use this for initialization
	void Awake () 
	{
		m_oldpos = transform.Find("toubu/xctu1").localPosition;
		// Tabs are listed 16, 14 … 2, 1, 3 … 17; SetTab pairs the shown ones with available groups
		// in this list order, so reordering changes which tab marks which group.
		m_TabsAll.Add(transform.Find("toubu/danyuan/16").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/14").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/12").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/10").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/8").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/6").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/4").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/2").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/1").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/3").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/5").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/7").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/9").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/11").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/13").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/15").gameObject);
		m_TabsAll.Add(transform.Find("toubu/danyuan/17").gameObject);
		List<UIAnchor> lua = new List<UIAnchor> ();
		lua.Add (transform.Find ("ding").GetComponent<UIAnchor> ());
		UICommon.SetAnchorPosByScreen (lua, this.gameObject);
	
		transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
		// Left steps to the previous available group and slides content in from the left; right
		// does the reverse.
		UIEventListener.Get(transform.Find("toubu/zuo").gameObject).onClick = delegate(GameObject btn) {
			MinusGroup();
			setGiftGroup(true, true);
			};

		UIEventListener.Get(transform.Find("toubu/you").gameObject).onClick = delegate(GameObject btn) {
			AddGroup();
			setGiftGroup(true, false);
		};

		UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject btn) {
			UITool.ReturnLastUI();
		};

		// Buying looks up the price row of the shown entry and passes its amount and id to the
		// recharge popup.
		UIEventListener.Get (transform.Find ("shuju/shuaxinshij/an/anniu").gameObject).onClick = delegate(GameObject btn) {
		   PayDB pdb = GameLocalData.GetGiftsPriceByID(m_GDB.Id);

                if (pdb == null)
                {
                    Debug.LogError("PayDB is null SYID:" + m_GDB.Id);
                    return;
                }

			RechargeData dt = new RechargeData(pdb.cnPay, pdb.Id);
            UI_RechargePopup.OpenUIRecharge(dt);
        };
	}

	// Use this for initialization
	void Start () {
	
	}


	/// <summary>
	/// Shows the countdown only for rows with Times above 0, using the end time of the row's Index
	/// group, and divides the span by 10 before formatting. Other rows hide the timer and its
	/// background.
	/// </summary>
	void setTime()
	{	
		if (m_GDB != null && m_GDB.Times > 0)
		{
			long endtime = GameLocalData.GetGiftsLimitTimeByGroup(m_GDB.Index);
			int time = TimeTools.GetSpanTime(endtime);
			transform.Find("toubu/time").gameObject.SetActive(true);
			transform.Find("toubu/huobi_di1").gameObject.SetActive(true);
			transform.Find("toubu/time").GetComponent<UILabel>().text = GameLocalData.GetLocalText("acttime").ToString() + UITool.ChangeSecToTime(time/10);
		}
		else
		{
			transform.Find("toubu/time").gameObject.SetActive(false);
			transform.Find("toubu/huobi_di1").gameObject.SetActive(false);
	}
	}
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, so the countdown label is rebuilt each frame.
		setTime();
	}
}
