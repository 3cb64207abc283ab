/// <summary>
/// Profile of another player with identity, guild, VIP and country. It carries both an int
/// zhandouli and a long fightP, plus gongxun and protecter hero data.
/// </summary>
public class OtherPlayerInfo
{
	public long roleId;

	public string name;

	public int icon;

	public string guildName;

	public int vipLevel;

	public int countryId;

	public int zhandouli;

	public long fightP;

	public long gid;

	public long gongxun;

	public int protecterID;

	public int protecterQuality;

	public int herolv;
}
