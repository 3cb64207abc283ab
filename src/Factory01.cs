/*
 * Plain data holder for a factory's state: current and maximum ore, gas, oil and population,
 * diamonds, storage and ship figures, and per-key product lists, product start times and part
 * recipe lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Factory01Data
{
	public long oreCnt = 0;
	public long oreCntMax = 0;
	public long gasCnt = 0;
	public long gasCntMax = 0;
	public long oilCnt = 0;
	public long oilCntMax = 0;
	public int popCnt = 0;
	public int popCntMax = 0;

	public int diamond = 0;
	public long storageNum = 0;
	public long storageMax = 0;
	public int shipNum = 0;
	public int shipMax = 0;

	public Dictionary<int, List<ProductData>> productList = new Dictionary<int, List<ProductData>>();
	public Dictionary<int, long> prodctListStartTime = new Dictionary<int, long>();

	public Dictionary<int, List<PartRecipeDB>> partRecipelist = new Dictionary<int, List<PartRecipeDB>>();

}
