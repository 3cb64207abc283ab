/*
 * Plain data holders for fleet lists: helper fleets, unused fleets, main fleets and one
 * FleetMainData that groups them with four counters. Each class has a static CreateData factory
 * that builds a new instance and copies every argument into the field of the same name.
 * FleetMainData takes the three other kinds only as list elements, so callers build those entries
 * first and then pass the finished lists to its factory. The classes hold no logic beyond these
 * assignments.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelperFleetData
{
    public long id;
    public int icon;
    public string name;
    public int cnt;
    public string otherPlayerName;
    public Vector2 pos;
    public int captainTid;
    public int captainPinzhi;
    public int captainLv;
    public static HelperFleetData CreateData(long id, int icon, string name, int cnt, string otherPlayerName, Vector2 pos, int captainTid, int captainPinzhi, int captainLv)
    {
        HelperFleetData data = new HelperFleetData();
        data.id = id;
        data.icon = icon;
        data.name = name;
        data.cnt = cnt;
        data.otherPlayerName = otherPlayerName;
        data.pos = pos;
        data.captainTid = captainTid;
        data.captainPinzhi = captainPinzhi;
        data.captainLv = captainLv;
        return data;
    }
}
public class UnuseFleetData
{
    public long id;
    public int icon;
    public string name;
    public int cnt;
    public int typeicon;
    public int tid;
    public static UnuseFleetData CreateData(long id, int icon, string name, int cnt, int typeicon, int tid)
    {
        UnuseFleetData data = new UnuseFleetData();
        data.id = id;
        data.icon = icon;
        data.name = name;
        data.cnt = cnt;
        data.typeicon = typeicon;
        data.tid = tid;
        return data;
    }
}
public class MainFleetData
{
    public long id;
    public int icon;
    public string name;
    public int cnt;
    public int state;
    public int action;
    public Vector2 spos;
    public Vector2 apos;
    public long endtime;
    public int oldSec;
    public int seconds;
    public int jijietype;
    public int quality;
    public long lineid;
    /// <summary>
    /// Every field except oldSec is a parameter here, so after CreateData oldSec stays at its
    /// default of 0.
    /// </summary>
    public static MainFleetData CreateData(long id, int icon, string name, int cnt, int state, int action, Vector2 spos, Vector2 apos, long endtime,int seconds,
        int jijietype,int quality,long lineid)
    {
        MainFleetData data = new MainFleetData();
        data.id = id;
        data.icon = icon;
        data.name = name;
        data.cnt = cnt;
        data.state = state;
        data.action = action;
        data.spos = spos;
        data.apos = apos;
        data.endtime = endtime;
        data.seconds = seconds;
        data.jijietype = jijietype;
        data.quality = quality;
        data.lineid = lineid;
        return data;
    }
}
public class FleetMainData
{
    public int space;
    public int spaceAll;
    public int expidNum;
    public int expidMax;
    /// <summary>
    /// These initializers give a new instance empty lists, but CreateData overwrites all four with
    /// the caller's list references, so a null argument leaves that field null.
    /// </summary>
    public List<UnuseFleetData> unuseFleetList = new List<UnuseFleetData>();
    public List<MainFleetData> mainFleetList = new List<MainFleetData>();
    public List<HelperFleetData> mySideHelpFleetList = new List<HelperFleetData>();
    public List<HelperFleetData> otherSideHelpFleetList = new List<HelperFleetData>();
    public static FleetMainData CreateData(int space, int spaceAll, int expidNum, int expidMax, 
        List<UnuseFleetData> unuseFleetList, List<MainFleetData> mainFleetList,
        List<HelperFleetData> mySideHelpFleetList, List<HelperFleetData> OtherSideHelpFleetList)
    {
        FleetMainData data = new FleetMainData();
        data.space = space;
        data.spaceAll = spaceAll;
        data.expidNum = expidNum;
        data.expidMax = expidMax;
        // The caller's list objects are stored, not copied, so the caller and this instance see
        // the same changes to them.
        data.unuseFleetList = unuseFleetList;
        data.mainFleetList = mainFleetList;
        data.mySideHelpFleetList = mySideHelpFleetList;
        data.otherSideHelpFleetList = OtherSideHelpFleetList;
        return data;
    }
}
