/// <summary>
/// Per-island state: position, type, area, population, four resource stocks with matching add
/// values, refresh dates and a protection window.
/// </summary>
public class IslandInfo
{
	public long id;
	public int x;
	public int y;
	public int type;
	public int tpId;
	public int area;
	public int pre;
	public int pop;
	public int pop2;
	/// <summary>
	/// popNow only returns pop; pop2 plays no part in it.
	/// </summary>
	public int popNow { get { return pop; } }
	public long shiyou;
	public long kuangshi;
	public long qiti;
	public long coin;
	public long addshiyou;
	public long addkuangshi;
	public long addqiti;
	public long addcoin;
	public long popRefreshDate;
	public long goumailiRefreshDate;
	public int goumailiCount;
	public long protectbegintime;
	public long protectendtime;
	public int xinshouHudun;
	public long captainID;
}
