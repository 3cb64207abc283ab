/*
 * Builds a snapshot for a shop screen from PlayerData and GameLocalData: the main island's
 * resource amounts and caps, the player's diamonds, and every shop table row turned into a
 * GoodsData grouped by its tab. createData reads both sources once, so later changes are not
 * reflected in the returned object.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// One shop entry, combining a table row with its looked-up icon, item count and localized text,
/// plus the player's purchase count against the row's Times limit.
/// </summary>
public class GoodsData
{
    public int id;
    public bool isNew, isHot;
    public int cost;
    public int icon;
    public int cnt;
    public string name;
    public string des;
    public int buyLimitNum;
    public int buyLimitNumMax;
    public int type;
    public int tmpid;
    public int goodsType;
}

public class ShopData
{
    public long ore, oreMax;
    public long oil, oilMax;
    public long gas, gasMax;
    public long diamond;
    public long cash, cashMax;
    /// <summary>
    /// Keyed by the row's Tab value; each list keeps the rows of that tab in table order.
    /// </summary>
    public Dictionary<int, List<GoodsData>> goodsDataDict = new Dictionary<int, List<GoodsData>>();

    public static ShopData createData()
    {
        ShopData data = new ShopData();

        // All resource figures below come from the island at MainLandIndex.
        long id = PlayerData.IslandList[PlayerData.MainLandIndex].id;

        data.cash = PlayerData.GetIslandCash(id);
        data.cashMax = PlayerData.GetCashMaxNum(id);
        data.diamond = PlayerData.RoleInfo.diamond;
        data.gas = PlayerData.GetIslandGas(id);
        data.gasMax = PlayerData.GetGasMaxNum(id);
        data.oil = PlayerData.GetIslandOil(id);
        data.oilMax = PlayerData.GetOilMaxNum(id);
        data.ore = PlayerData.GetIslandOre(id);
        data.oreMax = PlayerData.GetOreMaxNum(id);

        List<ShopDB> shopItemList = GameLocalData.GetShopDB();
        
        for (int i = 0; i < shopItemList.Count; i++)
        {
            GoodsData goodsData = new GoodsData();
            goodsData.id = shopItemList[i].Id;
            goodsData.icon = GameLocalData.GetShopItemIcon(shopItemList[i].Id);
            goodsData.goodsType = GameLocalData.GetShopItemType(shopItemList[i].Id);
            goodsData.tmpid = GameLocalData.GetShopItemId(shopItemList[i].Id);
            goodsData.name = shopItemList[i].Name;
            goodsData.cost = shopItemList[i].Price;
            goodsData.cnt = GameLocalData.GetShopItemCnt(shopItemList[i].Id);
            goodsData.des = GameLocalData.GetLocalText(shopItemList[i].Desc);
            goodsData.buyLimitNum = PlayerData.GetBuyCnt(shopItemList[i].Id);
            goodsData.buyLimitNumMax = shopItemList[i].Times;
            // Label 2 marks a row as hot and 1 as new; any other value leaves both flags false.
            goodsData.isHot = shopItemList[i].Label == 2 ? true : false;
            goodsData.isNew = shopItemList[i].Label == 1 ? true : false;
            goodsData.type = shopItemList[i].Tab;
            // The tab's list is created the first time that tab is seen, so later rows can simply
            // be appended.
            if (!data.goodsDataDict.ContainsKey(goodsData.type))
            {
                data.goodsDataDict.Add(goodsData.type, new List<GoodsData>());
            }
            data.goodsDataDict[goodsData.type].Add(goodsData);
        }

        return data;
    }
}
