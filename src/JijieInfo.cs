/// <summary>
/// Jijie record with owner role, gid, start and end coordinates and its detail payload.
/// </summary>
public class JijieInfo
{
	public long roleid;

	public long gid;

	public int beginX;

	public int beginY;

	public int endX;

	public int endY;

	public JijieDetailInfo info;
}
