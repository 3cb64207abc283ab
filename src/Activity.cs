/// <summary>
/// Plain data holder pairing an activity id with an end time and a status.
/// </summary>
public class Activity
{
	public int id;

	public long endTime;

	public int status;
}
