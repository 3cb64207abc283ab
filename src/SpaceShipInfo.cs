/// <summary>
/// A feichuanId with its template id and count.
/// </summary>
public class SpaceShipInfo
{
	public long feichuanId;
	public int templateId;
	public int count;
}
