/// <summary>
/// Int id and value pair, the same shape as Bean2.
/// </summary>
public class _LoadGoods
{
	public int id;

	public int value;
}
