/*
 * Builds a snapshot of the main island's repair hospital for display. CreateData reads the level
 * of that island's building with template id 18, the hospital's used and total space, the island's
 * ore, gas and oil, and the repair end time. It then turns each repair entry with a positive count
 * into a WoundedShip holding the unit's localized name, icon and buff-adjusted repair costs.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one repair entry: its counts and per-resource costs as they stood when CreateData ran.
/// </summary>
public class WoundedShip
{
    public long ID; //维修表ID
    public int tempID;//局内ID
    public string name;//名称
    public int icon;//icon
    public int curCnt;//损坏数量
    public int maxCnt;//维修总数量
    public int costOre;//消耗矿
    public int costGas;//消耗气
    public int costOil;//消耗油
    public int costTime;//维修时间
}
public class HospitalData
{
    public int lv; //医院等级
    public int curSpace;//当前空间
    public int maxSpace;//总空间
    public long ore;//矿
    public long gas;//气
    public long oil;//油
    public long endtime;//维修结束时间
    public List<WoundedShip> woundedList = new List<WoundedShip>();

    public static HospitalData CreateData()
    {
        HospitalData hospitalData = new HospitalData();
        // Every island lookup below is keyed by this id, but the cost and time buffs further down
        // are looked up with the mother island id instead.
        long idLand = PlayerData.IslandList[PlayerData.MainLandIndex].id;
        BuildingInfo buildingInfo = PlayerData.GetBuildingInfoByTid(idLand, 18);
        hospitalData.lv = buildingInfo.level;
        hospitalData.curSpace = PlayerData.GetHospitalSpace(idLand);
        hospitalData.maxSpace = PlayerData.GetHospitalSpaceAll(idLand);
        hospitalData.ore = PlayerData.GetIslandOre(idLand);
        hospitalData.gas = PlayerData.GetIslandGas(idLand);
        hospitalData.oil = PlayerData.GetIslandOil(idLand);
        hospitalData.endtime = PlayerData.RepairShipInfo[idLand].endTime;
        for (int i = 0; i < PlayerData.RepairList[idLand].Count; i++)
        {
            if (PlayerData.RepairList[idLand][i].count <= 0)
            {
                continue;
            }
            WoundedShip ws = new WoundedShip();
            var tempUnitsDB = GameLocalData.GetUnitsDBByID(PlayerData.RepairList[idLand][i].templateId);
            ws.tempID = tempUnitsDB.Id;
            ws.ID = PlayerData.RepairList[idLand][i].id;
            ws.name = GameLocalData.GetLocalText(tempUnitsDB.Name);
            ws.icon = tempUnitsDB.Icon;
            // curCnt stays at its default of 0 unless count2 is positive, while maxCnt always
            // takes count.
            if (PlayerData.RepairList[idLand][i].count2 > 0)
            {
                ws.curCnt = PlayerData.RepairList[idLand][i].count2;
            }
            ws.maxCnt = PlayerData.RepairList[idLand][i].count;
            // RepairResource is read as "ore|gas|oil", for example "100|50|20". Each part goes
            // through the WeixiuCost buff, the repair time goes through WeixiuTime, and the long
            // results are cast to int.
            string[] costRep = tempUnitsDB.RepairResource.Split('|');
            ws.costOre = (int)PlayerData.GetTrueNumByBuff(long.Parse(costRep[0]), new List<GameLocalData.BUFFTYPE>() { GameLocalData.BUFFTYPE.WeixiuCost }, PlayerData.GetMotherIslandID(), false);//总数的消耗
            ws.costGas = (int)PlayerData.GetTrueNumByBuff(long.Parse(costRep[1]), new List<GameLocalData.BUFFTYPE>() { GameLocalData.BUFFTYPE.WeixiuCost }, PlayerData.GetMotherIslandID(), false);//总数的消耗
            ws.costOil = (int)PlayerData.GetTrueNumByBuff(long.Parse(costRep[2]), new List<GameLocalData.BUFFTYPE>() { GameLocalData.BUFFTYPE.WeixiuCost }, PlayerData.GetMotherIslandID(), false);//总数的消耗
            ws.costTime = (int)PlayerData.GetTrueNumByBuff(tempUnitsDB.RepairTime, new List<GameLocalData.BUFFTYPE>() { GameLocalData.BUFFTYPE.WeixiuTime }, PlayerData.GetMotherIslandID(), false);//总数的消耗
            hospitalData.woundedList.Add(ws);
        }
        return hospitalData;
    }
}
