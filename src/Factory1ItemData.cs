/*
 * Data row for one product entry in the first factory screen, built through the static CreateData
 * factory, which copies every argument into a new instance; the two collection fields start as
 * empty instances but are replaced by whatever the caller passes.
 */
using System.Collections.Generic;

/// <summary>
/// 工厂1的界面数据结构
/// </summary>
public class Factory1ItemData
{
    public string name;            //名字
    public string des;             //描述
    public int icon;               //图标
    public int tid;                //船的ID/数值ID
    public int pid;                //产品id
    public bool isUnlock;          //是否解锁
    public int cnt;                //队列中的数量
    public int sequence;           //排列顺序
    public int star;               //星级数
    public string intend;          //用于UI_Factory01中的意向
    public Dictionary<int, int> pItemList = new Dictionary<int, int>();   //所需消耗物列表  key为itemId  value为数量
    public List<string> unlockList = new List<string>();    //解锁的条件列表

    public static Factory1ItemData CreateData(string name, string des, int icon, int tid, int pid, bool isUnlock, Dictionary<int, int> pItemList, List<string> unlockList, int cnt, int sequence, int star, string intend)
    {
        Factory1ItemData data = new Factory1ItemData();
        data.name = name;
        data.des = des;
        data.icon = icon;
        data.tid = tid;
        data.pid = pid;
        data.isUnlock = isUnlock;
        // The dictionary and list are assigned by reference, so later changes made through the
        // caller's instances show in this row, and a null argument replaces the empty default with
        // null.
        data.pItemList = pItemList;
        data.unlockList = unlockList;
        data.cnt = cnt;
        data.sequence = sequence;
        data.star = star;
        data.intend = intend;
        return data;
    }
}
