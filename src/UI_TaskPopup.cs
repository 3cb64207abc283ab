/*
 * Shows a task detail popup for either a LimitTimeTask or a MainTask, and lets the player claim
 * its reward or go to the task from it. Each static Create loads the prefab bundle on the shared
 * coroutine host, and only once loading finishes does it create the UI and call the matching Init.
 * A MainTask is first copied into a LimitTimeTask, so both paths fill the same m_Data. The click
 * handlers wired in Awake read that field only when clicked. Start installs a global back-key
 * callback that closes the popup, and OnDestroy clears it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_TaskPopup : MonoBehaviour
{
    /// <summary>
    /// Task shown by the popup. Init sets it, and the button handlers and reward icon clicks read
    /// it, so it must be filled before any click.
    /// </summary>
    public LimitTimeTask m_Data;

    /// <summary>
    /// Loads the popup bundle asynchronously. The UI is created and filled only inside the load
    /// callback, so nothing is on screen yet when this method returns.
    /// </summary>
    public static void Create(LimitTimeTask data)
    {
        CoroutineHost csHost = CoroutineHost.GetCoroutineHost();

        List<string> assetPath = new List<string>();
        assetPath.Add(UIFactory.GetResPath<UI_TaskPopup>());

        csHost.StartCoroutine(
            ResourceMgr.LoadResBundle(assetPath,
                                      new LoadAssetBundle_Callback(() =>
                                      {
                                          UI_TaskPopup ui = UIFactory.CreateGetUI<UI_TaskPopup>(null, false);
                                          ui.Init(data);
                                      }),
                                      true
            )
        );
    }

    /// <summary>
    /// Follows the same loading path as the LimitTimeTask overload, but the callback passes the
    /// MainTask to Init(MainTask), which converts it.
    /// </summary>
    public static void Create(MainTask data)
    {
        CoroutineHost csHost = CoroutineHost.GetCoroutineHost();

        List<string> assetPath = new List<string>();
        assetPath.Add(UIFactory.GetResPath<UI_TaskPopup>());

        csHost.StartCoroutine(
            ResourceMgr.LoadResBundle(assetPath,
                                      new LoadAssetBundle_Callback(() =>
                                      {
                                          UI_TaskPopup ui = UIFactory.CreateGetUI<UI_TaskPopup>(null, false);
                                          ui.Init(data);
                                      }),
                                      true
            )
        );
    }

    /// <summary>
    /// Fits the popup to the screen, dims the area behind it and wires the buttons. The anniu/qianw
    /// group starts hidden, and Init shows it only for a task that is still in progress.
    /// </summary>
    private void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);

        transform.Find("reward/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        transform.Find("anniu/qianw").gameObject.SetActive(false);
        transform.Find("neirong/miaosu").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;

        // Checks run in this order: if the task is not accepted, nothing happens; if it is already
        // rewarded, the HasFinish hint shows; if process equals processMax, the popup closes and
        // the reward is requested; otherwise the player goes to the task. Example: process 5 of
        // processMax 5 claims the reward, while 3 of 5 calls GotoTask.
        UIEventListener.Get(transform.Find("anniu/qianw/an2").gameObject).onClick = (obj) => {
            if(!m_Data.isAccept) return ;
            if(m_Data.isGetReward){
                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("HasFinish"));
                return;
            }
            if(m_Data.process == m_Data.processMax){
                UIFactory.DestroyUI<UI_TaskPopup>();
                // The popup is destroyed before the request starts, so the request runs on the net
                // coroutine host rather than on this object. Its completion callback does nothing
                // here.
                CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetTaskReward(m_Data.id,()=> {
                                                               
                }));
                return ;
            }
            // UI_Task is looked up before GotoTask, so the callback reopens it only if it existed
            // at click time. It is reopened with its current m_CurTypeIndex as the single
            // parameter.
            UI_Task taskui = UIFactory.FindUI<UI_Task>();
            UI_Task.GotoTask(m_Data.id, m_Data.condition, () =>
            {
                if(taskui != null){
                    UIFactory.DestroyUI<UI_TaskPopup>();            
                    List<string> parm = new List<string>();
                    parm.Add(taskui.m_CurTypeIndex.ToString());
                    UITool.AddLastUI<UI_Task>(parm);
                }
            });
        };
        // Same flow as the an2 handler, attached to the button under anniu/lingqu. Init shows that
        // group for the not-accepted, finished and claimable states.
        UIEventListener.Get(transform.Find("anniu/lingqu/an1").gameObject).onClick = (obj) => {
            if(!m_Data.isAccept) return ;
            if(m_Data.isGetReward){
                UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("HasFinish"));
                return;
            }
            if(m_Data.process == m_Data.processMax){
                UIFactory.DestroyUI<UI_TaskPopup>();
                CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetTaskReward(m_Data.id,()=> {
                                                               
                }));
                return ;
            }
            UI_Task taskui = UIFactory.FindUI<UI_Task>();
            UI_Task.GotoTask(m_Data.id, m_Data.condition, () =>
            {
                if(taskui != null){
                    UIFactory.DestroyUI<UI_TaskPopup>();            
                    List<string> parm = new List<string>();
                    parm.Add(taskui.m_CurTypeIndex.ToString());
                    UITool.AddLastUI<UI_Task>(parm);
                }
            });
        };

        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = (obj) => {
            UIFactory.DestroyUI<UI_TaskPopup>();
        };
        
        UITool.UIPopUp (this.gameObject);
    }

    /// <summary>
    /// Registers the back-key handler in Start, which runs after Awake, and it replaces any
    /// callback set earlier. OnDestroy resets it to null, so an older popup's callback does not
    /// outlive that popup.
    /// </summary>
    private void Start()
    {
        UIFactory.BackKeyCallback = () =>
        {
            UIFactory.DestroyUI<UI_TaskPopup>();
        };

    }

    private void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Builds a LimitTimeTask from the MainTask fields and fills the same widgets as the other
    /// overload. isAccept is forced to true, so the Accept label branch below is never taken for
    /// main tasks.
    /// </summary>
    public void Init(MainTask data)
    {
        m_Data = new LimitTimeTask();
        m_Data.id = data.id;
        m_Data.icon = data.icon;
        m_Data.isAccept = true;
        m_Data.isGetReward = data.isGetReward;
        m_Data.reward = data.reward;
        m_Data.process = data.process;
        m_Data.processMax = data.processMax;
        m_Data.condition = data.condition;
        m_Data.name = data.name;
        m_Data.desc = data.desc;
        m_Data.activity = data.activity;
        
        UITool.ChangeSprIcon(transform.Find("neirong/icon").GetComponent<UISprite>(), m_Data.icon);

        // Below the maximum, the suffix is a count, e.g. process 3 and processMax 5 give "[3/5]".
        // At or above the maximum, it shows the localized HasFinish text.
        string processstr = string.Empty;
        if(m_Data.process < m_Data.processMax){
            processstr = "[" + m_Data.process + "/" + m_Data.processMax+"]";
        }else{
            processstr = "["+GameLocalData.GetLocalText("HasFinish")+"]";
        }
        transform.Find("neirong/mingc").GetComponent<UILabel>().text = m_Data.name + processstr;
        transform.Find("neirong/miaosu").GetComponent<UILabel>().text = m_Data.desc;
        setrewardInfo(data.reward);

        // The anniu/lingqu group is shown by default, and its queren label follows the task state.
        // Only the in-progress case swaps it for the anniu/qianw group.
        transform.Find("anniu/lingqu").gameObject.SetActive(true);

        if(!m_Data.isAccept ){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Accept");
        }else if(m_Data.isGetReward){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasFinish");
        }else if( m_Data.process == m_Data.processMax  ){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GetReward");
        }else{
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
            transform.Find("anniu/qianw").gameObject.SetActive(true);
            transform.Find("anniu/lingqu").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clones the hidden jiangli1 template once per reward, stacking the copies downward by the
    /// vertical gap between jiangli1 and canzhao1. Example: jiangli1 at y 0 and canzhao1 at y -80
    /// give disy 80, so reward 2 sits at y -160. Earlier clones are not removed, so each call adds
    /// a full new set.
    /// </summary>
    void setrewardInfo(List<RewardData> reward){
        GameObject rewardobj = transform.Find("reward/ScrollView/jiangli1").gameObject;
        rewardobj.SetActive(false);
        float disy = rewardobj.transform.localPosition.y - transform.Find("reward/ScrollView/canzhao1").localPosition.y;
        for(int i=0;i<reward.Count;i++){
            GameObject rewardItem = GameObject.Instantiate(rewardobj) as GameObject;
            // Each clone is named by its index, so the icon click handler can parse its parent's
            // name back into an index into m_Data.reward. Renaming clones breaks that lookup.
            rewardItem.name = i.ToString();
            rewardItem.transform.parent = rewardobj.transform.parent;
            rewardItem.transform.localScale = new Vector3(1,1,1);
            rewardItem.transform.localPosition = rewardobj.transform.localPosition+new Vector3(0,-i*disy,0); 
            UITool.ChangeSprIcon(rewardItem.transform.Find("icon").GetComponent<UISprite>() , reward[i].icon);
            UITool.AddBoxCollider(rewardItem.transform.Find("icon"));
            UIEventListener.Get(rewardItem.transform.Find("icon").gameObject).onClick = (_clickObj) => {
                int curindex = int.Parse(_clickObj.transform.parent.name);
                // The item tip receives the reward's type minus one, along with the reward's id
                // and count.
                UI_ItemTips.Create(ItemTips.createData(m_Data.reward[curindex].type-1,m_Data.reward[curindex].id,m_Data.reward[curindex].cnt));
            };
            rewardItem.transform.Find("jl1").GetComponent<UILabel>().text = reward[i].name;
            rewardItem.transform.Find("shuzi").GetComponent<UILabel>().text = " x" + reward[i].cnt;
            rewardItem.SetActive(true);
        }
    }
    /// <summary>
    /// Stores the passed task as m_Data and fills the shared layout. It also hides huoyuedu when
    /// activity is zero or less, and hides anniu/qianw whenever UI_Task.checkIsShowGoto returns
    /// false for the id, even in the in-progress state.
    /// </summary>
    public void Init(LimitTimeTask data)
    {
        m_Data = data;

        UITool.ChangeSprIcon (transform.Find ("neirong/icon").GetComponent<UISprite> (), data.icon);

        string processstr = string.Empty;
        if(data.process < data.processMax){
            processstr = "[" + data.process + "/" + data.processMax+"]";
        }else{
            processstr = "["+GameLocalData.GetLocalText("HasFinish")+"]";
        }
        transform.Find("neirong/mingc").GetComponent<UILabel>().text = data.name + processstr;
        transform.Find("neirong/miaosu").GetComponent<UILabel>().text = data.desc;
        setrewardInfo(data.reward);

        transform.Find("anniu/lingqu").gameObject.SetActive(true);

        if(!data.isAccept ){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Accept");
        }else if(data.isGetReward){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasFinish");
        }else if( data.process == data.processMax  ){
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("GetReward");
        }else{
            transform.Find("anniu/lingqu/queren").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Goto");
            transform.Find("anniu/lingqu").gameObject.SetActive(false);
            transform.Find("anniu/qianw").gameObject.SetActive(true);
            
        }
        // Example: activity 20 shows the activityNum text followed by "+20".
        if (data.activity > 0)
        {
            transform.Find("neirong/huoyuedu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("activityNum") + "+" + data.activity;
        }else
        {
            transform.Find("neirong/huoyuedu").gameObject.SetActive(false);
        }
        if (UI_Task.checkIsShowGoto(data.id) == false)
        {
            transform.Find("anniu/qianw").gameObject.SetActive(false);
        }    
    }
}
