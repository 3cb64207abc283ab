/// <summary>
/// Same fields as Jijie: team, departure and target island ids, and a time.
/// </summary>
public class Xuanzhan
{
	public long departIslandId;

	public long targetIslandId;

	public long teamId;

	public long time;
}
