/// <summary>
/// Same fields as PointDetailInfo1 plus an int total, as a separate class.
/// </summary>
public class PointDetailInfo2
{
	public string name;

	public long beginTime;

	public long endTime;

	public int total;
}
