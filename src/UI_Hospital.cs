/*
 * Drives the ship repair screen. It shows each wounded ship type as a row with a count slider,
 * plus and minus buttons and a typed count. It totals the ore, gas, oil and time those counts
 * cost, turns time and any resource shortfall into a diamond price, and sends normal, immediate or
 * speed-up repair requests. The list is virtualized: setShipList builds at most ten rows, each
 * named by its index in m_Data.woundedList, and Update moves rows that scroll out of view to the
 * other end and rebinds them. Count changes go through refreshCntUI, which writes curCnt and
 * recomputes every total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// Instances are set up by Create or Refreshframe through InitType1; until InitType1 sets m_Data,
/// Update does nothing.
/// </summary>
public class UI_Hospital : MonoBehaviour 
{
	//===============================================================
	private long m_tick = 0;

	//===============================================================
	bool m_IsDrag = false;

	HospitalData m_Data = null;
    
	Dictionary<int, int> m_TempCnt = new Dictionary<int, int>();
    /// <summary>
    /// Maps each visible row's count input to its count label; cleared and refilled with the rows
    /// in setShipList and polled every frame by refreshNumInput.
    /// </summary>
    Dictionary<UIInput, UILabel> m_TpCntDic = new Dictionary<UIInput , UILabel >();
    

	/// <summary>
	/// Totals for the current selection, recomputed by refreshCostRes as each entry's per-ship cost
	/// times its curCnt, summed over the list.
	/// </summary>
	long costOre = 0 ;

	long costGas = 0 ;

	long costOil = 0 ;
	
	/// <summary>
	/// Diamond price of an immediate repair, set by caluCost2Dia.
	/// </summary>
	long costDia = 0 ;
	
	/// <summary>
	/// Repair time after the repair-time buff; refreshRepairTime compares costTime × 10 with the
	/// remaining span.
	/// </summary>
	int costTime = 0 ;

    /// <summary>
    ///  加号 按钮
    /// </summary>
    GameObject m_AddObj = null;
    /// <summary>
    ///  减号按钮
    /// </summary>
    GameObject m_MinusObj = null;


    /// <summary>
    /// Set by refreshRepairTime once the running repair is past its end; Update then calls
    /// Refreshframe on the next frame without a drag.
    /// </summary>
    bool isneedRefresh = false;

    /// <summary>
    /// Loads this screen's resource bundle on the shared coroutine host, then creates and
    /// initializes the screen with freshly built HospitalData.
    /// </summary>
    public static void Create(  Action callback = null, Action callback2 = null) {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
         List<string> list = new List<string>();
         list.Add(UIFactory.GetResPath<UI_Hospital>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(list, () =>
            {
                // callback2 runs after the bundle loads but before the screen is created; callback
                // runs after InitType1 has filled it.
                if(callback2 != null)
                    callback2();
              
                UI_Hospital p = UIFactory.CreateGetUI<UI_Hospital>();
                // Starts the list at the first wounded entry.
                p.InitType1(HospitalData.CreateData(), 0, p.m_ShipScY, 0);
                
                if (callback != null)
                    callback();

            }));
    }

    /// <summary>
    /// Reloads HospitalData and rebuilds the screen, keeping the current first visible index so the
    /// rows stay at the user's scroll place.
    /// </summary>
    public void Refreshframe() {
        InitType1(HospitalData.CreateData(), m_ShipIndexMin, transform.Find("weixiu1/sc/ScrollView").localPosition.y, transform.Find("weixiu1/sc/ScrollView").GetComponent<UIPanel>().clipOffset.y);
    }

    private void Awake() {
		UICommon.ScreenAutoFit(gameObject);

        UIEventListener.Get(transform.Find("weixiu1/wenhao").gameObject).onClick = (obj) => {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("repairhelp"));
        };

        UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = (obj) => {
            UITool.ReturnLastUI();
        };

        // Clear button: sets every selected count to zero.
        UIEventListener.Get(transform.Find("weixiu1/wxanniu/qingchu/an2").gameObject).onClick = (obj) => {
            for (int i = 0; i < m_Data.woundedList.Count; i++) {
                m_Data.woundedList[i].curCnt = 0;

                // Only entries inside the visible index window have a row; the row is found by its
                // name, which holds its list index.
                if (i >= m_ShipIndexMin && i <= m_ShipIndexMax) {
                    for (int n = 0; n < shipList.Count; n++) {
                        if (int.Parse(shipList[n].name) == i ) {
                            shipList[n].transform.Find("num1").GetComponent<UIInput>().value = m_Data.woundedList[i].curCnt.ToString();
                            break;
                        }
                    }
                }
                // Runs once per entry, so the totals are recomputed Count times; the last run sees
                // every count at zero.
                refreshCostRes();
            }
        };

        // Select-all button: selects every wounded ship of every entry, writing the new count into
        // the visible rows' inputs.
        UIEventListener.Get(transform.Find("weixiu1/wxanniu/quanxuan/an1").gameObject).onClick = (obj) => {
            for (int i = 0; i < m_Data.woundedList.Count; i++) {
                m_Data.woundedList[i].curCnt =  m_Data.woundedList[i].maxCnt;

                if (i >= m_ShipIndexMin && i <= m_ShipIndexMax) {
                    for (int n = 0; n < shipList.Count; n++) {
                        if (int.Parse(shipList[n].name) == i) {
                            shipList[n].transform.Find("num1").GetComponent<UIInput>().value = m_Data.woundedList[i].curCnt.ToString();
                            
                            break;
                        }
                    }
                }
                refreshCostRes();
            }
        };

        // Immediate repair button: sends all selected counts with mode 2 and, on reply, removes or
        // shrinks the repaired entries.
        UIEventListener.Get(transform.Find("weixiu1/wxanniu/lijiweixiu/wxanniu/an3").gameObject).onClick = (obj) => {
            long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			List<ZhansunFeichuanInfo> tempList = new List<ZhansunFeichuanInfo>() ;
			for(int i = 0; i < m_Data.woundedList.Count; i ++)
			{
				if(m_Data.woundedList[i].curCnt > 0)
				{
					ZhansunFeichuanInfo info = new ZhansunFeichuanInfo();
					info.templateId = m_Data.woundedList[i].tempID ;
					info.count = m_Data.woundedList[i].curCnt ;
					tempList.Add(info);
				}
			}
            // No request is sent when no count is selected.
            if (tempList.Count > 0)
            {
                // The collider stays off until the reply callback, so a second tap cannot send the
                // request twice.
                obj.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(NetCmd.Weixiu(islandId, 2, tempList, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;

                List<WoundedShip> _WoundedShipList = new List<WoundedShip>();

  

                // Entries whose selected count covers every wounded ship are collected for
                // removal; the rest keep the unrepaired remainder, e.g. maxCnt 5 with curCnt 2
                // becomes maxCnt 3 with curCnt 0.
                for (int i = 0; i < m_Data.woundedList.Count; i++)
                {
                    if (m_Data.woundedList[i].curCnt >= m_Data.woundedList[i].maxCnt)
                    {
                        _WoundedShipList.Add(m_Data.woundedList[i]);
                    }
                    else
                    {
                        m_Data.woundedList[i].maxCnt -= m_Data.woundedList[i].curCnt;
                        m_Data.woundedList[i].curCnt = 0;
                    }
                }
                // Removes the collected entries from the list by matching template id.
                for (int i = 0; i < _WoundedShipList.Count; i++)
                {
                    for (int j = 0; j < m_Data.woundedList.Count; j++)
                    {

                        if (_WoundedShipList[i].tempID == m_Data.woundedList[j].tempID)
                        {
                            m_Data.woundedList.Remove(m_Data.woundedList[j]);
                        }
                    }
                }
                PlayerData.RepairShipInfo[islandId].endTime = 0;
                // Rebinds each row whose index still fits the shortened list before setShipList
                // rebuilds the rows from the same first index.
                for (int i = 0; i < shipList.Count; i++)
                {
                    int index = int.Parse(shipList[i].name);
                    if (index <= m_Data.woundedList.Count - 1)
                        refreshObj(m_Data.woundedList[index], index, shipList[i]);
                }
                setShipList(m_ShipIndexMin, m_ShipScY, 0);
                setDoingRepair();
                refreshCostRes();

            }));

            }
        };

        // Normal repair button: sends the same selection as the immediate button but with mode 1,
        // which starts a timed repair.
        UIEventListener.Get(transform.Find("weixiu1/wxanniu/ptweixiu/wxanniu1/an4").gameObject).onClick = (obj) => {
			long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
			List<ZhansunFeichuanInfo> tempList = new List<ZhansunFeichuanInfo>() ;
			for(int i = 0; i < m_Data.woundedList.Count; i ++)
			{
				if(m_Data.woundedList[i].curCnt > 0)
				{
					ZhansunFeichuanInfo info = new ZhansunFeichuanInfo();
					info.templateId = m_Data.woundedList[i].tempID ;
					info.count = m_Data.woundedList[i].curCnt ;
					tempList.Add(info);
				}
			}
            if (tempList.Count > 0)
            {
                obj.GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(NetCmd.Weixiu(islandId, 1, tempList, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;

                // Copies the end time PlayerData now holds for the island into m_Data.endtime,
                // which lets refreshRepairTime start the countdown; the selected counts stay as
                // they are, so setDoingRepair shows their sum.
                m_Data.endtime = PlayerData.RepairShipInfo[islandId].endTime;
                transform.Find("weixiu2").gameObject.SetActive(true);
                setDoingRepair();
                refreshCostRes();
            }));
            }

        };

        // Speed-up button on the in-progress panel: finishes the running repair, then applies the
        // same list cleanup as the immediate repair.
        UIEventListener.Get(transform.Find("weixiu2/wxzt/lijiwx2/an5").gameObject).onClick = (obj) => {
            long islandId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
            obj.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(NetCmd.Jiasu_Weixiu(islandId, () =>
            {
                obj.GetComponent<BoxCollider>().enabled = true;
                // Fully covered entries are removed and the others keep their remaining count, as
                // after an immediate repair.
                List<WoundedShip> _WoundedShipList = new List<WoundedShip>();
                for (int i = 0; i < m_Data.woundedList.Count; i++)
                {
                    if (m_Data.woundedList[i].curCnt >= m_Data.woundedList[i].maxCnt)
                    {
                        _WoundedShipList.Add(m_Data.woundedList[i]);
                    }
                    else
                    {
                        m_Data.woundedList[i].maxCnt -= m_Data.woundedList[i].curCnt;
                        m_Data.woundedList[i].curCnt = 0;
                    }
                }
                for (int i = 0; i < _WoundedShipList.Count; i++)
                {
                    for (int j = 0; j < m_Data.woundedList.Count; j++)
                    {

                        if (_WoundedShipList[i].tempID == m_Data.woundedList[j].tempID)
                        {
                            m_Data.woundedList.Remove(m_Data.woundedList[j]);
                        }
                    }
                }

                PlayerData.RepairShipInfo[islandId].endTime = 0;
                setShipList(m_ShipIndexMin, m_ShipScY, 0);
                
                refreshCostRes();
                // Hides the in-progress panel after the rows are rebuilt, so the list already
                // shows the ships still wounded.
                transform.Find("weixiu2").gameObject.SetActive(false);
            }));
        };
		// Initial y of the scroll view; Update shifts its recycling thresholds by this value.
		m_ShipScY = transform.Find("weixiu1/sc/ScrollView").localPosition.y;
		// Template rows tiao2 and tiao3 stay in the scene with their colliders off; tiao2's
		// position only sets the row spacing in setShipList.
		transform.Find("weixiu1/sc/ScrollView/tiao2").GetComponent<BoxCollider>().enabled = false;
		transform.Find("weixiu1/sc/ScrollView/tiao3").GetComponent<BoxCollider>().enabled = false;
        // Gives the in-progress panel's mask a collider so it receives touches.
        UITool.AddBoxCollider(transform.Find("weixiu2/zhezhao"));
        // A left pivot makes the progress bar grow from its left edge as refreshRepairTime scales
        // its x.
        transform.Find("weixiu2/jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        
    }

    private void Start()
    {
        UIFactory.SetDepth(transform.Find("weixiu2").gameObject);
        UIFactory.SetDepth(transform.Find("fanhui").gameObject);    
    }

    /// <summary>
    /// Per frame, in this order: typed counts and a pending rebuild when no drag is active, held
    /// buttons and the countdown on even ticks, then row recycling.
    /// </summary>
    private void Update() {
         if (m_Data != null)
         {
             if (m_IsDrag == false) {
                 refreshNumInput();
                 // Every tenth tick, a change flagged in PlayerData is acknowledged through
                 // DataHasRefresh.
                 if (m_tick % 10 == 0 && PlayerData.DataChange)
                 {
                     PlayerData.DataHasRefresh();
                 }
                 if (isneedRefresh)
                 {
                     isneedRefresh = false;
                     Refreshframe();
                 }

             }

             // Every second tick, a held plus or minus button steps its count by one and the
             // countdown redraws.
             if (m_tick % 2 == 0)
             {
                 refreshAdd();
                 refreshMinus();
                 refreshRepairTime();//实时更新修理完成剩余时间
             }
             m_tick++;

             // Recycles rows: one that has scrolled past the upper threshold moves below the last
             // index, and one past the lower threshold moves above the first. E.g. with indexes 0
             // to 9 shown and 25 entries, the row showing 0 crossing the top makes the window 1 to
             // 10 and is rebound to entry 10.
             for (int i = 0; i < shipList.Count; ++i)
             {
                 Vector3 _po = shipList[i].transform.localPosition;
                 if (_po.y + transform.Find("weixiu1/sc/ScrollView").localPosition.y > m_ShipMinY + m_ShipScY)
                 {
                     // The window already ends at the last entry, so there is nothing to move in.
                     if (m_ShipIndexMax >= m_Data.woundedList.Count - 1)
                         continue;
                     m_ShipIndexMin++;
                     m_ShipIndexMax++;
                     // Placed at the slot of its new index, template position + index × spacing,
                     // so every row sits at its own list position in the content.
                     shipList[i].transform.localPosition = m_ShipFirstPos + new Vector3(0, m_ShipIndexMax * m_ShipDeltaY, 0);
                     refreshObj(m_Data.woundedList[m_ShipIndexMax], m_ShipIndexMax, shipList[i]);
                 }
                 else
                 {
                     Vector3 _pos = shipList[i].transform.localPosition;
                     if (_pos.y + transform.Find("weixiu1/sc/ScrollView").localPosition.y < m_ShipMaxY + m_ShipScY)
                     {
                         // The window already starts at entry 0.
                         if (m_ShipIndexMin <= 0)
                             continue;
                         m_ShipIndexMin--;
                         m_ShipIndexMax--;
                         shipList[i].transform.localPosition = m_ShipFirstPos + new Vector3(0, m_ShipIndexMin * m_ShipDeltaY, 0);
                         refreshObj(m_Data.woundedList[m_ShipIndexMin], m_ShipIndexMin, shipList[i]);
                     }
                 }
             }
         }


    }

    /// <summary>
    /// Binds the data and redraws the whole screen; indexMin is the first list index to build rows
    /// from.
    /// </summary>
    private void InitType1(HospitalData data,int indexMin, float scy, float clipy) {
        m_Data = data;

  
        // The meiyou node is shown only when there is no wounded entry.
        if (data.woundedList.Count <= 0) {
            transform.Find("weixiu1/meiyou").gameObject.SetActive(true);
        } else {
            transform.Find("weixiu1/meiyou").gameObject.SetActive(false);
        }

        setLv(data.lv);

        setSpace(data.curSpace, data.maxSpace);

        setResCost();

        // Recomputes the totals, then redraws the cost labels and the diamond price.
        refreshCostRes();

        caluCost2Dia();
       
        setShipList(indexMin, scy, clipy);
        
        // A positive end time means a timed repair is running, so the in-progress panel shows.
        if (data.endtime > 0) {

            transform.Find("weixiu2").gameObject.SetActive(true);

            setDoingRepair();

        } else {
            transform.Find("weixiu2").gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Fills the in-progress panel: the number of ships being repaired, the countdown and the
    /// speed-up diamond price.
    /// </summary>
    private void setDoingRepair() {

        int repairCnt = 0;
        for (int i = 0; i < m_Data.woundedList.Count; i++) {
            repairCnt += m_Data.woundedList[i].curCnt;
        }


        refreshRepairTime();

        transform.Find("weixiu2/wenzi/wxsl1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("RepairNum") + " " + repairCnt;
        
        // Speed-up price from discount type 4: ceil(ParameterA / 10000 × costTime) + ParameterB;
        // e.g. ParameterA 5000 and costTime 61 give ceil(30.5) = 31, plus ParameterB.
        ResourceDiscountDB db = GameLocalData.GetResourceDiscountDBByType(4, costTime);
        

        
        transform.Find("weixiu2/wxzt/zuanss").GetComponent<UILabel>().text = "" + ( ( int ) (Mathf.CeilToInt(( float ) db.ParameterA / 10000 * costTime) + db.ParameterB));

    }

    /// <summary>
    /// Redraws the countdown, progress bar and speed-up price; does nothing when no repair end time
    /// is set.
    /// </summary>
    private void refreshRepairTime() 
	{
        if (m_Data.endtime <= 0)
            return;
        // The code treats remainSec / 10 as seconds and compares remainSec with costTime × 10;
        // with costTime 60 and remainSec 300 the label shows 30 seconds and the bar scale is 1 −
        // 300/600 = 0.5.
        int remainSec = (int)TimeTools.GetSpanTime(m_Data.endtime);
        if (remainSec >= 0)
        {
            transform.Find("weixiu2/wxzt/shijian1").GetComponent<UILabel>().text = "" + UITool.ChangeSecToTime(remainSec / 10);
            transform.Find("weixiu2/jindutiao1").localScale = new Vector3(1 - ( float ) remainSec / (costTime * 10), 1, 1);

            // The speed-up price is recomputed from the seconds left, using the same formula as
            // setDoingRepair.
            ResourceDiscountDB db = GameLocalData.GetResourceDiscountDBByType(4, remainSec / 10);
            
            transform.Find("weixiu2/wxzt/zuanss").GetComponent<UILabel>().text = "" + ( ( int ) ( Mathf.CeilToInt(( float ) db.ParameterA / 10000 * (remainSec / 10)) + db.ParameterB ) );
        }
        else
            isneedRefresh = true;
    }
    

    private void setLv(int lv) {
        transform.Find("weixiu1/toubu/dengji_lbl").GetComponent<UILabel>().text = "LV" + lv;
    }

    /// <summary>
    /// Shows repair space as cur/max, in red when cur exceeds max.
    /// </summary>
    private void setSpace(int cur, int max) {
		
		if(cur>max)
		{
			transform.Find("weixiu1/wxanniu/kongjian/kongjian").GetComponent<UILabel>().text = "[ff0000]" + GameLocalData.GetLocalText("repairSpace") +cur+ "/" + max + "[-]";
		}else
		{
			transform.Find("weixiu1/wxanniu/kongjian/kongjian").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("repairSpace") +cur+ "/" + max + "[-]";
		}
        
    }

    /// <summary>
    /// Draws each cost against the amount held, using the totals last computed by refreshCostRes;
    /// [ff0000] and [634e3c] are NGUI color tags closed by [-], and a cost above the amount held
    /// shows red.
    /// </summary>
    private void setResCost() {

        if (costOre > m_Data.ore) {
            transform.Find("weixiu1/ziyuan/diamond/qy_neirong").GetComponent<UILabel>().text = "[ff0000]" + UITool.ChangeNumToStr(costOre) + "/" + UITool.ChangeNumToStr(m_Data.ore) + "[-]";
        } else {
            transform.Find("weixiu1/ziyuan/diamond/qy_neirong").GetComponent<UILabel>().text = "[634e3c]" + UITool.ChangeNumToStr(costOre) + "/" + UITool.ChangeNumToStr(m_Data.ore) + "[-]";
        }

        if (costGas > m_Data.gas) {
            transform.Find("weixiu1/ziyuan/qiti/qy_neirong").GetComponent<UILabel>().text = "[ff0000]" + UITool.ChangeNumToStr(costGas) + "/" + UITool.ChangeNumToStr(m_Data.gas) + "[-]";
        } else {
            transform.Find("weixiu1/ziyuan/qiti/qy_neirong").GetComponent<UILabel>().text = "[634e3c]" + UITool.ChangeNumToStr(costGas) + "/" + UITool.ChangeNumToStr(m_Data.gas) + "[-]";
        }

        if (costOil > m_Data.oil) {
            transform.Find("weixiu1/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = "[ff0000]" + UITool.ChangeNumToStr(costOil) + "/" + UITool.ChangeNumToStr(m_Data.oil) + "[-]";
        } else {
            transform.Find("weixiu1/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = "[634e3c]" + UITool.ChangeNumToStr(costOil) + "/" + UITool.ChangeNumToStr(m_Data.oil) + "[-]";
        }

        transform.Find("weixiu1/wxanniu/ptweixiu/shijian").GetComponent<UILabel>().text = UITool.ChangeSecToTime(costTime);
        
    }
    
    /// <summary>
    /// Live row objects, at most ten, each named by the list index it shows.
    /// </summary>
    List<GameObject> shipList = new List<GameObject>();

    /// <summary>
    /// Window of list indexes the rows cover; setShipList sets the max to min + 9 even when fewer
    /// rows exist, and Update's guards stop recycling then.
    /// </summary>
    private int m_ShipIndexMin = 0;
    private int m_ShipIndexMax = 0;
    /// <summary>
    /// Template position, row spacing and the two y thresholds Update uses to recycle rows.
    /// </summary>
    private Vector3 m_ShipFirstPos = Vector3.zero;
    private float m_ShipMinY = 0;
    private float m_ShipMaxY = 0;
    private float m_ShipDeltaY = 0;
    private float m_ShipScY = 0;

    /// <summary>
    /// Destroys the current rows and builds new ones from indexMin, wiring each row's buttons,
    /// slider and input; the rows are placed at fixed positions.
    /// </summary>
    private void setShipList(int indexMin, float scy, float clipy) {

        for (int i = 0; i < shipList.Count; i++) {
            Destroy(shipList[i]);
        }
        shipList.Clear();
        m_TpCntDic.Clear();
        


        GameObject tiao = transform.Find("weixiu1/sc/ScrollView/tiao1").gameObject;
        tiao.SetActive(false);
        float difY = transform.Find("weixiu1/sc/ScrollView/tiao2").localPosition.y - transform.Find("weixiu1/sc/ScrollView/tiao1").localPosition.y; 

        // Builds up to ten rows, each at template y + difY × its list index.
        for (int i = indexMin; i < m_Data.woundedList.Count && i<indexMin + 10; i++) {
            GameObject obj = GameObject.Instantiate(tiao) as GameObject;
            obj.transform.parent = tiao.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = tiao.transform.localPosition + new Vector3(0, difY * i, 0);

            obj.transform.Find("jindutiao/chang").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
            obj.SetActive(true);
            shipList.Add(obj);
            refreshObj(m_Data.woundedList[i], i, obj);


            // Typed counts use a number pad, integer validation and at most 20 characters; the
            // input draws through the row's num label, and refreshNumInput clamps the value.
            obj.transform.Find("num1/Label").gameObject.SetActive(false);
            obj.transform.Find("num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
            obj.transform.Find("num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
            obj.transform.Find("num1").GetComponent<UIInput>().characterLimit = 20 ;
            obj.transform.Find("num1").GetComponent<UIInput>().label = obj.transform.Find("num").GetComponent<UILabel>();
            WoundedShip wship = m_Data.woundedList[i];
            m_TpCntDic.Add(obj.transform.Find("num1").GetComponent<UIInput>() , obj.transform.Find("num").GetComponent<UILabel>());
            UIEventListener.Get(obj.transform.Find("jindutiao/qiansan").gameObject).onClick = (btn) => {
                // Reads the entry by the row's name at click time, since recycling may have bound
                // the row to another index since it was built.
                wship = m_Data.woundedList[int.Parse(obj.name)];

                UnuseFleetData fdata = new UnuseFleetData();
                fdata.id = wship.ID;
                fdata.icon = wship.icon;
                fdata.name = wship.name;
                fdata.cnt = wship.maxCnt;
                UI_GiveupShip.OpenUIGiveupShip(fdata);

            };

            // Pressing minus or plus stores the button for refreshMinus or refreshAdd; release
            // clears it, so the count keeps stepping while the button is held.
            UIEventListener.Get(obj.transform.Find("jindutiao/jian").gameObject).onPress = (_co, state) => {
                if (state) {
                    m_MinusObj = _co;
                } else {
                    m_MinusObj = null;
                }

            };
            UIEventListener.Get(obj.transform.Find("jindutiao/jia").gameObject).onPress = (_co, state) => {
                if (state) {
                    m_AddObj = _co;
                } else {
                    m_AddObj = null;
                }

            };

            // The knob sits under jindutiao under the row, so the name two parents up gives the
            // list index.
            UIEventListener.Get(obj.transform.Find("jindutiao/yuan").gameObject).onDrag = (_go, _delta) => {
                int _index = int.Parse(_go.transform.parent.parent.name);
                dragPoint(_go, _delta, m_Data.woundedList[_index]);
            };

            UIEventListener.Get(obj.transform.Find("jindutiao/yuan").gameObject).onPress = (_go, _state) => {
                m_IsDrag = _state;
            };
            
        }
        m_ShipIndexMin = indexMin;
        m_ShipIndexMax = indexMin + 9;
        m_ShipFirstPos = tiao.transform.localPosition;
        // m_ShipMinY is one spacing before the first slot and m_ShipMaxY is the tenth slot, both
        // measured from the template row.
        m_ShipMinY = tiao.transform.localPosition.y - difY;
        m_ShipMaxY = tiao.transform.localPosition.y + 9 * difY;
        m_ShipDeltaY = difY;

    }


    /// <summary>
    /// Binds a row to an entry: the name becomes the index that every handler parses back, and
    /// refreshCntUI redraws the count, which also rewrites curCnt and recomputes the totals.
    /// </summary>
    void refreshObj(WoundedShip data, int index, GameObject obj) {
        obj.name = index.ToString();
        obj.transform.Find("feichuanm").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("shuzi1").GetComponent<UILabel>().text = "/" + data.maxCnt;

        UITool.ChangeSprIcon(obj.transform.Find("feichuan").GetComponent<UISprite>(), data.icon);

        refreshCntUI(index, obj.transform, data.curCnt);

    }

    /// <summary>
    /// Diamond price of an immediate repair: a time part plus, for each resource whose cost exceeds
    /// the amount held, a part for the shortfall.
    /// </summary>
    private void caluCost2Dia() {


        ResourceDiscountDB resDisDB = GameLocalData.GetResourceDiscountDBByType(4, costTime);
        
        // Time part, the same formula as the speed-up price: ceil(ParameterA / 10000 × costTime) +
        // ParameterB.
        costDia = (int)( Mathf.CeilToInt(( float ) resDisDB.ParameterA / 10000 * costTime)+resDisDB.ParameterB);

        // Each shortfall is looked up in its own discount type (13, 14, 15) and scaled by a
        // different parameter and divisor.
        if ( costOre > m_Data.ore ) {
            ResourceDiscountDB resDisDBOre = GameLocalData.GetResourceDiscountDBByType(13, ( int ) ( costOre - m_Data.ore ));
            
            // E.g. 2000 ore short with ParameterC 500 gives ceil(2000 × 500 / 1000000) = 1, plus
            // ParameterB.
            costDia += (int)Mathf.CeilToInt(( float ) ( costOre - m_Data.ore ) * resDisDBOre.ParameterC / 1000000 ) + resDisDBOre.ParameterB;
        }

        if ( costGas > m_Data.gas ) {
            ResourceDiscountDB resDisDBGas = GameLocalData.GetResourceDiscountDBByType(14, ( int ) ( costGas - m_Data.gas ));
            
            costDia += ( int ) Mathf.CeilToInt((costGas - m_Data.gas) * resDisDBGas.ParameterD / 500000f ) + resDisDBGas.ParameterB;
        }

        if ( costOil > m_Data.oil ) {
            ResourceDiscountDB resDisDBOil = GameLocalData.GetResourceDiscountDBByType(15, ( int ) ( costOil - m_Data.oil ));


            costDia += ( int ) Mathf.CeilToInt((costOil - m_Data.oil) * resDisDBOil.ParameterE / 250000f ) + resDisDBOil.ParameterB;
        }

        transform.Find("weixiu1/wxanniu/lijiweixiu/50").GetComponent<UILabel>().text = "" + costDia.ToString();

    }


    /// <summary>
    /// Recomputes all cost totals from every entry's curCnt, then redraws the cost labels and the
    /// diamond price.
    /// </summary>
    private void refreshCostRes() {

        costOre = 0;
        costGas = 0;
        costOil = 0;
        costTime = 0;
        for (int i = 0; i < m_Data.woundedList.Count; i++) {
            costOre += m_Data.woundedList[i].costOre * m_Data.woundedList[i].curCnt;
            costGas += m_Data.woundedList[i].costGas * m_Data.woundedList[i].curCnt;
            costOil += m_Data.woundedList[i].costOil * m_Data.woundedList[i].curCnt;
            costTime += m_Data.woundedList[i].costTime * m_Data.woundedList[i].curCnt;

        }


        
        // The time total goes through the repair-time buff for the main island at ten times scale
        // and is truncated back; e.g. a sum of 95 passes 950, and a returned 855 gives 85.
        costTime = (int)(PlayerData.GetTrueNumByBuff(costTime * 10, GameLocalData.BUFFTYPE.AddweixiuTime, PlayerData.IslandList[PlayerData.MainLandIndex].id, false) / 10f);

        setResCost();

        caluCost2Dia();

    }

    /// <summary>
    /// Single point where a row's count changes: writes n into curCnt, then redraws the input,
    /// label, bar and knob and recomputes the totals.
    /// </summary>
    private void refreshCntUI(int _index, Transform _parent, int n) {


        m_Data.woundedList[_index].curCnt = n;


        _parent.transform.Find("num1").GetComponent<UIInput>().value = n.ToString();
        _parent.transform.Find("num").GetComponent<UILabel>().text = n.ToString();
        // Bar width follows curCnt / maxCnt, and the knob moves to the bar's right end, at bar x +
        // width × scale; e.g. width 200 at scale 0.25 puts it 50 units right of the bar.
        _parent.transform.Find("jindutiao/chang").localScale = new Vector3((float)m_Data.woundedList[_index].curCnt / (float)m_Data.woundedList[_index].maxCnt, 1, 1);
        _parent.transform.Find("jindutiao/yuan").localPosition = _parent.transform.Find("jindutiao/chang").localPosition + new Vector3(_parent.transform.Find("jindutiao/chang").GetComponent<UISprite>().width * _parent.transform.Find("jindutiao/chang").localScale.x, 0, 0);


        refreshCostRes();




    }


    /// <summary>
    /// While the plus button is held, raises that row's count by one, capped at maxCnt.
    /// </summary>
    void refreshAdd() {
        if (m_AddObj != null) {
            // The button sits under jindutiao under the row, so two parents up gives the row and
            // its index.
            Transform parent = m_AddObj.transform.parent.parent;
            int index = int.Parse(parent.name);
            Transform realTrans = parent.Find("chang");
            WoundedShip data = m_Data.woundedList[index];
            string value = parent.Find("num1").GetComponent<UIInput>().value;
            int current;
            // An input that does not parse leaves current at 0, so the step gives 1.
            int.TryParse(value, out current);
                int add = current + 1;

            if (add < 0) {
                add = 0;
            }
            if (add > data.maxCnt) {
                add = data.maxCnt;
            }
            refreshCntUI(index, parent, add);


        }
    }
    /// <summary>
    /// While the minus button is held, lowers that row's count by one, never below 0.
    /// </summary>
    void refreshMinus() {
        if (m_MinusObj != null) {

            Transform parent = m_MinusObj.transform.parent.parent;
            int index = int.Parse(parent.name);
            Transform realTrans = parent.Find("jin");
            WoundedShip data = m_Data.woundedList[index];
            string value = parent.Find("num1").GetComponent<UIInput>().value;
            int current;
            int.TryParse(value, out current);
            int minus = current - 1;
            if (minus < 0) {
                minus = 0;
            }
            if (minus > data.maxCnt) {
                minus = data.maxCnt;
            }
            refreshCntUI(index, parent, minus);

        }
    }
    /// <summary>
    /// Applies typed counts every frame: each visible input is parsed, clamped to 0..maxCnt and
    /// written back through refreshCntUI.
    /// </summary>
    void refreshNumInput() {
        foreach (KeyValuePair<UIInput, UILabel> var in m_TpCntDic)
        {
            int _cnt;
            // Text that does not parse, such as an empty input while typing, is left as it is.
            if (int.TryParse(var.Key.value, out _cnt))
            {
                // The input is a direct child of the row, so one parent up gives the index.
                int index = int.Parse(var.Key.transform.parent.name);
                Transform parent = var.Key.transform.parent;
                WoundedShip data = m_Data.woundedList[index];


                // Entries with no wounded ships are skipped.
                if (data.maxCnt == 0)
                    continue;

                if (_cnt < 0)
                    _cnt = 0;
                if (_cnt > data.maxCnt)
                    _cnt = data.maxCnt;



                var.Value.text = _cnt.ToString();
                refreshCntUI(index, parent, _cnt);

            }
        }
        
    }


    /// <summary>
    /// Moves the knob to the touch point along the bar and turns its offset into a count.
    /// </summary>
    void dragPoint(GameObject _go, Vector2 _delta, WoundedShip data) {

        Transform parent = _go.transform.parent.parent;
        int cntMax = data.maxCnt;

        if (cntMax == 0)
            return;
        float y = _go.transform.localPosition.y;
        // The knob follows the touch in x only; its old local y is put back on the next line.
        _go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;
        _go.transform.localPosition = new Vector3(_go.transform.localPosition.x, y, 0);


        Transform realBar = parent.Find("jindutiao/chang");
        float x = _go.transform.localPosition.x - realBar.localPosition.x;
        // percent is truncated to an integer: a knob 75 units into a 200-wide bar gives 37.
        int percent = (int)(x / realBar.GetComponent<UISprite>().width * 100);


        int current = 0;
        // E.g. maxCnt 7 and percent 50 give 3.5: 4 when dragging right, 3 when dragging left, so a
        // full drag either way reaches the ends.
        if (_delta.x > 0)// 若为增加  采至不足精度部分
        {
            current = Mathf.CeilToInt((float)percent * (float)cntMax / 100);
        }
        else//若为减少 舍至不足精度
        {
            current = (int)( (float)percent * (float)cntMax / 100 );
        }
        if (current < 0)
            current = 0;
        if (current > cntMax)
            current = cntMax;

        parent.Find("num1").GetComponent<UIInput>().value = current.ToString();
        parent.Find("num").GetComponent<UILabel>().text = current.ToString();
        realBar.localScale = new Vector3((float)current / (float)cntMax, 1, 1);


        // Commits the count through refreshCntUI, which also moves the knob back onto the bar's
        // end.
        refreshCntUI(int.Parse(parent.name), parent, current);

    }
    
}
