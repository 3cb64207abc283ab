/*
 * Builds a snapshot of research on the mother island: the level and localized name of building
 * template 14, plus the first research entry whose status is not 3, with its total duration after
 * the research-speed buff. CreateData fills every field in one call, and the instance holds no
 * other state.
 */
using System.Collections.Generic;

public class TechNewData
{
    public int blv;
    public string bname;
    public long curEndTime;
    public int curTid;
    public long curid;
    public string curTidName;
    public int curSecAll;
    public int lv;

    public static TechNewData CreateData()
    {
        TechNewData techNewData = new TechNewData();
        long motherIslandId = PlayerData.GetMotherIslandID();
        // Template 14 is looked up on the mother island. When no such building exists, the name is
        // still read from the level-0 record, and blv is 0.
        BuildingInfo buildingInfoByTid = PlayerData.GetBuildingInfoByTid(motherIslandId, 14);
        if (buildingInfoByTid != null)
        {
            techNewData.blv = buildingInfoByTid.level;
            techNewData.bname = GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(14, buildingInfoByTid.level).name);
        }
        else
        {
            techNewData.blv = 0;
            techNewData.bname = GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBIDLv(14, 0).name);
        }
        List<ScienceInfo> infoDic = PlayerData.ScienceInfoDic[motherIslandId];
        for (int index = 0; index < infoDic.Count; ++index)
        {
            // Only the first entry with a status other than 3 is copied, and then the loop breaks.
            // If the list is empty or every entry has status 3, the cur* fields and lv keep their
            // defaults of 0 or null.
            if (infoDic[index].status != 3)
            {
                techNewData.curTid = infoDic[index].tmpId;
                techNewData.curid = infoDic[index].id;
                techNewData.curEndTime = infoDic[index].endTime;
                techNewData.curTidName = GameLocalData.GetLocalText(GameLocalData.GetTechnologyDBByTID(infoDic[index].tmpId).name);
                techNewData.lv = infoDic[index].level;
                // Status 1 reads the duration of level 1, and any other status reads level+1. Time
                // is multiplied by 10 before the buff, and the int result is divided by 10: if the
                // buff returns 540, curSecAll is 54.
                techNewData.curSecAll = infoDic[index].status != 1 ? (int) PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(infoDic[index].tmpId, infoDic[index].level + 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, motherIslandId, false, 1, false) / 10 : (int) PlayerData.GetTrueNumByBuff(GameLocalData.GetTechnologyDBByTIDLV(infoDic[index].tmpId, 1).Time * 10, GameLocalData.BUFFTYPE.ResearchSpe, motherIslandId, false, 1, false) / 10;
                break;
            }
        }
        return techNewData;
    }
}
