/// <summary>
/// Shop item id and count, priced as a money type and value.
/// </summary>
public class SecretShopItemInfo
{
	public int id;

	public int count;

	public int moneyType;

	public int moneyValue;
}
