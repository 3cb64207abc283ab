/*
 * Shows the storage screen for the player's main island: CreateStorage loads the UI bundle, then
 * CreateData copies resource counts, caps, storage use and item lists from PlayerData into a
 * StorageData snapshot that Init hands to the refresh methods. Two tabs switch between a bag grid
 * of props and a storage panel of MainType 2 materials, with a resource header above both. Update
 * rebuilds the snapshot whenever PlayerData.DataChange is set, and it recycles a pool of at most
 * 28 bag tiles as the bag scroll view moves. The tile spacing measured in Awake must exist before
 * RefreshBag places any tile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Storage : MonoBehaviour
{
    /// <summary>
    /// Snapshot currently on screen; it stays null until Init, so Update does nothing before then,
    /// and tile click handlers read it at click time.
    /// </summary>
    StorageData m_Data;
    /// <summary>
    /// Reads everything from the island at PlayerData.MainLandIndex. The type argument only records
    /// the selected tab (0 is the bag and any other value is storage, as _RefreshButton uses it)
    /// and filters nothing here.
    /// </summary>
    public static StorageData CreateData(int type = 0)
    {
        StorageData data = new StorageData();
        data.type = type;
        long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        
        data.storageMax = PlayerData.GetStorageAll(id);
        
        data.oreCnt = PlayerData.GetIslandOre(id);
        data.oreMaxCnt = PlayerData.GetOreMaxNum(id);
        
        data.gasCnt = PlayerData.GetIslandGas(id);
        data.gasMaxCnt = PlayerData.GetGasMaxNum(id);
        
        data.oilCnt = PlayerData.GetIslandOil(id);
        data.oilMaxCnt = PlayerData.GetOilMaxNum(id);
        
        data.cashCnt = PlayerData.GetIslandCash(id);
        data.cashMaxCnt = PlayerData.GetCashMaxNum(id);
        
        data.diamondCnt = PlayerData.RoleInfo.diamond;

        // Storage use is held as two counts that RefreshStorage adds together for the used/max
        // label; only space2 is also shown on its own.
        data.space1 = PlayerData.GetStorage(id, 1);
        data.space2 = PlayerData.GetStorage(id, 2);
        
        // Sorts the shared PlayerData list in place, so later readers of StorageInfoDic also see
        // the new order. The loop then groups entries by item MainType: 1 goes to dic1, 2 goes to
        // dic2, and any other type is skipped.
        PlayerData.StorageInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id].Sort(PlayerData.SortStorageInfo);
        List<StorageInfo> list2 = PlayerData.StorageInfoDic[PlayerData.IslandList[PlayerData.MainLandIndex].id];
        for (int i = 0; i < list2.Count; i++)
        {
            ItemDB db = GameLocalData.GetItemDBByID(list2[i].templateId);
            if(db.MainType == 1)
            {
                if (!data.dic1.ContainsKey(db.Id))
                {
                    data.dic1.Add(db.Id, list2[i].count);
                }
                else
                {
                    // A template id seen twice is logged and its counts are summed, so entries of
                    // 5 and 3 give 8.
                    Debug.LogError("背包重复物品 item id: " + db.Id+" cnt: "+list2[i].count);
                    data.dic1[db.Id] = data.dic1[db.Id] + list2[i].count;
                }
            }else if (db.MainType == 2)
            {
                if (!data.dic2.ContainsKey(db.Id))
                {
                    data.dic2.Add(db.Id, list2[i].count);
                }
                else
                {
                    Debug.LogError("背包重复物品 item id: " + db.Id + " cnt: " + list2[i].count);
                    data.dic2[db.Id] = data.dic2[db.Id] + list2[i].count;
                }
            }
        }
        // Each ItemList entry becomes one PropData in the same order; its list index is what bag
        // tiles use as their name and lookup key.
        for (int i = 0; i < PlayerData.ItemList.Count; i++)
        {
            ItemDB db = GameLocalData.GetItemDBByID(PlayerData.ItemList[i].templateId);
            PropData d = new PropData();
            d.id = PlayerData.ItemList[i].itemId;
            d.icon = db.Icon1;
            d.cnt = PlayerData.ItemList[i].count;
            d.useType = db.UseAble;
            d.name = GameLocalData.GetLocalText(db.Name);
            data.propList.Add(d);
        }
        return data;
    }
    /// <summary>
    /// The work runs only in the bundle-load callback: callback2 runs before the snapshot and UI
    /// exist, callback runs after Init, and the screen always opens on tab 0.
    /// </summary>
    public static void CreateStorage(Action callback = null, Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> resPack = new List<string>();
        resPack.Add(UIFactory.GetResPath<UI_Storage>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resPack, new LoadAssetBundle_Callback(
            delegate ()
            {
                if (callback2 != null)
                    callback2();
                StorageData data = CreateData();
                UI_Storage script = UIFactory.CreateGetUI<UI_Storage>();
                script.Init(data);
                if (callback != null)
                    callback();
            })));
    }
    void Awake()
    {
        List<UIAnchor> an = new List<UIAnchor>();
        // Only the top group is anchored to the screen.
        an.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(an, this.gameObject, null);

        //矿建
        transform.Find("zhongkuang/sc/ScrollView/lingjian2").GetComponent<UISprite>().alpha = 0;
        // lingjian2 and lingjian6 stay in place but are invisible and unclickable, because
        // RefreshStorage measures its column and row steps against them.
        transform.Find("zhongkuang/sc/ScrollView/lingjian2").GetComponent<BoxCollider>().enabled = false;
        //材料
        transform.Find("zhongkuang/sc/ScrollView/lingjian6").GetComponent<UISprite>().alpha = 0;
        transform.Find("zhongkuang/sc/ScrollView/lingjian6").GetComponent<BoxCollider>().enabled = false;
        transform.Find("bag/sc1/ScrollView/an").gameObject.SetActive(false);
        //道具
        transform.Find("bag/sc1/ScrollView/1").GetComponent<BoxCollider>().enabled = false;
        transform.Find("bag/sc1/ScrollView/2").GetComponent<BoxCollider>().enabled = false;
        transform.Find("bag/sc1/ScrollView/3").GetComponent<BoxCollider>().enabled = false;
        transform.Find("bag/sc1/ScrollView/4").GetComponent<BoxCollider>().enabled = false;
        // m_DeltaPropX is the column step from template an to tile 1 and m_DeltaPropY is the row
        // step from an to tile 2; every bag position is an's position plus column times X and row
        // times Y.
        m_DeltaPropX = transform.Find("bag/sc1/ScrollView/1").localPosition.x - transform.Find("bag/sc1/ScrollView/an").localPosition.x;
        m_DeltaPropY = transform.Find("bag/sc1/ScrollView/2").localPosition.y - transform.Find("bag/sc1/ScrollView/an").localPosition.y;

        // Starting y of the bag scroll view; Update subtracts it so its thresholds measure how far
        // the view has moved.
        m_ScY = transform.Find("bag/sc1/ScrollView").localPosition.y;

        // Tab buttons change only the stored type and the visible panels; the snapshot is not
        // rebuilt.
        UIEventListener.Get(transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj) {
            m_Data.type = 0;
            RefreshButton(m_Data.type);
        };
        UIEventListener.Get(transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject, "m_bookmark", true).onClick = delegate (GameObject _obj) {
            m_Data.type = 1;
            RefreshButton(m_Data.type);
        };
        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = delegate (GameObject _obj) {
            UITool.ReturnLastUI();
        };
        UIEventListener.Get(transform.Find("top/zuan/jia").gameObject).onClick = delegate (GameObject _obj) {
            UIFactory.FindUI<UI_Bottom>().Init(40);
        };
    }
    void Start()
    {
    }
    /// <summary>
    /// Tiles cloned for the storage panel; RefreshStorage destroys them before it builds new ones.
    /// </summary>
    List<GameObject> m_LblList1 = new List<GameObject>();
    List<GameObject> m_LblList2 = new List<GameObject>();
    float m_DeltaPropX;
    float m_DeltaPropY;
    /// <summary>
    /// Range of prop indices bound to the pooled tiles. RefreshBag resets it to 0..27, and Update
    /// shifts both ends by one for each recycled tile.
    /// </summary>
    int m_IndexMin;
    int m_IndexMax;
    /// <summary>
    /// Grid origin (template an's position) that Update uses to place recycled tiles.
    /// </summary>
    Vector3 m_FirstPos;
    List<GameObject> m_PropObjList = new List<GameObject>();
    /// <summary>
    /// Recycle thresholds in tile-local y, set in RefreshBag: one row step before the first row and
    /// six row steps after it.
    /// </summary>
    float m_MinY;
    float m_MaxY;
    float m_ScY;
    Vector3 m_OldPos;
    void Update()
    {
        if(m_Data != null)
        {
            // Rebuilds the snapshot but keeps the current tab; the bag refresh keeps tiles where
            // they are, so the scrolled window is not reset.
            if (PlayerData.DataChange)
            {
                PlayerData.DataHasRefresh();
                m_Data = CreateData(m_Data.type);
                RefreshTopInfo(m_Data.oreCnt, m_Data.gasCnt, m_Data.oilCnt, m_Data.cashCnt, m_Data.diamondCnt);
                RefreshBag(m_Data,true);
                RefreshStorage(m_Data);
            }
            // A tile whose y plus the view's movement crosses the first threshold moves to the
            // slot after m_IndexMax; one that crosses the second moves to the slot before
            // m_IndexMin. Slot n sits at column n%4 and row n/4, so with m_IndexMax at 27 the tile
            // goes to index 28, column 0, row 7.
            for (int i = 0; i < m_PropObjList.Count; i++)
            {
                if(m_PropObjList[i].transform.localPosition.y + transform.Find("bag/sc1/ScrollView").localPosition.y > m_MinY + m_ScY)
                {
                    // Stops at the last prop so the window never points past the end of propList.
                    if (m_IndexMax >= m_Data.propList.Count - 1)
                        continue;
                    m_IndexMin += 1;
                    m_IndexMax += 1;
                    m_PropObjList[i].transform.localPosition = m_FirstPos + new Vector3((m_IndexMax % 4) * m_DeltaPropX, (m_IndexMax / 4) * m_DeltaPropY, 0);
                    SetBagObj(m_PropObjList[i], m_Data.propList[m_IndexMax],m_IndexMax);
                }else if(m_PropObjList[i].transform.localPosition.y + transform.Find("bag/sc1/ScrollView").localPosition.y < m_MaxY + m_ScY)
                {
                    // Stops at the first prop.
                    if (m_IndexMin <= 0)
                        continue;
                    m_IndexMin -= 1;
                    m_IndexMax -= 1;
                    m_PropObjList[i].transform.localPosition = m_FirstPos + new Vector3((m_IndexMin % 4) * m_DeltaPropX, (m_IndexMin / 4) * m_DeltaPropY, 0);
                    SetBagObj(m_PropObjList[i], m_Data.propList[m_IndexMin], m_IndexMin);
                }
            }
        }
    }
    /// <summary>
    /// RefreshButton's coroutine runs up to its first yield at once, so the chosen panel is already
    /// active when the storage and bag are filled.
    /// </summary>
    void Init(StorageData data)
    {
        m_Data = data;
        RefreshTopInfo(data.oreCnt, data.gasCnt, data.oilCnt, data.cashCnt, data.diamondCnt);
        RefreshButton(data.type);
        RefreshStorage(data);
        RefreshBag(data);
    }
    void RefreshButton(int type)
    {
        StartCoroutine(_RefreshButton(type));
    }
    /// <summary>
    /// The new tab's panel and button states turn on first, and the old ones turn off one frame
    /// later, so both panels are active for that frame.
    /// </summary>
    IEnumerator _RefreshButton(int type)
    {
        Debug.LogError("RefreshButton");
        if(type == 0)
        {
            transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(true);
            transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(true);
            transform.Find("bag").gameObject.SetActive(true);
            yield return null;
            transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(false);
            transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(false);
            transform.Find("zhongkuang").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi2").gameObject.SetActive(true);
            transform.Find("zhongkuang").gameObject.SetActive(true);
            transform.Find("bottom/anniu/gongye/ziyuandi1").gameObject.SetActive(true);
            yield return null;
            transform.Find("bottom/anniu/gongye/ziyuandi2").gameObject.SetActive(false);
            transform.Find("bottom/anniu/ziyuanjianzu/ziyuandi1").gameObject.SetActive(false);
            transform.Find("bag").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Each bar's horizontal scale is count over the island's current cap, clamped to 1: 750 ore
    /// against 1000 gives 0.75, and 1200 gives 1. The left pivot keeps the bar's left edge fixed
    /// while it scales. The cap is fetched again from PlayerData rather than taken from the
    /// snapshot. Diamonds get a label but no bar.
    /// </summary>
    void RefreshTopInfo(long oreCnt,long gasCnt,long oilCnt,long cashCnt,long diamond)
    {
        transform.Find("top/kuang/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oreCnt);
        transform.Find("top/kuang/di11_jindutiao1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        float val = (float)oreCnt/(float)PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        val = val > 1 ? 1 : val;
        transform.Find("top/kuang/di11_jindutiao1").localScale = new Vector3(val, 1, 1);

        transform.Find("top/qi/ziyuan2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(gasCnt);
        transform.Find("top/qi/di11_jindutiao2").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        val = (float)gasCnt / (float)PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        val = val > 1 ? 1 : val;
        transform.Find("top/qi/di11_jindutiao2").localScale = new Vector3(val, 1, 1);

        transform.Find("top/qiyou/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oilCnt);
        transform.Find("top/qiyou/di11_jindutiao3").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        val = (float)oilCnt / (float)PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        val = val > 1 ? 1 : val;
        transform.Find("top/qiyou/di11_jindutiao3").localScale = new Vector3(val, 1, 1);

        transform.Find("top/zijing/ziyuan4").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cashCnt);
        transform.Find("top/zijing/di11_jindutiao4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        val = (float)cashCnt / (float)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        val = val > 1 ? 1 : val;
        transform.Find("top/zijing/di11_jindutiao4").localScale = new Vector3(val, 1, 1);

        transform.Find("top/zuan/ziyuan5").GetComponent<UILabel>().text = diamond.ToString();
    }
    void RefreshStorage(StorageData data)
    {
        // Used space is space1 + space2: 60 + 40 against a max of 100 shows red as 100/100, while
        // 99 would show brown. The colours use NGUI's [rrggbb]...[-] tags.
        if(data.space1 + data.space2 >= data.storageMax)
            transform.Find("zhongkuang/aaa/ckukongj").GetComponent<UILabel>().text = "[ff0000]" + (data.space1 + data.space2) + "/" + data.storageMax + "[-]";
        else
            transform.Find("zhongkuang/aaa/ckukongj").GetComponent<UILabel>().text = "[634e3c]" + (data.space1 + data.space2) + "/" + data.storageMax + "[-]";
        // Tiles from the previous refresh are destroyed so a refresh never stacks duplicates.
        for (int i = 0; i < m_LblList1.Count; i++)
        {
            Destroy(m_LblList1[i]);
        }
        m_LblList1.Clear();
        for (int i = 0; i < m_LblList2.Count; i++)
        {
            Destroy(m_LblList2[i]);
        }
        m_LblList2.Clear();
        // Each resource's numbers turn red when the count is at or above its cap.
        if(data.oreCnt >= data.oreMaxCnt)
            transform.Find("zhongkuang/kuangshang/wenzi/kuangshi").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Ore") + ":" + "[-][ff0000]" + UITool.ChangeNumToStr(data.oreCnt) + "/" + UITool.ChangeNumToStr(data.oreMaxCnt) + "[-]";
        else
            transform.Find("zhongkuang/kuangshang/wenzi/kuangshi").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Ore") + ":" + UITool.ChangeNumToStr(data.oreCnt) + "/" + UITool.ChangeNumToStr(data.oreMaxCnt) + "[-]"; ;
        if (data.gasCnt >= data.gasMaxCnt)
            transform.Find("zhongkuang/kuangshang/wenzi/qiti").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Gas") + ":[-]" + "[ff0000]" + UITool.ChangeNumToStr(data.gasCnt) + "/" + UITool.ChangeNumToStr(data.gasMaxCnt) + "[-]";
        else
            transform.Find("zhongkuang/kuangshang/wenzi/qiti").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Gas") + ":" + UITool.ChangeNumToStr(data.gasCnt) + "/" + UITool.ChangeNumToStr(data.gasMaxCnt) + "[-]"; ;
        if (data.oilCnt >= data.oilMaxCnt)
            transform.Find("zhongkuang/kuangshang/wenzi/shiyou").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Oil") + ":" + "[-][ff0000]" + UITool.ChangeNumToStr(data.oilCnt) + "/" + UITool.ChangeNumToStr(data.oilMaxCnt) + "[-]";
        else
            transform.Find("zhongkuang/kuangshang/wenzi/shiyou").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Oil") + ":" + UITool.ChangeNumToStr(data.oilCnt) + "/" + UITool.ChangeNumToStr(data.oilMaxCnt) + "[-]"; ;
        if (data.cashCnt >= data.cashMaxCnt)
            transform.Find("zhongkuang/kuangshang/wenzi/zijin").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Cash") + ":[-]" + "[ff0000]" + UITool.ChangeNumToStr(data.cashCnt) + "/" + UITool.ChangeNumToStr(data.cashMaxCnt) + "[-]";
        else
            transform.Find("zhongkuang/kuangshang/wenzi/zijin").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("Cash") + ":" + UITool.ChangeNumToStr(data.cashCnt) + "/" + UITool.ChangeNumToStr(data.cashMaxCnt) + "[-]";

        // lingjian1 is the hidden template for the material tiles.
        transform.Find("zhongkuang/sc/ScrollView/lingjian1").gameObject.SetActive(false);
        transform.Find("zhongkuang/meitou2/zhanyong3").GetComponent<UILabel>().text = GameLocalData.GetLocalText("OccupySpace") + ":" + data.space2;
        if (data.dic2.Count > 0)
        {
            float delay = 0;
            // Column and row steps come from lingjian1 to lingjian2 and to lingjian6; tiles go
            // five per row, so the eighth item (i = 7) lands at column 2, row 1.
            float XInter = transform.Find("zhongkuang/sc/ScrollView/lingjian2").localPosition.x - transform.Find("zhongkuang/sc/ScrollView/lingjian1").localPosition.x;
            float YInter = transform.Find("zhongkuang/sc/ScrollView/lingjian6").localPosition.y - transform.Find("zhongkuang/sc/ScrollView/lingjian1").localPosition.y;
            List<int> keys = new List<int>(data.dic2.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                GameObject go = Instantiate(transform.Find("zhongkuang/sc/ScrollView/lingjian1").gameObject) as GameObject;
                go.transform.parent = transform.Find("zhongkuang/sc/ScrollView");
                go.transform.localScale = new Vector3(1, 1, 1);
                go.transform.localPosition = transform.Find("zhongkuang/sc/ScrollView/lingjian1").localPosition + new Vector3((i % 5) * XInter, (i / 5) * YInter + delay, 0);
                // The item id is kept in the tile name so the click handler can recover it; the
                // count it passes on comes from the snapshot given to this refresh.
                go.name = keys[i].ToString();
                ItemDB db = GameLocalData.GetItemDBByID(keys[i]);
                go.transform.Find("1mingc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);
                go.transform.Find("cnt").GetComponent<UILabel>().text = data.dic2[keys[i]].ToString();
                UITool.ChangeSprIcon(go.transform.Find("wuzi").GetComponent<UISprite>(), GameLocalData.GetItemDBByID(keys[i]).Icon1);
                UIEventListener.Get(go).onClick = delegate (GameObject __obj) {
                    int _id = int.Parse(__obj.name);
                    UI_GiveupShip.OpenUIGiveupMaterial(_id, data.dic2[_id]);
                };
                go.SetActive(true);
                m_LblList2.Add(go);
            }
        }
    }
    /// <summary>
    /// Keeps up to 28 tiles (7 rows of 4) bound to a window of propList. If the list is now shorter
    /// than m_IndexMax + 1, the window would point past its end, so the whole pool is destroyed and
    /// rebuilt from index 0.
    /// </summary>
    void RefreshBag(StorageData data,bool isrefresh = false)
    {
        if (data.propList.Count < m_IndexMax+1)
        {
            for (int i = 0; i < m_PropObjList.Count; i++)
            {
                Destroy(m_PropObjList[i]);
            }
            m_PropObjList.Clear();
            for (int i = 0; i < data.propList.Count && i < 7*4; i++)
            {
                GameObject go = Instantiate(transform.Find("bag/sc1/ScrollView/an").gameObject) as GameObject;
                go.transform.parent = transform.Find("bag/sc1/ScrollView");
                go.transform.localScale = new Vector3(1, 1, 1);
                go.SetActive(true);
                m_PropObjList.Add(go);
                go.transform.localPosition = transform.Find("bag/sc1/ScrollView/an").localPosition + new Vector3((i%4) * m_DeltaPropX, (i/4) * m_DeltaPropY, 0);
                SetBagObj(go, data.propList[i], i);
            }
            m_IndexMin = 0;
            // 27 is the last slot of a full pool even when there are fewer props; Update's end
            // checks then block all recycling.
            m_IndexMax = 27;
            m_FirstPos = transform.Find("bag/sc1/ScrollView/an").localPosition;
            m_MinY = transform.Find("bag/sc1/ScrollView/an").localPosition.y - m_DeltaPropY;
            m_MaxY = transform.Find("bag/sc1/ScrollView/an").localPosition.y + 6 * m_DeltaPropY;
        }
        else
        {
            // Otherwise tiles are reused and missing ones are added. A normal call moves each tile
            // back to the top and binds it to index i. With isrefresh a tile keeps its position
            // and is rebound to the index in its name, so a scrolled bag only updates its
            // contents, and the branch condition ensures that index still exists.
            for (int i = 0; i < data.propList.Count && i < 7 * 4; i++)
            {
                GameObject go;
                if (i < m_PropObjList.Count)
                {
                    go = m_PropObjList[i];
                }
                else
                {
                    go = Instantiate(transform.Find("bag/sc1/ScrollView/an").gameObject) as GameObject;
                    go.transform.parent = transform.Find("bag/sc1/ScrollView");
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.SetActive(true);
                    m_PropObjList.Add(go);
                    // Named before binding so the isrefresh path below can parse the name.
                    go.name = i.ToString();
                    go.transform.localPosition = transform.Find("bag/sc1/ScrollView/an").localPosition + new Vector3((i % 4) * m_DeltaPropX, (i / 4) * m_DeltaPropY, 0);
                }
                if (!isrefresh)
                {
                    go.transform.localPosition = transform.Find("bag/sc1/ScrollView/an").localPosition + new Vector3((i % 4) * m_DeltaPropX, (i / 4) * m_DeltaPropY, 0);
                }
                if (!isrefresh)
                {
                    SetBagObj(go, data.propList[i], i);
                }
                else
                {
                    SetBagObj(go, data.propList[int.Parse(go.name)], int.Parse(go.name));
                }
            }
            if (!isrefresh)
            {
                m_IndexMin = 0;
                m_IndexMax = 27;
                m_FirstPos = transform.Find("bag/sc1/ScrollView/an").localPosition;
                m_MinY = transform.Find("bag/sc1/ScrollView/an").localPosition.y - m_DeltaPropY;
                m_MaxY = transform.Find("bag/sc1/ScrollView/an").localPosition.y + 6 * m_DeltaPropY;
            }
        }
    }
    /// <summary>
    /// The tile name holds its prop index. The click handler parses it and reads m_Data when the
    /// click happens, so it uses the latest snapshot and not the one that bound the tile.
    /// </summary>
    void SetBagObj(GameObject obj,PropData data,int index,bool isrefresh = false)
    {
        obj.name = index.ToString();
        obj.transform.Find("hot").gameObject.SetActive(false);
        obj.transform.Find("new").gameObject.SetActive(false);
        obj.transform.Find("cnt").GetComponent<UILabel>().text = data.cnt.ToString();
        obj.transform.Find("daojum").GetComponent<UILabel>().text = data.name;
        UITool.ChangeSprIcon(obj.transform.Find("icon").GetComponent<UISprite>(), data.icon);
        UIEventListener.Get(obj).onClick = delegate (GameObject _obj) {
            int i = int.Parse(_obj.name);
            UI_StoragePopup2.CreateStoragePopup2(m_Data.propList[i].id);

        };
    }
}
/// <summary>
/// Plain data holder with public fields; dropType starts at -1, the empty case in its note.
/// </summary>
public class StoragePopup2Data
{
    public long id;
    public string name;
    public string des;
    public int cnt;
    public int cntMax;
    public int icon;
    public int dropCnt;
    public int tbid;
    public int dropType = -1;//空 / 0材料 / 1矿胶
}
