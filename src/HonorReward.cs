/// <summary>
/// Id and state pair for one honor reward entry.
/// </summary>
public class HonorReward
{
	public int id;

	public int state;
}
