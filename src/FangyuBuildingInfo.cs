/// <summary>
/// Timed record for one template, with begin and end times, count and guildhelp.
/// </summary>
public class FangyuBuildingInfo
{
	public int tmpId;

	public long beginTime;

	public long endTime;

	public long count;

	public int guildhelp;
}
