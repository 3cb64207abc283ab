/*
 * Plain data holders for task state, with no behaviour of their own: a main task and time-limited
 * tasks each carry progress counters and a reward list, and TaskData groups activity points, two
 * box-state lists and the daily tasks.
 */
using UnityEngine;
public class MainTask
{
    public int id;
    public string name;
    public int icon;
    public int process;
    public int processMax;
    public bool isGetReward;
    public string condition;
    public string desc;
    public int activity;
    /// <summary>
    /// Created with each instance, so it starts empty rather than null unless reassigned.
    /// </summary>
    public System.Collections.Generic.List<RewardData> reward = new System.Collections.Generic.List<RewardData>();
}
public class LimitTimeTask
{
    public int id;
    public string name;
    public int icon;
    public int process;
    public int processMax;
    public bool isAccept;
    public bool isGetReward;
    public int costNum = 0;
    public int costSec = 0;
    public string condition;
    public string desc;
    public long time;
    public string str;
    /// <summary>
    /// Starts at -1, while costNum and costSec start at 0.
    /// </summary>
    public int cost = -1;
    public int activity;
    public System.Collections.Generic.List<RewardData> reward = new System.Collections.Generic.List<RewardData>();

}
public class TaskData
{

    /// <summary>
    /// Stored as a float, although each task's activity is an int.
    /// </summary>
    public float activityPoint = 0;
    public MainTask mainTask;
    public System.Collections.Generic.List<int> boxState = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> boxStateWeek = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<LimitTimeTask> DailyTask = new System.Collections.Generic.List<LimitTimeTask>();



}
