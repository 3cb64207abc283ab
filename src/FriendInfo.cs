/// <summary>
/// One friend entry; beizhu and lastcontent start as empty strings rather than null.
/// </summary>
public class Friend
{
	public long roleId;

	public string name;

	public string guildName;

	public long guildId;

	public int vipLevel;

	public int star;

	public int countryId;

	public long fightP;

	public string beizhu = string.Empty;

	public string lastcontent = string.Empty;
}
