/*
 * Groups a technology list with the player's technology points, cash and diamond; CreateData
 * stores the given list reference itself, replacing the empty list the field starts with.
 */
using System.Collections.Generic;

	public class TechnologyFrameData
	{
		//当前 科技类型
		public int curType;
		public List<TechnologyData> technologyList = new List<TechnologyData>();		
		public long technologyPoint;
		public long cash;
		public int diamond;
		
		public TechnologyFrameData ()
		{
		}
		
		public static TechnologyFrameData CreateData(int curType,long technologyPoint, long cash, int diamond,List<TechnologyData> technologyList)
		{
			TechnologyFrameData data=new TechnologyFrameData();
			data.curType=curType;
			data.technologyPoint=technologyPoint;
			data.cash=cash;
			data.diamond=diamond;
			data.technologyList=technologyList;
			return data;
		}
	}
