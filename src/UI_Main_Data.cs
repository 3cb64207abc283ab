/*
 * Plain holder for the values the main screen displays. CreateData copies its arguments into the
 * public fields; some parameters in its list have no matching field and are not kept.
 */
using System.Collections.Generic;

public class UI_Main_Data
{
    public string playerName;
    public int viplv;
    public long power;
    public string lastChat;
    public long territory;
    public string geology;
    public long airPressure;
    public long population1;
    public long workCnt;
    public long totalPop;
    public long buildSpace;
    public long buildSpaceAll;
    public long dockyard;
    public long dockyardAll;
    /// <summary>
    /// Stored as text: CreateData receives storage and storageAll as long values and converts them
    /// with ToString.
    /// </summary>
    public string storage;
    public string storageAll;
    public long protectTime;
    public long saleTime;
    public long secretTime;
    public int saleCnt;
    /// <summary>
    /// The list fields hold the same list objects the caller passed in, not copies.
    /// </summary>
    public List<BuildListData> buildList;
    public List<ScienceListData> scienceList;

    /// <summary>
    /// Argument order matters because many parameters share the type long; swapping two of them
    /// still compiles.
    /// </summary>
    public static UI_Main_Data CreateData(string playerName, int icon, int viplv, long power, long ore, long gas, long oil, long cash, long diamond, int taskId, string task, string lastChat,
        long territory, string geology, long airPressure, long population1, long workCnt, long totalPop, long buildSpace, long buildSpaceAll, long dockyard, long dockyardAll,
        long storage, long storageAll, long protectTime, long saleTime, long secretTime, int saleCnt, List<BuildListData> buildList, List<ScienceListData> scienceList)
    {
        UI_Main_Data data = new UI_Main_Data();
        data.playerName = playerName;
        data.viplv = viplv;
        data.power = power;
        data.lastChat = lastChat;
        data.territory = territory;
        data.geology = geology;
        data.airPressure = airPressure;
        data.population1 = population1;
        data.workCnt = workCnt;
        data.totalPop = totalPop;
        data.buildSpace = buildSpace;
        data.buildSpaceAll = buildSpaceAll;
        data.dockyard = dockyard;
        data.dockyardAll = dockyardAll;
        // Formats the long in decimal, so 1500 becomes "1500".
        data.storage = storage.ToString();
        data.storageAll = storageAll.ToString();
        data.protectTime = protectTime;
        data.saleTime = saleTime;
        data.secretTime = secretTime;
        data.saleCnt = saleCnt;
        data.buildList = buildList;
        data.scienceList = scienceList;
        return data;
    }
}
