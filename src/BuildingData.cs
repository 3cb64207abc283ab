/*
 * BuildingData packs one building's state into a single object. Its CreateData copies every
 * argument, then derives dbtime from local game tables, and the building type decides which table
 * is read. Building1Data groups a list of these with island-level area, people, cash and diamond
 * figures.
 */
using System.Collections.Generic;

public class BuildingData
{
	public long id;
	public int buildingID;
	public int status;
	public string name;
	public int lv;
	public string des;
	public int icon;
	public List<string> unlockList;
	public long buildTime;
	public int subSecAll;
	public bool isUnlock;
	public Dictionary<int, int> lvupItemDic;
	public int type;
	public int sequence;
	public string skipFunc;
	public int curCnt;
	public int cntMax;
	public int star;
	public string intend;
	public int guildhelp;
	/// <summary>
	/// Set by CreateData from local tables rather than from an argument; it is 0 when no table row
	/// is found.
	/// </summary>
	public int dbtime;
	/// <summary>
	/// Remaining capacity, recomputed on every read: cntMax 5 and curCnt 2 give 3. It goes negative
	/// if curCnt exceeds cntMax.
	/// </summary>
	public int buildCnt { get { return cntMax - curCnt; } }

	public static BuildingData CreateData(long id, int buildingID, int status, string name, int lv, string des, int icon, List<string> unlockList, long buildTime, int subSecAll, bool isUnlock,
		Dictionary<int, int> lvupItemDic, int type, int sequence, string skipFunc, int curCnt, int cntMax, int star, string intend, int guildhelp)
	{
		BuildingData data = new BuildingData();
		data.id = id;
		data.buildingID = buildingID;
		data.status = status;
		data.name = name;
		data.lv = lv;
		data.des = des;
		data.icon = icon;
		data.unlockList = unlockList;
		data.buildTime = buildTime;
		data.subSecAll = subSecAll;
		data.isUnlock = isUnlock;
		data.lvupItemDic = lvupItemDic;
		data.type = type;
		data.sequence = sequence;
		data.skipFunc = skipFunc;
		data.curCnt = curCnt;
		data.cntMax = cntMax;
		data.star = star;
		data.intend = intend;
		data.guildhelp = guildhelp;
		// Type 3 reads DefenseBudlingDB, keyed by buildingID and the level of the AIGEZHEN
		// building on the mother island. Every other type reads BuildingDB.
		if (type == 3)
		{
			BuildingInfo info = PlayerData.GetBuildingInfoByTid(PlayerData.GetMotherIslandID(), (int)GameLocalData.BUILD.AIGEZHEN);
			// A missing AIGEZHEN building counts as level 0.
			DefenseBudlingDB db = GameLocalData.GetDefenseBudlingDB(buildingID, info == null ? 0 : info.level);
			// Times is scaled by 10, so Times 30 stores 300.
			data.dbtime = db == null ? 0 : db.Times * 10;
		}
		else
		{
			// lv + 1 selects the row for the next level, so a level-4 building reads the level-5
			// row.
			BuildingDB db = GameLocalData.GetBuildingDBByBIDLv(buildingID, lv + 1);
			data.dbtime = db == null ? 0 : db.Time * 10;
		}
		return data;
	}
}

public class Building1Data
{
	public int curType;
	public int area;
	public int areaAll;
	public int people;
	public int peopleAll;
	public long cash;
	public long diamond;
	public List<BuildingData> buildingList = new List<BuildingData>();

	/// <summary>
	/// buildingList is stored by reference and replaces the empty list from the field initialiser,
	/// so later changes to the caller's list show through here.
	/// </summary>
	public static Building1Data CreateData(int curType, int area, int areaAll, int people, int peopleAll, long cash, long diamond, List<BuildingData> buildingList)
	{
		Building1Data data = new Building1Data();
		data.curType = curType;
		data.area = area;
		data.areaAll = areaAll;
		data.people = people;
		data.peopleAll = peopleAll;
		data.cash = cash;
		data.diamond = diamond;
		data.buildingList = buildingList;
		return data;
	}
}
