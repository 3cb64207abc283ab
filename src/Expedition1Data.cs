/*
 * Holds the details of one march task (target, timing, fuel cost, fleets and transports) and
 * builds it through CreateData, which sorts the fleet list with sortFleet and fills defaults for
 * missing values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Expedition1Data
{
    public int TaskType;
    public string AllianceName;
    public string PlayerName;
    
    public Vector2 Pos;
    public Vector2 pos2;
    public List<FleetData> FleetList;
    public List<TransportData> TransportList;
    public int Distance;
    public int Speed;        //行军速度
    public int Time;        //行军时间
    public long Space;
    public long SpaceAll;
    public int OilCost;
    public int Recycle;

    public int taskID;
    public int waitMins;

    public Expedition1Data()
    { }

    /// <summary>
    /// Orders fleets by ascending state, then by descending num within one state, e.g. (state 0,
    /// num 5), (state 0, num 2), (state 1, num 9).
    /// </summary>
    private static int sortFleet(FleetData a, FleetData b)
    {

        if (a.state > b.state)
        {
            return 1;
        }
        else if (a.state == b.state)
        {
            if (a.num < b.num)
            {
                return 1;
            }
            else if (a.num == b.num)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }


    }

    static public Expedition1Data CreateData(int taskType, string allianceName, string pName, Vector2 pos, int distance, int speed, int time, int oilCost, int recycle,
        List<FleetData> fleetList, List<TransportData> transportList, int taskID = 0, int waitMins = 0, int pos2x = -1, int pos2y = -1)
    {
        Expedition1Data data = new Expedition1Data();

        data.TaskType = taskType;
        data.AllianceName = allianceName;
        data.PlayerName = pName;

        data.Pos = pos;
        data.Distance = distance;
        data.Speed = speed;
        data.Time = time;
        data.OilCost = oilCost;
        data.Recycle = recycle;
        // Sorts the caller's list in place and stores that same list, so fleetList must not be
        // null and the caller sees the new order.
        fleetList.Sort(sortFleet);
        data.FleetList = fleetList;

        // A null transport list becomes an empty one, so TransportList is never null afterwards.
        if (transportList == null)
        {
            data.TransportList = new List<TransportData>();
        }
        else
        {
            data.TransportList = transportList;
        }

        data.taskID = taskID;
        data.waitMins = waitMins;

        // Without a second position, pos2 is (-1, -1).
        data.pos2 = new Vector2(pos2x, pos2y);

        return data;
    }
}
