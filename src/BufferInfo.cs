/// <summary>
/// Plain record of a bufId with its subtype, begin time and expiry time.
/// </summary>
public class BufferInfo
{
	public int bufId;
	public int subtype;
	public long begintime;
	public long expiredTime;
}
