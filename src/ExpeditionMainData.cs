/*
 * ExpeditionMainData gathers what one map view needs: home coordinates, power, five resource
 * counts, islands, fleets and movement lines. MapLineData describes one line between a start and
 * an end point, with time, count, seconds and state. LinePoint holds two 3D points that start off
 * the z = 0 plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExpeditionMainData
{
    public int x;
    public int y;
    public long power;
    public long oreCnt;
    public long gasCnt;
    public long oilCnt;
    public long cashCnt;
    public long diamondCnt;
    public List<IslandInfo> islandList;
    public List<MainFleetData> fleetList;
    public List<MapLineData> mapLineData;

    /// <summary>
    /// islandList is taken from PlayerData.IslandList rather than from an argument, so both refer
    /// to the same list object and edits through either are seen by both.
    /// </summary>
    public static ExpeditionMainData CreateData(int x, int y, string name, int icon, int viplv, long power, long oreCnt, long gasCnt, long oilCnt, long cashCnt, long diamondCnt,
        long protectTime, string lastChat, List<MainFleetData> fleetList, List<MapLineData> mapLineData)
    {
        ExpeditionMainData data = new ExpeditionMainData();
        data.x = x;
        data.y = y;
        data.power = power;
        data.oreCnt = oreCnt;
        data.gasCnt = gasCnt;
        data.oilCnt = oilCnt;
        data.cashCnt = cashCnt;
        data.diamondCnt = diamondCnt;
        data.islandList = PlayerData.IslandList;
        data.fleetList = fleetList;
        data.mapLineData = mapLineData;
        return data;
    }
}

public class MapLineData
{
    public string name;
    public long id;
    public Vector2 spos;
    public Vector2 apos;
    public long time;
    public int cnt;
    public int secs;
    public int oldsecs;
    public int state;

    /// <summary>
    /// oldsecs is not set here and keeps its default of 0.
    /// </summary>
    public static MapLineData CreateData(string name, long id, Vector2 spos, Vector2 apos, int speed, long time, int cnt, int secs, int state)
    {
        MapLineData data = new MapLineData();
        data.name = name;
        data.id = id;
        data.spos = spos;
        data.apos = apos;
        data.time = time;
        data.cnt = cnt;
        data.secs = secs;
        data.state = state;
        return data;
    }
}

public class LinePoint
{
    /// <summary>
    /// z starts at -1 rather than 0, while x and y start at 0.
    /// </summary>
    public Vector3 p1 = new Vector3(0, 0, -1);
    public Vector3 p2 = new Vector3(0, 0, -1);
}
