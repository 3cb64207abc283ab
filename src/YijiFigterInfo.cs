/// <summary>
/// Name, coordinates, guild name and icon, and id for one side.
/// </summary>
public class YijiFigterInfo
{
	public string name;

	public int x;

	public int y;

	public string guildName;

	public int guildIcon;

	public int id;
}
