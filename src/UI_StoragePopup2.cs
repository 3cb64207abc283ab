/*
 * Lets the player pick how many of one owned item to use, then sends the use request and shows the
 * result. CreateStoragePopup2 loads the popup's bundle, then creates the UI and passes Init the
 * data built by CreateData. Awake wires the buttons and slider knob. Press handlers only record
 * which of plus or minus is held, and Update does the stepping, clamping and redrawing. m_Data.cnt
 * is the shared count that the input, slider and step buttons all write and that ClickUse sends.
 * Update does nothing until Init has set m_Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_StoragePopup2 : MonoBehaviour
{
	/// <summary>
	/// Frame counter that is reset to zero when plus or minus is pressed; Update steps only on even
	/// ticks, so a held button changes the count on the first Update and then every other frame.
	/// </summary>
	private long m_tick = 0;
	
	/// <summary>
	/// True while the knob is pressed; Update then skips refreshNumInput so the typed value does
	/// not overwrite what dragPoint is setting.
	/// </summary>
	private bool m_IsDrag = false;
	
	/// <summary>
	/// The plus button while held, null after release; refreshAdd acts only while it is set.
	/// </summary>
	private GameObject m_AddObj = null;
	
	private GameObject m_MinusObj = null;
	
	/// <summary>
	/// Assigned last in Init; stays null until then, which keeps Update idle.
	/// </summary>
	private StoragePopup2Data m_Data;
	
	/// <summary>
	/// Receives the used count after a successful use request.
	/// </summary>
	private Action<int> m_Callback;
	
	/// <summary>
	/// Lowest local x the knob may reach in dragPoint, paired with the fixed upper bound of 220.
	/// </summary>
	private float m_minx = 0f;
	
	/// <summary>
	/// Whether the type 3 warning may still be shown; confirming that warning clears it so the
	/// re-entered ClickUse goes past the check, and it is set back to true once all checks pass.
	/// </summary>
	private bool m_Isquestion = true;
	
	/// <summary>
	/// Builds popup data for an item instance from its table row, with a starting count of one.
	/// cntMax depends on UseAble: 2 allows up to the owned count, 1 allows exactly one, and any
	/// other value gives 0, which makes Init show Confirm and ClickUse only close.
	/// </summary>
	public static StoragePopup2Data CreateData(long id)
	{
		ItemInfo _it = PlayerData.GetItemInfo(id);
		ItemDB _idb = GameLocalData.GetItemDBByID(_it.templateId);
		
		StoragePopup2Data _d = new StoragePopup2Data();
		_d.id = id;
		_d.name = GameLocalData.GetLocalText(_idb.Name);
		_d.des = _idb.Desc;
		_d.cnt = 1;
		_d.icon = _idb.Icon1;
		_d.tbid = _idb.Id;
		DropDB _dd = GameLocalData.GetDropDBByID(_idb.DropId);
		if (_dd!=null)
		{
			// Resource holds "type|count"; for an invented "3|500", dropType is 3 and dropCnt is
			// 500. With no drop row or an empty string, both keep the defaults StoragePopup2Data
			// gives them.
			if(_dd.Resource!=string.Empty)
			{
				string[] _drops = _dd.Resource.Split('|');
				_d.dropType = int.Parse(_drops[0]);
				_d.dropCnt = int.Parse(_drops[1]);
			}
		}
		
		if (_idb.UseAble == 2)
		{
			_d.cntMax = _it.count;
		}
		else if (_idb.UseAble == 1)
		{
			_d.cntMax = 1;
		}
		else
		{
			_d.cntMax = 0;
		}
		
		return _d;
	}
	
	public static void CreateStoragePopup2(long id, Action<int> callback = null)
	{
		// Static entry point, so the coroutine runs on the shared CoroutineHost rather than on a
		// component of this popup.
		CoroutineHost _ch = CoroutineHost.GetCoroutineHost();
		List<string> _lis = new List<string>();
		_lis.Add(UIFactory.GetResPath<UI_StoragePopup2>());

		_ch.StartCoroutine(ResourceMgr.LoadResBundle(_lis, new LoadAssetBundle_Callback(
		() =>
		{
			// Data is built only once the bundle has loaded, so cntMax reflects the owned count at
			// that moment.
			UI_StoragePopup2 _ui = UIFactory.CreateGetUI<UI_StoragePopup2>();
			_ui.Init(UI_StoragePopup2.CreateData(id), callback);
		})
		,true
		)
		);
	}	
	
	// Use this for initialization
	void Awake () 
	{		
		UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);

		// Left pivot makes scaling x by a fraction grow the bar from its left edge, which
		// refreshStripe depends on when placing the knob.
		transform.Find("tan/tiao/jindu").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		transform.Find("tan/wenzi/wenzi").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
		transform.Find("tan/wenzi/wenzi").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
		transform.Find("tan/tiao/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
		// Integer-only input up to 20 characters; refreshNumInput parses it as long, so values
		// beyond int range still clamp down to cntMax.
		transform.Find("tan/tiao/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
		transform.Find("tan/tiao/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
		transform.Find("tan/tiao/num1").GetComponent<UIInput>().characterLimit = 20;
		
		UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = (GameObject obj)=>{
			UIFactory.DestroyUI<UI_StoragePopup2>();
		};
		
		// Only records the held button; Update performs the repeated decrement.
		UIEventListener.Get(transform.Find("tan/tiao/jian").gameObject).onPress = (GameObject obj, bool state) => 
		{
			if (state)
			{
				m_MinusObj = obj;
				m_tick = 0;
			}
			else
			{
				m_MinusObj = null;
			}

		};
		
		UIEventListener.Get(transform.Find("tan/tiao/jia").gameObject).onPress = (GameObject obj, bool state) => 
		{
			if (state)
			{
				m_AddObj = obj;
				m_tick = 0;
			}
			else
			{
				m_AddObj = null;
			}
		};
		
		UIEventListener.Get(transform.Find("tan/anniu/anniu").gameObject).onClick = ClickUse;
		
		m_minx = 45;
		UIEventListener.Get(transform.Find("tan/tiao/yuan").gameObject).onDrag = (GameObject obj, Vector2 delta) =>
		{
			dragPoint(obj, delta);
		};
		// Marks a drag in progress so Update leaves the knob alone until release.
		UIEventListener.Get(transform.Find("tan/tiao/yuan").gameObject).onPress = (GameObject obj, bool state) =>
		{
			m_IsDrag = state;
		};
		
		UITool.UIPopUp(gameObject);
	}
	
	private void ClickUse(GameObject go)
	{
		// A cntMax of 0 means the item cannot be used here, so the button just closes the popup.
		if (m_Data.cntMax > 0)
		{
			ItemDB _idb = GameLocalData.GetItemDBByID(m_Data.tbid);
			if (_idb.Type == 3)
			{
				// Second field of BuffE is compared with the main island's remaining protect time
				// divided by 10; if larger and not yet asked, a confirmation popup re-runs
				// ClickUse, and the null argument is harmless because go is unused.
				string _huduntime = _idb.BuffE.Split('|')[1];
				
				int _leftTime = TimeTools.GetSpanTime(PlayerData.IslandList[PlayerData.MainLandIndex].protectendtime);
				int _leftDay = _leftTime / 10;
				if (_leftDay > int.Parse(_huduntime) && m_Isquestion)
				{
					UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("huduntishi"), string.Empty, ()=>
					{
						m_Isquestion = false;
						ClickUse(null);
					})
					);
					return;
				}
			}
            else if (_idb.Type == 15)
            {
                // Second field of BuffE is the population added; the use is refused with a hint
                // when current plus that amount would exceed the island's maximum.
                string _popcount = _idb.BuffE.Split('|')[1];

                long _vikingid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
                
                int _curPopNum = PlayerData.GetIslandPop(_vikingid);
                int _maxPopNum = PlayerData.GetPeopleAll(_vikingid);
                
                if (_curPopNum + int.Parse(_popcount) > _maxPopNum)
                {
                    UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("PopMax"));
                    return;
                }
            }

			m_Isquestion = true;
			// Cleared before the request so UI_OpenBox later gets only what is added to these
			// lists after this point.
			PlayerData.AddRes.Clear();
			PlayerData.AddItem.Clear();
			
			long _vid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			
			//	catch 超出存储的dialog文本提示
			if (m_Data.dropType > -1 && (PlayerData.GetResCnt(_vid, m_Data.dropType) + m_Data.dropCnt * m_Data.cnt > PlayerData.GetResMaxNum(_vid, m_Data.dropType)))
			{
				UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("useOverMaxNum"), string.Empty, ()=>
				{
					// Same success handling as the direct path below, except it does not start
					// refreshex.
					StartCoroutine(NetCmd.UseItem(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.id, m_Data.cnt, () =>
					{
						UIFactory.DestroyUI<UI_StoragePopup2>();

						ItemDB _tid = GameLocalData.GetItemDBByID(m_Data.tbid);
						
						// 纯消耗型道具打开界面时不用显示
						if (_tid != null && _tid.UseType == 2)
						{
							UI_Tips.MessageHint(null, GameLocalData.GetLocalText("itemfin"));
						}
						else
						{
							UI_OpenBox.Create(PlayerData.AddRes, PlayerData.AddItem, m_Data.tbid, m_Data.cnt);
						}
						
						if(m_Callback != null)
						{
							m_Callback.Invoke(m_Data.cnt);
						}
						
					}));
				})
				);
				return;
			}
			
						
			StartCoroutine(NetCmd.UseItem(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.id, m_Data.cnt, () => 
			{
				UIFactory.DestroyUI<UI_StoragePopup2>();
				
				ItemDB _tid = GameLocalData.GetItemDBByID(m_Data.tbid);
				
				// 纯消耗型道具打开界面时不用显示
				if (_tid != null && _tid.UseType == 2)
				{
					UI_Tips.MessageHint(null, GameLocalData.GetLocalText("itemfin"));
				}
				else
				{
					UI_OpenBox.Create(PlayerData.AddRes, PlayerData.AddItem, m_Data.tbid, m_Data.cnt);
				}

				// Runs on the CoroutineHost because DestroyUI has just been asked to remove this
				// popup, whose own coroutines would end with it.
				if ( m_Data.tbid == GameLocalData.Suijibanjia )
				{
					CoroutineHost.GetCoroutineHost().StartCoroutine(refreshex());
				}

				if(m_Callback != null)
				{
					m_Callback.Invoke(m_Data.cnt);
				}
			}));
		}
		else
		{
			UIFactory.DestroyUI<UI_StoragePopup2>();
		}
	}

	/// <summary>
	/// After half a second, re-inits the bottom bar with mode 2, adding an expedition frame refresh
	/// at the first island's coordinates when GetCurType2 is 2, then closes UI_Storage.
	/// </summary>
	private System.Collections.IEnumerator refreshex()
	{
		yield return new WaitForSeconds(0.5f);

		UI_Bottom bui = UIFactory.FindUI<UI_Bottom>();

		if ( bui.GetCurType2() == 2 )
		{
			bui.Init(2, ()=>{ UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(PlayerData.IslandList[0].x, PlayerData.IslandList[0].y); });
		}
		else
		{
			bui.Init(2, null);
		}

		UIFactory.DestroyUI<UI_Storage>();
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_Data != null)
		{
			if (!m_IsDrag)
			{
				// Clamps and applies typed input before the step buttons run, so a step starts
				// from a clamped value.
				refreshNumInput();
			}
			
			if (m_tick % 2 == 0)
			{
				refreshAdd();
				refreshMinus();
				int _jnUseNum = 0;
				// Overwrites cnt only when that label's text parses as an integer.
				if(int.TryParse(transform.Find("tan/tiao/1000").GetComponent<UILabel>().text,out _jnUseNum))
				{
					m_Data.cnt = _jnUseNum;
				}
			}
			//修改添加完数量再点击使用时出现使用数量不对的问题
			m_tick++;		
		}
	}
	
	/// <summary>
	/// Fills the labels, icon and input from the data. A cntMax of 0 hides the bar and relabels the
	/// button Confirm, and a cntMax of 1 hides the bar so the count stays at one.
	/// </summary>
	private void Init(StoragePopup2Data data, Action<int> callback)
	{
		m_Callback = callback;
		transform.Find("tan/tiao/num1").GetComponent<UIInput>().value = data.cnt.ToString();
		transform.Find("tan/tiao/1000").GetComponent<UILabel>().text = "/" + data.cntMax;
		transform.Find("tan/wenzi/mingzi").GetComponent<UILabel>().text = data.name;
		transform.Find("tan/wenzi/wenzi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(data.des);
		UITool.ChangeSprIcon(transform.Find("icon").GetComponent<UISprite>(), data.icon);

		if (data.cntMax == 0)
		{
			transform.Find("tan/tiao").gameObject.SetActive(false);
			transform.Find("tan/anniu/shiyong").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Confirm");
		}
        if (data.cntMax == 1)
        {
            transform.Find("tan/tiao").gameObject.SetActive(false);
        }

		m_Data = data;
	}
	
	/// <summary>
	/// Adds one to the current input and clamps to [1, cntMax]; unparsable text gives 0, so the
	/// result is 1. With cntMax 5 and "5", 6 clamps back to 5. The knob follows on the next Update
	/// through refreshNumInput.
	/// </summary>
	private void refreshAdd()
	{
		if (m_AddObj != null)
		{
				Transform _tran = m_AddObj.transform.parent;
				int _cntMax = m_Data.cntMax;
				Transform _stripTran = _tran.Find("jindu");
				
				string _valInput = _tran.Find("num1").GetComponent<UIInput>().value;
				int _num;
				int.TryParse(_valInput, out _num);
				_num += 1;

				if (_num <= 0)
				{
					_num = 1;
				}

				if (_num > _cntMax)
				{
					_num = _cntMax;
				}

				_tran.Find("num1").GetComponent<UIInput>().value = _num.ToString();
				_stripTran.localScale = new Vector3((float)_num / (float)_cntMax, 1f, 1f);
		}
	}
	
	/// <summary>
	/// Same as refreshAdd but subtracts one; "1" becomes 0 and is raised back to 1, so the count
	/// never drops below one.
	/// </summary>
	private void refreshMinus()
	{
		if (m_MinusObj != null)
		{
				Transform _tran = m_MinusObj.transform.parent;
				int _cntMax = m_Data.cntMax;
				Transform _stripTran = _tran.Find("jindu");
				
				string _valInput = _tran.Find("num1").GetComponent<UIInput>().value;
				int _num;
				int.TryParse(_valInput, out _num);
				_num -= 1;

				if (_num <= 0)
				{
					_num = 1;
				}

				if (_num > _cntMax)
				{
					_num = _cntMax;
				}

				_tran.Find("num1").GetComponent<UIInput>().value = _num.ToString();
				_stripTran.localScale = new Vector3((float)_num / (float)_cntMax, 1, 1);
		}
	}
	
	private void refreshNumInput()
	{
		long _num;
		// Unparsable text, such as an empty field while typing, leaves everything unchanged.
		if (long.TryParse(transform.Find("tan/tiao/num1").GetComponent<UIInput>().value, out _num))
		{
			Transform _tran = transform.Find("tan/tiao/num1").parent;
			int _cntMax = m_Data.cntMax;
			if (_cntMax == 0)
			{
				return;
			}
			
			// Clamps to [1, cntMax]: "-3" becomes 1, and "999" with cntMax 40 becomes 40 with the
			// bar at full scale.
			if (_num <= 0)
			{
				_num = 1;
			}
			
			if (_num > _cntMax)
			{
				_num = _cntMax;
			}
			
			transform.Find("tan/tiao/num").GetComponent<UILabel>().text = _num.ToString();
			transform.Find("tan/tiao/num1").GetComponent<UIInput>().value = _num.ToString();
			refreshStripe(_tran.Find("jindu").GetComponent<UISprite>(), 
			              _tran.Find("yuan").gameObject, (float)_num / (float)_cntMax);
			m_Data.cnt = (int)_num;
		}
	}
	
	/// <summary>
	/// 刷新进度条 精度从1到底 因为是以左下角（一般网格的原点）为
	/// </summary>
	/// <param name="sSpr">进度条精灵</param>
	/// <param name="cycleObj">滑动圆</param>
	/// <param name="precent">精度 范围[0,1]</param>
	private void refreshStripe(UISprite sSpr, GameObject cycleObj, float precent)
	{
		// Knob sits at the bar's local x plus precent times its unscaled width: width 200 and 0.25
		// put it 50 units right of the bar's origin.
		sSpr.transform.localScale = new Vector3((float)precent, 1f, 1f);

        cycleObj.transform.localPosition = sSpr.transform.localPosition + new Vector3(precent * sSpr.width, 0, 0);
	}
	
	/// <summary>
	/// 拖拽滑动圆 只在x坐标上运动
	/// </summary>
	/// <param name="_go">需要拖拽的滑动圆</param>
	/// <param name="_delta">拖拽偏移</param>
	private void dragPoint(GameObject _go, Vector2 _delta)
	{
		// Moves the knob to the touch point, keeps its y, and clamps its local x to [m_minx, 220].
		// The count comes from the knob's offset from the bar as a truncated percent of the bar
		// width.
		Transform _tran = _go.transform.parent;
		int _cntMax = m_Data.cntMax;
		if (_cntMax == 0)
		{
			return;
		}

		float yChange = _go.transform.localPosition.y;
		float xChange = _go.transform.localPosition.x;		

		_go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
		
		if (_go.transform.localPosition.x <= m_minx)
		{
			_go.transform.localPosition = new Vector3(m_minx, yChange, 0);
		}
		else if (_go.transform.localPosition.x >= 220)
		{
			_go.transform.localPosition = new Vector3(220f, yChange, 0);
		}
		else
		{
			_go.transform.localPosition = new Vector3(_go.transform.localPosition.x, yChange, 0);
		}
		
		Transform _stripTran = _tran.Find("jindu");
		float _per = _go.transform.localPosition.x - _stripTran.localPosition.x;
		int _persent = (int)((_per / _stripTran.GetComponent<UISprite>().width) * 100);
		
		int _num = 0;
		// Dragging right rounds down and dragging left rounds up: cntMax 7 at 50% gives 3.5, so 3
		// when moving right and 4 when moving left.
		if (_delta.x > 0)
		{
			_num = (int)(_persent * _cntMax / 100f);
		}
		else
		{
			_num = Mathf.CeilToInt(_persent * _cntMax / 100f);
		}
		
		if (_num <= 0)
		{
			_num = 1;
		}
		
		if (_num > _cntMax)
		{
			_num = _cntMax;
		}
		_tran.Find("num1").GetComponent<UIInput>().value = _num.ToString();
		_tran.Find("num").GetComponent<UILabel>().text = _num.ToString();
		// Only the bar is scaled to the count; the knob snaps to it after release, when
		// refreshNumInput runs again.
		_stripTran.localScale = new Vector3(_num / (float)_cntMax, 1, 1);
	}
}
