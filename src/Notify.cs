/*
 * Plain data holders with no behavior: a shop item, and a shop with its item list, currency
 * amounts and refresh values.
 */
using System.Collections.Generic;

public class SecretShopItemData
{
	public int id;
	public int tmpid;
	public int type;
	public int icon;
	public string name;
	public string desc;
	public int valueType;
	public int valueCnt;
	public int buyTimes;
	public int cnt;
}

public class SecretShop
{
	/// <summary>
	/// Starts as an empty list, so readers can iterate it before any items are added.
	/// </summary>
	public List<SecretShopItemData> secretShopItemList = new List<SecretShopItemData>();
	public long cash;
	public long cashMax;
	public int diamond;
	public int hasRefreshTime;
	public long refreshTime;
}
