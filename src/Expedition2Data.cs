/*
 * Holds a target's player name, map position, distance, time and count.
 */
using UnityEngine;

public class Expedition2Data
{
    public string PlayerName;
    public Vector2 Pos;
    public int Distance;
    public int Time;
    public int Count;

    /// <summary>
    /// The integer x and y are combined into Pos as a float Vector2.
    /// </summary>
    public static Expedition2Data CreateData(string allianceName, string pName, int distance, int time, int oilCost, int count, int recycle, int x, int y)
    {
        Expedition2Data data = new Expedition2Data();
        data.PlayerName = pName;
        data.Pos = new Vector2(x, y);
        data.Distance = distance;
        data.Time = time;
        data.Count = count;
        return data;
    }
}
