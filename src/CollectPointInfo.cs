/// <summary>
/// Map coordinate with an int type code and a display name.
/// </summary>
public class CollectPointInfo
{
	public int x;

	public int y;

	public int type;

	public string name;
}
