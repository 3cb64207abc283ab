/// <summary>
/// One item instance with item id, template id, count, endTime and an attr string.
/// </summary>
public class ItemInfo
{
	public long itemId;

	public int templateId;

	public int count;

	public long endTime;

	public string attr;
}
