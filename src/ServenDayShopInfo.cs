/// <summary>
/// Shop entry id with an int count.
/// </summary>
public class ServenDayShopInfo
{
	public int id;

	public int count;
}
