/// <summary>
/// Same id and state shape as HonorReward, kept as a separate type.
/// </summary>
public class HonorRewardWeek
{
	public int id;

	public int state;
}
