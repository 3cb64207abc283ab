/// <summary>
/// A FightBean together with an x and y coordinate.
/// </summary>
public class ZhanlingBean
{
	public FightBean fightBean;

	public int x;

	public int y;
}
