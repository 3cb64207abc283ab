/// <summary>
/// Links a team to departure and target island ids along with a time.
/// </summary>
public class Jijie
{
	public long departIslandId;

	public long teamId;

	public long targetIslandId;

	public long time;
}
