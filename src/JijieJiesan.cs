/// <summary>
/// Start and end map coordinates only, with no ids or times.
/// </summary>
public class JijieJiesan
{
	public int beginX;

	public int beginY;

	public int endX;

	public int endY;
}
