/*
 * Holds one technology entry: display and upgrade fields, the server's id, status and guildhelp,
 * and a derived dbtime. CreateData copies every argument into a new instance and then computes
 * dbtime from the local table.
 */
using System.Collections.Generic;

	public class TechnologyData
	{
		//通信用的项
		public string name;
		public int lv;
		public string des;
		public int icon;
		public List<string> unlockList;
		public long buildTime;
		public int subSecAll;
		public bool isUnlock;
		public int type; //tab类型 1经济军事
		public Dictionary<int, int> lvupItemDic;//升级所需道具
		public int sequence;
		public int technologyID;
		//服务器下发的项
		public long id;
		public int status;
		public int guildhelp;
		
		//计算项
		public int dbtime;
		
		public TechnologyData ()
		{
		}
		
		public static TechnologyData CreateData(long id, int technologyID,int status, string name, int lv, string des, int icon, List<string> unlockList, long buildTime, int subSecAll, bool isUnlock, Dictionary<int, int> lvupItemDic, int type, int sequence,int guildhelp)
		{
			TechnologyData data=new TechnologyData();
			data.id=id;
			data.technologyID=technologyID;
			data.status=status;
			data.name=name;
			data.lv=lv;
			data.des=des;
			data.icon=icon;
			data.unlockList=unlockList;
			data.buildTime=buildTime;
			data.subSecAll=subSecAll;
			data.isUnlock=isUnlock;
			data.lvupItemDic=lvupItemDic;
			data.type=type;
			data.sequence=sequence;
			data.guildhelp=guildhelp;
			// dbtime reads the table row for technologyID at level lv+1, not lv. For lv 4 and a
			// row whose Time is 30, dbtime is 300; when that row is missing, dbtime is 0.
			data.dbtime=GameLocalData.GetTechnologyDBByTIDLV(technologyID,lv+1)==null?0:GameLocalData.GetTechnologyDBByTIDLV(technologyID,lv+1).Time*10;
			return data;
		}
	}
