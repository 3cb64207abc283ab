/// <summary>
/// Reward id with a long count and a status code.
/// </summary>
public class ServenDayRewardInfo
{
	public int id;

	public long count;

	public int status;
}
