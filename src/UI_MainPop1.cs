/*
 * Runs a selling panel for the main island: the player picks amounts of three resources, using a
 * drag knob, a typed number or a held plus or minus button on each row. Each amount is weighted by
 * a percent rate from the "PurchasingPower" setting and capped by the island's remaining
 * purchasing allowance. The selection is sent with NetCmd.Duihuan. CreateMainPop1 loads the
 * bundle, creates the UI and calls Init with data from CreateData; the Awake handlers and Update
 * then keep the shared m_Data, the inputs and the bars in step. Update rebuilds m_Data from
 * PlayerData when it changes, keeping the chosen amounts, and syncs the inputs every frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UI_MainPop1 : MonoBehaviour
{
    /// <summary>
    /// True while any of the three knobs is pressed; Update skips rebuilding from PlayerData
    /// meanwhile, so a data refresh does not reset the row being dragged.
    /// </summary>
    bool m_IsDrag = false;
    /// <summary>
    /// Maps each row's input to its plain number label; Init refills it, and refreshNumInput walks
    /// it every frame to clamp values and place bars and knobs.
    /// </summary>
    Dictionary<UIInput, UILabel> m_CntLabelDic = new Dictionary<UIInput, UILabel>();
    /// <summary>
    /// The pressed plus button, or null on release; refreshAdd steps that row while it is set.
    /// </summary>
    GameObject m_AddObj;
    /// <summary>
    /// The pressed minus button, or null on release; refreshMinus steps that row while it is set.
    /// </summary>
    GameObject m_MinusObj;
    /// <summary>
    /// Frame counter for Update; a button press resets it to 0, so the first step happens on the
    /// next frame (0 % 5 == 0) and then every fifth frame.
    /// </summary>
    long m_ticks = 0L;
    /// <summary>
    /// State shared by every handler: chosen amounts (*CurCnt), per-row caps (*MaxCnt), remaining
    /// allowance (saleCnt) and the weighted total of the current choice (cursaleCnt).
    /// </summary>
    MainPopData m_Data;

    /// <summary>
    /// Builds panel data for the main island, with the given amounts as the starting selection; the
    /// per-row caps are filled in later by Init.
    /// </summary>
    public static MainPopData CreateData(long curOre = 0, long curGas = 0, long curOil = 0)
    {
        var data = new MainPopData();
        data.oreCurCnt = curOre;
        data.oreCnt = PlayerData.IslandList[PlayerData.MainLandIndex].kuangshi;
        data.gasCurCnt = curGas;
        data.gasCnt = PlayerData.IslandList[PlayerData.MainLandIndex].qiti;
        data.oilCurCnt = curOil;
        data.oilCnt = PlayerData.IslandList[PlayerData.MainLandIndex].shiyou;
        data.cashCnt = PlayerData.IslandList[PlayerData.MainLandIndex].coin;
        data.saleTime = PlayerData.IslandList[PlayerData.MainLandIndex].goumailiRefreshDate;
        var _landId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        // Six '|'-separated numbers, read by position in the formula below; any missing or
        // non-numeric entry makes float.Parse throw.
        var arrSetting = GameLocalData.GetSettingDBByParam("BuyMoneyParameter").Value.Split('|');
        var buildInfo = PlayerData.GetBuildingInfoByTid(_landId, 13);
        // Building level stays 0 when the island has no building with tid 13, so the formula still
        // works.
        int bLevel = 0;
        if (buildInfo != null)
        {
            bLevel = buildInfo.level;
        }
        // Allowance = (p0 + people^p1 * (level + p2)^p3 * p4) * p5, where pN is the Nth setting
        // value.
        float maxSaleCnt = (float.Parse(arrSetting[0]) + Mathf.Pow(PlayerData.GetPeopleAll(_landId), float.Parse(arrSetting[1])) * Mathf.Pow(bLevel + float.Parse(arrSetting[2]), float.Parse(arrSetting[3])) * float.Parse(arrSetting[4])) * float.Parse(arrSetting[5]);
        // Two buff types are applied in sequence, the second to the result of the first.
        maxSaleCnt = PlayerData.GetTrueNumByBuffFloat(maxSaleCnt, GameLocalData.BUFFTYPE.Goumaili, PlayerData.IslandList[PlayerData.MainLandIndex].id);//获取buff
        maxSaleCnt = PlayerData.GetTrueNumByBuffFloat(maxSaleCnt, GameLocalData.BUFFTYPE.AddGoumailiPer, PlayerData.IslandList[PlayerData.MainLandIndex].id);//获取buff
        // Rounds up to an integer, then down to a multiple of 100 through integer division, e.g.
        // 1234.2 -> 1235 -> 12 -> 1200.
        data.saleMaxCnt = Mathf.CeilToInt(maxSaleCnt) / 100 * 100;
        // What is left of the allowance after the amount already used (goumailiCount); this is the
        // limit every row respects.
        data.saleCnt = data.saleMaxCnt - PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount;
        data.diamond = PlayerData.RoleInfo.diamond;
        return data;
    }

    /// <summary>
    /// Loads the panel's resource bundle on the shared coroutine host, then, in the load callback,
    /// creates and fills the panel with nothing selected.
    /// </summary>
    public static void CreateMainPop1(Action callback = null,Action callback2=null)
    {
        var _hostObj = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_MainPop1>());
        _hostObj.StartCoroutine(ResourceMgr.LoadResBundle(list, () =>
        {
            // callback2 runs before the panel exists; callback runs only after Init has filled it.
            if (callback2 != null)
            {
                callback2();
            }
            UI_MainPop1 _mainPop = UIFactory.CreateGetUI<UI_MainPop1>();
            _mainPop.Init(CreateData(0,0,0));
            if (callback != null)
            {
                callback();
            }
        }));
    }

    /// <summary>
    /// Sets up anchors, number inputs and bar pivots, and wires every button; handlers only record
    /// state or write m_Data, and Update does the periodic work.
    /// </summary>
    private void Awake()
    {
        var _anList = new List<UIAnchor>();
        _anList.Add(transform.Find("ding").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(_anList, gameObject);
        // The same setup repeats for each of the three rows: number pad, integer-only input and at
        // most 20 characters.
        transform.Find("tanchu/tiao/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
        transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
        transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
        transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().characterLimit = 20;
        transform.Find("tanchu/tiao2/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
        transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
        transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
        transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>().characterLimit = 20;
        transform.Find("tanchu/tiao3/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
        transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
        transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
        transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>().characterLimit = 20;
        // A left pivot makes the x scale set in Init grow the bar from its left edge.
        transform.Find("ding/ziyuan/kuang/di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("ding/ziyuan/qiti/di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("ding/ziyuan/qiyou/di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("ding/ziyuan/zijing/di_jindutiao4").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = (_obj) =>
        {
            UITool.ReturnLastUI();
        };
        // Each knob drag goes to dragPoint, which works out the row from the knob's parent name.
        UIEventListener.Get(transform.Find("tanchu/tiao/yuan").gameObject).onDrag = ((_go, _delta) =>
        {
            dragPoint(_go, _delta);
        });
        UIEventListener.Get(transform.Find("tanchu/tiao2/yuan").gameObject).onDrag = ((_go, _delta) =>
        {
            dragPoint(_go, _delta);
        });
        UIEventListener.Get(transform.Find("tanchu/tiao3/yuan").gameObject).onDrag = ((_go, _delta) =>
        {
            dragPoint(_go, _delta);
        });
        // Press and release on any knob toggle the single m_IsDrag flag.
        UIEventListener.Get(transform.Find("tanchu/tiao/yuan").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
                m_IsDrag = true;
            else
                m_IsDrag = false;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao2/yuan").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
                m_IsDrag = true;
            else
                m_IsDrag = false;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao3/yuan").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
                m_IsDrag = true;
            else
                m_IsDrag = false;
        });
        // Holding a minus or plus button only records the button; refreshMinus or refreshAdd in
        // Update do the stepping.
        UIEventListener.Get(transform.Find("tanchu/tiao/jian").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_MinusObj = _obj;
                m_ticks = 0L;
            }
            else
                m_MinusObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao/jia").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_AddObj = _obj;
                m_ticks = 0L;
            }
            else
                m_AddObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao2/jian").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_MinusObj = _obj;
                m_ticks = 0L;
            }
            else
                m_MinusObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao2/jia").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_AddObj = _obj;
                m_ticks = 0L;
            }
            else
                m_AddObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao3/jian").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_MinusObj = _obj;
                m_ticks = 0L;
            }
            else
                m_MinusObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/tiao3/jia").gameObject).onPress = ((_obj, state) =>
        {
            if (state)
            {
                m_AddObj = _obj;
                m_ticks = 0L;
            }
            else
                m_AddObj = null;
        });
        UIEventListener.Get(transform.Find("tanchu/chushou").gameObject).onClick = ((_obj) =>
        {
            // Nothing selected, so no request is sent.
            if(m_Data.oreCurCnt==0 && m_Data.gasCurCnt==0 & m_Data.oilCurCnt==0)
            {
                return;
            }
            // Refuses the sale when the current weighted total plus cash on hand would go past the
            // island's cash limit.
            if(m_Data.cursaleCnt + m_Data.cashCnt > PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id))
            {
                UI_Tips.MessageHint(gameObject,GameLocalData.GetLocalText("resOver2"));
                return;
            }
            // The button stays disabled until the server reply, which blocks repeat sales while a
            // request is pending.
            _obj.GetComponent<BoxCollider>().enabled = false;
            // On reply, the server's allowance usage replaces the local estimate written below,
            // and the button is enabled again.
            System.Action<long, int, long> _refreshAction = (_landId, _goumailiCount, _timestamp) =>
            {
                PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount=_goumailiCount;
                _obj.GetComponent<BoxCollider>().enabled = true;
                UI_Tips.MessageHint(CoroutineHost.GetNetCoroutineHost().gameObject, GameLocalData.GetLocalText("SaleSuc"));
            };
            CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.Duihuan(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_Data.oreCurCnt, m_Data.gasCurCnt, m_Data.oilCurCnt, _refreshAction));
            // Resetting the inputs to "0" clears the selection: on the next Update,
            // refreshNumInput parses 0 and writes it into m_Data.
            transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().value = "0";
            transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>().value = "0";
            transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>().value = "0";
            // m_Data still holds the sold amounts here, because the inputs are only parsed in the
            // next Update. Usage grows by amount * rate / 100, truncated per row; for example 200
            // ore at rate 150 adds 300.
            PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount += (int)(m_Data.oreCurCnt * int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split('|')[0])/100F);
            PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount += (int)(m_Data.gasCurCnt * int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split('|')[1])/100F);
            PlayerData.IslandList[PlayerData.MainLandIndex].goumailiCount += (int)(m_Data.oilCurCnt * int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split('|')[2])/100F);
            Debug.LogError("aaaa cursaleCnt: " + m_Data.cursaleCnt);
        });
        // Each resource tile records this panel as the one to return to, opens the bottom bar's
        // ORE section, and opens UI_MainPopup2 on page 1, 2 or 3.
        UIEventListener.Get(transform.Find("ding/ziyuan/kuang/di").gameObject).onClick = ((_obj) =>
        {
            UITool.AddLastUI<UI_MainPop1>();
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.IDType.ORE, () =>
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),1);
            });
        });
        UIEventListener.Get(transform.Find("ding/ziyuan/qiti/di").gameObject).onClick = ((_obj) =>
        {
            UITool.AddLastUI<UI_MainPop1>();
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.IDType.ORE, () =>
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),2);
            });
        });
        UIEventListener.Get(transform.Find("ding/ziyuan/qiyou/di").gameObject).onClick = ((_obj) =>
        {
            UITool.AddLastUI<UI_MainPop1>();
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.IDType.ORE, () =>
            {
                UIFactory.FindUI<UI_MainPopup2>().Init(UI_MainPopup2.CreateData(),3);
            });
        });
        // The help icon opens a text popup with the localized "purchasing" text.
        UIEventListener.Get(transform.Find("tanchu/dikuang/wenhao").gameObject).onClick = ((_obj) =>
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("purchasing"));
        });
        UIEventListener.Get(transform.Find("ding/zuanshi/zengjia").gameObject).onClick = ((_obj) =>
        {
            UIFactory.FindUI<UI_Bottom>().Init((int)UI_Bottom.IDType.SHOP, null);
        });
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilds from fresh PlayerData, keeping the current amounts, unless a knob is held;
        // DataHasRefresh then clears the change flag.
        if (PlayerData.DataChange && !m_IsDrag)
        {
            Init(CreateData(m_Data.oreCurCnt, m_Data.gasCurCnt, m_Data.oilCurCnt));
            PlayerData.DataHasRefresh();
        }
        // The total runs before input sync, so refreshNumInput's budget checks use this frame's
        // total.
        refreshCurCnt();
        refreshNumInput();
        // Timer and held-button steps run only every fifth frame, which sets the repeat rate of a
        // held plus or minus.
        if (m_ticks % 5 == 0)
        {
            refreshTime();
            refreshAdd();
            refreshMinus();
        }
        m_ticks++;
    }

    /// <summary>
    /// Stores the data, resets the three rows, fills every label and top bar, and works out each
    /// row's cap; refreshNumInput later moves bars and knobs to the kept amounts.
    /// </summary>
    void Init(MainPopData data)
    {
        m_Data = data;
        m_CntLabelDic.Clear();
        // Each bar starts at zero width, with its knob placed at the bar's origin.
        transform.Find("tanchu/tiao/chang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("tanchu/tiao/chang").localScale = new Vector3(0f, 1f, 1f);
        transform.Find("tanchu/tiao/yuan").localPosition = transform.Find("tanchu/tiao/chang").localPosition;
        transform.Find("tanchu/tiao2/chang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("tanchu/tiao2/chang").localScale = new Vector3(0f, 1f, 1f);
        transform.Find("tanchu/tiao2/yuan").localPosition = transform.Find("tanchu/tiao2/chang").localPosition;
        transform.Find("tanchu/tiao3/chang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("tanchu/tiao3/chang").localScale = new Vector3(0f, 1f, 1f);
        transform.Find("tanchu/tiao3/yuan").localPosition = transform.Find("tanchu/tiao3/chang").localPosition;
        var arrSetting = GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split('|');
        // Shows each row's rate as the setting's percent over 100, e.g. 150 -> "1.5".
        transform.Find("tanchu/tiao/11").GetComponent<UILabel>().text = (int.Parse(arrSetting[0]) / 100F).ToString();
        transform.Find("tanchu/tiao2/11").GetComponent<UILabel>().text = (int.Parse(arrSetting[1]) / 100F).ToString();
        transform.Find("tanchu/tiao3/11").GetComponent<UILabel>().text = (int.Parse(arrSetting[2]) / 100F).ToString();
        transform.Find("tanchu/tiao/num1").GetComponent<UIInput>().value = data.oreCurCnt.ToString();
        transform.Find("tanchu/tiao/num").GetComponent<UILabel>().text = data.oreCurCnt.ToString();
        // Init runs again on every data change, which is why the dictionary is cleared before
        // these adds.
        m_CntLabelDic.Add(transform.Find("tanchu/tiao/num1").GetComponent<UIInput>(), transform.Find("tanchu/tiao/num").GetComponent<UILabel>());
        transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>().value = data.gasCurCnt.ToString();
        transform.Find("tanchu/tiao2/num").GetComponent<UILabel>().text = data.gasCurCnt.ToString();
        m_CntLabelDic.Add(transform.Find("tanchu/tiao2/num1").GetComponent<UIInput>(), transform.Find("tanchu/tiao2/num").GetComponent<UILabel>());
        transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>().value = data.oilCurCnt.ToString();
        transform.Find("tanchu/tiao3/num").GetComponent<UILabel>().text = data.oilCurCnt.ToString();
        m_CntLabelDic.Add(transform.Find("tanchu/tiao3/num1").GetComponent<UIInput>(), transform.Find("tanchu/tiao3/num").GetComponent<UILabel>());
        transform.Find("tanchu/500").GetComponent<UILabel>().text = data.saleMaxCnt.ToString();
        transform.Find("ding/ziyuan/kuang/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.oreCnt);
        // Fill of each top bar is stock over capacity, capped at 1 so a bar never draws past full.
        float _precent = (float)data.oreCnt / (float)PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        _precent = (_precent > 1) ? 1 : _precent;
        transform.Find("ding/ziyuan/kuang/di_jindutiao1").localScale = new Vector3(_precent, 1, 1);
        transform.Find("ding/ziyuan/qiti/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.gasCnt);
        _precent = (float)data.gasCnt / (float)PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        _precent = (_precent > 1) ? 1 : _precent;
        transform.Find("ding/ziyuan/qiti/di_jindutiao2").localScale = new Vector3(_precent, 1, 1);
        transform.Find("ding/ziyuan/qiyou/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.oilCnt);
        _precent = (float)data.oilCnt / (float)PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        _precent = (_precent > 1) ? 1 : _precent;
        transform.Find("ding/ziyuan/qiyou/di_jindutiao3").localScale = new Vector3(_precent, 1, 1);
        transform.Find("ding/ziyuan/zijing/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.cashCnt);
        _precent = (float)data.cashCnt / (float)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        _precent = (_precent > 1) ? 1 : _precent;
        transform.Find("ding/ziyuan/zijing/di_jindutiao4").localScale = new Vector3(_precent, 1, 1);
        transform.Find("ding/zuanshi/ziyuan1").GetComponent<UILabel>().text = data.diamond.ToString();
        // Row cap = ceil(allowance / rate), limited to what is owned; e.g. saleCnt 1200 at rate
        // 1.5 gives 800, and owning 500 ore gives 500. These writes reach m_Data because it is the
        // same object.
        data.oreMaxCnt = Mathf.CeilToInt((data.saleCnt / (int.Parse(arrSetting[0]) / 100F)));
        if (data.oreMaxCnt > data.oreCnt)
        {
            data.oreMaxCnt = data.oreCnt;
        }
        data.gasMaxCnt = Mathf.CeilToInt((data.saleCnt / (int.Parse(arrSetting[1]) / 100F)));
        if (data.gasMaxCnt > data.gasCnt)
        {
            data.gasMaxCnt = data.gasCnt;
        }
        data.oilMaxCnt = Mathf.CeilToInt((data.saleCnt / (int.Parse(arrSetting[2]) / 100F)));
        if (data.oilMaxCnt > data.oilCnt)
        {
            data.oilMaxCnt = data.oilCnt;
        }
    }

    /// <summary>
    /// Takes the span until saleTime, divides it by 10 and shows it as hh:mm:ss; e.g. 3725 -&gt;
    /// "01:02:05". Hours do not wrap, so 100 hours shows "100".
    /// </summary>
    private void refreshTime()
    {
        var _time = TimeTools.GetSpanTime(m_Data.saleTime) / 10;
        transform.Find("tanchu/15:50").GetComponent<UILabel>().text = (_time / 3600).ToString("00") + ":" + (_time % 3600 / 60).ToString("00") + ":" + (_time % 60).ToString("00");
    }

    /// <summary>
    /// Moves a knob to the touch point and turns its offset along the bar into an amount, clamped
    /// by the row cap and the remaining allowance.
    /// </summary>
    void dragPoint(GameObject _go, Vector2 _delta)
    {
        var _par = _go.transform.parent;
        long _maxCnt = 0;
        long _curCnt = 0;
        int _type = 0;
        // The row is picked by the knob's parent name; any name other than "tiao" or "tiao2" reads
        // the third row's cap and rate.
        if (_par.name == "tiao")
        {
            _maxCnt = m_Data.oreMaxCnt;
            _curCnt = m_Data.oreCurCnt;
            _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[0]);
        }
        else if (_par.name == "tiao2")
        {
            _maxCnt = m_Data.gasMaxCnt;
            _curCnt = m_Data.gasCurCnt;
            _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[1]);
        }
        else
        {
            _maxCnt = m_Data.oilMaxCnt;
            _curCnt = m_Data.oilCurCnt;
            _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[2]);
        }
        // A zero cap (nothing owned or no allowance) leaves the knob alone; this also keeps the
        // later divisions by _maxCnt away from zero.
        if (_maxCnt == 0)
            return;
        // The knob follows the touch in world space, but its local y is restored and z set to 0,
        // so it moves only along the bar.
        float _posY = _go.transform.localPosition.y;
        _go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
        _go.transform.localPosition = new Vector3(_go.transform.localPosition.x, _posY, 0f);
        var chang = _par.Find("chang");
        float _distance = (_go.transform.localPosition - chang.localPosition).x;
        // Offset as a whole percent of bar width, truncated; a touch left of the origin gives a
        // negative value, which is clamped to 0 below.
        int _pre = (int)(_distance / chang.GetComponent<UISprite>().width * 100);
        long _num = 0;
        // Right drags round up and left drags truncate, so both ends can be reached; e.g. 33% of
        // cap 10 gives 4 going right and 3 going left.
        if (_delta.x > 0)
        {
            _num = Mathf.CeilToInt(_pre * _maxCnt / 100F);
        }
        else
        {
            _num = (long)(_pre * _maxCnt / 100F);
        }
        if (_num < 0)
            _num = 0;
        if (_num > _maxCnt)
            _num = _maxCnt;
        // Allowance used by the other two rows: the current total minus this row's present share.
        long _bqSaleCnt = (long)(m_Data.cursaleCnt - _curCnt * (_type / 100F));
        // If this row would reach the allowance, it is cut to the rest; e.g. saleCnt 1200, others
        // 600 and rate 1.5 give at most (1200 - 600) / 1.5 = 400.
        if (_num * (_type / 100F) + _bqSaleCnt >= m_Data.saleCnt)
        {
            _num = (long)((m_Data.saleCnt - _bqSaleCnt) / (_type / 100F));
        }
        if (_par.name == "tiao")
        {
            m_Data.oreCurCnt = _num;
        }
        else if (_par.name == "tiao2")
        {
            m_Data.gasCurCnt = _num;
        }
        else if (_par.name == "tiao3")
        {
            m_Data.oilCurCnt = _num;
        }
        // Writes the amount to the input as well, so refreshNumInput on the next frame reads the
        // same value and keeps it.
        _par.Find("num1").GetComponent<UIInput>().value = _num.ToString();
        chang.localScale = new Vector3((float)_num / _maxCnt, 1f, 1f);
        // The knob is placed at the amount's exact share of bar width, not at the raw touch point.
        Vector3 _goPos = chang.localPosition + new Vector3((float)chang.GetComponent<UISprite>().width * _num / _maxCnt, 0f, 0f);
        _go.transform.localPosition = _goPos;
    }

    /// <summary>
    /// Every frame, parses each row's input, clamps it to the cap and allowance, and writes the
    /// result back to m_Data, the input, the label, the bar and the knob.
    /// </summary>
    void refreshNumInput()
    {
        foreach (var item in m_CntLabelDic)
        {
            long _result;
            // Text that is not a number, such as an empty field while typing, is skipped, and that
            // row's stored amount is kept.
            if (long.TryParse(item.Key.value, out _result))
            {
                var _par = item.Key.transform.parent;
                long _maxCnt = 0;
                long _curCnt = 0;
                int _type = 0;
                if (_par.name == "tiao")
                {
                    _maxCnt = m_Data.oreMaxCnt;
                    _curCnt = m_Data.oreCurCnt;
                    _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[0]);
                }
                else if (_par.name == "tiao2")
                {
                    _maxCnt = m_Data.gasMaxCnt;
                    _curCnt = m_Data.gasCurCnt;
                    _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[1]);
                }
                else
                {
                    _maxCnt = m_Data.oilMaxCnt;
                    _curCnt = m_Data.oilCurCnt;
                    _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[2]);
                }
                if (_maxCnt == 0)
                    continue;

                // Same clamp and allowance rule as dragPoint, so a typed value above the limit is
                // replaced within a frame.
                if (_result < 0)
                    _result = 0;
                if (_result > _maxCnt)
                    _result = _maxCnt;
                long _bqSaleCnt = (long)(m_Data.cursaleCnt - _curCnt * (_type / 100F));
                if (_result * (_type / 100F) + _bqSaleCnt >= m_Data.saleCnt)
                {
                    _result = (long)((m_Data.saleCnt - _bqSaleCnt) / (_type / 100F));
                }

                item.Value.text = _result.ToString();
                if (_par.name == "tiao")
                {
                    m_Data.oreCurCnt = _result;
                }
                else if (_par.name == "tiao2")
                {
                    m_Data.gasCurCnt = _result;
                }
                else if (_par.name == "tiao3")
                {
                    m_Data.oilCurCnt = _result;
                }
                refreshStripe(item.Key.transform.parent.Find("chang").GetComponent<UISprite>(), item.Key.transform.parent.Find("yuan").gameObject, (float)_result / _maxCnt);
                // Writing the clamped value back to the input corrects the field while the user is
                // still editing.
                item.Key.value = _result.ToString();
                item.Value.text = _result.ToString();
            }
        }
    }
    /// <summary>
    /// Sets bar width to the given fraction and puts the knob at that point; e.g. width 400 at 0.25
    /// puts the knob 100 units past the bar origin.
    /// </summary>
    void refreshStripe(UISprite sSpr, GameObject cycleObj, float precent)
    {
        sSpr.transform.localScale = new Vector3((float)precent, 1f, 1f);
        cycleObj.transform.localPosition = sSpr.transform.localPosition + new Vector3(precent * sSpr.width, 0f, 0f);
    }

    /// <summary>
    /// One step of a held plus button: reads the row's input, adds 1, applies the caps, and stores
    /// the result.
    /// </summary>
    void refreshAdd()
    {
        if (m_AddObj != null)
        {
            var _par = m_AddObj.transform.parent;
            long _maxCnt = 0;
            long _curCnt = 0;
            int _type = 0;
            if (_par.name == "tiao")
            {
                _maxCnt = m_Data.oreMaxCnt;
                _curCnt = m_Data.oreCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[0]);
            }
            else if (_par.name == "tiao2")
            {
                _maxCnt = m_Data.gasMaxCnt;
                _curCnt = m_Data.gasCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[1]);
            }
            else
            {
                _maxCnt = m_Data.oilMaxCnt;
                _curCnt = m_Data.oilCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[2]);
            }
            var chang = _par.Find("chang");
            string s = _par.Find("num1").GetComponent<UIInput>().value;
            long _num;
            // If parsing fails, the value is 0, so a blank field steps to 1.
            long.TryParse(s, out _num);
            _num += 1;

            if (_num < 0)
                _num = 0;
            if (_num > _maxCnt)
                _num = _maxCnt;
            long _bqSaleCnt = (long)(m_Data.cursaleCnt - _curCnt * (_type / 100F));
            // Uses a strict >, unlike the drag and typed paths, so an amount that exactly reaches
            // the allowance is allowed here.
            if (_num * (_type / 100F) + _bqSaleCnt > m_Data.saleCnt)
            {
                _num = (long)((m_Data.saleCnt - _bqSaleCnt) / (_type / 100F));
            }
            if (_par.name == "tiao")
            {
                m_Data.oreCurCnt = _num;
            }
            else if (_par.name == "tiao2")
            {
                m_Data.gasCurCnt = _num;
            }
            else if (_par.name == "tiao3")
            {
                m_Data.oilCurCnt = _num;
            }
            _par.Find("num1").GetComponent<UIInput>().value = _num.ToString();
            // Only the bar width changes here; the knob catches up when refreshNumInput reads the
            // new input on the next frame.
            chang.localScale = new Vector3((float)_num / _maxCnt, 1f, 1f);
        }
    }

    /// <summary>
    /// One step of a held minus button: the same steps as refreshAdd, but it subtracts 1 and the
    /// lower clamp keeps the amount at 0 or above.
    /// </summary>
    void refreshMinus()
    {
        if (m_MinusObj != null)
        {
            var _par = m_MinusObj.transform.parent;
            long _maxCnt = 0;
            long _curCnt = 0;
            long _type = 0;
            if (_par.name == "tiao")
            {
                _maxCnt = m_Data.oreMaxCnt;
                _curCnt = m_Data.oreCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[0]);
            }
            else if (_par.name == "tiao2")
            {
                _maxCnt = m_Data.gasMaxCnt;
                _curCnt = m_Data.gasCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[1]);
            }
            else
            {
                _maxCnt = m_Data.oilMaxCnt;
                _curCnt = m_Data.oilCurCnt;
                _type = int.Parse(GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split(new char[] { '|' })[2]);
            }
            var chang = _par.Find("chang");
            string s = _par.Find("num1").GetComponent<UIInput>().value;
            long _num;
            long.TryParse(s, out _num);
            _num -= 1;

            if (_num < 0)
                _num = 0;
            if (_num > _maxCnt)
                _num = _maxCnt;
            long _bqSaleCnt = (long)(m_Data.cursaleCnt - _curCnt * (_type / 100F));
            if (_num * (_type / 100F) + _bqSaleCnt > m_Data.saleCnt)
            {
                _num = (long)((m_Data.saleCnt - _bqSaleCnt) / (_type / 100F));
            }
            if (_par.name == "tiao")
            {
                m_Data.oreCurCnt = _num;
            }
            else if (_par.name == "tiao2")
            {
                m_Data.gasCurCnt = _num;
            }
            else if (_par.name == "tiao3")
            {
                m_Data.oilCurCnt = _num;
            }
            _par.Find("num1").GetComponent<UIInput>().value = _num.ToString();
            chang.localScale = new Vector3((float)_num / _maxCnt, 1f, 1f);
        }
    }

    /// <summary>
    /// Works out the weighted total of the current selection and shows it along with the allowance
    /// that is left.
    /// </summary>
    private void refreshCurCnt()
    {
        m_Data.cursaleCnt = 0;
        var arrSetting = GameLocalData.GetSettingDBByParam("PurchasingPower").Value.Split('|');
        // Sum of amount * rate / 100 for each row, rounded up; e.g. 100 ore at 150 plus 10 gas at
        // 125 is 150 + 12.5 = 162.5, which becomes 163.
        m_Data.cursaleCnt = Mathf.CeilToInt(m_Data.oreCurCnt * (int.Parse(arrSetting[0]) / 100F) + m_Data.gasCurCnt * (int.Parse(arrSetting[1]) / 100F) + m_Data.oilCurCnt * (int.Parse(arrSetting[2]) / 100F));
        transform.Find("tanchu/12000").GetComponent<UILabel>().text = m_Data.cursaleCnt.ToString();
        // Remaining allowance after the current selection; the clamps keep it from going below 0.
        transform.Find("tanchu/8000").GetComponent<UILabel>().text = (m_Data.saleCnt - m_Data.cursaleCnt).ToString();
    }


}
