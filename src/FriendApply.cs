/// <summary>
/// One friend application entry with a role's name, guild, icon, VIP level and fightP.
/// </summary>
public class FriendApply
{
	public long roleId;

	public int countryId;

	public string name;

	public string guildName;

	public int icon;

	public int vipLv;

	public long fightP;
}
