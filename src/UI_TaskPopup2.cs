/*
 * Shows a reward popup for an activity point milestone and lets the player claim it. Create packs
 * its arguments into a TaskPopup2Data, loads the prefab bundle and fills the UI in Init once
 * loading finishes. Init picks the visible buttons from the state and lays out one reward clone
 * per entry in the reward list. Each clone is tagged with a piece of the ActiveDB Reward1 string,
 * so a click can look up that reward's name and description. Claiming closes the popup and sends
 * the request on the net coroutine host.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Arguments passed to Create. reward, rewardNum and rewardName are read at the same index, so the
/// other two lists must be at least as long as reward.
/// </summary>
public class TaskPopup2Data
{
    public int id;
    public int state;
    public List<int> reward;
    public List<int> rewardNum;
    public List<string> rewardName;
    public int minPoint;
}

public class UI_TaskPopup2 : MonoBehaviour {

    private TaskPopup2Data m_Data;

    public static void Create(int id, int state, List<int> reward, List<int> rewardNum, List<string> rewardName, int minPoint)
    {
        TaskPopup2Data data = new TaskPopup2Data();
        data.id = id;
        data.state = state;
        data.reward = reward;
        data.rewardNum = rewardNum;
        data.rewardName = rewardName;
        data.minPoint = minPoint;

        CoroutineHost csHost = CoroutineHost.GetCoroutineHost();

        List<string> assetPath = new List<string>();
        assetPath.Add(UIFactory.GetResPath<UI_TaskPopup2>());

        csHost.StartCoroutine(
            ResourceMgr.LoadResBundle(assetPath,
                                      new LoadAssetBundle_Callback(() =>
            {
                UI_TaskPopup2 ui = UIFactory.CreateGetUI<UI_TaskPopup2>(null, false);
                ui.Init(data);
            }),
                                      true
                )
        );
    }

    // Use this for initialization
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);

        UIFactory.GrayShade(-1, this.gameObject, 0.7f);

        UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = (obj) => {
            UIFactory.DestroyUI<UI_TaskPopup2>();
        };

        // The popup is destroyed before the request, so the success hint is attached to the net
        // coroutine host's object rather than to this one.
        UIEventListener.Get(transform.Find("tan/an").gameObject).onClick = (obj) => {
            UIFactory.DestroyUI<UI_TaskPopup2>();
            CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetHuoyueReward(m_Data.id, () =>
            {
                UI_Tips.MessageHint(CoroutineHost.GetNetCoroutineHost().gameObject, GameLocalData.GetLocalText("GetRewardSuc"));
            }));
        };

        UITool.UIPopUp(this.gameObject);
    }

    void Start () 
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init(TaskPopup2Data data)
    {
        m_Data = data;
        // minPoint is the single argument formatted into the localized ActivityRewardTitle text.
        transform.Find("tan/biaoti").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("ActivityRewardTitle"),data.minPoint);

        // State 0 hides an and leaves an2; state 1 hides an2 and leaves an, whose click claims the
        // reward. Any other value hides an and relabels lingqu with HasGetReward.
        if(data.state == 0)
        {
            transform.Find("tan/an").gameObject.SetActive(false);
        }
        else if (data.state == 1)
        {
            transform.Find("tan/an2").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("tan/an").gameObject.SetActive(false);

            transform.Find("tan/lingqu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasGetReward");
        }

        GameObject rewardobj = transform.Find("tan/reward").gameObject;
        rewardobj.SetActive(false);
        // Items are spaced horizontally by the x gap between the reward template and the tan/2
        // marker. With a gap of 120, item 2 sits 240 to the right of the template.
        float disx = transform.Find("tan/2").localPosition.x - rewardobj.transform.localPosition.x;

        ActiveDB db = GameLocalData.GetActiveDBByID(data.id);
        // Reward1 is split on commas, and piece i names clone i. Reward1 must therefore hold at
        // least as many pieces as data.reward has entries.
        string[] split = db.Reward1.Split(',');

        for (int i = 0; i < data.reward.Count; i++)
        {
            GameObject rewardItem = GameObject.Instantiate(rewardobj) as GameObject;
            rewardItem.name = split[i];
            rewardItem.transform.parent = rewardobj.transform.parent;
            rewardItem.transform.localScale = new Vector3(1, 1, 1);
            rewardItem.transform.localPosition = rewardobj.transform.localPosition + new Vector3(disx * i, 0, 0);
            rewardItem.SetActive(true);

            UITool.ChangeSprIcon(rewardItem.transform.Find("icon").GetComponent<UISprite>(),data.reward[i]);
            rewardItem.transform.Find("10").GetComponent<UILabel>().text = (data.rewardNum[i]).ToString();
            rewardItem.transform.Find("mzi1").GetComponent<UILabel>().text = data.rewardName[i];
            // The collider covers the whole clone, so a click anywhere on the item opens its
            // details.
            UITool.AddBoxCollider(rewardItem.transform);
            UIEventListener.Get(rewardItem).onClick = (co) =>
            {
                string name = string.Empty;
                string desc = string.Empty;
                // The clone's name is split on '|': the first field is the reward type, compared
                // with eItemReward values, and the second is the database id. Example: a name
                // "3|105" yields type 3 and id 105. An unmatched type leaves name and desc empty,
                // and the detail popup still opens.
                string[] rewardInfo = co.name.Split('|');
                int type = int.Parse(rewardInfo[0]);
                switch (type)
                {
                    case (int)eItemReward.Gold:
                        TypedefDB curtypedb = GameLocalData.GetTypedefDBByID(int.Parse(rewardInfo[1]));
                        name = GameLocalData.GetLocalText(curtypedb.Name);
                        break;

                    case (int)eItemReward.Item:
                        ItemDB iDB = GameLocalData.GetItemDBByID(int.Parse(rewardInfo[1]));
                        name = GameLocalData.GetLocalText(iDB.Name);
                        desc = GameLocalData.GetLocalText(iDB.Desc);
                        break;
                    case (int)eItemReward.Hero:
                        HerosDB hDB = GameLocalData.GetHerosDBByID(int.Parse(rewardInfo[1]));
                        name = GameLocalData.GetLocalText(hDB.Name);
                        desc = GameLocalData.GetLocalText(hDB.Desc);
                        break;
                    case (int)eItemReward.Unit:
                        UnitsDB uDB = GameLocalData.GetUnitsDBByID(int.Parse(rewardInfo[1]));
                        name = GameLocalData.GetLocalText(uDB.Name);
                        desc = GameLocalData.GetLocalText(uDB.Desc);
                        break;
                    default:
                        break;
                }
                UI_CaptianSkillDetail.Create(name,string.Empty,desc);
            };
        }
    }

}
