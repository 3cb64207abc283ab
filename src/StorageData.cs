/*
 * Plain data holders with public fields and no methods: PropData describes one item entry, and
 * StorageData groups paired current and maximum counts per resource, two name lists each beside an
 * integer map, and a list of PropData.
 */
using System.Collections.Generic;


public class PropData{
	public long id;
	public int icon;
	public int cnt;
	public int useType;
	public string name;
}

public class StorageData
{
	public int type;
	public long storageMax;
	public long oreCnt;
	public long oreMaxCnt;
	public long gasCnt;
	public long gasMaxCnt;
	public long oilCnt;
	public long oilMaxCnt;
	public long cashCnt;
	public long cashMaxCnt;
	public long diamondCnt;
	public List<string> nameList1 = new List<string>();
	public Dictionary<int, int> dic1 = new Dictionary<int, int>();
	public List<string> nameList2 = new List<string>();
	public Dictionary<int, int> dic2 = new Dictionary<int, int>();
	public List<PropData> propList = new List<PropData>();
	public long space1;
	public long space2;
}
