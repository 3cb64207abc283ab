/*
 * Shows a popup offering two rewards. OpenUISevenDayReward loads the UI bundle, creates the panel,
 * calls Init with the type, task id and reward list, and then stores the callback. Awake collects
 * the two slots, names them by index and wires the claim and close buttons; Init reads those
 * slots. With type 1 the claim button is hidden and the slots only display rewards. Otherwise the
 * player picks a slot, and claiming sends that reward to the server before showing it, running the
 * callback and closing the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_SevenDayReward : MonoBehaviour {

    /// <summary>
    /// Awake fills this with exactly two slots, and Init indexes rewards by slot, so rewards needs
    /// at least two entries.
    /// </summary>
    private List<GameObject> m_items = new List<GameObject>();

    private int m_type = 0;
    /// <summary>
    /// Starts at 0, so claiming without clicking a slot takes the first reward.
    /// </summary>
    private int m_choose = 0;
    private int m_TaskID = 0;

    private List<RewardData> m_rewards = new List<RewardData>();

    private Action m_callback;

    public static void OpenUISevenDayReward(int type, List<RewardData> rewards, int taskid, Action callback = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> path = new List<string>();
        path.Add(UIFactory.GetResPath<UI_SevenDayReward>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate
        {
            var UI = UIFactory.CreateGetUI<UI_SevenDayReward>();
            UI.Init(type, taskid, rewards);            
            // The callback is set after Init but is read only inside the claim response, so this
            // order works.
            UI.m_callback = callback;          
        }));
    }

    void Init(int type, int taskid, List<RewardData> rewards)
    {
        m_type = type;
        m_TaskID = taskid;
        m_rewards = rewards;
        if (type == 1)
        {         
            transform.Find("tan/lingqu").gameObject.SetActive(false);
        }
        else
        {
            setchoose(m_choose);
            for (int i = 0; i < m_items.Count; i++)
            {
                UITool.AddBoxCollider(m_items[i].transform.Find("tu"));
                UIEventListener.Get(m_items[i].transform.Find("tu").gameObject).onClick = delegate (GameObject btn)
                {
                    // Awake renamed each slot to its index, so the clicked icon's parent name
                    // parses to 0 or 1.
                    int index = int.Parse(btn.transform.parent.gameObject.name);
                    setchoose(index);
                };

                UIEventListener.Get(m_items[i].transform.Find("yuan").gameObject).onClick = delegate (GameObject btn)
                {
                    int index = int.Parse(btn.transform.parent.gameObject.name);
                    setchoose(index);
                };
            }
        }

        for(int i=0; i<m_items.Count; i++)
        {
            if (m_type == 1)
            {
                m_items[i].transform.Find("yuan").gameObject.SetActive(false);
                // Display-only slots also move down by 36 local units (360 * 0.1).
                m_items[i].transform.localPosition -= new Vector3(0, 360 * 0.1f, 0);
            }

            m_items[i].transform.Find("10").GetComponent<UILabel>().text = "x" + rewards[i].cnt.ToString();
            UITool.ChangeSprIcon(m_items[i].transform.Find("tu").GetComponent<UISprite>(), rewards[i].icon);
            m_items[i].transform.Find("mzi1").GetComponent<UILabel>().text = rewards[i].name;
        }       
    }

    void setchoose(int index)
    {
        m_choose = index;
        for(int i = 0; i < m_items.Count; i++)
        {
            if (index == i)
            {
                m_items[i].transform.Find("gouzi").gameObject.SetActive(true);              
            }
            else
            {
                m_items[i].transform.Find("gouzi").gameObject.SetActive(false);
            }
        }
    }

	// Use this for initialization
	void Awake () {
        // 置灰
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        UIEventListener.Get(transform.Find("tan/lingqu/an1").gameObject).onClick = delegate (GameObject btn)
        {
            // The request uses m_choose at click time, and the success callback reads it again to
            // build a type|id|cnt string for UI_Reward.
            StartCoroutine(NetCmd.GetServenDayReward(m_TaskID, m_rewards[m_choose].id, m_rewards[m_choose].type, delegate
            {
                string str = m_rewards[m_choose].type + "|" + m_rewards[m_choose].id + "|" + m_rewards[m_choose].cnt;
                CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward(str));
                if (m_callback != null)
                {
                    m_callback();
                }
                UIFactory.DestroyUI<UI_SevenDayReward>();
            }));
        };

        UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = delegate (GameObject btn)
        {
            UIFactory.DestroyUI<UI_SevenDayReward>();
        };
        m_items.Add(transform.Find("tan/reward").gameObject);
        m_items.Add(transform.Find("tan/reward1").gameObject);
        for(int i = 0; i < m_items.Count; i++)
        {
            // The click handlers in Init parse this index name, and checkmarks stay hidden until
            // setchoose runs.
            m_items[i].gameObject.name = i.ToString();
            m_items[i].transform.Find("gouzi").gameObject.SetActive(false);
        }
        
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
