/// <summary>
/// Start and end map coordinates with an extra param string.
/// </summary>
public class JijieChatInfo
{
	public int beginX;
	public int beginY;
	public int endX;
	public int endY;
	public string param;
}
