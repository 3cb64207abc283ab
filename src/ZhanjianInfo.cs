/// <summary>
/// Plain data record pairing a template ID with a count.
/// </summary>
public class ZhanjianInfo
{
	public int tempId;
	public int count;
}
