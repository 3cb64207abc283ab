/*
 * Shows a tabbed shop list of goods for the current type and keeps the resource totals on its top
 * bar up to date. CreateShopFrame loads the UI bundle, creates the view and calls Init. Init
 * measures the grid spacing from layout objects and has RefreshList rebuild the list. RefreshList
 * destroys the old entries and starts the createobjs coroutine, which clones up to 20 entries from
 * a hidden template and slides them in pair by pair. While the list scrolls, Update recycles these
 * clones by moving them to the next or previous goods index, kept in the shared
 * m_IndexMin..m_IndexMax window, and SetObj fills them in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class UI_Shop : MonoBehaviour
{
    /// <summary>
    /// Goods and resource data for the view; set by Init and updated in Update when player data
    /// changes.
    /// </summary>
    private ShopData m_Data;

    /// <summary>
    /// Selected tab, 1 to 3, used as the key into goodsDataDict.
    /// </summary>
    private int m_CurType;

    /// <summary>
    /// Column spacing between the two entries of a row, measured in Init.
    /// </summary>
    private float m_DeltaX;

    /// <summary>
    /// Row spacing, measured in Init; goods index i sits at row i / 2.
    /// </summary>
    private float m_DeltaY;

    /// <summary>
    /// Lowest goods index currently shown by a pooled entry; together with m_IndexMax it spans 20
    /// indices after RefreshList.
    /// </summary>
    private int m_IndexMin;

    private int m_IndexMax;

    /// <summary>
    /// Local position of the template entry, which is the slot of index 0.
    /// </summary>
    private Vector3 m_FirstPos;

    /// <summary>
    /// Pooled entry clones, at most 20, reused for different indices while scrolling.
    /// </summary>
    private List<GameObject> m_GoodObjList = new List<GameObject>();

    /// <summary>
    /// Thresholds one row before the first row and nine rows after it; with m_ScY added, Update
    /// uses them to decide when an entry leaves the window and gets recycled.
    /// </summary>
    private float m_MinY;

    private float m_MaxY;

    /// <summary>
    /// Starting local y of the scroll view; createobjs resets the view to it, and Update measures
    /// scrolling against it.
    /// </summary>
    private float m_ScY;

    /// <summary>
    /// The running createobjs coroutine, kept so that a tab switch can stop an unfinished build.
    /// </summary>
    private Coroutine m_CreateCoroutine;

    /// <summary>
    /// Builds fresh shop data and opens the shop on the given tab. callback2 runs after the bundle
    /// loads but before the view is created, and callback runs after Init.
    /// </summary>
    public static void CreateShopFrame(int type, Action callback = null, Action callback2 = null)
    {
        UI_Shop.CreateShop(ShopData.createData(), type, callback, callback2);
    }


    /// <summary>
    /// 创建商店界面
    /// </summary>
    private static void CreateShop(ShopData data, int type, Action callback = null, Action callback2 = null)
    {
        // Loading runs on the shared coroutine host because this view does not exist yet.
        CoroutineHost mono = CoroutineHost.GetCoroutineHost();
        List<string> loadBundleArr = new List<string>();
        loadBundleArr.Add(UIFactory.GetResPath<UI_Shop>());

        mono.StartCoroutine(ResourceMgr.LoadResBundle(loadBundleArr, () =>
        {
            if (callback2 != null)
            {
                callback2();
            }
            // Init follows creation directly, so the data and layout are in place before Update
            // reads them.
            UI_Shop uiInside = UIFactory.CreateGetUI<UI_Shop>();
            uiInside.Init(data, type);
            if (callback != null)
                callback();
        }));
    }

    void Awake()
    {
        // Keeps the "top" bar anchored to the screen.
        List<UIAnchor> compArr = new List<UIAnchor>();
        compArr.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(compArr, gameObject);

        UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = (obj) =>
        {
            UITool.ReturnLastUI();
        };

        // The tab listeners sit on ziyuandi2, the unselected look of each tab. Refresh hides it on
        // the selected tab, so only the other tabs respond. Each click rebuilds the list with the
        // spacing that Init stored.
        UIEventListener.Get(transform.Find("top/biaoqian1/ziyuandi2").gameObject, "m_bookmark").onClick = (obj) =>
        {
            m_CurType = 1;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };

        UIEventListener.Get(transform.Find("top/biaoqian2/ziyuandi2").gameObject, "m_bookmark").onClick = (obj) =>
        {
            m_CurType = 2;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };

        UIEventListener.Get(transform.Find("top/biaoqian3/ziyuandi2").gameObject, "m_bookmark").onClick = (obj) =>
        {
            m_CurType = 3;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };

        // These objects only mark layout: Init reads the positions of "dier" and "2" to measure
        // spacing. Their colliders are turned off so they take no clicks.
        transform.Find("sc1/ScrollView/dier").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/3").GetComponent<BoxCollider>().enabled = false;

        m_ScY = transform.Find("sc1/ScrollView").localPosition.y;

        // Left pivots make the x scale set in RefreshRes shrink each bar toward its left edge.
        transform.Find("top/ziyuan/diamond/ziyuan_di_jindutiao1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("top/ziyuan/qiti/ziyuan_di_jindutiao2").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("top/ziyuan/qiyou/ziyuan_di_jindutiao3").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        transform.Find("top/ziyuan/zijing/ziyuan_di_jindutiao4").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
    }

    void Start()
    {
    }

    void Update()
    {
        // Copies the main island's resource amounts and caps, plus diamonds, into m_Data, then
        // redraws the top bar.
        if (PlayerData.DataChange)
        {
            long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;
            m_Data.cash = PlayerData.GetIslandCash(id);
            m_Data.cashMax = PlayerData.GetCashMaxNum(id);
            m_Data.diamond = PlayerData.RoleInfo.diamond;
            m_Data.gas = PlayerData.GetIslandGas(id);
            m_Data.gasMax = PlayerData.GetGasMaxNum(id);
            m_Data.oil = PlayerData.GetIslandOil(id);
            m_Data.oilMax = PlayerData.GetOilMaxNum(id);
            m_Data.ore = PlayerData.GetIslandOre(id);
            m_Data.oreMax = PlayerData.GetOreMaxNum(id);
            RefreshRes(m_Data);
        }
        // Recycling: each entry's y plus the scroll view's current y is compared against
        // thresholds shifted by m_ScY, which measures the scroll relative to its starting
        // position.
        for (int i = 0; i < m_GoodObjList.Count; i++)
        {
            // An entry scrolled past the top threshold becomes the index after m_IndexMax, unless
            // the window already reaches the last goods item. Example: with m_IndexMax at 19 it
            // becomes index 20, at column 20 % 2 = 0 and row 10.
            if (m_GoodObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y > m_MinY + m_ScY)
            {
                if (m_IndexMax >= m_Data.goodsDataDict[m_CurType].Count - 1)
                {
                    continue;
                }
                m_IndexMin++;
                m_IndexMax++;
                // Index k is placed at column k % 2 and row k / 2 from m_FirstPos, the same grid
                // that createobjs uses once its slide-in ends.
                m_GoodObjList[i].transform.localPosition = m_FirstPos + new Vector3((m_IndexMax % 2 * m_DeltaX), (m_IndexMax / 2) * m_DeltaY, 0);
                // SetObj also renames the entry to its new index, which the click handlers parse.
                SetObj(m_GoodObjList[i], m_Data.goodsDataDict[m_CurType][m_IndexMax], m_IndexMax);
            }
            else if (m_GoodObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y < m_MaxY + m_ScY)
            {
                // An entry scrolled past the bottom threshold takes the index before m_IndexMin,
                // unless the window already starts at 0.
                if (m_IndexMin <= 0)
                {
                    continue;
                }
                m_IndexMin--;
                m_IndexMax--;
                m_GoodObjList[i].transform.localPosition = m_FirstPos + new Vector3((m_IndexMin % 2 * m_DeltaX), (m_IndexMin / 2) * m_DeltaY, 0);
                SetObj(m_GoodObjList[i], m_Data.goodsDataDict[m_CurType][m_IndexMin], m_IndexMin);
            }
        }
    }

    /// <summary>
    /// Order matters here. The template is hidden and the spacing measured before RefreshList runs.
    /// The spacing and thresholds are then stored for Update and the tab handlers.
    /// </summary>
    void Init(ShopData data, int type)
    {
        m_CurType = type;
        m_Data = data;
        RefreshRes(data);
        Refresh(m_CurType);

        GameObject obj = transform.Find("sc1/ScrollView/diyi").gameObject;
        // The template stays hidden; only its clones are shown.
        obj.SetActive(false);

        // Spacing is the offset of the layout markers from the template. For example, "dier" at x
        // 250 with the template at x -50 gives dx 300.
        float dx, dy;
        dx = transform.Find("sc1/ScrollView/dier").localPosition.x - obj.transform.localPosition.x;
        dy = transform.Find("sc1/ScrollView/2").localPosition.y - obj.transform.localPosition.y;

        RefreshList(data, type, obj, dx, dy);
        m_DeltaX = dx;
        m_DeltaY = dy;
        m_FirstPos = obj.transform.localPosition;
        m_MinY = obj.transform.localPosition.y - m_DeltaY;
        // The window covers ten rows (20 entries), so the bottom threshold lies nine rows past the
        // first row.
        m_MaxY = obj.transform.localPosition.y + 9 * m_DeltaY;
    }

    /// <summary>
    /// Writes the formatted amounts into the labels and scales each bar to amount / cap, clamped at
    /// 1. For example, 300 of 1200 gives 0.25, and 1500 of 1200 gives 1.
    /// </summary>
    void RefreshRes(ShopData data)
    {
        transform.Find("top/ziyuan/diamond/d_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.ore);
        transform.Find("top/ziyuan/qiti/qt_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.gas);
        transform.Find("top/ziyuan/qiyou/qy_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.oil);
        transform.Find("top/ziyuan/zijing/zj_neirong").GetComponent<UILabel>().text = UITool.ChangeNumToStr(data.cash);

        transform.Find("top/zuanshi/neir1ong1").GetComponent<UILabel>().text = data.diamond.ToString();

        transform.Find("top/ziyuan/diamond/ziyuan_di_jindutiao1").localScale = new Vector3(data.ore * 1.0f / data.oreMax > 1 ? 1 : data.ore * 1.0f / data.oreMax, 1, 1);
        transform.Find("top/ziyuan/qiti/ziyuan_di_jindutiao2").localScale = new Vector3(data.gas * 1.0f / data.gasMax > 1 ? 1 : data.gas * 1.0f / data.gasMax, 1, 1);
        transform.Find("top/ziyuan/qiyou/ziyuan_di_jindutiao3").localScale = new Vector3(data.oil * 1.0f / data.oilMax > 1 ? 1 : data.oil * 1.0f / data.oilMax, 1, 1);
        transform.Find("top/ziyuan/zijing/ziyuan_di_jindutiao4").localScale = new Vector3(data.cash * 1.0f / data.cashMax > 1 ? 1 : data.cash * 1.0f / data.cashMax, 1, 1);
    }

    /// <summary>
    /// Resets the scroll view to its start, then clones the template for the first goods of the
    /// current tab, up to 20 of them.
    /// </summary>
    IEnumerator createobjs(ShopData data, GameObject obj, float dx, float dy)
    {
        transform.Find("sc1/ScrollView").localPosition = new Vector3(transform.Find("sc1/ScrollView").localPosition.x, m_ScY, transform.Find("sc1/ScrollView").localPosition.z);
        transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().ResetPosition();
        // Only 20 clones are made; Update reuses them for later indices.
        for (int i = 0; i < data.goodsDataDict[m_CurType].Count && i < 20; i++)
        {
            GameObject _obj = Instantiate(obj) as GameObject;
            _obj.transform.parent = obj.transform.parent;
            _obj.transform.localScale = new Vector3(1, 1, 1);
            // Entries start 400 units outside their slot, the left column to the left and the
            // right column to the right, so each pair can slide in.
            float offect = i % 2 != 0 ? 400 : -400;
            _obj.transform.localPosition = obj.transform.localPosition + new Vector3(i % 2 * dx + offect, (i / 2) * dy, 0);
            _obj.SetActive(true);

            _obj.transform.Find("daoju1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
            m_GoodObjList.Add(_obj);
            // SetObj names the clone by its goods index. Both click handlers read that name, so
            // they follow the item after recycling.
            SetObj(_obj, data.goodsDataDict[m_CurType][i], i);

            UIEventListener.Get(_obj.transform.Find("aniu").gameObject).onClick = (__obj) =>
            {
                // The buy button's parent is the entry, so the parent's name is the goods index.
                // The popup opens only if diamonds cover one unit's cost; otherwise a hint about
                // the missing diamonds is shown.
                int index = int.Parse(__obj.transform.parent.name);
                if (m_Data.goodsDataDict[m_CurType][index].cost <= PlayerData.RoleInfo.diamond)
                {
                    UI_Shop2Popup.CreateShop2Popup(m_Data.goodsDataDict[m_CurType][index].id, m_Data.goodsDataDict[m_CurType][index].name,
                        m_Data.goodsDataDict[m_CurType][index].icon, m_Data.goodsDataDict[m_CurType][index].des, m_Data.goodsDataDict[m_CurType][index].cost, 
                        m_Data.goodsDataDict[m_CurType][index].buyLimitNumMax, ShopType.Nomall);
                }
                else
                {
                    UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("T_zuanshi")));
                }
            };

            UIEventListener.Get(_obj).onClick = (__obj) =>
            {
                // Clicking the entry itself shows item tips; goodsType is shifted down by one for
                // ItemTips.
                int index = int.Parse(__obj.name);
                UI_ItemTips.Create(ItemTips.createData(m_Data.goodsDataDict[m_CurType][index].goodsType - 1, m_Data.goodsDataDict[m_CurType][index].tmpid, m_Data.goodsDataDict[m_CurType][index].cnt));
            };

            // After each odd index, the row's two entries get 0.2 s Bezier moves into their slots.
            // Their control points lie 80 units (one fifth of the offset) past the slot on the
            // opposite side. The coroutine then waits 0.1 s before the next row.
            if (i % 2 == 1 && m_GoodObjList.Count >= 2 && i < m_GoodObjList.Count)
            {
                iAction.AddAction(m_GoodObjList[i].gameObject, new ActionBezierTo(0.2f, obj.transform.localPosition + new Vector3(i % 2 * dx + (-offect / 5), (i / 2) * dy, 0), obj.transform.localPosition + new Vector3(i % 2 * dx, (i / 2) * dy, 0)));
                iAction.AddAction(m_GoodObjList[i - 1].gameObject, new ActionBezierTo(0.2f, obj.transform.localPosition + new Vector3((i - 1) % 2 * dx + (offect / 5), ((i - 1) / 2) * dy, 0), obj.transform.localPosition + new Vector3((i - 1) % 2 * dx, ((i - 1) / 2) * dy, 0)));
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Destroys the current clones and restarts createobjs, stopping any unfinished run first so
    /// two builds never add to m_GoodObjList at once.
    /// </summary>
    void RefreshList(ShopData data, int type, GameObject obj, float dx, float dy)
    {
        for (int i = 0; i < m_GoodObjList.Count; i++)
        {
            Destroy(m_GoodObjList[i]);
        }
        m_GoodObjList.Clear();
        if (m_CreateCoroutine != null)
            StopCoroutine(m_CreateCoroutine);
        m_CreateCoroutine = StartCoroutine(createobjs(data, obj, dx, dy));
        // The index window starts at 0..19, matching the clones that createobjs makes.
        m_IndexMin = 0;
        m_IndexMax = 19;
    }

    /// <summary>
    /// Fills an entry from one goods item. The label "daoju11" shows "bought/limit" only when the
    /// buy limit is above 0.
    /// </summary>
    void SetObj(GameObject obj, GoodsData data, int index)
    {
        obj.name = index.ToString();
        obj.transform.Find("daoju1").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zuanshi").GetComponent<UILabel>().text = data.cost.ToString();
        obj.transform.Find("new").gameObject.SetActive(data.isNew);
        obj.transform.Find("hot").gameObject.SetActive(data.isHot);
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);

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
    /// Shows ziyuandi1 on the selected tab and ziyuandi2 on the others; any other value leaves the
    /// tabs unchanged.
    /// </summary>
    void Refresh(int type)
    {
        switch (type)
        {
            case 1:
                transform.Find("top/biaoqian1/ziyuandi1").gameObject.SetActive(true);
                transform.Find("top/biaoqian1/ziyuandi2").gameObject.SetActive(false);
                transform.Find("top/biaoqian2/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian2/ziyuandi2").gameObject.SetActive(true);
                transform.Find("top/biaoqian3/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian3/ziyuandi2").gameObject.SetActive(true);
                break;
            case 2:
                transform.Find("top/biaoqian1/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian1/ziyuandi2").gameObject.SetActive(true);
                transform.Find("top/biaoqian2/ziyuandi1").gameObject.SetActive(true);
                transform.Find("top/biaoqian2/ziyuandi2").gameObject.SetActive(false);
                transform.Find("top/biaoqian3/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian3/ziyuandi2").gameObject.SetActive(true);
                break;
            case 3:
                transform.Find("top/biaoqian1/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian1/ziyuandi2").gameObject.SetActive(true);
                transform.Find("top/biaoqian2/ziyuandi1").gameObject.SetActive(false);
                transform.Find("top/biaoqian2/ziyuandi2").gameObject.SetActive(true);
                transform.Find("top/biaoqian3/ziyuandi1").gameObject.SetActive(true);
                transform.Find("top/biaoqian3/ziyuandi2").gameObject.SetActive(false);
                break;
        }
    }
}
