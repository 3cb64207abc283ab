/// <summary>
/// Plain field container for one entry's id, name, stars, cost, icon and count.
/// </summary>
public class CaptainShopData
{
	public int id;

	public string name;

	public int starNum;

	public int costType;

	public int cost;

	public int icon;

	public int hasCnt;
}
