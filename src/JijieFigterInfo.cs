/// <summary>
/// One side of a Jijie detail, with name, coordinates, guild name, type and id.
/// </summary>
public class JijieFigterInfo
{
	public string name;

	public int x;

	public int y;

	public string guildName;

	public int type;

	public int id;
}
