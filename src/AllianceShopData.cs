/*
 * Holds shop goods lists keyed by integer, plus a guild coin total.
 */
using System.Collections.Generic;
using UnityEngine;

internal class AllianceShopData
{
	public Dictionary<int, List<GoodsData>> goodsDataDict = new Dictionary<int, List<GoodsData>>();

	public long GuildCoin;
}
