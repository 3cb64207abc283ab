/*
 * Plain data holders: four integer totals grouped with a CaptainShopData list and a CaptainData
 * list.
 */
using System.Collections.Generic;

public class CaptainListData
{
    public int item1;

    public int item2;

    public int item3;

    public int item4;

    public List<CaptainShopData> csList = new List<CaptainShopData>();

    public List<CaptainData> cdList = new List<CaptainData>();
}
