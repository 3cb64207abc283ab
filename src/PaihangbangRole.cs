/// <summary>
/// One role row with id, names, icon, value, paiming and up.
/// </summary>
public class PaihangbangRole
{
	public long id;

	public string guildName;

	public string name;

	public int icon;

	public long value;

	public int paiming;

	public int up;
}
