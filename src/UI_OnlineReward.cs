/*
 * Shows the next timed online gift as a popup with either a countdown or a claim button.
 * OpenUIOnlineReward loads the bundle, creates the UI, calls Init and then the optional callback.
 * Init reads PlayerData.OnlineRInfo to choose the OnLineRewardsDB row, stores its id in m_id and
 * the five-times flag in m_isBonus, and fills the reward slot. Update runs RefreshTime every frame
 * to switch between the waiting and ready states, and the claim handler set up in Awake reads m_id
 * and m_isBonus when clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_OnlineReward : MonoBehaviour
{

    public static void OpenUIOnlineReward(System.Action callback = null)
    {
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> lst = new List<string>();
        lst.Add(UIFactory.GetResPath<UI_OnlineReward>());
        ch.StartCoroutine(
            ResourceMgr.LoadResBundle(
                lst,
                () =>
                {
                    UI_OnlineReward ui = UIFactory.CreateGetUI<UI_OnlineReward>(null, false);
                    ui.Init();
                    // The callback runs after Init, so the caller sees a filled popup.
                    if (callback != null)
                    {
                        callback();
                    }
                },
                true
            )
        );
    }


	void Awake () 
    {
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UITool.UIPopUp(this.gameObject);
         UIEventListener.Get(transform.Find("guanbi").gameObject).onClick =
            (GameObject btn) =>
            {
                UIFactory.DestroyUI<UI_OnlineReward>();
            };
         // The claim button anniu is shown only in the ready state. Its success callback looks the
         // row up again by the m_id stored in Init.
         UIEventListener.Get(transform.Find("tan/anniu/anniu").gameObject).onClick =
            (GameObject btn) =>
            {
                StartCoroutine(
                    NetCmd.GetGetNextOnlineGift(() => {
                        OnLineRewardsDB db = GameLocalData.GetOnLineRewardsDBByID(m_id);
                        if (db == null)
                        {
                            Debug.LogError("OnLineRewardsDB is null id:" + m_id);
                            return;
                        }
                        // db.Reward is written "type|refId|count". For a bonus gift only the count
                        // is multiplied: "2|10|3" becomes "2|10|15", and any field after the third
                        // is dropped.
                        string type = db.Reward.Split('|')[0];
                        string refId = db.Reward.Split('|')[1];
                        string count = db.Reward.Split('|')[2];
                        int countInt = int.Parse(count);
                        string reward = string.Empty;
                        //判断是否是5倍奖励
                        if (m_isBonus)
                        {
                            reward = type + "|" + refId + "|" + (countInt * 5);
                        }
                        else
                        {
                            reward = db.Reward;
                        }


                        StartCoroutine(
                                UI_Reward.CreateReward(reward)
                            );
                        // The popup closes right after the reward display is started, so the next
                        // gift is shown only when the popup is opened again.
                        UIFactory.DestroyUI<UI_OnlineReward>();
                    
                    }));
            };
         // anniu1 is visible only while the timer runs and just shows the notontime hint.
         UIEventListener.Get(transform.Find("tan/anniu/anniu1").gameObject).onClick =
            (GameObject btn) =>
            {
                UI_Tips.MessageHint(this.gameObject,GameLocalData.GetLocalText("notontime"));
            };
         // Keeps dibufaguang turning endlessly through iAction.
         iAction.AddAction(this.transform.Find("tan/dibufaguang").gameObject, new ActionForever(new ActionRotateBySimple(0.5f,new Vector3(0,0,90))));
	}

    long m_endtime;
    /// <summary>
    /// Both fields are set in Init and read later by the claim handler.
    /// </summary>
    int m_id;
    bool m_isBonus;
    void Init()
    {
        int nextId = PlayerData.OnlineRInfo.id;
        m_id = nextId;
        OnLineRewardsDB db = GameLocalData.GetOnLineRewardsDBByID(nextId);
        if (db == null)
        {
            Debug.LogError("OnLineRewardsDB is null id:" + nextId);
            return;
        }
        // Gives how many more gifts remain up to and including the next five-times gift. For count
        // 1 it is 10, for count 10 it is 1 (bonus), and for count 11 it is 10 again. C#'s
        // remainder of a negative number is negative, so a count of 0 gives 11.
        int tipCount = 10 - (PlayerData.OnlineRInfo.count - 1) % 10;

        m_isBonus = tipCount == 1;

        // An empty Reward leaves the slot with its prefab contents. Reward types 1, 2, 4 and 5 are
        // each turned into RewardData with their own icon, name and category number.
        if (db.Reward != string.Empty)
        {
            RewardData rData = null;
            string[] rewards = db.Reward.Split('|');

            switch(int.Parse(rewards[0]))
            {
                case 1:
                     TypedefDB tDB = GameLocalData.GetTypedefDBByID(int.Parse(rewards[1]));
                    rData = RewardData.CreateData(int.Parse(rewards[1]), int.Parse(rewards[2]), tDB.icon, 1,GameLocalData.GetLocalText(tDB.Name));
                    break;
                case 2:
                    ItemDB iDB = GameLocalData.GetItemDBByID(int.Parse(rewards[1]));
                    rData = RewardData.CreateData(int.Parse(rewards[1]), int.Parse(rewards[2]), iDB.Icon1, 2, GameLocalData.GetLocalText(iDB.Name));
                    break;
                case 4://英雄
                    HerosDB hDB = GameLocalData.GetHerosDBByID(int.Parse(rewards[1]));
                    rData = RewardData.CreateData(int.Parse(rewards[1]), int.Parse(rewards[2]), hDB.Icon, 4, GameLocalData.GetLocalText(hDB.Name));
                    break;
                case 5:
                    UnitsDB uDB = GameLocalData.GetUnitsDBByID(int.Parse(rewards[1]));
                    rData = RewardData.CreateData(int.Parse(rewards[1]), int.Parse(rewards[2]), uDB.Icon, 5, GameLocalData.GetLocalText(uDB.Name));
                    break;
            }

            transform.Find("tan/baoxiang1/1mingc").GetComponent<UILabel>().text = rData.name;
            transform.Find("tan/baoxiang1/cnt").GetComponent<UILabel>().text = rData.cnt + string.Empty;
            UITool.ChangeSprIcon(transform.Find("tan/baoxiang1/wuzi").GetComponent<UISprite>(), rData.icon);
        }
       // The 5bei marker appears only for the five-times gift, matching the count multiplier
       // applied on claim.
       transform.Find("tan/baoxiang1/5bei").gameObject.SetActive(m_isBonus);
        transform.Find("tan/tips").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("OnlineGiftTip"), tipCount);
        RefreshTime();
        
    }


    /// <summary>
    /// Reads nextTime again on every call, so a change in PlayerData shows without calling Init
    /// again. A positive span means waiting and zero or less means ready.
    /// </summary>
    void RefreshTime()
    {
        long endtime = PlayerData.OnlineRInfo.nextTime;
        int fionishTime = TimeTools.GetSpanTime(endtime);
       
        if (fionishTime > 0)
        {

            // The span is divided by 10 before ChangeSecToTime formats it for the countdown label.
            this.transform.Find("tan/anniu/lingjiang1").GetComponent<UILabel>().text = UITool.ChangeSecToTime(fionishTime / 10);
            this.transform.Find("tan/anniu/anniu").gameObject.SetActive(false);
            this.transform.Find("tan/anniu/anniu1").gameObject.SetActive(true);
            this.transform.Find("tan/anniu/lingjiang").gameObject.SetActive(false);
            this.transform.Find("tan/baoxiang").gameObject.SetActive(true);
            this.transform.Find("tan/dibufaguang").gameObject.SetActive(true);
            this.transform.Find("tan/baoxiang").gameObject.SetActive(true);
            this.transform.Find("tan/dibufaguang").gameObject.SetActive(true);
            this.transform.Find("tan/baoxiang1").gameObject.SetActive(false);
        }
        else
        {
            this.transform.Find("tan/anniu/lingjiang1").GetComponent<UILabel>().text = string.Empty;
            this.transform.Find("tan/anniu/anniu").gameObject.SetActive(true);
            this.transform.Find("tan/anniu/anniu1").gameObject.SetActive(false);
            this.transform.Find("tan/anniu/lingjiang").gameObject.SetActive(true);
            // The ready state swaps baoxiang for baoxiang1 and shows lingjiang but leaves
            // dibufaguang as it was.
            this.transform.Find("tan/baoxiang").gameObject.SetActive(false);
            this.transform.Find("tan/baoxiang1").gameObject.SetActive(true);
        }

      
    }
	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        RefreshTime();
	}
}
