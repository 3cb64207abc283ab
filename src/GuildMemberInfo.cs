/// <summary>
/// One guild member's post, profile, last logout time and map coordinates.
/// </summary>
public class GuildMemberInfo
{
	public long roleId;

	public int post;

	public string name;

	public int vipLv;

	public int icon;

	public long fightP;

	public long lastLogoutDate;

	public int x;

	public int y;
}
