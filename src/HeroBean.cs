/// <summary>
/// Pairs a hero id with its level.
/// </summary>
public class HeroBean
{
	public int id;
	public int lv;
}
