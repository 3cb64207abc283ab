/*
 * Lists the seven-day shop table entries as buyable rows under a resource header and a countdown.
 * OpenUISevenDayShop loads the bundle, creates the panel and calls Init. Init clones a template
 * row for each table entry and records each row by its Index in m_ObjDic. SetItemInfo fills a row
 * from table and player data and wires its buy button; a successful purchase raises the player's
 * count, then RefreshObjById runs SetItemInfo again on the same row. Update refreshes the header
 * while PlayerData.DataChange is set and rewrites the countdown every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SevenDayShop : MonoBehaviour {

    /// <summary>
    /// Maps a shop Index to its row; for a duplicate Index a row is still built, but only the first
    /// one is kept here and refreshed after purchase.
    /// </summary>
    private Dictionary<int, GameObject> m_ObjDic = new Dictionary<int, GameObject>();

    public static void OpenUISevenDayShop(Action callback = null, Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> path = new List<string>();
        path.Add(UIFactory.GetResPath<UI_SevenDayShop>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate
        {
            var UI = UIFactory.CreateGetUI<UI_SevenDayShop>();
            // Init runs before the callbacks, so they see the rows already built.
            UI.Init();
            if(callback != null)
            {
                callback();
            }
             if (callback2 != null)
            {
                callback2();
            }
        }));
    }

	void Awake ()
    {
        List<UIAnchor> caAnchors = new List<UIAnchor>();
        caAnchors.Add(transform.Find("top").GetComponent<UIAnchor>());
        UICommon.SetAnchorPosByScreen(caAnchors, gameObject);

        UIEventListener.Get(transform.Find("bottom/fanhui").gameObject).onClick = delegate (GameObject btn)
        {
            UITool.ReturnLastUI();
        };

        UIEventListener.Get(transform.Find("top/zuan/jia").gameObject).onClick = delegate (GameObject _obj)
        {
            UIFactory.FindUI<UI_Bottom>().Init(40, null);
        };
        
        
    }

    void Init()
    {
        GameObject diyi = transform.Find("sc/ScrollView/diyi").gameObject;
        // The spacing is the vertical gap between the template and the cankao1 marker, and row i
        // sits i spacings below the template; for example, template y=0 and marker y=-120 give
        // interval 120, so row 2 sits at y=-240.
        float interval = diyi.transform.localPosition.y - transform.Find("sc/ScrollView/cankao1").localPosition.y;
        transform.Find("sc/ScrollView/cankao1").gameObject.SetActive(false);
        transform.Find("sc/ScrollView/cankao2").gameObject.SetActive(false);
        // The template and markers are hidden only after measuring, and each clone is activated on
        // its own.
        diyi.SetActive(false);

        List<SevenDaysShopDB> dblist = GameLocalData.GetSevenDaysShopDB();
        for(int i = 0; i < dblist.Count; i++)
        {
            GameObject go = Instantiate(diyi) as GameObject;
            go.transform.parent = diyi.transform.parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = diyi.transform.localPosition - new Vector3(0, i * interval, 0);
            SetItemInfo(go, dblist[i].Index);
            go.SetActive(true);
            
            if (!m_ObjDic.ContainsKey(dblist[i].Index))
            {
                m_ObjDic.Add(dblist[i].Index, go);
            }
        }
        RefreshTopInfo();
    }

    void SetItemInfo(GameObject go, int id)
    {
        SevenDaysShopDB db = GameLocalData.GetSevenDaysShopDBbyID(id);
        if (db == null)
        {
            Debug.LogError("sevendayshop is null id :" + id);
            return;
        }

        ServenDayShopInfo info = PlayerData.GetSevenDayShopInfoByID(id);
        // A player with no purchase record counts as zero purchases.
        int times = info == null ? 0 : info.count;

        go.transform.Find("kuanggshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.NameKey);
        go.transform.Find("xiangou").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Purchaserm") + times + "/" + db.Times;

        GameObject m_Iconbg = go.transform.Find("icon1").gameObject;
        // ox is the horizontal step between reward icons, measured from the icon template to the
        // ckao1 marker.
        float ox = go.transform.Find("ckao1").localPosition.x - m_Iconbg.transform.localPosition.x;
        m_Iconbg.SetActive(false);
        // Commodity is a comma-separated list of kind|id|count entries; for example, "2|1001|5" is
        // kind 2, id 1001, count 5.
        string[] sArr = db.Commodity.Split(',');
        for(int i = 0; i < sArr.Length; i++)
        {
            int type = 0;
            int icon = 0;
            string[] _arr = sArr[i].Split('|');
            // The kind picks the table the icon comes from and the type passed to ItemTips: kind 1
            // gives type 0, kind 2 gives type 1 and kind 5 gives type 2. Kind 4 takes a hero icon
            // but leaves type 0, and any other kind leaves both icon and type at 0.
            switch (int.Parse(_arr[0]))
            {
                case 1:
                    TypedefDB tipDB = GameLocalData.GetTypedefDBByID(int.Parse(_arr[1]));
                    icon = tipDB.icon1;
                    type = 0;
                    break;
                case 2:
                    ItemDB itemDB = GameLocalData.GetItemDBByID(int.Parse(_arr[1]));
                    icon = itemDB.Icon1;
                    type = 1;
                    break;
                case 4:
                    HerosDB herodb = GameLocalData.GetHerosDBByID(int.Parse(_arr[1]));
                    icon = herodb.Icon;
                    break;
                case 5:
                    UnitsDB unitDB = GameLocalData.GetUnitsDBByID(int.Parse(_arr[1]));
                    icon = unitDB.Icon;
                    type = 2;
                    break;
                default:
                    break;
            }
            GameObject objGo = null;
            if(m_Iconbg.transform.Find(i.ToString()) != null)
            {
                objGo = m_Iconbg.transform.Find(i.ToString()).gameObject;
            }
            else
            {
                objGo = Instantiate(m_Iconbg) as GameObject;
            }
            objGo.name = i.ToString();
            objGo.transform.parent = m_Iconbg.transform.parent;
            objGo.transform.localScale = new Vector3(1, 1, 1);
            // Icon i is placed i * ox to the right of the template, so with ox 100 the third icon
            // lands at +200.
            objGo.transform.localPosition = m_Iconbg.transform.localPosition + new Vector3(i * ox, 0, 0);
            UITool.ChangeSprIcon(objGo.transform.Find("tu").GetComponent<UISprite>(), icon);
            UITool.AddBoxCollider(objGo.transform.Find("tu"));
            string[] reward = sArr[i].Split('|');
            // type and reward are declared inside the loop, so each click handler captures its own
            // entry's values.
            UIEventListener.Get(objGo.transform.Find("tu").gameObject).onClick = delegate (GameObject btn)
            {
                UI_ItemTips.Create(ItemTips.createData(type, int.Parse(reward[1]), int.Parse(reward[2])));
            };
            objGo.transform.Find("cnt").GetComponent<UILabel>().text = reward[2];
            objGo.SetActive(true);
        }

        // Once the purchase limit is reached, anniu1 is shown in place of the buy button anniu.
        if(times >= db.Times)
        {
            go.transform.Find("anniu1").gameObject.SetActive(true);
            go.transform.Find("anniu").gameObject.SetActive(false);
        }
        else
        {
            go.transform.Find("anniu1").gameObject.SetActive(false);
            go.transform.Find("anniu").gameObject.SetActive(true);
        }

        go.transform.Find("anniu/anniu11").GetComponent<UILabel>().text = db.Price.ToString();
        // Assigning onClick replaces the handler from any earlier SetItemInfo call on this row, so
        // refreshes do not stack purchases.
        UIEventListener.Get(go.transform.Find("anniu/anniu22").gameObject).onClick = delegate (GameObject btn)
        {
            // Checks run in order: the activity state, then the diamond balance against Price,
            // then a confirmation popup; the request is sent only from the popup's confirm
            // callback.
            if (!UI_SevenDayActivty.canGetReward())
            {                
                UI_Tips.MessageHint(transform.gameObject, GameLocalData.GetLocalText("7ri_wflj"));
                return;
            }

            if (PlayerData.RoleInfo.diamond < db.Price)
            {                
                UI_Tips.MessageHint(transform.gameObject, GameLocalData.GetLocalText("nodiamond"));
                return;
            }
            
            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(
             1,
             string.Format(GameLocalData.GetLocalText("buyuse2"), db.Price),
             string.Empty,
             delegate
             {
                 StartCoroutine(NetCmd.BuyServenDayShop(id, delegate
                 {
                     // On success the button's isEnabled is set true, the local count goes up, and
                     // the row is rebuilt so the counter and limit state update; the whole
                     // Commodity string then goes to UI_Reward.
                     go.transform.Find("anniu/anniu22").GetComponent<UIButton>().isEnabled = true;
                     PlayerData.addServenDayShopTimes(id);
                     RefreshObjById(id);
                     CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(db.Commodity));
                 }));
             },
             0));
        };
    }

    void RefreshObjById(int id)
    {
        // The indexer throws KeyNotFoundException if id has no row; ids reach here only from rows
        // built in Init.
        GameObject go = m_ObjDic[id];
        SetItemInfo(go, id);
    }


    void RefreshTopInfo()
    {
        // All resources are read for the island at MainLandIndex.
        long landid = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        long ore = PlayerData.GetIslandOre(landid);
        long gas = PlayerData.GetIslandGas(landid);
        long oil = PlayerData.GetIslandOil(landid);
        long cash = PlayerData.GetIslandCash(landid);
        transform.Find("top/kuang/ziyuan1").GetComponent<UILabel>().text = UITool.ChangeNumToStr(ore);
        transform.Find("top/kuang/di11_jindutiao1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        // Each bar's fill is the amount over that island's cap, clamped to 1 and scaled from a
        // left pivot; for example, 300 ore under a 1200 cap gives 0.25.
        float evc = (float)ore / (float)PlayerData.GetOreMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        evc = evc > 1 ? 1 : evc;
        transform.Find("top/kuang/di11_jindutiao1").localScale = new Vector3(evc, 1, 1);
        transform.Find("top/qi/ziyuan2").GetComponent<UILabel>().text = UITool.ChangeNumToStr(gas);
        transform.Find("top/qi/di11_jindutiao2").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        float evc1 = (float)gas / (float)PlayerData.GetGasMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        evc1 = evc1 > 1 ? 1 : evc1;
        transform.Find("top/qi/di11_jindutiao2").localScale = new Vector3(evc1, 1, 1);
        transform.Find("top/qiyou/ziyuan3").GetComponent<UILabel>().text = UITool.ChangeNumToStr(oil);
        transform.Find("top/qiyou/di11_jindutiao3").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        float evc2 = (float)oil / (float)PlayerData.GetOilMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        evc2 = evc2 > 1 ? 1 : evc2;
        transform.Find("top/qiyou/di11_jindutiao3").localScale = new Vector3(evc2, 1, 1);
        transform.Find("top/zijing/ziyuan4").GetComponent<UILabel>().text = UITool.ChangeNumToStr(cash);
        transform.Find("top/zijing/di11_jindutiao4").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        float evc3 = (float)cash / (float)PlayerData.GetCashMaxNum(PlayerData.IslandList[PlayerData.MainLandIndex].id);
        evc3 = evc3 > 1 ? 1 : evc3;
        transform.Find("top/zijing/di11_jindutiao4").localScale = new Vector3(evc3, 1, 1);
        transform.Find("top/zuan/ziyuan5").GetComponent<UILabel>().text = PlayerData.RoleInfo.diamond.ToString();

    }


	// Use this for initialization
	void Start ()
    {
		
	}

    private void RefreshTime()
    {
        // The countdown targets s_BeginTime plus 864000000L, and the span from TimeTools is
        // divided by 10 before formatting; a span of zero or less shows 00:00:00.
        int spantime = TimeTools.GetSpanTime(UI_SevenDayActivty.s_BeginTime + 864000000L);
        if (spantime > 0)
        {
            transform.Find("youce/jieshu1").GetComponent<UILabel>().text = UITool.ChangeSecToTime(spantime / 10);
        }
        else
        {
            transform.Find("youce/jieshu1").GetComponent<UILabel>().text = "00:00:00";
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // The header is refreshed only while PlayerData.DataChange is set.
        if (PlayerData.DataChange)
        {
            RefreshTopInfo();
        }

        // The countdown is rewritten every frame, whatever the flag says.
        RefreshTime();
    }



}
