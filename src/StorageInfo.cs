/// <summary>
/// Stored item instance with item id, template id and count.
/// </summary>
public class StorageInfo
{
	public long itemId;

	public int templateId;

	public int count;
}
