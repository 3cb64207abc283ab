/*
 * Dialog that shows what a hero needs for its next quality level and offers four buttons:
 * m_btnGet, m_btnLvup, m_btnExchange (buy from the hero shop) and m_btnMax. OpenUICaptainExchange
 * rejects heroes whose table row has IsExchange 0. Otherwise it loads the bundle, creates the UI,
 * shades the background and calls Init. Awake caches the widgets and wires the handlers; each
 * handler runs a NetCmd coroutine and calls Init again on success. Update calls refresh every
 * second frame and repeats a purchase every tenth frame while the exchange button is held. m_flag,
 * m_heldBuy and the button's BoxCollider coordinate that held-purchase loop with the click
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_CaptainExchange : MonoBehaviour
{
    GameObject m_btnLvup;
    GameObject m_btnGet;
    GameObject m_btnMax;
    GameObject m_btnExchange;

    UILabel m_LabNeedItem;
    UILabel m_LabTitle;
    UILabel m_LabUse1;
    UILabel m_LabUse2;
    UILabel m_LabUse3;
    UILabel m_LabUse4;

    /// <summary>
    /// Hero shop row id sent to GetBuyChuanzhangShop; it is set only when the owned item count is
    /// below the requirement.
    /// </summary>
    int m_ItemID;
    /// <summary>
    /// Quality of the owned captain; it stays at its previous value (initially 0) when the hero is
    /// not owned. The next-quality table row is looked up with m_Quility + 1.
    /// </summary>
    int m_Quility;
    int m_HeroID;

    /// <summary>
    /// Frame counter advanced once per Update; it starts at 0, so the first frame both refreshes
    /// and checks for a held purchase.
    /// </summary>
    long m_ticks = 0;
    /// <summary>
    /// True while the exchange button is pressed down; cleared on release and whenever the owned
    /// count already meets the requirement.
    /// </summary>
    bool m_flag = false;
    /// <summary>
    /// Set when Update fires a held purchase so that the click that follows the release does not
    /// buy a second time; reset on each new press.
    /// </summary>
    bool m_heldBuy = false;

    /// <summary>
    /// Init runs inside the bundle-load callback, after CreateGetUI has instantiated the UI, so
    /// Awake has already cached the widgets Init writes to.
    /// </summary>
    public static void OpenUICaptainExchange(int heroid)
    {
        HerosDB db = GameLocalData.GetHerosDBByID(heroid);
        if (db.IsExchange == 0)
        {
            UI_Tips.MessageHint(null, GameLocalData.GetLocalText("yingxiongwufaduihuan"));
            return;
        }

        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> reInfos = new List<string>();
        reInfos.Add(UIFactory.GetResPath<UI_CaptainExchange>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(reInfos, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_CaptainExchange>();
            UIFactory.GrayShade(-1, ui.gameObject, 0.7f);
            ui.Init(heroid);
        }));
    }

    /// <summary>
    /// Fills the dialog for heroid from the owned captain's quality and the table row for the next
    /// quality (heroat1). A null heroat1 means there is no higher quality, and only m_btnMax is
    /// shown.
    /// </summary>
    void Init(int heroid)
    {
        m_HeroID = heroid;
        var cap = PlayerData.GetCaptainByTbID(heroid);
        if (cap != null)
        {
            m_Quility = cap.quality;
            // At quality 5 the medal sprite is moved 50 units along x; += offsets it from wherever
            // it currently sits.
            if (m_Quility == 5)
            {
                transform.Find("tankuang/duihuang1/touxiang/itemgj").localPosition += new Vector3(50f, 0f, 0f);
            }
            UITool.ChangeXunzhang(transform.Find("tankuang/duihuang1/touxiang/itemgj").GetComponent<UISprite>(), m_Quility);
        }
        else
        {
            // An unowned hero gets the quality-1 medal.
            UITool.ChangeXunzhang(transform.Find("tankuang/duihuang1/touxiang/itemgj").GetComponent<UISprite>(), 1);
        }

        // heroat1 supplies the upgrade cost; db, the quality-1 row, supplies the portrait and the
        // name shown in the title.
        HerosDB heroat1 = GameLocalData.GetHerosDBByID(heroid, m_Quility + 1);
        HerosDB db = GameLocalData.GetHerosDBByID(heroid, 1);
        UITool.ChangeSprIcon(transform.Find("tankuang/duihuang1/touxiang/tu").GetComponent<UISprite>(), db.Icon);
        m_LabTitle.text = string.Format(GameLocalData.GetLocalText("exchanghero"), GameLocalData.GetLocalText(db.Name));
        if (heroat1 != null)
        {
            // UpQualityItem is "itemId|count": [0] is the required item and [1] the amount.
            // int.Parse throws if either part is not numeric.
            var itemid = heroat1.UpQualityItem.Split('|');
            int have = PlayerData.GetItemInfoCnt(int.Parse(itemid[0]));
            // An unowned hero (quality 0 or less) cannot be upgraded, so neither the max nor the
            // level-up button is shown.
            if (m_Quility <= 0)
            {
                m_btnMax.SetActive(false);
                m_btnLvup.SetActive(false);
            }
            else
            {
                m_btnMax.SetActive(false);
                if (have >= int.Parse(itemid[1]))
                {
                    m_btnLvup.SetActive(true);
                }
                else
                {
                    m_btnLvup.SetActive(false);
                }
            }
            // For example, holding 12 of a requirement of 30 shows "12/30".
            m_LabNeedItem.text = have + "/" + itemid[1];
            // With enough items, an unowned hero gets m_btnGet and an owned one relies on
            // m_btnLvup. Clearing m_flag here stops a held purchase once the requirement is met.
            if (have >= int.Parse(itemid[1]))
            {
                if (m_Quility <= 0)
                {
                    m_btnGet.SetActive(true);
                }
                else
                {
                    m_btnGet.SetActive(false);
                }
                m_btnExchange.SetActive(false);
                m_flag = false;
                transform.Find("tankuang/duihuang1/duihuang11/duihuansp/shuliang1").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                // Short of items: the purchase offer comes from the type-2 hero shop row for
                // heroat1.Id. Its Price is also "itemId|count", giving the currency icon and the
                // price label.
                m_btnGet.SetActive(false);
                m_btnExchange.SetActive(true);
                var itemgoaltid = GameLocalData.GetHreoShopDBByHeroTbIDEndType(heroat1.Id, 2).Id;
                m_ItemID = itemgoaltid;
                var itemprice = GameLocalData.GetHreoShopDBByHeroTbIDEndType(heroat1.Id, 2).Price.Split('|');
                int itemgoaltidDB = int.Parse(itemprice[0]);
                int pricecnt = int.Parse(itemprice[1]);
                UITool.ChangeSprIcon(transform.Find("tankuang/duihuang1/duihuang11/duihuansp/item1").GetComponent<UISprite>(), GameLocalData.GetItemDBByID(itemgoaltidDB).Icon1);
                transform.Find("tankuang/duihuang1/duihuang11/duihuansp/shuliang1").GetComponent<UILabel>().text = pricecnt.ToString();
            }


        }
        else
        {

            // No next-quality row: only the max indicator is shown, and the cost labels are
            // blanked.
            m_btnMax.SetActive(true);

            m_btnGet.SetActive(false);
            m_btnLvup.SetActive(false);
            m_btnExchange.SetActive(false);
            transform.Find("tankuang/duihuang1/duihuang11/duihuansp/shuliang1").GetComponent<UILabel>().text = string.Empty;

            m_LabNeedItem.text = string.Empty;
        }

        // Counts of four fixed item ids, refreshed on every Init.
        m_LabUse1.text = PlayerData.GetItemInfoCnt(200001) + string.Empty;
        m_LabUse2.text = PlayerData.GetItemInfoCnt(200002) + string.Empty;
        m_LabUse3.text = PlayerData.GetItemInfoCnt(200003) + string.Empty;
        m_LabUse4.text = PlayerData.GetItemInfoCnt(200004) + string.Empty;
    }

    void Awake()
    {
        m_btnGet = transform.Find("tankuang/duihuang1/duihuang11/zhaomu").gameObject;
        m_btnLvup = transform.Find("tankuang/duihuang1/duihuang11/shengji").gameObject;
        m_btnMax = transform.Find("tankuang/duihuang1/duihuang11/jixian").gameObject;
        m_btnExchange = transform.Find("tankuang/duihuang1/duihuang11/duihuansp").gameObject;

        m_LabNeedItem = transform.Find("tankuang/duihuang1/touxiang/shengjixz").GetComponent<UILabel>();
        m_LabTitle = transform.Find("tankuang/tanchubt").GetComponent<UILabel>();
        m_LabUse1 = transform.Find("tankuang/xinghun1/chuji1/9999").GetComponent<UILabel>();
        m_LabUse2 = transform.Find("tankuang/xinghun1/zhongji1/9999").GetComponent<UILabel>();
        m_LabUse3 = transform.Find("tankuang/xinghun1/gaoji1/9999").GetComponent<UILabel>();
        m_LabUse4 = transform.Find("tankuang/xinghun1/teji1/9999").GetComponent<UILabel>();
        // Closing destroys the dialog through UIFactory.
        UIEventListener.Get(transform.Find("tankuang/guanbii").gameObject).onClick = delegate (GameObject btn)
        {
            UIFactory.DestroyUI<UI_CaptainExchange>();
        };
        UIEventListener.Get(m_btnGet.transform.Find("anniu3").gameObject).onClick = delegate (GameObject btn)
        {
            // On a successful DuihuanHero request, the dialog shows a hint, redraws through Init
            // and opens UI_GetCaptain for the hero.
            StartCoroutine(NetCmd.DuihuanHero(m_HeroID, delegate ()
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("cpExSuc"));
                Init(m_HeroID);
                UI_GetCaptain.Create(m_HeroID);
            }));
        };


        UIEventListener.Get(m_btnLvup.transform.Find("anniu4").gameObject).onClick = delegate (GameObject btn)
        {
            // On a successful UpPinzhi request, the dialog redraws and then opens the quality-up
            // UI for the same hero.
            StartCoroutine(NetCmd.UpPinzhi(m_HeroID, delegate (int id)
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("cpExSuc"));
                Init(m_HeroID);
                UI_CaptainQualityUp.OpenUICaptainQualityUp(m_HeroID);
            }));
        };

        UIEventListener.Get(m_btnExchange.transform.Find("anniu1").gameObject).onClick = delegate (GameObject btn)
        {
            // Skips the click that ends a press during which Update already sent a purchase.
            if (m_heldBuy) return;
            // The collider is disabled while the request is in flight and re-enabled only in the
            // success callback. Update also checks it, so two purchases never overlap.
            btn.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(NetCmd.GetBuyChuanzhangShop(m_ItemID, delegate ()
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("cpExSuc"));
                btn.GetComponent<BoxCollider>().enabled = true;
                Init(m_HeroID);
            }));
        };

        // Pressing down arms the held-purchase loop in Update; releasing disarms it.
        UIEventListener.Get(m_btnExchange.transform.Find("anniu1").gameObject).onPress = delegate (GameObject btn, bool statue)
        {
            if (statue)
            {
                Debug.Log("onpress");
                m_heldBuy = false;
                m_flag = true;
            }
            else
            {
                m_flag = false;
            }

        };
    }


    void Start()
    {

    }

    /// <summary>
    /// Same button and label logic as Init, run from Update. It skips the medal sprite and the max
    /// state, and it takes the icon and title from the next-quality row rather than the quality-1
    /// row. When heroat1 is null, only the four item counts are updated.
    /// </summary>
    void refresh()
    {
        var cap = PlayerData.GetCaptainByTbID(m_HeroID);
        if (cap != null)
        {
            m_Quility = cap.quality;
        }


        // When the captain is not owned, m_Quility keeps its last value, so this looks up the same
        // row Init used.
        HerosDB heroat1 = GameLocalData.GetHerosDBByID(m_HeroID, m_Quility + 1);
        if (heroat1 != null)
        {
            UITool.ChangeSprIcon(transform.Find("tankuang/duihuang1/touxiang/tu").GetComponent<UISprite>(), heroat1.Icon);

            m_LabTitle.text = string.Format(GameLocalData.GetLocalText("exchanghero"), GameLocalData.GetLocalText(heroat1.Name));
            var itemid = heroat1.UpQualityItem.Split('|');
            int have = PlayerData.GetItemInfoCnt(int.Parse(itemid[0]));
            m_LabNeedItem.text = have + "/" + itemid[1];
            if (m_Quility <= 0)
            {
                m_btnMax.SetActive(false);
                m_btnLvup.SetActive(false);
            }
            else
            {
                m_btnMax.SetActive(false);
                if (have >= int.Parse(itemid[1]))
                {
                    m_btnLvup.SetActive(true);
                }
                else
                {
                    m_btnLvup.SetActive(false);
                }
            }
            // Same visibility rules as Init. Clearing m_flag here ends a held purchase as soon as
            // the count reaches the requirement, even before Init runs again.
            if (have >= int.Parse(itemid[1]))
            {
                if (m_Quility <= 0)
                {
                    m_btnGet.SetActive(true);
                }
                else
                {
                    m_btnGet.SetActive(false);
                }
                m_btnExchange.SetActive(false);
                m_flag = false;
                transform.Find("tankuang/duihuang1/duihuang11/duihuansp/shuliang1").GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                m_btnGet.SetActive(false);
                m_btnExchange.SetActive(true);
                // Looks up the type-2 shop row twice: once for its Id and once for its Price.
                var itemgoaltid = GameLocalData.GetHreoShopDBByHeroTbIDEndType(heroat1.Id, 2).Id;
                m_ItemID = itemgoaltid;
                var itemprice = GameLocalData.GetHreoShopDBByHeroTbIDEndType(heroat1.Id, 2).Price.Split('|');
                int itemgoaltidDB = int.Parse(itemprice[0]);
                int pricecnt = int.Parse(itemprice[1]);
                UITool.ChangeSprIcon(transform.Find("tankuang/duihuang1/duihuang11/duihuansp/item1").GetComponent<UISprite>(), GameLocalData.GetItemDBByID(itemgoaltidDB).Icon1);
                transform.Find("tankuang/duihuang1/duihuang11/duihuansp/shuliang1").GetComponent<UILabel>().text = pricecnt.ToString();
            }


        }


        m_LabUse1.text = PlayerData.GetItemInfoCnt(200001) + string.Empty;
        m_LabUse2.text = PlayerData.GetItemInfoCnt(200002) + string.Empty;
        m_LabUse3.text = PlayerData.GetItemInfoCnt(200003) + string.Empty;
        m_LabUse4.text = PlayerData.GetItemInfoCnt(200004) + string.Empty;
    }

    /// <summary>
    /// refresh runs on ticks 0, 2, 4 and so on; a held purchase can fire on ticks 0, 10, 20 and so
    /// on. A purchase fires only while pressed (m_flag) and while no request is pending (the
    /// collider is enabled).
    /// </summary>
    void Update()
    {
        if (m_ticks % 2 == 0)
        {
            refresh();
        }
        if (m_ticks % 10 == 0)
        {
            if (m_flag == true && m_btnExchange.transform.Find("anniu1").GetComponent<BoxCollider>().enabled)
            {
                // Marks this press as having bought, so the click that follows the release returns
                // early.
                m_heldBuy = true;
                m_btnExchange.transform.Find("anniu1").GetComponent<BoxCollider>().enabled = false;
                StartCoroutine(NetCmd.GetBuyChuanzhangShop(m_ItemID, delegate ()
                {
                    UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("cpExSuc"));
                    m_btnExchange.transform.Find("anniu1").GetComponent<BoxCollider>().enabled = true;
                    Init(m_HeroID);
                }));
            }
            
        }
        // m_ticks is a long, so the counter does not wrap during any realistic session.
        m_ticks++;
    }
}
