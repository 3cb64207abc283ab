/// <summary>
/// Plain record holding two id and count pairs, one set prefixed lianmeng.
/// </summary>
public class BuyCnt
{
	public int count;

	public int id;

	public int lianmeng_count;

	public int lianmeng_id;
}
