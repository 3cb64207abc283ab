/// <summary>
/// Name plus a begin and end time window.
/// </summary>
public class PointDetailInfo1
{
	public string name;

	public long beginTime;

	public long endTime;
}
