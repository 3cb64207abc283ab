/*
 * Shows a popup with two month cards, IDs 1 and 2, each filled from its MoonCardDB row with a buy
 * button, up to four buff lines, up to four daily-reward icons with tips, and a daily claim
 * button. OpenUIMonthCard loads the prefab bundle on the shared coroutine host and, in the load
 * callback, creates the UI and calls Init, which runs SetCardInfo once per card child. Card state
 * comes from PlayerData: an end time above zero means the card is owned, and checkIsGotReward
 * compares the last claim time with ServerData.SystemTime by calendar day. Update calls SetTime
 * every frame to keep the status label and price in step with the remaining time.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_MonthCard : MonoBehaviour
{
    public static void OpenUIMonthCard()
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> lst = new List<string>();
        // The bundle list holds only this popup's resource path, so the UI is created from the
        // callback once ResourceMgr has that bundle.
        lst.Add(UIFactory.GetResPath<UI_MonthCard>());
        ch.StartCoroutine(
            ResourceMgr.LoadResBundle(
                lst,
                () =>
                {
                    UI_MonthCard ui = UIFactory.CreateGetUI<UI_MonthCard>(null, false);
                    ui.Init();
                },
                true
            )
        );
    }

    /// <summary>
    /// Each child name is bound to a fixed card ID: card1 to 1 and card2 to 2. Transform.Find
    /// returns null for a missing child, so a renamed child makes .gameObject throw here.
    /// </summary>
    void Init()
    {
        SetCardInfo(transform.Find("card1").gameObject, 1);
        SetCardInfo(transform.Find("card2").gameObject, 2);
    }

    /// <summary>
    /// Loop index i maps to card ID i + 1, so both cards are checked. The result is true as soon as
    /// one card is owned (end time above zero) and not yet claimed on the current server day.
    /// </summary>
    public static bool IsCanGetReward()
    {
        for (int i = 0; i < 2; i++)
        {
            if (PlayerData.GetMonthCardEndTimeByID(i + 1) > 0 && !checkIsGotReward(i+1))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds both cards. The click handlers are assigned with '=' rather than added, so running
    /// this again replaces them instead of stacking them.
    /// </summary>
    public void Refresh()
    {
        Init();
    }

    /// <summary>
    /// Fills one card child from its MoonCardDB row and PlayerData state. When the row is missing
    /// it logs and returns before touching the child, so the card keeps whatever the prefab shows.
    /// </summary>
    void SetCardInfo(GameObject go, int id)
    {
        MoonCardDB db = GameLocalData.GetMoonCardDBByID(id);

        if(db == null)
        {
            Debug.LogError("MoonCardDB is null id is :" + id);
            return;
        }

        string go_btn_name = string.Empty;

        // Card 1 uses the child di22 as its buy button, and any other ID uses di23.
        if(id == 1)
        {
            go_btn_name = "di22";
        }
        else
        {
            go_btn_name = "di23";
        }
        // The widget gets a box collider so it can take clicks. The handler closes over id, so
        // each card's button buys its own card.
        UITool.AddBoxCollider(go.transform.Find(go_btn_name));
        UIEventListener.Get(go.transform.Find(go_btn_name).gameObject).onClick =
           (GameObject btn) =>
           {
               //购买月卡逻辑

               //判断当前月卡是否已经购买
               if(PlayerData.GetMonthCardEndTimeByID(id) > 0)
               {
                   return;
               }


               // The handler runs only for a card that isn't owned yet. It passes the PayDB cnPay
               // amount and the PayDB Id to the recharge popup.
               PayDB payDb = GameLocalData.GetMonthCardPriceByID(id);
               if (payDb == null)
               {
                   Debug.LogError("PayDB is null SYID:" + id);
                   return;
               }

               int pay = payDb.cnPay;

               UI_RechargePopup.OpenUIRecharge(new RechargeData(pay, payDb.Id));
           };
        go.transform.Find("mc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);

        List<GameObject> lst_buff = new List<GameObject>();
        lst_buff.Add(go.transform.Find("buff1").gameObject);
        lst_buff.Add(go.transform.Find("buff2").gameObject);
        lst_buff.Add(go.transform.Find("buff3").gameObject);
        lst_buff.Add(go.transform.Find("buff4").gameObject);

        List<GameObject> lst_icon = new List<GameObject>();
        lst_icon.Add(go.transform.Find("meirijiangli/icon1").gameObject);
        lst_icon.Add(go.transform.Find("meirijiangli/icon2").gameObject);
        lst_icon.Add(go.transform.Find("meirijiangli/icon3").gameObject);
        lst_icon.Add(go.transform.Find("meirijiangli/icon4").gameObject);

        // db.Buff is a '|' list of buff IDs, and db.Desc is a '|' list of text keys matched to it
        // by index, so Desc needs at least as many entries as Buff. For example, Buff "3|7" fills
        // buff1 and buff2 and hides buff3 and buff4.
        string[] arr_buff = db.Buff.Split('|');

        for(int i = 0;i < lst_buff.Count; i++)
        {
            if(i < arr_buff.Length)
            {
                int buffId = int.Parse(arr_buff[i]);
                BuffDB bDB = GameLocalData.GetBuffDBByID(buffId);
                if(bDB == null)
                {
                    Debug.LogError("BuffDB is null id is:" + buffId);
                    // Skipping leaves that label active with its prefab text, whereas slots past
                    // the end of the list are hidden.
                    continue;
                }

                string strVal = string.Empty;

                // ValueType 1 shows the raw value, and any other type is read as hundredths of a
                // percent: a Value of 250 shows "+2.5%".
                if (bDB.ValueType == 1)
                {
                    strVal = "+" + bDB.Value;
                }
                else
                {
                    strVal = "+" +( bDB.Value/100f) + "%";
                }
                lst_buff[i].GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Desc.Split('|')[i]) + strVal;
            }
            else
            {
                lst_buff[i].SetActive(false);
            }
        }

        // db.Reward is a ',' list of entries, each written "type|id|count". For example,
        // "2|1001|5,1|3|100" fills icon1 and icon2 and hides icon3 and icon4.
        string[] arr_reward = db.Reward.Split(',');

        for(int i = 0;i < lst_icon.Count; i++)
        {
            if(i < arr_reward.Length)
            {
                // type is the category passed to ItemTips.createData: 0 for reward type 1, 1 for
                // type 2 and 2 for type 5, while type 4 (heroes) keeps 0. Any other reward type
                // leaves spr at 0 and name empty.
                int type = 0;

                int spr = 0;
                string name = string.Empty;
                string[] info = arr_reward[i].Split('|');
                switch(int.Parse(info[0]))
                {
                    case 1:
                        TypedefDB tDB = GameLocalData.GetTypedefDBByID(int.Parse(info[1]));
                        spr = tDB.icon1;
                        name = GameLocalData.GetLocalText(tDB.Name);
                        type = 0;
                        break;
                    case 2:
                        ItemDB iDB = GameLocalData.GetItemDBByID(int.Parse(info[1]));
                        spr = iDB.Icon1;
                        name = GameLocalData.GetLocalText(iDB.Name);
                        type = 1;
                        break;
                    case 4:

                        HerosDB hDB = GameLocalData.GetHerosDBByID(int.Parse(info[1]));
                        name = GameLocalData.GetLocalText(hDB.Name);
                        spr = hDB.Icon;
                        break;
                    case 5:
                        UnitsDB uDB = GameLocalData.GetUnitsDBByID(int.Parse(info[1]));
                        name = GameLocalData.GetLocalText(uDB.Name);
                        spr = uDB.Icon;
                        type = 2;
                        break;
                }
                UITool.ChangeSprIcon(lst_icon[i].transform.Find("wuzi").GetComponent<UISprite>(), spr);
                // The count is shown exactly as the third field of the entry, with no parsing.
                lst_icon[i].transform.Find("cnt").GetComponent<UILabel>().text = info[2];
                lst_icon[i].transform.Find("1mingc").GetComponent<UILabel>().text = name;
                UITool.AddBoxCollider(lst_icon[i].transform.Find("wuzi"));
                // type and info are declared inside the loop body, so each icon's closure keeps
                // its own entry rather than the last one.
                UIEventListener.Get(lst_icon[i].transform.Find("wuzi").gameObject).onClick =
                          (GameObject btn) =>
                          {
                              UI_ItemTips.Create(ItemTips.createData(type,int.Parse(info[1]),int.Parse(info[2])));
                             
                          };
            }
            else
            {
               lst_icon[i].SetActive(false);
            }
        }

        // The claim button lingqu1 asks the server for card id's daily reward. On success it swaps
        // lingqu1 for lingqu2, stores the claim time so checkIsGotReward returns true for the rest
        // of that day, and shows the card's whole Reward string through UI_Reward.
        UIEventListener.Get(go.transform.Find("meirijiangli/anniu/lingqu1").gameObject).onClick =
                          (GameObject btn) =>
                          {
                              StartCoroutine(
                                  NetCmd.GetMonthCardReward(id, () =>
                                  {
                                        //成功后对界面进行刷新

                                        go.transform.Find("meirijiangli/anniu/lingqu11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasGetReward");

                                        go.transform.Find("meirijiangli/anniu/lingqu1").gameObject.SetActive(false);
                                        go.transform.Find("meirijiangli/anniu/lingqu2").gameObject.SetActive(true);
                                        //保存时间
                                        PlayerData.SetMonthCardLastRewardTimeByID(id);


                                        StartCoroutine(
                                                    UI_Reward.CreateReward(db.Reward)
                                                    );
                                        
                                  }));

                          };



        // Owned branch: the status label ztai replaces the price widgets, and the claim area anniu
        // becomes visible.
        if(PlayerData.GetMonthCardEndTimeByID(id) > 0)
        {
            go.transform.Find("ztai").gameObject.SetActive(true);
            go.transform.Find("jiage").gameObject.SetActive(false);
            go.transform.Find("jiagedi").gameObject.SetActive(false);
            // GetSpanTime measures the span from now to the card's end time. That span is divided
            // by 10 before ChangeSecToTime2 formats it into the Effective text.
            int time = TimeTools.GetSpanTime(PlayerData.GetMonthCardEndTimeByID(id));
            go.transform.Find("ztai").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Effective"), UITool.ChangeSecToTime2(time / 10));


            go.transform.Find("meirijiangli/anniu").gameObject.SetActive(true);
            //判断今天是否领取过了
            if (!UI_MonthCard.checkIsGotReward(id))
            {
               
                    go.transform.Find("meirijiangli/anniu/lingqu11").gameObject.SetActive(true);
                    go.transform.Find("meirijiangli/anniu/lingqu1").gameObject.SetActive(true);
                    go.transform.Find("meirijiangli/anniu/lingqu2").gameObject.SetActive(false);
                
            }
            else
            {
                go.transform.Find("meirijiangli/anniu/lingqu11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasGetReward");
                go.transform.Find("meirijiangli/anniu/lingqu1").gameObject.SetActive(false);
                go.transform.Find("meirijiangli/anniu/lingqu2").gameObject.SetActive(true);
            }
        }
        else
        {
            go.transform.Find("ztai").gameObject.SetActive(false);
            go.transform.Find("jiage").gameObject.SetActive(true);
            go.transform.Find("jiagedi").gameObject.SetActive(true);
            // Not owned: the price comes from the same PayDB row the buy handler uses, shown with
            // a ¥ prefix, and the claim area is hidden.
            go.transform.Find("jiage").GetComponent<UILabel>().text = "¥"+GameLocalData.GetMonthCardPriceByID(id).cnPay;

            go.transform.Find("meirijiangli/anniu").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats only the status and price part of SetCardInfo, without rebinding any handler or
    /// changing the claim buttons. It is called every frame so the remaining-time text keeps
    /// counting down.
    /// </summary>
    void SetTime(GameObject go, int id)
    {
        if (PlayerData.GetMonthCardEndTimeByID(id) > 0)
        {
            go.transform.Find("ztai").gameObject.SetActive(true);
            go.transform.Find("jiage").gameObject.SetActive(false);
            go.transform.Find("jiagedi").gameObject.SetActive(false);
            int time = TimeTools.GetSpanTime(PlayerData.GetMonthCardEndTimeByID(id));
            go.transform.Find("ztai").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Effective"), UITool.ChangeSecToTime2(time / 10));


        }
        else
        {
            go.transform.Find("ztai").gameObject.SetActive(false);
            go.transform.Find("jiage").gameObject.SetActive(true);
            go.transform.Find("jiagedi").gameObject.SetActive(true);
            go.transform.Find("jiage").GetComponent<UILabel>().text = "¥"+GameLocalData.GetMonthCardPriceByID(id).cnPay;

            go.transform.Find("meirijiangli/anniu").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A stored time of zero or less means the card was never claimed. Otherwise the result is true
    /// only when year, month and day all equal those of ServerData.SystemTime: a claim made earlier
    /// on the same date gives true, and one from the day before gives false.
    /// </summary>
    static bool checkIsGotReward(int id)
    {
        long oldTime = PlayerData.GetMonthCardLastRewardTimeByID(id);
        if (oldTime > 0 && TimeTools.GetTimeY(oldTime) == TimeTools.GetTimeY(ServerData.SystemTime) && TimeTools.GetTimeMo(oldTime) == TimeTools.GetTimeMo(ServerData.SystemTime) && TimeTools.GetTimeD(oldTime) == TimeTools.GetTimeD(ServerData.SystemTime))
        {

            //已经领取过了，不用再领取了
            return true;
        }
        return false;
    }

	/// <summary>
	/// Sets up the gray backdrop at 0.7, the pop-up effect and the close button guanbi, none of
	/// which depend on card data, so Init can fill the cards afterwards.
	/// </summary>
	void Awake () 
    {
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);

        UITool.UIPopUp(this.gameObject);

        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick =
            (GameObject btn) =>
            {
                UIFactory.DestroyUI<UI_MonthCard>();
            };
	}
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Refreshes both cards every frame with Transform.Find lookups so the countdown text stays
        // current.
        SetTime(transform.Find("card1").gameObject, 1);
        SetTime(transform.Find("card2").gameObject, 2);
	}
}
