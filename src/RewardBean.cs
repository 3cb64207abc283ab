/// <summary>
/// Reward entry with an id, a type code and an integer c.
/// </summary>
public class RewardBean
{
	public int id;
	public int type;
	public int c;
}
