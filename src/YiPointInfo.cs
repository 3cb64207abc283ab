/// <summary>
/// Plain data record of a role's guild, status and end time.
/// </summary>
public class YiPointInfo
{
	public long roleId;
	public long guildId;
	public string guildName;
	public int status;
	public long endTime;
}
