/// <summary>
/// Role position and guild plus hero id, star, quailty and level; count is a string.
/// </summary>
public class YujingRoleInfo
{
	public string name;

	public string count;

	public int x;

	public int y;

	public string guildName;

	public int heroId;

	public int star;

	public int quailty;

	public int lv;
}
