/*
 * Drives a three-page shop screen: a normal shop paid in diamonds, a guild shop paid in guild
 * coins, and a secret shop with limited refreshes. Page and tab clicks rebuild item lists by
 * cloning a hidden template cell into a two-column grid. Each list comes from local table data
 * grouped by tab into a dictionary. Cells slide in from 400 units off to the side through timed
 * move actions. Buy and info clicks recover the item by parsing the clicked cell's name as an
 * index into the list of the current tab. Header resource labels and bars are redrawn when
 * PlayerData reports a change, polled every tenth frame.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Shop_New : MonoBehaviour {
    /// <summary>
    /// Frame counter used by Update to check for data changes only every tenth frame.
    /// </summary>
    private long m_Ticks;
    /// <summary>
    /// Scroll view position and clip offset saved in Awake so each list rebuild can return the view
    /// to its starting scroll.
    /// </summary>
    private Vector3 m_ShopScPos;
    private Vector2 m_ShopScOffset;
    private Vector3 m_AllianceShopScPos;
    private Vector2 m_AllianceShopScOffset;
    /// <summary>
    /// Current page: 1 normal shop, 2 guild shop, 3 secret shop; Start opens this page, so setting
    /// it before Start picks the first page shown.
    /// </summary>
    public int m_AllShopType= 1;
    /// <summary>
    /// Current guild-shop tab; click handlers read it, not the tab they were built for, so it must
    /// match the list on screen.
    /// </summary>
    private int m_AllianceShopType;

    /// <summary>
    /// Loads this UI's resource bundle, then runs callback2 before the UI is created and callback
    /// after it.
    /// </summary>
    public static void Create(Action callback = null, Action callback2 = null)
    {
        CoroutineHost coroutinehost = CoroutineHost.GetCoroutineHost();
        List<string> resList = new List<string>();
        resList.Add(UIFactory.GetResPath<UI_Shop_New>());
        coroutinehost.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate()
        {
            if (callback2 != null)
            {
                callback2();
            }
            UI_Shop_New SD = UIFactory.CreateGetUI<UI_Shop_New>();
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Normal-shop goods grouped by their table Tab value; only tabs that occur in the table get a
    /// key.
    /// </summary>
    private Dictionary<int, List<GoodsData>> m_ShopGoodsDataDict = new Dictionary<int, List<GoodsData>>();
    /// <summary>
    /// Current normal-shop tab, kept when switching pages so returning to the shop page reopens the
    /// same tab.
    /// </summary>
    public int m_ShopType = 1;
    /// <summary>
    /// Cloned cells of the visible normal-shop list; they are destroyed and cleared on every
    /// rebuild or page change.
    /// </summary>
    private List<GameObject> m_ShopObjList = new List<GameObject>();


    private Dictionary<int, List<GoodsData>> m_AllianceGoodsDataDict = new Dictionary<int, List<GoodsData>>();
    private List<GameObject> m_AllianceShopObjList = new List<GameObject>();


    /// <summary>
    /// Secret shop snapshot from UI_SecretShop.CreateData, holding items, refresh time, refresh
    /// count and diamond amount.
    /// </summary>
    private SecretShop m_SecretShopData;
    private List<GameObject> m_SecretShopObjList = new List<GameObject>();

    /// <summary>
    /// One-time setup: fixes bar pivots, records scroll state, disables layout markers, wires every
    /// button and hides the cell templates.
    /// </summary>
    private void Awake()
    {
        // Left pivots make the bars grow from their left edge when their x scale is set between 0
        // and 1 by the Init...Top methods.
        transform.Find("SecretShop/SecretShoptoubu/zijing/ziyuan_di_jindutiao4").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("shop/shoptoubu/ziyuan/zijing/ziyuan_di_jindutiao4").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("shop/shoptoubu/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("shop/shoptoubu/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("shop/shoptoubu/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

        // These values are restored in RefreshShopItemList and RefreshAllianceShopItemList to undo
        // any scrolling from the previous list.
        m_ShopScPos = transform.Find("shop/sc/ScrollView").localPosition;
        m_AllianceShopScPos = transform.Find("AllianceShop/sc/ScrollView").localPosition;
        m_ShopScOffset = transform.Find("shop/sc/ScrollView").GetComponent<UIPanel>().clipOffset;
        m_AllianceShopScOffset = transform.Find("AllianceShop/sc/ScrollView").GetComponent<UIPanel>().clipOffset;

        // The objects dier, 2, 3 and 4 only serve as position references for column and row
        // spacing, so their colliders are turned off to keep them from catching clicks.
        transform.Find("shop/sc/ScrollView/dier").GetComponent<BoxCollider>().enabled = false;
        transform.Find("shop/sc/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("shop/sc/ScrollView/3").GetComponent<BoxCollider>().enabled = false;
        transform.Find("AllianceShop/sc/ScrollView/dier").GetComponent<BoxCollider>().enabled = false;
        transform.Find("AllianceShop/sc/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("AllianceShop/sc/ScrollView/3").GetComponent<BoxCollider>().enabled = false;

        transform.Find("SecretShop/sc/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("SecretShop/sc/ScrollView/3").GetComponent<BoxCollider>().enabled = false;
        transform.Find("SecretShop/sc/ScrollView/4").GetComponent<BoxCollider>().enabled = false;

        // Each inactive tab object of the normal shop switches to its tab; the guild shop tabs
        // below do the same for their own lists.
        UIEventListener.Get(transform.Find("shop/xbiaoqian/biaoqian1/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitShopType(1);
        };
        UIEventListener.Get(transform.Find("shop/xbiaoqian/biaoqian2/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitShopType(2);
        };
        UIEventListener.Get(transform.Find("shop/xbiaoqian/biaoqian3/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitShopType(3);
        };
        UIEventListener.Get(transform.Find("shop/xbiaoqian/biaoqian4/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitShopType(4);
        };

        UIEventListener.Get(transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllianceShopType(1);
        };
        UIEventListener.Get(transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllianceShopType(2);
        };
        UIEventListener.Get(transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllianceShopType(3);
        };
        UIEventListener.Get(transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabhui").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllianceShopType(4);
        };

        // Page buttons switch between the normal, guild and secret shop pages.
        UIEventListener.Get(transform.Find("qieye/shopan/yeqian2").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllShopType(1);
        };
        UIEventListener.Get(transform.Find("qieye/AllianceShopan/yeqian2").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllShopType(2);
        };
        UIEventListener.Get(transform.Find("qieye/SecretShopan/yeqian2").gameObject).onClick = delegate(GameObject _obj)
        {
            InitAllShopType(3);
        };

        UIEventListener.Get(transform.Find("qieye/fanhui").gameObject).onClick = delegate(GameObject _obj)
        {
            UITool.ReturnLastUI();
        };
        // Both diamond plus buttons call UI_Bottom.Init with the same value 40.
        UIEventListener.Get(transform.Find("SecretShop/SecretShoptoubu/zuanshi/jia-anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_Bottom UIbottom = UIFactory.FindUI<UI_Bottom>();
            UIbottom.Init(40);
        };

        UIEventListener.Get(transform.Find("shop/shoptoubu/zuanshi/jia-anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_Bottom UIbottom = UIFactory.FindUI<UI_Bottom>();
            UIbottom.Init(40);
        };

        // Refreshing the secret shop requires the next refresh's cost to be within the diamond
        // amount held in the shop data, and fewer than 4 refreshes so far. With 2 refreshes done,
        // the cost looked up is that of refresh 3.
        UIEventListener.Get(transform.Find("SecretShop/shuju/shuaxinshij/an/di1").gameObject).onClick = delegate(GameObject _obj)
        {
            if (GameLocalData.GetSecretShopRefreshCost(m_SecretShopData.hasRefreshTime+1) <= m_SecretShopData.diamond)
            {
                if (m_SecretShopData.hasRefreshTime<4)
                {
                    // The button's collider stays off until the server replies, so repeated clicks
                    // cannot send extra refresh requests; the reply re-enables it and rebuilds the
                    // whole secret shop.
                    _obj.GetComponent<BoxCollider>().enabled = false;
                    StartCoroutine(NetCmd.RefreshShenmiShop_ByRole(delegate()
                    {
                        _obj.GetComponent<BoxCollider>().enabled = true;
                        RefreshSecretShop();
                    }));
                }
                else
                {
                    UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("refreshTimeOver"));
                }
            }
            else
            {
                UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("Diamond")));
            }
        };


        // The diyi templates stay hidden; only clones of them are shown.
        transform.Find("AllianceShop/sc/ScrollView/diyi").gameObject.SetActive(false);
        transform.Find("shop/sc/ScrollView/diyi").gameObject.SetActive(false);
        transform.Find("SecretShop/sc/ScrollView/diyi").gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the page in m_AllShopType once all objects are set up in Awake.
    /// </summary>
    private void Start()
    {
        InitAllShopType(m_AllShopType);
    }

    /// <summary>
    /// The check runs on frames where m_Ticks is a multiple of 10, starting with the first frame;
    /// when PlayerData.DataChange is set all three headers are redrawn and the flag is cleared
    /// through DataHasRefresh.
    /// </summary>
    private void Update()
    {
        if (m_Ticks % 10 == 0 && PlayerData.DataChange)
        {
            InitShopTop();
            InitAllianceShopTop();
            InitSecretShopTop();
            PlayerData.DataHasRefresh();
        }
        ++m_Ticks;
    }

    /// <summary>
    /// Runs the page switch on a component of the qieye object, adding a CoroutineHost when none
    /// exists. Stopping its coroutines first cancels a page switch still waiting for its next
    /// frame.
    /// </summary>
    private void InitAllShopType(int type)
    {
        MonoBehaviour mono = transform.Find("qieye").GetComponent<MonoBehaviour>();
        if (mono == null) {
            mono = transform.Find("qieye").gameObject.AddComponent<CoroutineHost>();
        }
        else {
            mono.StopAllCoroutines();
        }
        mono.StartCoroutine(_InitAllShopType(type));
    }
    /// <summary>
    /// Tears down the list of the page being left, records the new page, shows the new page, and a
    /// frame later hides the other pages before filling the new one.
    /// </summary>
    private IEnumerator _InitAllShopType(int type)
    {
        Debug.LogError("_InitAllShopType");
        // m_AllShopType still holds the old page here, so the old page's cloned cells are
        // destroyed before the value is replaced.
        switch (m_AllShopType)
        {
            case 1:
                CloseShopItemList();
                break;
            case 2:
                CloseAllianceShopItemList();
                break;
            case 3:
                CloseSecretShopItemList();
                break;
        }
        m_AllShopType = type;
        switch (type)
        {
            case 1:
                transform.Find("qieye/shopan/yeqian1").gameObject.SetActive(true);
                transform.Find("qieye/AllianceShopan/yeqian2").gameObject.SetActive(true);
                transform.Find("qieye/SecretShopan/yeqian2").gameObject.SetActive(true);
                transform.Find("shop").gameObject.SetActive(true);
                // New page objects are turned on one frame before the old ones are turned off.
                yield return null;
                transform.Find("qieye/shopan/yeqian2").gameObject.SetActive(false);
                transform.Find("qieye/AllianceShopan/yeqian1").gameObject.SetActive(false);
                transform.Find("qieye/SecretShopan/yeqian1").gameObject.SetActive(false);
                transform.Find("AllianceShop").gameObject.SetActive(false);
                transform.Find("SecretShop").gameObject.SetActive(false);

                // The normal shop reopens the tab kept in m_ShopType.
                RefreshShop(m_ShopType);
                break;
            case 2:
                transform.Find("qieye/shopan/yeqian2").gameObject.SetActive(true);
                transform.Find("qieye/AllianceShopan/yeqian1").gameObject.SetActive(true);
                transform.Find("qieye/SecretShopan/yeqian2").gameObject.SetActive(true);
                transform.Find("AllianceShop").gameObject.SetActive(true);
                yield return null;
                transform.Find("qieye/shopan/yeqian1").gameObject.SetActive(false);
                transform.Find("qieye/AllianceShopan/yeqian2").gameObject.SetActive(false);
                transform.Find("qieye/SecretShopan/yeqian1").gameObject.SetActive(false);
                transform.Find("shop").gameObject.SetActive(false);
                transform.Find("SecretShop").gameObject.SetActive(false);

                // The guild shop always reopens at tab 1, whatever tab was open before.
                RefreshAllianceShop(1);
                break;
            case 3:
                transform.Find("qieye/shopan/yeqian2").gameObject.SetActive(true);
                transform.Find("qieye/AllianceShopan/yeqian2").gameObject.SetActive(true);
                transform.Find("qieye/SecretShopan/yeqian1").gameObject.SetActive(true);
                transform.Find("SecretShop").gameObject.SetActive(true);
                yield return null;
                transform.Find("qieye/shopan/yeqian1").gameObject.SetActive(false);
                transform.Find("qieye/AllianceShopan/yeqian1").gameObject.SetActive(false);
                transform.Find("qieye/SecretShopan/yeqian2").gameObject.SetActive(false);
                transform.Find("shop").gameObject.SetActive(false);
                transform.Find("AllianceShop").gameObject.SetActive(false);

                RefreshSecretShop();
                break;
        }
    }

    /// <summary>
    /// Rebuilds the normal shop data from the table, redraws the header, then opens the given tab;
    /// the data must exist before InitShopType builds cells from it.
    /// </summary>
    private void RefreshShop(int type)
    {
        createShopData();
        InitShopTop();
        InitShopType(type);
    }

    /// <summary>
    /// Clears and regroups all normal-shop rows by Tab, so a rebuild never doubles entries.
    /// </summary>
    private void createShopData()
    {
        m_ShopGoodsDataDict.Clear();
        List<ShopDB> gooddblist = GameLocalData.GetShopDB();
        for (int i = 0; i < gooddblist.Count; i++)
        {
            GoodsData data = new GoodsData();
            data.id = gooddblist[i].Id;
            data.icon = GameLocalData.GetShopItemIcon(gooddblist[i].Id);
            data.goodsType = GameLocalData.GetShopItemType(gooddblist[i].Id);
            data.tmpid = GameLocalData.GetShopItemId(gooddblist[i].Id);
            data.name = gooddblist[i].Name;
            data.cost = (int)gooddblist[i].Price;
            data.cnt = GameLocalData.GetShopItemCnt(gooddblist[i].Id);
            data.des = GameLocalData.GetLocalText(gooddblist[i].Desc);
            data.buyLimitNum = PlayerData.GetBuyCnt(gooddblist[i].Id);
            data.buyLimitNumMax = gooddblist[i].Times;
            // Label 2 marks an item hot and label 1 marks it new; any other label sets neither.
            data.isHot = gooddblist[i].Label == 2 ? true : false;
            data.isNew = gooddblist[i].Label == 1 ? true : false;
            data.type = gooddblist[i].Tab;
            // The first row of a tab creates its list; later rows of the same tab append to it in
            // table order.
            if (!m_ShopGoodsDataDict.ContainsKey(data.type))
            {
                m_ShopGoodsDataDict.Add(data.type, new List<GoodsData>());
            }
            m_ShopGoodsDataDict[data.type].Add(data);
        }

    }

    /// <summary>
    /// Shows the mother island's four resources as text and as bar fills, plus the role's diamonds.
    /// </summary>
    private void InitShopTop()
    {
        long center_island_id = PlayerData.GetMotherIslandID();
        long diamond = PlayerData.GetIslandOre(center_island_id);
        transform.Find("shop/shoptoubu/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(diamond);
        // The fill is the stock divided by the maximum, clamped at 1: 500 out of 1000 gives 0.5,
        // and 1500 out of 1000 gives 1.
        transform.Find("shop/shoptoubu/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3(diamond <= PlayerData.GetOreMaxNum(center_island_id) ? (diamond * 1.0f / PlayerData.GetOreMaxNum(center_island_id)) : 1, 1, 1);
        long gas = PlayerData.GetIslandGas(center_island_id);

        transform.Find("shop/shoptoubu/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(gas);
        transform.Find("shop/shoptoubu/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(gas <= PlayerData.GetGasMaxNum(center_island_id) ? (gas * 1.0f / PlayerData.GetGasMaxNum(center_island_id)) : 1, 1, 1);
        long oil = PlayerData.GetIslandOil(center_island_id);

        transform.Find("shop/shoptoubu/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oil);
        transform.Find("shop/shoptoubu/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3(oil <= PlayerData.GetOilMaxNum(center_island_id) ? (oil * 1.0f / PlayerData.GetOilMaxNum(center_island_id)) : 1, 1, 1);
        long cash = PlayerData.GetIslandCash(center_island_id);
        transform.Find("shop/shoptoubu/ziyuan/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
        transform.Find("shop/shoptoubu/ziyuan/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(cash <= PlayerData.GetCashMaxNum(center_island_id) ? (cash * 1.0f / PlayerData.GetCashMaxNum(center_island_id)) : 1, 1, 1);
        transform.Find("shop/shoptoubu/zuanshi/neir1ong1").GetComponent<UILabel>().text = "" + PlayerData.RoleInfo.diamond;
    }

    /// <summary>
    /// Hides and destroys every cloned normal-shop cell, then empties the list.
    /// </summary>
    private void CloseShopItemList()
    {
        for (int i = 0; i < m_ShopObjList.Count; i++)
        {
            m_ShopObjList[i].SetActive(false);
            GameObject.Destroy(m_ShopObjList[i]);
        }
        m_ShopObjList.Clear();
    }

    /// <summary>
    /// Rebuilds the normal-shop grid for a tab by cloning the template once per item.
    /// </summary>
    private void RefreshShopItemList(int type)
    {
        CloseShopItemList();
        transform.Find("shop/sc/ScrollView").localPosition = m_ShopScPos;
        transform.Find("shop/sc/ScrollView").GetComponent<UIPanel>().clipOffset = m_ShopScOffset;
        GameObject go = transform.Find("shop/sc/ScrollView/diyi").gameObject;
        go.SetActive(false);
        // Column spacing comes from the x distance between template and dier, row spacing from the
        // y distance between template and marker 2.
        float xdis = transform.Find("shop/sc/ScrollView/dier").localPosition.x - go.transform.localPosition.x;
        float ydis = transform.Find("shop/sc/ScrollView/2").localPosition.y - go.transform.localPosition.y;
        // The tab must be a key in m_ShopGoodsDataDict; only tabs present in the table have one.
        for (int i = 0; i < m_ShopGoodsDataDict[type].Count; i++)
        {
            GameObject obj = GameObject.Instantiate(go) as GameObject;
            obj.transform.parent = go.transform.parent;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Even indexes go in the left column and odd in the right, two per row, with an extra
            // 400 units outward on each side. For i = 3 the cell sits at template + (xdis, ydis) +
            // 400 on x, and createObjAnim later moves it back by 400.
            obj.transform.localPosition = go.transform.localPosition + new Vector3(i % 2 * xdis, i / 2 * ydis, 0f) + new Vector3((i % 2 != 0 ? 400 : -400), 0f, 0f);

            SetShopObj(obj, m_ShopGoodsDataDict[type][i], i);
            obj.SetActive(true);

            UIEventListener.Get(obj.transform.Find("aniu").gameObject).onClick = delegate(GameObject __obj)
            {
                // The buy button sits directly under the cell, so the parent's name is the index
                // SetShopObj wrote.
                int Index = int.Parse(__obj.transform.parent.name);
                // The popup opens only when the role's diamonds cover the cost; otherwise a
                // localized lack hint is shown.
                if (m_ShopGoodsDataDict[m_ShopType][Index].cost <= PlayerData.RoleInfo.diamond)
                {
                    UI_Shop2Popup.CreateShop2Popup(m_ShopGoodsDataDict[m_ShopType][Index].id,
                        m_ShopGoodsDataDict[m_ShopType][Index].name,
                        m_ShopGoodsDataDict[m_ShopType][Index].icon,
                        m_ShopGoodsDataDict[m_ShopType][Index].des,
                        m_ShopGoodsDataDict[m_ShopType][Index].cost,
                        m_ShopGoodsDataDict[m_ShopType][Index].buyLimitNumMax,
                        ShopType.Nomall);
                }
                else
                {
                    UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("T_zuanshi")));
                }
            };

            // Clicking the cell itself opens item tips; the cell's own name is the index.
            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int Index = int.Parse(__obj.name);

                // The tips call receives goodsType minus 1 together with the template id and
                // count.
                UI_ItemTips.Create(ItemTips.createData(m_ShopGoodsDataDict[m_ShopType][Index].goodsType - 1, m_ShopGoodsDataDict[m_ShopType][Index].tmpid, m_ShopGoodsDataDict[m_ShopType][Index].cnt));
            };
            m_ShopObjList.Add(obj);
        }

        // Starts the slide-in for all new cells.
        createObjAnim(m_ShopObjList);

    }

    /// <summary>
    /// Fills one cell and names it by its index, which the click handlers rely on to find the data.
    /// </summary>
    private void SetShopObj(GameObject obj, GoodsData data, int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("daoju1").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        obj.transform.Find("daoju1").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zuanshi").GetComponent<UILabel>().text = data.cost.ToString();
        obj.transform.Find("new").gameObject.SetActive(data.isNew);
        obj.transform.Find("hot").gameObject.SetActive(data.isHot);
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        // A limit of 0 or less hides the count label; otherwise it shows bought over maximum, for
        // example 2/5.
        if (data.buyLimitNumMax <= 0)
        {
            obj.transform.Find("daoju11").gameObject.SetActive(false);
        }
        else
        {
            obj.transform.Find("daoju11").gameObject.SetActive(true);
            obj.transform.Find("daoju11").GetComponent<UILabel>().text = data.buyLimitNum + "/" + data.buyLimitNumMax;
        }
    }

    /// <summary>
    /// Stops coroutines on a component of the normal-shop tab bar, adding one if none is found,
    /// then runs the tab switch on this component.
    /// </summary>
    public void InitShopType(int type)
    {
        MonoBehaviour mono = transform.Find("shop/xbiaoqian").GetComponent<MonoBehaviour>();
        if (mono == null) {
            mono = transform.Find("shop/xbiaoqian").gameObject.AddComponent<MonoBehaviour>();
        }
        else {
            mono.StopAllCoroutines();
        }
        StartCoroutine(_InitShopType(type));
    }
    private IEnumerator _InitShopType(int type)
    {
        Debug.LogError("_InitShopType");
        // The tab is recorded before the list is rebuilt so the new cells' click handlers read the
        // matching list.
        m_ShopType = type;
        RefreshShopItemList(type);
        // As with pages, the new tab's highlighted and other tabs' grey objects are turned on
        // first; a frame later their counterparts are turned off.
        switch (type)
        {
            case 1:
                transform.Find("shop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("shop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                break;
            case 2:
                transform.Find("shop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("shop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                break;
            case 3:
                transform.Find("shop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("shop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                break;
            case 4:
                transform.Find("shop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(true);
                yield return null;

                transform.Find("shop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                transform.Find("shop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Rebuilds the guild shop data, header and given tab, in the same order as RefreshShop.
    /// </summary>
    private void RefreshAllianceShop(int type)
    {
        createAllianceShopData();
        InitAllianceShopTop();
        InitAllianceShopType(type);
    }

    /// <summary>
    /// Same grouping as createShopData, from the guild shop table.
    /// </summary>
    private void createAllianceShopData()
    {
        m_AllianceGoodsDataDict.Clear();
        List<AffiliateStoreDB> gooddblist = GameLocalData.GetAllianceShopDB();
        for (int i = 0; i < gooddblist.Count; i++)
        {
            GoodsData data = new GoodsData();
            data.id = gooddblist[i].Id;
            data.icon = GameLocalData.GetAllianceShopItemIcon(gooddblist[i].Id);
            data.goodsType = GameLocalData.GetAllianceShopItemType(gooddblist[i].Id);
            data.tmpid = GameLocalData.GetAllianceShopItemId(gooddblist[i].Id);
            data.name = gooddblist[i].Name;
            data.cost = (int)gooddblist[i].Price;
            data.cnt = GameLocalData.GetAllianceShopItemCnt(gooddblist[i].Id);
            data.des = GameLocalData.GetLocalText(gooddblist[i].Desc);
            // Bought counts for guild goods come from PlayerData.GetBuyCntlianmeng instead of
            // GetBuyCnt.
            data.buyLimitNum = PlayerData.GetBuyCntlianmeng(gooddblist[i].Id);
            data.buyLimitNumMax = gooddblist[i].Times;
            data.isHot = gooddblist[i].Label == 2 ? true : false;
            data.isNew = gooddblist[i].Label == 1 ? true : false;
            data.type = gooddblist[i].Tab;
            if (!m_AllianceGoodsDataDict.ContainsKey(data.type))
            {
                m_AllianceGoodsDataDict.Add(data.type, new List<GoodsData>());
            }
            m_AllianceGoodsDataDict[data.type].Add(data);
        }
    }

    /// <summary>
    /// The guild header shows only PlayerData.totalGuildCoin.
    /// </summary>
    private void InitAllianceShopTop()
    {
        transform.Find("AllianceShop/AllianceShoptoubu/lmb/neir1ong1").GetComponent<UILabel>().text = "" + PlayerData.totalGuildCoin;

    }

    /// <summary>
    /// Runs the guild tab switch on a component of the guild tab bar, adding a CoroutineHost when
    /// none exists, after stopping its earlier coroutines.
    /// </summary>
    private void InitAllianceShopType(int type)
    {
        MonoBehaviour mono = transform.Find("AllianceShop/xbiaoqian").GetComponent<MonoBehaviour>();
        if (mono == null) {
            mono = transform.Find("AllianceShop/xbiaoqian").gameObject.AddComponent<CoroutineHost>();
        }
        else {
            mono.StopAllCoroutines();
        }
        mono.StartCoroutine(_InitAllianceShopType(type));
    }
    /// <summary>
    /// Records the tab, rebuilds the guild grid, then swaps tab highlights across two frames as
    /// _InitShopType does.
    /// </summary>
    private IEnumerator _InitAllianceShopType(int type)
    {
        Debug.LogError("_InitAllianceShopType");
        m_AllianceShopType = type;
        RefreshAllianceShopItemList(type);
        switch (type)
        {
            case 1:
                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                break;
            case 2:
                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                break;
            case 3:
                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(true);
                yield return null;

                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(false);
                break;
            case 4:
                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabhui").gameObject.SetActive(true);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabliang").gameObject.SetActive(true);
                yield return null;

                transform.Find("AllianceShop/xbiaoqian/biaoqian1/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian2/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian3/xtabliang").gameObject.SetActive(false);
                transform.Find("AllianceShop/xbiaoqian/biaoqian4/xtabhui").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hides and destroys every cloned guild-shop cell, then empties the list.
    /// </summary>
    private void CloseAllianceShopItemList()
    {
        for (int i = 0; i < m_AllianceShopObjList.Count; i++)
        {
            m_AllianceShopObjList[i].gameObject.SetActive(false);
            GameObject.Destroy(m_AllianceShopObjList[i]);
        }
        m_AllianceShopObjList.Clear();
    }

    /// <summary>
    /// Same layout and handlers as RefreshShopItemList, using the guild data, saved guild scroll
    /// state and guild coins.
    /// </summary>
    private void RefreshAllianceShopItemList(int type)
    {
        CloseAllianceShopItemList();
        transform.Find("AllianceShop/sc/ScrollView").localPosition = m_AllianceShopScPos;
        transform.Find("AllianceShop/sc/ScrollView").GetComponent<UIPanel>().clipOffset = m_AllianceShopScOffset;
        GameObject go = transform.Find("AllianceShop/sc/ScrollView/diyi").gameObject;
        go.SetActive(false);
        float xdis = transform.Find("AllianceShop/sc/ScrollView/dier").localPosition.x - go.transform.localPosition.x;
        float ydis = transform.Find("AllianceShop/sc/ScrollView/2").localPosition.y - go.transform.localPosition.y;
        for (int i = 0; i < m_AllianceGoodsDataDict[type].Count; i++)
        {
            GameObject obj = GameObject.Instantiate(go) as GameObject;
            obj.transform.parent = go.transform.parent;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = go.transform.localPosition + new Vector3(i % 2 * xdis, i / 2 * ydis, 0f) + new Vector3((i % 2 != 0 ? 400 : -400), 0f, 0f);

            SetShopObj(obj, m_AllianceGoodsDataDict[type][i], i);
            obj.SetActive(true);

            UIEventListener.Get(obj.transform.Find("aniu").gameObject).onClick = delegate(GameObject __obj)
            {
                int Index = int.Parse(__obj.transform.parent.name);
                // Purchase needs enough guild coins; the popup is opened with ShopType.Guild.
                if (m_AllianceGoodsDataDict[m_AllianceShopType][Index].cost <= PlayerData.totalGuildCoin)
                {
                    UI_Shop2Popup.CreateShop2Popup(m_AllianceGoodsDataDict[m_AllianceShopType][Index].id,
                        m_AllianceGoodsDataDict[m_AllianceShopType][Index].name,
                        m_AllianceGoodsDataDict[m_AllianceShopType][Index].icon,
                        m_AllianceGoodsDataDict[m_AllianceShopType][Index].des,
                        m_AllianceGoodsDataDict[m_AllianceShopType][Index].cost,
                        m_AllianceGoodsDataDict[m_AllianceShopType][Index].buyLimitNumMax,
                        ShopType.Guild);
                }
                else
                {
                    UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("T_lianmengbi")));
                }
            };

            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int Index = int.Parse(__obj.name);
                UI_ItemTips.Create(ItemTips.createData(m_AllianceGoodsDataDict[m_AllianceShopType][Index].goodsType - 1, m_AllianceGoodsDataDict[m_AllianceShopType][Index].tmpid, m_AllianceGoodsDataDict[m_AllianceShopType][Index].cnt));
            };
            m_AllianceShopObjList.Add(obj);
        }
        createObjAnim(m_AllianceShopObjList);
    }


    /// <summary>
    /// Reloads the secret shop data, redraws its header, then its timer and refresh button, which
    /// also rebuilds the item grid.
    /// </summary>
    private void RefreshSecretShop()
    {
        createSecretShopData();
        InitSecretShopTop();
        InitSecretShopTime();
    }
    

    /// <summary>
    /// Takes a new snapshot of the secret shop and stores its refresh time as a local flag under
    /// the key SShop.
    /// </summary>
    private void createSecretShopData()
    {
        m_SecretShopData = UI_SecretShop.CreateData();
        GameLocalFlag.SetValue("SShop", "SShop", m_SecretShopData.refreshTime.ToString());
    }


    /// <summary>
    /// Shows the mother island's cash with its clamped bar and the role's diamonds.
    /// </summary>
    private void InitSecretShopTop()
    {
        long center_island_id = PlayerData.GetMotherIslandID();
        long cash = PlayerData.GetIslandCash(center_island_id);
        transform.Find("SecretShop/SecretShoptoubu/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
        transform.Find("SecretShop/SecretShoptoubu/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(cash <= PlayerData.GetCashMaxNum(center_island_id) ? (cash * 1.0f / PlayerData.GetCashMaxNum(center_island_id)) : 1, 1, 1);
        transform.Find("SecretShop/SecretShoptoubu/zuanshi/neir1ong1").GetComponent<UILabel>().text = "" + PlayerData.RoleInfo.diamond;

    }

    /// <summary>
    /// Shows the time to the next refresh, the refresh count and the refresh button state. The
    /// integer division by 10 drops any remainder before formatting.
    /// </summary>
    private void InitSecretShopTime()
    {
        int sec = TimeTools.GetSpanTime(m_SecretShopData.refreshTime) / 10;
        transform.Find("SecretShop/shuju/shuaxinshij/235959").GetComponent<UILabel>().text = UITool.ChangeSecToTime(sec);
        transform.Find("SecretShop/shuju/shuaxinshij/tishi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hasRefreshSecretShopTime"), m_SecretShopData.hasRefreshTime);
        // Fewer than 4 refreshes: the cost of the next one decides the button look. More than 0
        // shows the diamond price, and 0 or less shows the plain refresh button.
        if (m_SecretShopData.hasRefreshTime<4)
        {
            int refreshCost = GameLocalData.GetSecretShopRefreshCost(m_SecretShopData.hasRefreshTime + 1);
            if (refreshCost>0)
            {
                transform.Find("SecretShop/shuju/shuaxinshij/an/shuaxin2").gameObject.SetActive(false);
                transform.Find("SecretShop/shuju/shuaxinshij/an/zuan").gameObject.SetActive(true);
                transform.Find("SecretShop/shuju/shuaxinshij/an/zuan/zuanshi").GetComponent<UILabel>().text = GameLocalData.GetSecretShopRefreshCost(m_SecretShopData.hasRefreshTime + 1).ToString();
            }
            else
            {
                transform.Find("SecretShop/shuju/shuaxinshij/an/shuaxin2").gameObject.SetActive(true);
                transform.Find("SecretShop/shuju/shuaxinshij/an/zuan").gameObject.SetActive(false);
            }
        }
        else
        {
            // At 4 or more refreshes the plain button shows the localized refreshTimeOver text
            // instead of a price.
            transform.Find("SecretShop/shuju/shuaxinshij/an/shuaxin2").gameObject.SetActive(true);
            transform.Find("SecretShop/shuju/shuaxinshij/an/zuan").gameObject.SetActive(false);
            transform.Find("SecretShop/shuju/shuaxinshij/an/shuaxin2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("refreshTimeOver");
        }
        // The secret item grid is rebuilt on each call, so anything that refreshes the timer also
        // refreshes the items.
        RefreshSecretShopItemList();
    }

    private void CloseSecretShopItemList()
    {
        for (int i = 0; i < m_SecretShopObjList.Count; i++)
        {
            m_SecretShopObjList[i].SetActive(false);
            GameObject.Destroy(m_SecretShopObjList[i]);
        }
        m_SecretShopObjList.Clear();
    }

    /// <summary>
    /// Rebuilds the secret shop grid; no scroll state is restored, and spacing comes from markers 2
    /// (x) and 3 (y).
    /// </summary>
    private void RefreshSecretShopItemList()
    {
        CloseSecretShopItemList();
        GameObject go = transform.Find("SecretShop/sc/ScrollView/diyi").gameObject;
        go.SetActive(false);
        float xdis = transform.Find("SecretShop/sc/ScrollView/2").localPosition.x - go.transform.localPosition.x;
        float ydis = transform.Find("SecretShop/sc/ScrollView/3").localPosition.y - go.transform.localPosition.y;
        for (int i = 0; i < m_SecretShopData.secretShopItemList.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(go) as GameObject;
            obj.transform.parent = go.transform.parent;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = go.transform.localPosition + new Vector3(i % 2 * xdis, i / 2 * ydis, 0f) + new Vector3((i % 2 != 0 ? 400 : -400), 0f, 0f);

            SetSecretShopObj(obj, m_SecretShopData.secretShopItemList[i], i);
            obj.SetActive(true);
            m_SecretShopObjList.Add(obj);

            UIEventListener.Get(obj.transform.Find("zuan/aniu").gameObject).onClick = delegate(GameObject __obj)
            {
                // The buy button is two levels below the cell, at zuan/aniu, so the grandparent's
                // name is the item index.
                int Index = int.Parse(__obj.transform.parent.parent.name);
                TypedefDB typedefdb = GameLocalData.GetTypedefDBByID(m_SecretShopData.secretShopItemList[Index].valueType);
                // A confirmation popup shows the price as value count plus the localized currency
                // name; only confirming sends the purchase.
                UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, string.Format(GameLocalData.GetLocalText("buyuse1"), m_SecretShopData.secretShopItemList[Index].valueCnt + GameLocalData.GetLocalText(typedefdb.Name)), string.Empty,
                    delegate()
                    {
                        StartCoroutine(NetCmd.BuyShenmiShop(m_SecretShopData.secretShopItemList[Index].id, delegate()
                        {
                            // After the server confirms, the button's collider is enabled and the
                            // cell is redrawn in place.
                            __obj.GetComponent<BoxCollider>().enabled = true;
                            GameObject _obj = __obj.transform.parent.parent.gameObject;
                            // Lowering buyTimes from 1 to 0 makes SetSecretShopObj hide the price
                            // and show the bought marker.
                            m_SecretShopData.secretShopItemList[Index].buyTimes--;
                            SetSecretShopObj(_obj, m_SecretShopData.secretShopItemList[Index], Index);
                        }));
                    }));
            };

            UIEventListener.Get(obj).onClick = delegate(GameObject __obj)
            {
                int Index = int.Parse(__obj.name);
                UI_ItemTips.Create(ItemTips.createData(m_SecretShopData.secretShopItemList[Index].type - 1, m_SecretShopData.secretShopItemList[Index].tmpid, m_SecretShopData.secretShopItemList[Index].cnt));
            };
        }

        createObjAnim(m_SecretShopObjList);

    }

    /// <summary>
    /// Fills a secret shop cell, naming it by index as the click handlers expect.
    /// </summary>
    private void SetSecretShopObj(GameObject obj, SecretShopItemData data, int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("mingzi").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        obj.transform.Find("mingzi").GetComponent<UILabel>().text = data.name;
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("shuliang").GetComponent<UILabel>().text = data.cnt.ToString();

        // Only buyTimes exactly 1 shows the price with its currency icon; any other value,
        // including 0, shows the bought marker.
        if (data.buyTimes==1)
        {
            obj.transform.Find("yigoumai").gameObject.SetActive(false);
            obj.transform.Find("zuan").gameObject.SetActive(true);
            UITool.ChangeSprIcon(obj.transform.Find("zuan/zuan").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(data.valueType).icon);
            obj.transform.Find("zuan/zuans").GetComponent<UILabel>().text = data.valueCnt.ToString();
        }
        else
        {
            obj.transform.Find("zuan").gameObject.SetActive(false);
            obj.transform.Find("yigoumai").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Single entry point for the slide-in used by all three lists.
    /// </summary>
    private void createObjAnim(List<GameObject> objlist)
    {
       
            createAnim(objlist);
        
    }

    /// <summary>
    /// Each cell waits a delay set by its row, then moves 400 units back toward the grid, undoing
    /// the outward offset from layout.
    /// </summary>
    private void createAnim(List<GameObject> objlist)
    {
        for (int i = 0; i < objlist.Count; i++)
        {
            // The delay uses integer division before scaling, so cells 0 and 1 start at once,
            // cells 2 and 3 after 0.1 seconds, and cells 4 and 5 after 0.2. Even cells move by
            // +400 and odd by -400, over 0.3 seconds.
            iAction.AddAction(objlist[i], new ActionSequence(new ActionInterval(i / 2 * 0.1f), new ActionMoveBy(0.3f, new Vector3((i % 2 != 0 ? -400 : 400), 0f, 0f))));
        }
    }
}
