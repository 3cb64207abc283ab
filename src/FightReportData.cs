/*
 * Plain data classes for a battle report, with no behavior of their own. FightReport2Data is the
 * root: it holds the report header, one SideBaseData per side, a list of lost resources and a list
 * of per-round records. Each side nests its participants as roles, each role as teams and each
 * team as fleet entries, so lost, rest, recovery and injury counts per fleet entry sit at the
 * deepest level while the side also carries its own totals. Every list field starts as an empty
 * list, so callers can add to it without a null check.
 */
using System.Collections.Generic;

public class LostRes
{
    public int type;
    public int id; 
    public int cnt;
}


/// <summary>
/// 舰船的丢失部分 每条舰船的数据 用于截取统计数据
/// </summary>
public class FightReportFleetData
{
    public int id;
    public string name;
    public int star;
    public int icon;
    public int lostNum;
    public int restNum;
    public int recoverNum;
    public int injuryNum;
}

/// <summary>
/// 舰队有船的存在
/// </summary>
public class FightReportTeamData
{
    public string tname;
    public long id;
    public List<FightReportFleetData> fleetList = new List<FightReportFleetData>();
}

/// <summary>
/// 统帅下的数据统计  名字  等级 是否是友军协防的
/// </summary>
public class FightReportRoleInfo
{
    public string name;
    public int gx;
    public int icon;
    /// <summary>
    /// Defaults to false, so a role is not marked as a helper unless set.
    /// </summary>
    public bool isHelper = false;
    public List<FightReportTeamData> teamList = new List<FightReportTeamData>();
}

/// <summary>
/// 战报统计的数据 用于PVE 或者打副本什么的
/// </summary>
public class SideBaseData
{
    public string atkerName;

    public string guildName;
    public int atkerX;
    public int atkerY;
    public int destoryNum;
    public int lostNum ;
    public int restNum ;
    public int recoverNum ;
    public int injuryNum ;
    public long honor;
    public int icon;
    public int star;
    public string captianname;
    public int lv;
    public int quality;
    public int exp;

    public List<FightReportRoleInfo> roleInfoList = new List<FightReportRoleInfo>();
   
}

/// <summary>
/// 单个回合的信息
/// </summary>
public class RoundData
{
    public string atkContent;
    public string defContent;
    public List<string> atkShipList = new List<string>();
    public List<int> atkShipICONList = new List<int>();
    public List<string> defShipList = new List<string>();
    public List<int> defShipICONList = new List<int>();
   
}


/// <summary>
/// 副本和剿匪的战报的统计数据 
/// </summary>
public class FightReport2Data
{
    public long id;
    public string title;
    public int x;
    public int y;
    public long time;
    public int result;//战斗结果1-胜利 0-失败
    public SideBaseData atker;
    public SideBaseData defer;

    public List<LostRes> lostRes = new List<LostRes>();
    public List<RoundData> roundDataList = new List<RoundData>();

}
