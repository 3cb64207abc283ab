/// <summary>
/// Report key record: id, a types code and a timestamp.
/// </summary>
public class FightReportId
{
	public long id;
	public int types;
	public long time;
}
