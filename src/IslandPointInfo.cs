/// <summary>
/// Map point details for a role: guild data, icons, shield type, level, two times and two scores.
/// </summary>
public class IslandPointInfo
{
	public long roleId;
	public string name;
	public int type;
	public long guildID;
	public string guildName;
	public int guildIcon;
	public int icon;
	public int hudunType;
	public int level;
	public long createTime;
	public long zhaohuoEndTime;
	public long fightP;
	public long honorP;
}
