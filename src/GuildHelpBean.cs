/// <summary>
/// Help entry tying a type, id and level to an island and role, with current and maximum counts.
/// </summary>
public class GuildHelpBean
{
	public int type;

	public int id;

	public long islandId;

	public int lv;

	public long roleId;

	public int maxCount;

	public int curCount;
}
