/// <summary>
/// Compact pair of an int id and an int c, held in ZhenchaBean.bds.
/// </summary>
public class FyBuild
{
	public int id;

	public int c;
}
