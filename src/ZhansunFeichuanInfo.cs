/// <summary>
/// Id and template id with two separate counts, count and count2.
/// </summary>
public class ZhansunFeichuanInfo
{
	public long id;

	public int templateId;

	public int count;

	public int count2;
}
