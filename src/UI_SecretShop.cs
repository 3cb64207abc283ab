/*
 * Drives a secret shop panel. A static entry point loads the panel's asset, creates the panel and
 * feeds it a snapshot built from PlayerData and GameLocalData. Init stores that snapshot in
 * m_Data, draws the header (cash bar, diamonds, refresh countdown and remaining refreshes) and
 * lays out item cards from a hidden template in a two-column grid, animating them in pairs through
 * a coroutine. Each card's GameObject name is its index into m_Data.secretShopItemList, which the
 * click handlers parse to find their item. Update keeps header values in step with PlayerData, and
 * buying or refreshing goes through NetCmd coroutines whose success callbacks redraw what changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_SecretShop : MonoBehaviour
{
    /// <summary>
    /// Current snapshot, set by Init and patched in place by Update and the buy callback.
    /// </summary>
    private SecretShop m_Data;
    /// <summary>
    /// Frame counter that limits countdown label updates to every tenth frame.
    /// </summary>
    private long m_ticks;
    private float m_DeltaX;
    private float m_DeltaY;
    private int m_IndexMin;
    private int m_IndexMax;
    private Vector3 m_FirstPos;
    /// <summary>
    /// Vertical bounds of the card grid, set in Init from the template's Y and the row spacing.
    /// </summary>
    private float m_MinY;
    private float m_MaxY;
    /// <summary>
    /// The ScrollView's starting local Y, recorded in Awake so RefreshList can scroll back to it.
    /// </summary>
    private float m_ScY;
    /// <summary>
    /// Cards built by createobjs; RefreshList destroys and clears them before each rebuild.
    /// </summary>
    private List<GameObject> m_GoodObjList = new List<GameObject>();
    /// <summary>
    /// The running card-creation coroutine, kept so that a new build can stop an unfinished one.
    /// </summary>
    private Coroutine m_CreateCoroutine;

    /// <summary>
    /// Copies the main island's cash and cap, diamonds (cast to int), and refresh count and time,
    /// then builds one item per SSItemInfo entry: static fields come from GameLocalData by id,
    /// while price type, price amount and remaining buys come from the player's entry.
    /// </summary>
    public static SecretShop CreateData()
    {
        SecretShop data = new SecretShop();

        long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;

        data.cash = PlayerData.GetIslandCash(id);
        data.cashMax = PlayerData.GetCashMaxNum(id);
        data.diamond = (int)PlayerData.RoleInfo.diamond;
        data.hasRefreshTime = PlayerData.SSRefreshTimes;
        data.refreshTime = PlayerData.SSRefreshTime;
        for (int i = 0; i < PlayerData.SSItemInfo.Count; i++)
        {
            SecretShopItemData item = new SecretShopItemData();
            item.id = PlayerData.SSItemInfo[i].id;
            item.icon = GameLocalData.GetSecretShopItemIcon(PlayerData.SSItemInfo[i].id);
            item.desc = GameLocalData.GetSecretShopItemDesc(PlayerData.SSItemInfo[i].id);
            item.name = GameLocalData.GetSecretShopItemName(PlayerData.SSItemInfo[i].id);
            item.cnt = GameLocalData.GetSecretShopItemNum(PlayerData.SSItemInfo[i].id);
            item.tmpid = GameLocalData.GetSecretShopItemTID(PlayerData.SSItemInfo[i].id);
            item.type = GameLocalData.GetSecretShopItemType(PlayerData.SSItemInfo[i].id);
            item.valueCnt = PlayerData.SSItemInfo[i].moneyValue;
            item.valueType = PlayerData.SSItemInfo[i].moneyType;
            item.buyTimes = PlayerData.SSItemInfo[i].count;
            data.secretShopItemList.Add(item);
        }

        return data;
    }

    /// <summary>
    /// Static, so it runs through the shared CoroutineHost because no panel exists yet; the panel
    /// is created only after its resource bundle finishes loading.
    /// </summary>
    public static void CreateFrame(Action callback = null, Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetlist = new List<string>();

        string path = UIFactory.GetResPath<UI_SecretShop>();
        assetlist.Add(path);

        host.StartCoroutine(ResourceMgr.LoadResBundle(assetlist, () =>
        {
            // callback2 runs before the panel is created, and callback runs after Init has filled
            // it.
            if (null != callback2)
                callback2();

            UI_SecretShop ins = UIFactory.CreateGetUI<UI_SecretShop>(null, false);
            ins.Init(CreateData());

            if (null != callback)
                callback();
        }, true));
    }

    private void Awake()
    {
        List<UIAnchor> anchorList = new List<UIAnchor>();
        anchorList.Add(transform.Find("ding").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(anchorList, gameObject, null, true);

        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = (obj) =>
        {
            UITool.ReturnLastUI(null);
        };

        UIEventListener.Get(transform.Find("shuju/shuaxinshij/an/di1").gameObject).onClick = (obj) =>
        {
            // The cost of the next refresh (count + 1) is checked before the count limit, so a
            // player short of diamonds gets the shortage message even after all 4 refreshes are
            // used. On success the whole snapshot is rebuilt and re-laid out.
            if (GameLocalData.GetSecretShopRefreshCost(m_Data.hasRefreshTime+1) <= m_Data.diamond)
            {
                if (m_Data.hasRefreshTime < 4)
                {
                    StartCoroutine(NetCmd.RefreshShenmiShop_ByRole(() =>
                        {
                            Init(CreateData());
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
        // A left pivot makes the x-scale set in Resfresh grow the bar from its left edge.
        transform.Find("ding/zijing/ziyuan_di_jindutiao4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        // list1 and list2 serve only as spacing references in Init; their colliders are disabled
        // so they take no clicks.
        transform.Find("sc1/ScrollView/list1").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/list2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/list7").GetComponent<BoxCollider>().enabled = false;
        m_ScY = transform.Find("sc1/ScrollView").localPosition.y;
    }

    void Start()
    {

    }

    void Update()
    {
        // Only header values are copied here; the item list changes through Init or the buy
        // callback.
        if (PlayerData.DataChange)
        {
            long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;

            m_Data.cash = PlayerData.GetIslandCash(id);
            m_Data.cashMax = PlayerData.GetCashMaxNum(id);
            m_Data.diamond = (int)PlayerData.RoleInfo.diamond;
            m_Data.hasRefreshTime = PlayerData.SSRefreshTimes;
            m_Data.refreshTime = PlayerData.SSRefreshTime;

            Resfresh(m_Data);
        }
        // Recomputes the countdown with the same formula as Resfresh.
        if (m_ticks % 10 == 0)
        {
            int t = TimeTools.GetSpanTime(m_Data.refreshTime) / 10;
            transform.Find("shuju/shuaxinshij/235959").GetComponent<UILabel>().text = UITool.ChangeSecToTime(t);
        }
        m_ticks ++;
    }

    public void Init(SecretShop data)
    {
        m_Data = data;
        // m_Data must be set before Resfresh and the card handlers use it.
        Resfresh(data);
        GameObject refObj = transform.Find("sc1/ScrollView/list").gameObject;
        refObj.SetActive(false);
        // Column spacing comes from list1's X offset from the template, and row spacing from
        // list2's Y offset.
        float dx = transform.Find("sc1/ScrollView/list1").localPosition.x - refObj.transform.localPosition.x;
        float dy = transform.Find("sc1/ScrollView/list2").localPosition.y - refObj.transform.localPosition.y;
        RefreshList(data, refObj, dx, dy);

        m_DeltaX = dx;
        m_DeltaY = dy;
        m_FirstPos = refObj.transform.localPosition;
        m_MinY = refObj.transform.localPosition.y - m_DeltaY;
        // createobjs caps the grid at 20 cards, which is 10 rows, so the last row index is 9.
        m_MaxY = refObj.transform.localPosition.y + 9 * m_DeltaY;
        // Stores the refresh time shown in this view as a string under the "SShop" key.
        GameLocalFlag.SetValue("SShop", "SShop", data.refreshTime.ToString());
    }

    private void Resfresh(SecretShop data)
    {
        transform.Find("ding/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.cash);

        // The bar is clamped to full when cash exceeds the cap; otherwise it scales by the ratio,
        // so 500 of 2000 gives 0.25.
        if (data.cash > data.cashMax)
        {
            transform.Find("ding/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.Find("ding/zijing/ziyuan_di_jindutiao4").localScale = new Vector3((float)data.cash / (float)data.cashMax, 1f, 1f);
        }
        transform.Find("ding/zuanshi/neir1ong1").GetComponent<UILabel>().text = data.diamond.ToString();
        int t = TimeTools.GetSpanTime(data.refreshTime) / 10;
        transform.Find("shuju/shuaxinshij/235959").GetComponent<UILabel>().text = UITool.ChangeSecToTime(t);

        transform.Find("shuju/shuaxinshij/tishi").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("hasRefreshSecretShopTime"), data.hasRefreshTime);
        // Under 4 refreshes the button shows the diamond cost of the next one; at 4 or more it
        // shows the exhausted text instead.
        if (data.hasRefreshTime < 4)
        {
            transform.Find("shuju/shuaxinshij/an/shuaxin2").gameObject.SetActive(false);
            transform.Find("shuju/shuaxinshij/an/shuaxin1").gameObject.SetActive(true);
            transform.Find("shuju/shuaxinshij/an/zuanshi").gameObject.SetActive(true);
            transform.Find("shuju/shuaxinshij/an/zuan").gameObject.SetActive(true);
            transform.Find("shuju/shuaxinshij/an/zuanshi").GetComponent<UILabel>().text = GameLocalData.GetSecretShopRefreshCost(data.hasRefreshTime+1).ToString();
        }
        else
        {
            transform.Find("shuju/shuaxinshij/an/shuaxin2").gameObject.SetActive(true);
            transform.Find("shuju/shuaxinshij/an/shuaxin1").gameObject.SetActive(false);
            transform.Find("shuju/shuaxinshij/an/zuanshi").gameObject.SetActive(false);
            transform.Find("shuju/shuaxinshij/an/zuan").gameObject.SetActive(false);
            transform.Find("shuju/shuaxinshij/an/shuaxin2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("refreshTimeOver");
        }
    }

    private IEnumerator createobjs(SecretShop data, GameObject obj, float dx, float dy)
    {
        // At most 20 cards are built, even when the list is longer.
        for (int i = 0; i < data.secretShopItemList.Count && i < 20; i++)
        {
            // Even indexes start 400 to the left and odd ones 400 to the right of their grid
            // column, then slide in.
            float offect = i % 2 == 0 ? -400 : 400;
            GameObject _obj = Instantiate(obj) as GameObject;
            _obj.transform.parent = obj.transform.parent;
            _obj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Column is i % 2 and row is i / 2; for example, i = 3 starts at (dx + 400, dy)
            // relative to the template.
            _obj.transform.localPosition = obj.transform.localPosition + new Vector3((i % 2) * dx + offect, (i /2) * dy, 0f);
            _obj.SetActive(true);
            m_GoodObjList.Add(_obj);

            SetObj(_obj, data.secretShopItemList[i], i);

            UIEventListener.Get(_obj.transform.Find("anniu11").gameObject).onClick = (__obj) =>
            {
                // The parent card's name is its list index, set by SetObj.
                int index = int.Parse(__obj.transform.parent.name);
                StartCoroutine(NetCmd.BuyShenmiShop(m_Data.secretShopItemList[index].id, 
                    () =>
                {
                        GameObject _OBJ = __obj.transform.parent.gameObject;
                        // buyTimes falls to 0 after a purchase, so SetObj switches the card to its
                        // sold-out state.
                        m_Data.secretShopItemList[index].buyTimes--;
                        SetObj(_OBJ, m_Data.secretShopItemList[index], index);
                    }));
            };

            UIEventListener.Get(_obj).onClick = (__obj) =>
            {
                int index = int.Parse(__obj.name);
                // The item's type is passed to the tips view less one.
                UI_ItemTips.Create(ItemTips.createData(m_Data.secretShopItemList[index].type-1, m_Data.secretShopItemList[index].tmpid, m_Data.secretShopItemList[index].cnt));
            };

            // Once a pair is complete, both cards slide to their columns along a curve whose
            // control point is a fifth of the offset on the opposite side. For i = 3 that is dx −
            // 80, and for i = 2 it is 80. After each pair the coroutine waits 0.1 s.
            if (i % 2 == 1 && m_GoodObjList.Count >= 2)
            {
                iAction.AddAction(m_GoodObjList[i].gameObject, new ActionBezierTo(0.2f, obj.transform.localPosition + new Vector3((i % 2) * dx + (-offect/5f), (i / 2) * dy, 0f), obj.transform.localPosition + new Vector3((i % 2) * dx, (i / 2) * dy, 0f)));
                iAction.AddAction(m_GoodObjList[i-1].gameObject, new ActionBezierTo(0.2f, obj.transform.localPosition + new Vector3((i - 1) % 2 * dx + (offect/5f), (i - 1) / 2 * dy, 0f), obj.transform.localPosition + new Vector3((i - 1) % 2 * dx, (i - 1) / 2 * dy, 0f)));
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    private void RefreshList(SecretShop data, GameObject obj, float dx, float dy)
    {
        // Old cards are destroyed before the scroll view is reset and a new build starts.
        for (int i = 0; i < m_GoodObjList.Count; i++)
        {
            Destroy(m_GoodObjList[i]);
        }
        m_GoodObjList.Clear();
        transform.Find("sc1/ScrollView").localPosition = new Vector3(transform.Find("sc1/ScrollView").localPosition.x, m_ScY, transform.Find("sc1/ScrollView").localPosition.z);
        transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        // Stopping the previous build keeps two coroutines from adding cards to m_GoodObjList at
        // once.
        if (m_CreateCoroutine != null)
        {
            StopCoroutine(m_CreateCoroutine);
        }
        m_CreateCoroutine = StartCoroutine(createobjs(data, obj, dx, dy));
        // These indexes cover the 20 card slots that createobjs can build.
        m_IndexMin = 0;
        m_IndexMax = 19;
    }

    private void SetObj(GameObject obj, SecretShopItemData data, int index)
    {
        // The index is written into the name so the click handlers can find this card's item.
        obj.name = index.ToString();
        obj.transform.Find("mingzi").GetComponent<UILabel>().text = data.name;
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        obj.transform.Find("shuliang").GetComponent<UILabel>().text = data.cnt.ToString();
        // Only a buyTimes of exactly 1 shows the price and buy button; any other value shows the
        // sold-out parts.
        if (data.buyTimes == 1)
        {
            obj.transform.Find("anniu112").gameObject.SetActive(false);
            obj.transform.Find("shouqing").gameObject.SetActive(false);
            obj.transform.Find("zuanshi").gameObject.SetActive(true);
            obj.transform.Find("zuans").gameObject.SetActive(true);
            obj.transform.Find("anniu11").gameObject.SetActive(true);
            UITool.ChangeSprIcon(obj.transform.Find("zuanshi").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(data.valueType).icon);
            obj.transform.Find("zuans").GetComponent<UILabel>().text = data.valueCnt.ToString();
        }
        else
        {
            obj.transform.Find("anniu112").gameObject.SetActive(true);
            obj.transform.Find("shouqing").gameObject.SetActive(true);
            obj.transform.Find("zuanshi").gameObject.SetActive(false);
            obj.transform.Find("zuans").gameObject.SetActive(false);
            obj.transform.Find("anniu11").gameObject.SetActive(false);
        }
    }
}
