/// <summary>
/// Wraps a YujingInfo together with the long id of its owner island.
/// </summary>
public class GetYujingInfo
{
	public long ownerIslandId;

	public YujingInfo info;
}
