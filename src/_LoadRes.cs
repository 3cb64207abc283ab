/// <summary>
/// Type code with a long value, unlike _LoadGoods' int value.
/// </summary>
public class _LoadRes
{
	public int type;

	public long value;
}
