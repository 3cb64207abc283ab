/*
 * Builds the alliance shop screen. CreateShopFrame turns the store table rows into GoodsData lists
 * grouped by their Tab value, loads the UI bundle, and then Init shows the coin total and fills a
 * two-column scroll list for one tab. The list is a pool of at most 20 clones of a hidden template
 * item. createobjs spawns the clones with a paired slide-in, and Update moves a clone that scrolls
 * past a threshold to the next or previous goods index. Tab buttons change m_CurType and rebuild
 * the pool through RefreshList. Each clone's name holds its goods index, so click handlers can
 * find the entry it shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_AllianceShop : MonoBehaviour {

    private AllianceShopData m_Data;
    /// <summary>
    /// Tab key into m_Data.goodsDataDict for the list being shown; it is set by Init and by the tab
    /// buttons.
    /// </summary>
    private int m_CurType;
    /// <summary>
    /// Pooled item clones, at most 20; RefreshList destroys and refills them.
    /// </summary>
    private List<GameObject> m_GoodObjList;
    /// <summary>
    /// Column and row spacing measured in Init. Index n sits at m_FirstPos + (n % 2 * m_DeltaX, n /
    /// 2 * m_DeltaY), so n = 5 gives column 1, row 2: (m_DeltaX, 2 * m_DeltaY).
    /// </summary>
    private float m_DeltaX;
    private float m_DeltaY;
    /// <summary>
    /// Lowest and highest goods index bound to a pooled clone. Update always moves both by one
    /// together, so the window keeps the width RefreshList gave it.
    /// </summary>
    private int m_IndexMin = 0;
    private int m_IndexMax = 0;
    private Vector3 m_FirstPos;
    /// <summary>
    /// Recycling thresholds. m_MinY is one row step before the first slot and m_MaxY is nine row
    /// steps after it; both are compared with m_ScY added.
    /// </summary>
    private float m_MinY;
    private float m_MaxY;
    /// <summary>
    /// Starting local y of the scroll view, captured in Awake and restored before each refill.
    /// </summary>
    private float m_ScY;

    public UI_AllianceShop() {
        m_GoodObjList = new List<GameObject>();
    }

    /// <summary>
    /// Loops over the store rows. A Tab value not yet in the dictionary gets a new list, so items
    /// within a tab keep their row order.
    /// </summary>
    public static void CreateShopFrame(int type) {
        AllianceShopData data = new AllianceShopData();
        long instaceId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        data.GuildCoin = PlayerData.totalGuildCoin;
        List<AffiliateStoreDB> dbList = GameLocalData.GetAllianceShopDB();
        for (int i = 0; i < dbList.Count; ++i) {
            GoodsData sdata = new GoodsData();
            sdata.id = dbList[i].Id;
            sdata.icon = GameLocalData.GetShopItemIcon(dbList[i].Id);
            sdata.name = dbList[i].Name;
            sdata.cost = dbList[i].Price;
            sdata.des = GameLocalData.GetLocalText(dbList[i].Desc);
            sdata.buyLimitNum = PlayerData.GetBuyCntlianmeng(dbList[i].Id);
            sdata.buyLimitNumMax = dbList[i].Times;
            sdata.isHot = dbList[i].Label == 2;
            sdata.isNew = dbList[i].Label == 1;
            sdata.type = dbList[i].Tab;
            if (!data.goodsDataDict.ContainsKey(sdata.type)) {
                data.goodsDataDict.Add(sdata.type, new List<GoodsData>());
            }
            data.goodsDataDict[sdata.type].Add(sdata);
        }
        CreateShop(data, type);
    }
    /// <summary>
    /// Uses the shared coroutine host because the panel does not exist until the bundle loads. The
    /// callback creates the panel and hands it the prepared data through Init.
    /// </summary>
    private static void CreateShop(AllianceShopData data, int type) {
        CoroutineHost b = CoroutineHost.GetCoroutineHost();
        List<string> mm = new List<string>();
        mm.Add(UIFactory.GetResPath<UI_AllianceShop>());
        b.StartCoroutine(ResourceMgr.LoadResBundle(mm, () => {
            UI_AllianceShop ui = UIFactory.CreateGetUI<UI_AllianceShop>();
            ui.Init(data,type);
        }, true));
    }

    /// <summary>
    /// Wires the back button and three tab buttons. It also turns off the colliders of the
    /// reference items "dier", "2" and "3", which Init reads only to measure spacing.
    /// </summary>
    void Awake() {
        List<UIAnchor> AnchorTopList = new List<UIAnchor>();
        AnchorTopList.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(AnchorTopList, gameObject);
        UIEventListener.Get(transform.Find("fanhui/fanhui").gameObject).onClick = delegate(GameObject obj) {
            UITool.ReturnLastUI(null);
            UIFactory.DestroyUI<UI_AllianceShop>();
        };
        // Reuses the measured m_DeltaX and m_DeltaY, so this handler depends on Init having stored
        // them.
        UIEventListener.Get(transform.Find("top/biaoqian1/ziyuandi2").gameObject, "m_bookmark").onClick = delegate(GameObject obj) {
            m_CurType = 1;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };
        UIEventListener.Get(transform.Find("top/biaoqian2/ziyuandi2").gameObject, "m_bookmark").onClick = delegate(GameObject obj) {
            m_CurType = 2;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };

        UIEventListener.Get(transform.Find("top/biaoqian3/ziyuandi2").gameObject, "m_bookmark").onClick = delegate(GameObject obj) {
            m_CurType = 3;
            Refresh(m_CurType);
            RefreshList(m_Data, m_CurType, transform.Find("sc1/ScrollView/diyi").gameObject, m_DeltaX, m_DeltaY);
        };

        transform.Find("sc1/ScrollView/dier").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("sc1/ScrollView/3").GetComponent<BoxCollider>().enabled = false;
        m_ScY = transform.Find("sc1/ScrollView").localPosition.y;
    }

    void Start() {

    }

    void Update() {
        if (PlayerData.DataChange) {
            long instancdId = PlayerData.IslandList[PlayerData.MainLandIndex].id;
            m_Data.GuildCoin = PlayerData.totalGuildCoin;
            RefreshRes(m_Data);
        }
        // Adds the scroll view's current y to each clone's y to get its on-screen position, then
        // checks it against the thresholds shifted by m_ScY. A clone past m_MinY moves to the slot
        // after m_IndexMax, and a clone past m_MaxY moves to the slot before m_IndexMin. Each
        // clone shifts at most one index per frame.
        for (int i = 0; i < m_GoodObjList.Count; ++i) {
            if (m_GoodObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y > m_MinY + m_ScY) {
                // Stops at the last entry. With fewer than 20 entries nothing moves forward: for 7
                // entries, m_IndexMax is 19 and 19 >= 6.
                if (m_IndexMax >= m_Data.goodsDataDict[m_CurType].Count-1) {
                    continue;
                }
                m_IndexMin++;
                m_IndexMax++;
                // Uses the incremented index. For example, 19 becomes 20, which is column 0, row
                // 10.
                m_GoodObjList[i].transform.localPosition = m_FirstPos + new Vector3(m_IndexMax % 2 * m_DeltaX, m_IndexMax / 2 * m_DeltaY, 0);
                SetObj(m_GoodObjList[i],m_Data.goodsDataDict[m_CurType][m_IndexMax],m_IndexMax);
            } else if (m_GoodObjList[i].transform.localPosition.y + transform.Find("sc1/ScrollView").localPosition.y < m_MaxY + m_ScY) {
                if (m_IndexMin <= 0) {
                    continue;
                }
                m_IndexMin--;
                m_IndexMax--;
                m_GoodObjList[i].transform.localPosition = m_FirstPos + new Vector3(m_IndexMin % 2 * m_DeltaX, m_IndexMin / 2 * m_DeltaY, 0);
                SetObj(m_GoodObjList[i], m_Data.goodsDataDict[m_CurType][m_IndexMin],m_IndexMin);
            }
        }
    }

    /// <summary>
    /// m_Data must be set before RefreshRes, because RefreshRes reads the field and not its
    /// argument.
    /// </summary>
    void Init(AllianceShopData data,int type) {
        m_CurType = type;
        Refresh(m_CurType);
        m_Data = data;
        RefreshRes(data);
        GameObject demoObj = transform.Find("sc1/ScrollView/diyi").gameObject;
        demoObj.SetActive(false);

        // dx is the offset from the template to "dier" (the next column); dy is the offset to "2"
        // (the next row).
        float dx = transform.Find("sc1/ScrollView/dier").localPosition.x - demoObj.transform.localPosition.x;
        float dy = transform.Find("sc1/ScrollView/2").localPosition.y - demoObj.transform.localPosition.y;
        // Passes the local dx and dy because m_DeltaX and m_DeltaY are assigned only after this
        // call.
        RefreshList(data, type, demoObj, dx, dy);
        m_DeltaX = dx;
        m_DeltaY = dy;
        m_FirstPos = demoObj.transform.localPosition;
        m_MinY = demoObj.transform.localPosition.y - m_DeltaY;
        m_MaxY = demoObj.transform.localPosition.y + 9 * m_DeltaY;
    }

    private void RefreshRes(AllianceShopData data) {
        transform.Find("lmb/neir1ong1").GetComponent<UILabel>().text = m_Data.GuildCoin.ToString();
    }
    /// <summary>
    /// Puts the scroll view back to m_ScY and clears its clip offset so the new clones line up with
    /// the top of the list.
    /// </summary>
    IEnumerator createobjs(AllianceShopData data, GameObject obj, float dx, float dy) {
        transform.Find("sc1/ScrollView").localPosition = new Vector3(transform.Find("sc1/ScrollView").localPosition.x, m_ScY, transform.Find("sc1/ScrollView").localPosition.z);
        transform.Find("sc1/ScrollView").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        transform.Find("sc1/ScrollView").GetComponent<UIScrollView>().ResetPosition();
        // Creates no more than 20 clones, even when the tab has more entries.
        for (int i = 0; i < data.goodsDataDict[m_CurType].Count && i < 20; ++i) {
            GameObject _obj = Instantiate(obj) as GameObject;
            _obj.transform.parent = obj.transform.parent;
            _obj.transform.localScale = new Vector3(1, 1, 1);
            // Even indices start 400 units to one side on x and odd indices 400 units to the other
            // side, before they animate to their slots.
            float offect = i % 2 != 0 ? 400 : -400;
            _obj.transform.localPosition = obj.transform.localPosition + new Vector3(i % 2 * dx + offect, i / 2 * dy, 0);
            _obj.SetActive(true);
            _obj.transform.Find("daoju1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
            m_GoodObjList.Add(_obj);
            SetObj(_obj, data.goodsDataDict[m_CurType][i],i);
            UIEventListener.Get(_obj.transform.Find("aniu").gameObject).onClick = delegate(GameObject __obj) {
                // Reads the index from the parent's name, which SetObj sets to the bound goods
                // index. After recycling, the handler therefore opens the entry now shown.
                int index = int.Parse(__obj.transform.parent.name);
                // Checks against the live PlayerData.totalGuildCoin, not m_Data.GuildCoin.
                if (m_Data.goodsDataDict[m_CurType][index].cost <= PlayerData.totalGuildCoin) {
                    UI_Shop2Popup.CreateShop2Popup(
                        m_Data.goodsDataDict[m_CurType][index].id,
                        m_Data.goodsDataDict[m_CurType][index].name,
                        m_Data.goodsDataDict[m_CurType][index].icon,
                        m_Data.goodsDataDict[m_CurType][index].des,
                        m_Data.goodsDataDict[m_CurType][index].cost,
                        m_Data.goodsDataDict[m_CurType][index].buyLimitNumMax,
                        ShopType.Guild
                    );
                } else {
                    UI_Tips.MessageHint(gameObject, string.Format(GameLocalData.GetLocalText("Lack"), GameLocalData.GetLocalText("T_lianmengbi")));
                }
            };
            UIEventListener.Get(_obj).onClick = delegate(GameObject __obj) {
                int index = int.Parse(__obj.name);
                UI_CaptianSkillDetail.Create( 
                    m_Data.goodsDataDict[m_CurType][index].name,
                    string.Empty,
                    m_Data.goodsDataDict[m_CurType][index].des );
            };
            // After each odd index, animates the pair for 0.2 s. Each clone's middle point sits 80
            // units (400 / 5) from its slot, opposite its starting offset, and the loop waits 0.1
            // s between rows.
            if (i % 2 == 1 && m_GoodObjList.Count >= 2 && i < m_GoodObjList.Count) {
                iAction.AddAction(m_GoodObjList[i].gameObject, new ActionBezierTo(.2f,
                    obj.transform.localPosition + new Vector3(i % 2 * dx + -offect / 5, i / 2 * dy, 0),
                    obj.transform.localPosition + new Vector3(i % 2 * dx, i / 2 * dy, 0)));
                iAction.AddAction(m_GoodObjList[i - 1].gameObject, new ActionBezierTo(.2f,
                   obj.transform.localPosition + new Vector3((i - 1) % 2 * dx + offect / 5, (i - 1) / 2 * dy, 0),
                   obj.transform.localPosition + new Vector3((i - 1) % 2 * dx, (i - 1) / 2 * dy, 0)));
                yield return new WaitForSeconds(.1f);
            }
        }
    }
    private void RefreshList(AllianceShopData data, int type, GameObject obj, float dx, float dy) {
        // Stops the old fill first so an unfinished coroutine cannot add clones to the list after
        // it is cleared.
        StopAllCoroutines();
        for (int i = 0; i < m_GoodObjList.Count; ++i) {
            Destroy(m_GoodObjList[i]);
        }
        m_GoodObjList.Clear();
        StartCoroutine(createobjs(data, obj, dx, dy));
        // Resets the window to 0..19 whatever the entry count is.
        m_IndexMin = 0;
        m_IndexMax = 19;
    }

    /// <summary>
    /// Renames the clone to its index for the click handlers. The limit label shows
    /// buyLimitNum/buyLimitNumMax, for example "2/5", only when buyLimitNumMax &gt; 0.
    /// </summary>
    private void SetObj(GameObject obj, GoodsData data,int index) {
        obj.name = index.ToString();
        obj.transform.Find("daoju1").GetComponent<UILabel>().text = data.name;
        obj.transform.Find("zuanshi").GetComponent<UILabel>().text = data.cost.ToString();
        obj.transform.Find("new").gameObject.SetActive(data.isNew);
        obj.transform.Find("hot").gameObject.SetActive(data.isHot);
        UITool.ChangeSprIcon(obj.transform.Find("tu").GetComponent<UISprite>(), data.icon);
        if (data.buyLimitNumMax > 0) {
            obj.transform.Find("daoju11").gameObject.SetActive(true);
            obj.transform.Find("daoju11").GetComponent<UILabel>().text = data.buyLimitNum + "/" + data.buyLimitNumMax;
        } else {
            obj.transform.Find("daoju11").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows ziyuandi1 on the selected tab and hides that tab's ziyuandi2, which carries the click
    /// listener. Values other than 1–3 leave the tabs unchanged.
    /// </summary>
    private void Refresh(int type) {
        switch (type) {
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
