/*
 * Plain data records describe ships, captains and fleets, each built by a static CreateData
 * factory that copies its arguments into public fields. A fleet record holds a captain and a ship
 * list. FleetPopup1Data also totals the ships' current counts when it is created, while
 * FleetPopup1Data2 keeps only a name, a captain and the ships. Nothing is validated, and every
 * field stays public and writable after creation.
 */
using System.Collections.Generic;

public class SpaceShipData
{
    public int id;
    public int icon;
    public string name;
    public int curCnt;
    public int MaxCnt;
    public int sq;
    public int volume;
    public int speed;
    public static SpaceShipData CreateData(int id, int icon, string name,int curCnt, int MaxCnt, int sq,int volume,int speed)
    {
        SpaceShipData data = new SpaceShipData();
        data.id = id;
        data.icon = icon;
        data.name = name;
        data.curCnt = curCnt;
        data.MaxCnt = MaxCnt;
        data.sq = sq;
        data.volume = volume;
        data.speed = speed;
        return data;
    }
}
public class CaptainData
{
    public long id;
    public int tmpid;
    public int icon;
    public int starNum;
    public string name;
    public int lv;
    public int addFleetNum;
    public float addAirAtk;
    public float addGroundAtk;
    public float addDef;
    public float addXiufu;
    public float addCarry;
    public float addSpeed;
    public int quality;
    public string decomposeItem;

    /// <summary>
    /// The four attack, defence and repair bonuses default to 0 when omitted; decomposeItem is not
    /// set here and stays null after this call.
    /// </summary>
    public static CaptainData CreateData(long id, int tmpid, int starNum, int quality,string name, int lv, int icon, int addFleetNum, float addCarry, float addSpeed, float addAirAtk = 0, float addGroundAtk = 0, float addDef = 0, float addXiufu = 0)
    {
        CaptainData data = new CaptainData();
        data.id = id;
        data.tmpid = tmpid;
        data.starNum = starNum;
        data.quality = quality;
        data.name = name;
        data.lv = lv;
        data.icon = icon;
        data.addFleetNum = addFleetNum;
        data.addCarry = addCarry;
        data.addSpeed = addSpeed;
        data.addAirAtk = addAirAtk;
        data.addGroundAtk = addGroundAtk;
        data.addDef = addDef;
        data.addXiufu = addXiufu;
        return data;
    }
}

public class FleetPopup1Data
{
    public string fleetName;
    public CaptainData captainData;
    /// <summary>
    /// Starts at 0 and is filled only by CreateData; it is not recomputed if spaceShipList changes
    /// later.
    /// </summary>
    public int curCnt = 0;

    public int maxCnt;
    public long fleetid;
    public int status;
    public List<SpaceShipData> spaceShipList = new List<SpaceShipData>();
    public static FleetPopup1Data CreateData(long fleetid, string fleetName, CaptainData captainData, int maxCnt,List<SpaceShipData> spaceShipList,int status)
    {
        FleetPopup1Data data = new FleetPopup1Data();
        data.fleetid = fleetid;
        data.fleetName = fleetName;
        data.captainData = captainData;
        data.maxCnt = maxCnt;
        // The caller's list is stored by reference, replacing the initializer's empty list, so
        // later changes to that list show through this fleet.
        data.spaceShipList = spaceShipList;
        data.status = status;

        // Sums each ship's curCnt, so ships holding 3 and 5 give curCnt 8; an empty list gives 0,
        // and a null list throws when Count is read. The total is not checked against maxCnt.
        for (int i = 0; i < spaceShipList.Count; i++)
        {
            data.curCnt += spaceShipList[i].curCnt;
        }

        return data;
    }
}

public class FleetPopup1Data2
{
    public string name;

    public CaptainData captainData;
    public List<SpaceShipData> spaceShipList = new List<SpaceShipData>();
    public static FleetPopup1Data2 CreateData(string fleetName, CaptainData captainData, List<SpaceShipData> spaceShipList)
    {
        FleetPopup1Data2 data = new FleetPopup1Data2();
        data.name = fleetName;
        data.captainData = captainData;
        // Also stores the caller's list by reference; unlike FleetPopup1Data, no ship total is
        // computed.
        data.spaceShipList = spaceShipList;
        return data;
    }
}
