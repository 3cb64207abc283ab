/// <summary>
/// One team's line: attacker and defender names, guild names and icons, plus creatureID.
/// </summary>
public class LineDetailInfo
{
	public long teamId;
	public string atkerName;
	public string atkerGuildName;
	public int atkerIcon;
	public string definerName;
	public string definerGuildName;
	public int definerIcon;
	public int creatureID;
}
