/// <summary>
/// Plain field container for one entry's identity, leader and numeric values, with no logic.
/// </summary>
public class PaihangbangGuild
{
	public string name;

	public int icon;

	public long id;

	public string leaderName;

	public long value;

	public int paiming;

	public int up;

	public long leaderId;
}
