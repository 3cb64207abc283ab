/// <summary>
/// One research entry: template id, level, end time, status and guildHelp.
/// </summary>
public class ScienceInfo
{
	public long id;
	public int tmpId;
	public int level;
	public long endTime;
	public int status;
	public int guildHelp;
}
