/// <summary>
/// Holds only an end time, named endtime in lowercase.
/// </summary>
public class PointDetailInfo3
{
	public long endtime;
}
