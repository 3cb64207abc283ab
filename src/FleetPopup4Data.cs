/*
 * Holds the details of one fleet (its captain, tasks, travel figures, cargo space and transport
 * entries) so they can be passed around as one object built by the static factory.
 */
using UnityEngine;
using System.Collections.Generic;

public class FleetPopup4Data
{
    public long id;
    public string fleetName;
    public CaptainData cData;
    public string countryName;
    public List<int> taskList = new List<int>();
    public int distance;
    public int time;
    public int oilCost;
    public int speed;
    public long space;
    public long spaceAll;
    public string targetName;
    public List<TransportData> transportList = new List<TransportData>();
    /// <summary>
    /// Copies each argument into its matching field. The two lists are stored as the caller's
    /// references and replace the empty lists from the field initialisers, so a null argument
    /// leaves that field null.
    /// </summary>
    public static FleetPopup4Data CreateData(long id, string fleetName, CaptainData cData, string countryName, List<int> taskList, int distance, int time, int oilCost, int speed,long space, long spaceAll,string targetName, List<TransportData> transportList)
    {
        FleetPopup4Data data = new FleetPopup4Data();
        data.id = id;
        data.fleetName = fleetName;
        data.cData = cData;
        data.countryName = countryName;
        data.taskList = taskList;
        data.distance = distance;
        data.speed = speed;
        data.time = time;
        data.oilCost = oilCost;
        data.space = space;
        data.spaceAll = spaceAll;
        data.targetName = targetName;
        data.transportList = transportList;
        return data;
    }
}
