/// <summary>
/// Pairs a long template id with an int count.
/// </summary>
public class FangqiFeichuanInfo
{
	public long templateId;

	public int count;
}
