/*
 * Builds a recharge screen from PlayerData and GameLocalData tables: a VIP progress header, a list
 * of pay entries cloned from two template rows, and a first-recharge reward panel. OpenUIRecharge
 * loads the screen's resource bundle, creates the instance and calls Init, which fills those three
 * sections in turn. Clicking a pay row reads the row's PayDB id back from the clone's name and
 * opens UI_RechargePopup with a RechargeData built from it. Awake wires the fixed buttons once,
 * and Update re-toggles the month-card markers every frame. RechargeData carries the chosen price,
 * id, PayDB row and payment type to the popup.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class UI_Recharge : MonoBehaviour
{
    /// <summary>
    /// Cloned pay rows keyed by PayDB Id, so setItemList can destroy the previous clones on a
    /// rebuild and refreshobj can find one row again.
    /// </summary>
    Dictionary<int, GameObject> m_Objdic = new Dictionary<int, GameObject>();
    /// <summary>
    /// VIP level read from PlayerData in settopInfo; it decides which VIP config row the progress
    /// bar measures against.
    /// </summary>
    private int m_CurVipLv;

    /// <summary>
    /// The callback runs only after the bundle has loaded and Init has filled the screen, so a
    /// caller can rely on the UI being populated when it fires.
    /// </summary>
    public static void OpenUIRecharge(System.Action callback = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> path = new List<string>
        {
            UIFactory.GetResPath<UI_Recharge>()
        };
        // The UI can only be created once its bundle is loaded, so creation and Init happen inside
        // the completion delegate rather than right after StartCoroutine.
        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate()
                                                                {
                                                                    UI_Recharge ui =
                                                                        UIFactory.CreateGetUI<UI_Recharge>(null, false);
        ui.Init();
                                                                    if (callback != null)
                                                                    {
                                                                        callback();
                                                                    }
                                                                }, true));
    }

    /// <summary>
    /// The header, the pay list and the reward panel are independent of one another, so this call
    /// order only decides which section is filled first.
    /// </summary>
    public void Init()
    {
        settopInfo();
        setItemList();
        setFirstRechargeReward();
    }

    /// <summary>
    /// Fills the VIP header and scales the progress bar by the ratio of current exp to the exp of
    /// the target level.
    /// </summary>
    void settopInfo()
    {
        // vipmax starts hidden on every call and is shown again below only at the top level, so a
        // repeat call puts the header back into its normal state.
        transform.Find("toubu/vipmax").gameObject.SetActive(false);
        m_CurVipLv = PlayerData.VipInfo.lv;

        transform.Find("toubu/vipji").GetComponent<UILabel>().text = string.Empty + m_CurVipLv;
        transform.Find("toubu/vipjiba").GetComponent<UILabel>().text = "VIP" + (m_CurVipLv + 1);
        // Target level is the next level, with a floor of 1: level 0 gives 1 and level 3 gives 4.
        int islv = m_CurVipLv <= 0 ? 1 : m_CurVipLv + 1;
        // At or past the last configured level there is no next level, so the target is clamped to
        // the top level and the remaining-exp widgets are swapped for the vipmax marker.
        if (m_CurVipLv >= GameLocalData.GetVipCount())
        {
            islv = GameLocalData.GetVipCount();

            transform.Find("toubu/czhi1").gameObject.SetActive(false);
            transform.Find("toubu/zuan-tubiao").gameObject.SetActive(false);
            transform.Find("toubu/czhi3").gameObject.SetActive(false);
            transform.Find("toubu/czhi2").gameObject.SetActive(false);
            transform.Find("toubu/vipjiba").gameObject.SetActive(false);
            transform.Find("toubu/vipmax").gameObject.SetActive(true);
        }
        var vipcfg = GameLocalData.GetVipDBByLv(islv);
        // Shows progress as current exp over the target level's exp, such as 150/600.
        transform.Find("toubu/jindutiao/daojishi").GetComponent<UILabel>().text = PlayerData.VipInfo.exp +
                                                                                  "/" + vipcfg.Exp;

        // Remaining exp to the target level; with exp 150 and a requirement of 600 it shows 450.
        transform.Find("toubu/czhi3").GetComponent<UILabel>().text = (vipcfg.Exp - PlayerData.VipInfo.exp).ToString();
        // Fraction for the bar: 150 of 600 gives 0.25. Awake sets the bar's pivot to the left, so
        // this x scale grows the bar from its left edge.
        float scale = (PlayerData.VipInfo.exp*1f/vipcfg.Exp)*1f;
        // Exp past the requirement would stretch the bar beyond full, so the ratio is capped at 1.
        if (scale >= 1) scale = 1;
        transform.Find("toubu/jindutiao/jindu1").localScale = new Vector3(scale, 1, 1);
    }

    /// <summary>
    /// Rebuilds the pay list from the templates diyi and dier, stacking the clones vertically at
    /// dier's spacing.
    /// </summary>
    void setItemList()
    {
        GameObject diyi = transform.Find("tequan2/ScrollView/diyi").gameObject;
        GameObject dier = transform.Find("tequan2/ScrollView/dier").gameObject;

        // Row spacing is the vertical gap between the two templates; diyi at y 0 and dier at y
        // -120 give a spacing of 120.
        float y = diyi.transform.localPosition.y - dier.transform.localPosition.y;

        // The templates stay in the scene as hidden patterns; only their clones are shown.
        diyi.SetActive(false);
        dier.SetActive(false);
        // Clears the clones from any earlier call so that a rebuild does not stack duplicates.
        foreach (GameObject o in m_Objdic.Values)
        {
            Destroy(o);
        }
        m_Objdic.Clear();
        
        List<PayDB> payDBList = GameLocalData.GetPayDBbyType(2);
        for (int i = 0; i < payDBList.Count; i++)
        {
            GameObject go;
            // Rows whose Type is 1 clone the diyi template, all others clone dier; setItemInfo
            // also fills different labels for each.
            if (payDBList[i].Type == 1)
            {
                go = Instantiate(diyi) as GameObject;
            }
            else
            {
                go = Instantiate(dier) as GameObject;
            }

            // The clone is named after its PayDB Id because ClickRecarge parses the name back to
            // find the row that was clicked.
            go.name = payDBList[i].Id.ToString();
            go.transform.parent = diyi.transform.parent;
            // Rows start at dier's position and step down by the spacing: with dier at -120 and
            // spacing 120, row 0 sits at -120 and row 1 at -240.
            go.transform.localPosition = dier.transform.localPosition - new Vector3(0, y*i, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            setItemInfo(go, payDBList[i]);
            go.SetActive(true);
            // Ids must be unique in the list, since Dictionary.Add throws on a repeated key.
            m_Objdic.Add(payDBList[i].Id, go);
        }
    }

    /// <summary>
    /// Redraws the header and then the single row for id from a fresh PayDB lookup; it returns
    /// after the header update if no row has that id.
    /// </summary>
    void refreshobj(int id)
    {
        settopInfo();
        GameObject go = null;
        if (!m_Objdic.TryGetValue(id, out go)) return;
        var pdb = GameLocalData.GetPayDBbyid(id);
        setItemInfo(go, pdb);
    }

    /// <summary>
    /// Fills one row's labels from its PayDB and routes its click to ClickRecarge; every row shares
    /// that one handler and tells itself apart by its name.
    /// </summary>
    void setItemInfo(GameObject go, PayDB db)
    {
        go.transform.Find("kuanggshi").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);
        UITool.ChangeSprIcon(go.transform.Find("icon1/mooncard").GetComponent<UISprite>(), db.Icon);

        // Price label shows the cnPay value after a ¥ sign.
        go.transform.Find("jiage").GetComponent<UILabel>().text = "¥"+ db.cnPay +string.Empty;
        go.transform.Find("miaoshu").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Desc);

        if (db.Type == 1)
        {

        }
        else
        {
            // Only non-Type-1 rows fill the zuanshishu labels, using Grade and Addition followed
            // by the localized rechargetip1 text.
            go.transform.Find("zuanshishu").GetComponent<UILabel>().text = db.Grade + string.Empty;
            go.transform.Find("zuanshishu1").GetComponent<UILabel>().text = db.Addition + GameLocalData.GetLocalText("rechargetip1");
        }
        // Assignment replaces any earlier handler, so rebinding a row through refreshobj does not
        // fire ClickRecarge twice.
        UIEventListener.Get(go).onClick = ClickRecarge;
    }

    /// <summary>
    /// The id comes from the clicked object's name set in setItemList; int.Parse throws if that
    /// name is not a number.
    /// </summary>
    void ClickRecarge(GameObject go)
    {
        int paydbid = int.Parse(go.name);
        var rdb = GameLocalData.GetPayDBbyid(paydbid);
        // Logs and stops when no PayDB row matches, so no popup opens for an unknown id.
        if (rdb == null)
        {
            Debug.LogError("rdb is null id:" + paydbid);
            return;
        }

        int price = rdb.cnPay;

        // The price passed on is cnPay; RechargeData looks up the same PayDB row again by id.
        UI_RechargePopup.OpenUIRecharge(new RechargeData(price, paydbid));
    }

    /// <summary>
    /// Drives the first-recharge panel from firstRechargeReward: 2 hides the panel, 1 lets a click
    /// claim the gift, and 0 makes a click show a hint instead.
    /// </summary>
    void setFirstRechargeReward()
    {
        // Once claimed, the panel is hidden and the scroll view is reset so the rows below move up
        // into the gap.
        if (PlayerData.RoleInfo.firstRechargeReward == 2)
        {
            transform.Find("tequan2/ScrollView/diyi1").gameObject.SetActive(false);
            transform.Find("tequan2/ScrollView").GetComponent<UIScrollView>().ResetPosition();
            return;
        }
        if (PlayerData.RoleInfo.firstRechargeReward == 1)
            transform.Find("tequan2/ScrollView/diyi1/jiage").GetComponent<UILabel>().text =
                GameLocalData.GetLocalText("received");
        else
            transform.Find("tequan2/ScrollView/diyi1/jiage").GetComponent<UILabel>().text =
                GameLocalData.GetLocalText("firstrejl");
        // The handler reads firstRechargeReward at click time, not at bind time, so it follows any
        // change made after this method ran.
        UIEventListener.Get(transform.Find("tequan2/ScrollView/diyi1").gameObject).onClick = delegate(GameObject btn)
                                                                                                 {
                                                                                                     if (
                                                                                                         PlayerData.
                                                                                                             RoleInfo.
                                                                                                             firstRechargeReward ==
                                                                                                         1)
                                                                                                     {
                                                                                                         // After the gift request's callback, the state
                                                                                                         // becomes 2, the reward popup is shown from the same
                                                                                                         // FirstRecharge setting, and calling this method
                                                                                                         // again hides the panel.
                                                                                                         StartCoroutine(
                                                                                                             NetCmd.
                                                                                                                 GetShouchongGift
                                                                                                                 (delegate
                                                                                                                      {
                                                                                                                          PlayerData
                                                                                                                              .
                                                                                                                              RoleInfo.
                                                                                                                              firstRechargeReward
                                                                                                                              =
                                                                                                                              2;
                                                                                                                          StartCoroutine
                                                                                                                              (UI_Reward
                                                                                                                                   .
                                                                                                                                   CreateReward
                                                                                                                                   (GameLocalData
                                                                                                                                        .
                                                                                                                                        GetSettingDBByParam
                                                                                                                                        (
                                                                                                                                         "FirstRecharge")
                                                                                                                                        .
                                                                                                                                        Value));

                                                                                                                          setFirstRechargeReward();
                                                                                                                      }));
                                                                                                     }
                                                                                                     else if (
                                                                                                         PlayerData.
                                                                                                             RoleInfo.
                                                                                                             firstRechargeReward ==
                                                                                                         0)
                                                                                                     {
                                                                                                         // In state 0 the click only shows a hint; in state 2
                                                                                                         // the panel is hidden, so no branch is needed for
                                                                                                         // it.
                                                                                                         UI_Tips.
                                                                                                             MessageHint
                                                                                                             (
                                                                                                              this.gameObject,
                                                                                                              GameLocalData.
                                                                                                                  GetLocalText
                                                                                                                  (
                                                                                                                   "Failedconditions"));
                                                                                                     }
                                                                                                 };


        // The reward slots are filled in order from the setting's entries, one entry per slot.
        List<GameObject> s = new List<GameObject>()
                             {
                                 transform.Find("tequan2/ScrollView/diyi1/jiangli1").gameObject,
                                 transform.Find("tequan2/ScrollView/diyi1/jiangli2").gameObject,
                                 transform.Find("tequan2/ScrollView/diyi1/jiangli3").gameObject,
                                 transform.Find("tequan2/ScrollView/diyi1/jiangli4").gameObject
                             };
        // The setting holds comma-separated entries of the form kind|id|count; for example
        // 2|101|5,1|3|100 gives two slots.
        string str = GameLocalData.GetSettingDBByParam("FirstRecharge").Value;
        string[] args = str.Split(',');
        for (int i = 0; i < args.Length; i++)
        {
            int type = 0;
            int iconid = 0;
            // _arr is declared inside the loop, so each click delegate below keeps its own entry
            // instead of sharing the last one.
            string[] _arr = args[i].Split('|');
            // The first field picks the table used for the icon: 1 typedef (type 0), 2 item (type
            // 1), 4 hero (type stays 0), 5 unit (type 2); kind 3 and unknown kinds leave icon 0
            // and type 0.
            switch (int.Parse(_arr[0]))
            {
                case 1:
                    var tid = GameLocalData.GetTypedefDBByID(int.Parse(_arr[1]));
                    iconid = tid.icon1;
                    type = 0;
                    break;
                case 2:
                    var iid = GameLocalData.GetItemDBByID(int.Parse(_arr[1]));
                    iconid = iid.Icon1;
                    type = 1;
                    break;
                case 3:
                    break;
                case 4:
                    var hid = GameLocalData.GetHerosDBByID(int.Parse(_arr[1]));
                    iconid = hid.Icon;
                    break;
                case 5:
                    var uid = GameLocalData.GetUnitsDBByID(int.Parse(_arr[1]));
                    iconid = uid.Icon;
                    type = 2;
                    break;
                default:
                    break;
            }
            // A collider is added so the icon can receive the click that opens the tips for this
            // entry.
            UITool.ChangeSprIcon(s[i].transform.Find("wuzi").GetComponent<UISprite>(), iconid);
            UITool.AddBoxCollider(s[i].transform.Find("wuzi"));
            UIEventListener.Get(s[i].transform.Find("wuzi").gameObject).onClick = delegate(GameObject btn)
                                                                                  {
                                                                                      // The tips window gets the entry's type, id and
                                                                                      // count, with type as the switch above set it.
                                                                                      UI_ItemTips.Create(
                                                                                          ItemTips.createData(
                                                                                              type,
                                                                                              int.Parse(_arr[1]),
                                                                                              int.Parse(_arr[2])));
                                                                                  };
            // The count label shows the third field exactly as written in the setting.
            s[i].transform.Find("cnt").GetComponent<UILabel>().text = _arr[2];
            s[i].SetActive(true);
        }
    }

    /// <summary>
    /// Wires only the fixed buttons; the data-driven parts are filled later through Init.
    /// </summary>
    void Awake()
    {
        // A left pivot makes the x scale set in settopInfo fill the bar from its left end.
        transform.Find("toubu/jindutiao/jindu1").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;

        UIEventListener.Get(transform.Find("toubu/chongzhi/chongzhi2").gameObject).onClick = delegate(GameObject btn)
                                                                                            {
                                                                                                // The recharge button hands control to UI_Bottom by
                                                                                                // calling Init with 24.
                                                                                                UIFactory.FindUI<UI_Bottom>
                                                                                                    ().Init(24, null);
                                                                                            };

        UIEventListener.Get(transform.Find("di/fanhui").gameObject).onClick = delegate(GameObject btn)
                                                                              {
                                                                                  UITool.ReturnLastUI(null);
                                                                              };

        UITool.AddBoxCollider(transform.Find("yuekarukou/yueka"));
        UIEventListener.Get(transform.Find("yuekarukou/yueka").gameObject).onClick = delegate(GameObject btn)
                                                                                     {
                                                                                         UI_MonthCard.OpenUIMonthCard();
                                                                                     };
    }

    void Start()
    {
    }

    void setMonthCardStatus()
    {
        if (PlayerData.IsHaveMonthCard())
        {
            transform.Find("yuekarukou/ztai").gameObject.SetActive(true);
            transform.Find("yuekarukou/ztai2").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("yuekarukou/ztai").gameObject.SetActive(false);
            transform.Find("yuekarukou/ztai2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs every frame, so the month-card markers follow PlayerData without any refresh call.
    /// </summary>
    void Update()
    {
        setMonthCardStatus();
    }
}

/// <summary>
/// Carries the chosen pay entry from the recharge list to UI_RechargePopup; RType stays unset until
/// a payment button in the popup assigns it.
/// </summary>
public class RechargeData
{
    public int Price;
    public int ID;
    public PayDB db;
    public RechargeType RType;
    public RechargeData(int price, int id)
    {
        Price = price;
        ID = id;
        // The PayDB row is looked up once here, so db may be null if the id has no row.
        db = GameLocalData.GetPayDBbyid(id);
    }
}
