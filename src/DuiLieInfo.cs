/// <summary>
/// Plain pair of an integer type code and its count.
/// </summary>
public class DuiLieInfo
{
	public int type;
	public int count;
}
