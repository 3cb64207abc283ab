/*
 * Shows a small task tip banner that either sends the player to a task or claims its reward when
 * tapped. Create looks up the task in PlayerData.TaskList, loads the prefab and calls Init, which
 * sets the banner's look through RefreshTaskTip and plays a scale-in animation. TaskClick and
 * RefreshTaskTip share the same completion rule, so the banner's look matches what a tap does. The
 * banner closes itself once m_ticks passes 9000; Update increments it once per frame, and a tap
 * resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TasktipsData
{
    public int id;
    public string tipsText;
    public int type;
}

public class UI_Tasktips : MonoBehaviour
{
    private TasktipsData m_Data;
    /// <summary>
    /// A frame count, not a time. It is reset in Start and on every tap, and incremented once per
    /// Update.
    /// </summary>
    private long m_ticks;

    private void Awake()
    {
        UITool.AddBoxCollider(this.transform.Find("tishi/tishi_di"));
        UIEventListener.Get(transform.Find("tishi/tishi_di").gameObject).onClick = TaskClick;
    }

    /// <summary>
    /// Finds the task matching m_Data.id and takes the target from the third '|' field of its
    /// Condition, or of Purchase when Condition is empty. A status at or above TASK_STATUS_ACTIVE
    /// counts as reaching the target. Below the target, it goes to the task and leaves the banner
    /// open; otherwise it closes the banner and requests the reward. If no task matches, both
    /// values stay -1, so the request goes out with task id 0.
    /// </summary>
    private void TaskClick(GameObject clickobj)
    {
        m_ticks = 0;
        int taskid = 0;
        string condition = string.Empty;
        int obcondition = -1;
        int nowcondition = -1;
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].id == m_Data.id)
            {
                taskid = PlayerData.TaskList[i].id;
                nowcondition = PlayerData.TaskList[i].count;
                TaskDB db = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id);
                if (db.Condition != string.Empty)
                {
                    string[] split = db.Condition.Split('|');
                    obcondition = int.Parse(split[2]);
                    condition = db.Condition;
                }
                else if (db.Purchase != string.Empty)
                {
                    string[] split = db.Purchase.Split('|');
                    obcondition = int.Parse(split[2]);
                    // Adding 100 to a string concatenates, so a Purchase of "1|2|5" becomes the
                    // condition "1001|2|5", while the target stays 5.
                    condition = 100 + db.Purchase;
                }

                if (PlayerData.TaskList[i].status >= (int)TASK_STATUS.TASK_STATUS_ACTIVE)
                {
                    nowcondition = obcondition;
                }

                break;
            }
        }

        if (nowcondition < obcondition)
        {
            UI_Task.GotoTask(taskid, condition, () => { });
            return;
        }

        UIFactory.DestroyUI<UI_Tasktips>();
        CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.GetTaskReward(taskid, () =>
        {
            TaskDB playerTaskDB = GameLocalData.GetTaskDBByID(taskid);
            if (m_Data.type == 1 && playerTaskDB.NextTaskId > 0)
            {
                if (GameCourse.GetCourseObj() != null && GameCourse.GetCourseObj().IsDoingCourse())
                {
                }
            }
        }));
    }
    private void Start()
    {
        m_ticks = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        // The limit counts frames, so the time it takes depends on frame rate: at 60 frames per
        // second, 9000 frames is about two and a half minutes.
        if (m_ticks > 9000)
        {
            UIFactory.DestroyUI<UI_Tasktips>();
        }
        m_ticks++;
    }

    /// <summary>
    /// Waits half a second, then takes the last task of type 1 in TaskList, or 0 if there is none.
    /// It opens a tip for that task only when UI_Main_New is not active and no UI_Task exists.
    /// </summary>
    private static IEnumerator refresh()
    {
        UnityEngine.Debug.LogError("refresh");
        int taskid = 0;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].type == 1)
            {
                taskid = PlayerData.TaskList[i].id;
            }
        }
        if (!UIFactory.CheckUIActived<UI_Main_New>() && UIFactory.FindUI<UI_Task>() == null)
        {
            Create(taskid);
        }
    }

    /// <summary>
    /// The scale is set to zero on x and y before the ActionBezierScaleTo action, which runs over
    /// 0.5 seconds with the 1.5 and 1 vectors. The banner therefore scales up from nothing instead
    /// of appearing at once.
    /// </summary>
    private void Init(TasktipsData data)
    {
        m_Data = data;

        RefreshTaskTip(m_Data.id, m_Data.tipsText);

        this.transform.localScale = new Vector3(0,0,1);
        iAction.AddAction(this.gameObject, new ActionBezierScaleTo(0.5f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1)));
    }

    /// <summary>
    /// Applies the same lookup and completion rule as TaskClick, so the shown buttons match what a
    /// tap will do.
    /// </summary>
    private void RefreshTaskTip(int id, string tipsText)
    {
        int taskid = id; 
        string condition = string.Empty;
        int obcondition = -1;
        int nowcondition = -1;
        for (int i = 0; i < PlayerData.TaskList.Count; i++)
        {
            if (PlayerData.TaskList[i].id == taskid)
            {
                taskid = PlayerData.TaskList[i].id;
                nowcondition = PlayerData.TaskList[i].count;
                TaskDB db = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id);
                if (db.Condition != string.Empty)
                {
                    string[] split = db.Condition.Split('|');
                    obcondition = int.Parse(split[2]);
                    condition = db.Condition;
                }
                else if (db.Purchase != string.Empty)
                {
                    string[] split = db.Purchase.Split('|');
                    obcondition = int.Parse(split[2]);
                    condition = 100 + db.Purchase;
                }

                if (PlayerData.TaskList[i].status >= (int)TASK_STATUS.TASK_STATUS_ACTIVE)
                {
                    nowcondition = obcondition;
                }
                break;
            }
        }
        UnityEngine.Debug.LogError("task id: " + id);
        // Incomplete: tishi_di and anniu are shown, and jinsedi, anniu2 and gaoguang1 are hidden.
        // Complete: those last three are shown and anniu is hidden. tishi_di is left as it is in
        // the complete case.
        if (nowcondition < obcondition)
        {
            transform.Find("tishi/tishi_di").gameObject.SetActive(true);
            transform.Find("tishi/jinsedi").gameObject.SetActive(false);
            transform.Find("tishi/anniu").gameObject.SetActive(true);
            transform.Find("tishi/anniu2").gameObject.SetActive(false);
            transform.Find("tishi/gaoguang1").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("tishi/jinsedi").gameObject.SetActive(true);
            transform.Find("tishi/anniu").gameObject.SetActive(false);
            transform.Find("tishi/anniu2").gameObject.SetActive(true);
            transform.Find("tishi/gaoguang1").gameObject.SetActive(true);
            ActionHandler handler = transform.Find("tishi/gaoguang1").GetComponent<ActionHandler>(); 
            // The endless sweep of gaoguang1 is added only when gaoguang1 has no ActionHandler
            // component. Each cycle, the callback snaps it back to x -150, then it moves to x 150
            // over one second.
            if(handler == null){
                iAction.AddAction(transform.Find("tishi/gaoguang1").gameObject, new ActionForever(new ActionSequence(
                    new ActionCallback(delegate
                    {
                        transform.Find("tishi/gaoguang1").localPosition = new Vector3(-150, 0, 0);
                    }),
                    new ActionMoveTo(1f, new Vector3(150, 0, 0))
                )));
            }
        }

        transform.Find("tishi/ts_neirong").GetComponent<UILabel>().text = tipsText;
    }

    /// <summary>
    /// The lookup loop does not stop at the first match, so with duplicate ids the last entry wins.
    /// With no match, the data keeps id 0, type 0 and a null tipsText, and Init still runs.
    /// </summary>
    public static void Create(int id)
    {
        UnityEngine.Debug.LogError("UI_Tasktips aaa");
        CoroutineHost csHost = CoroutineHost.GetCoroutineHost();

        List<string> assetPath = new List<string>();
        assetPath.Add(UIFactory.GetResPath<UI_Tasktips>());

        csHost.StartCoroutine(
            ResourceMgr.LoadResBundle(assetPath,
                                      new LoadAssetBundle_Callback(() =>
                                          {
            UI_Tasktips ui = UIFactory.CreateGetUI<UI_Tasktips>(null, false);
            
            TasktipsData data = new TasktipsData();
            for (int i = 0; i < PlayerData.TaskList.Count; i++)
            {
                if (PlayerData.TaskList[i].id == id)
                {
                    data.id = PlayerData.TaskList[i].id;
                    data.type = PlayerData.TaskList[i].type;
                    data.tipsText = GameLocalData.GetTaskDBByID(PlayerData.TaskList[i].id).Name;
                }
            }
            ui.Init(data);
                                          }),
                                      true
            )
        );
    }
}
