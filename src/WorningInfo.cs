/// <summary>
/// Name, guild name, coordinates and time, stored in SysNotice.WorNotice.
/// </summary>
public class WorningInfo
{
	public string name;

	public string gname;

	public int x;

	public int y;

	public long time;
}
