/*
 * Builds the list of search categories and the remaining search count for the map search panel.
 * Each creature record from local data becomes one entry, and one extra entry with type -1 is
 * added after them. The count is taken from the VIP level's search limit, minus the searches
 * already used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class ItemType
{
	public const int FEICHUAN = 1, MARKET = 1, POP = 2, TILI = 3;
	public int type;
	public int icon;
	public string name;
	public int lvMax;
}
//联合搜索的类型
public class MapSearchData
{

	public int time = 0;

	public List<ItemType> typeLList = new List<ItemType>();

	public static MapSearchData createData()
	{
		MapSearchData data = new MapSearchData ();

		List<CreatureDB>  cList= GameLocalData.GetCdbList ();

		for(int i = 0;i < cList.Count;i++)
		{
            ItemType it1 = new ItemType();
            // Icons depend only on list position, so an entry's icon changes if the record order
            // changes; from index 5 on, icon stays 0.
            switch (i)
            {
                case 0: it1.icon = 5001; break;
                case 1: it1.icon = 5005; break;
                case 2: it1.icon = 5008; break;
                case 3: it1.icon = 5011; break;
                case 4: it1.icon = 5013; break;
                default: break;
            }
			it1.name = GameLocalData.GetLocalText("mapType" + cList[i].Type);
			it1.lvMax = cList[i].Level;
			it1.type = cList[i].Type;
			data.typeLList.Add(it1);
		}
		// The appended entry is always last; its negative type is what the search panel checks to
		// switch to the player view.
		ItemType it2 = new ItemType();
		it2.icon = 5000;
		it2.name =  GameLocalData.GetLocalText("God");
		it2.lvMax = 0;
		it2.type = -1;
		
		data.typeLList.Add(it2);

		int max = (int)GameLocalData.GetVipDBByLv (PlayerData.VipInfo.lv).SearchTime;
        
		// A limit of 99999 or more means unlimited and is stored as -1; otherwise, for example, a
		// limit of 10 with 3 searches used gives time 7.
		if(max >= 99999)
		{
			data.time = -1;
		}
		else
		{
			data.time = max - PlayerData.RoleInfo.searchcount;
		}
		return data;
	}
}
