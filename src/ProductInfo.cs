/// <summary>
/// Template id, count and index for one product slot.
/// </summary>
public class ProductInfo
{
	public int templateId;

	public int count;

	public int index;
}
