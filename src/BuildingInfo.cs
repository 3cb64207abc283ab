/// <summary>
/// Per-building state record, plus static helpers for a database id by level and the bottom menu's
/// building entry.
/// </summary>
public class BuildingInfo
{
	/// <summary>
	/// Fetches the GameLocalData building row for this bid and level and returns its BudlingId.
	/// </summary>
	public static int GetBuildDBIdByLevel(int bid, int lv) { return GameLocalData.GetBuildingDBByBIDLv(bid, lv).BudlingId; }
	public static int GetBottomFrameBuildingMain() { return (int)UI_Bottom.BottomMenu.BUILDING; }
	public long id;

	public int tmpId;

	public int level;

	public long endTime;

	public long count;

	public int status;

	public int guildHelp;
}
