/*
 * Plain data for a speed-up popup and its item entries; each class's static CreateData copies its
 * arguments into a new instance field by field, with no checks, so nulls or negative values pass
 * through unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedUpPopupData
{
    public long id; //id
    public long timeEnd; //结束时间    
    public int secAll; //总时长
    public int diamondCost; //钻石消耗    
    public List<SpeUpItem> itemlist; //道具信息
        
    public static SpeedUpPopupData CreateData(long id, long timeEnd, int secAll, int diamondCost, List<SpeUpItem> itemlist)
    {
        SpeedUpPopupData data = new SpeedUpPopupData();
        data.id = id;
        data.timeEnd = timeEnd;       
        data.secAll = secAll;
        data.diamondCost = diamondCost;
        // The list reference is stored as given, so later changes the caller makes to it show up
        // through itemlist.
        data.itemlist = itemlist;
        return data;
    }
}

public class SpeUpItem
{
    public int icon;
    public int tid;
    public int cnt;
    public string name;
    public int cost;

    public static SpeUpItem CreateData(int icon, int tid, int cnt, string name, int cost)
    {
        SpeUpItem data = new SpeUpItem();
        data.icon = icon;
        data.tid = tid;
        data.cnt = cnt;
        data.name = name;
        data.cost = cost;
        return data;
    }

}
