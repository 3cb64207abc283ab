public class BuildingInfo
{
	public long id;

	public int tmpId;

	public int level;

	public long endTime;

	public long count;

	public int status;

	public int guildHelp;
}
