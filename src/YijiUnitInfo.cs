/// <summary>
/// Unit id and count pair, the same shape as JijieUnitInfo.
/// </summary>
public class YijiUnitInfo
{
	public int id;

	public int count;
}
