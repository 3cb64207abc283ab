/*
 * Plain data holders that turn server records for a Yiji point into shapes the UI uses.
 * YijiData.CreateData builds the occupant summary from a simple info record and makes one
 * YijiPosData per team, through YijiPosData.createData.
 */
using System.Collections.Generic;

public class YijiIslandeInfo
{
	public int icon;
	public int guildIcon;
	public int x;
	public int y;
	public int heroId;
	public int heroQuailty;
	public int heroStar;
	public int heroLv;
    public string guildName;
    public string name;
    public long roleid;
    public long gid;
}

public class YijiPosData
{
	public int type;
	public long roleid;
	public long teamid;
	public long islandid;
    public string name;
    public string tname;
    public long endTime;
    public long begintime;
	public int icon;
	public int cnt;
	public List<UnitBean> unitList = new List<UnitBean>();

	/// <summary>
	/// Copies the team fields directly and fixes the type at 1; each unit is rebuilt as a UnitBean
	/// holding only its id and count.
	/// </summary>
	public static YijiPosData createData(YijiTeamInfo teamInfo)
	{
		YijiPosData data = new YijiPosData();
		data.icon = teamInfo.icon;
		data.islandid = teamInfo.islandId;
		data.name = teamInfo.name;
		data.roleid = teamInfo.roleId;
		data.teamid = teamInfo.teamId;
		data.tname = teamInfo.teamName;
		data.type = 1;
        data.begintime = teamInfo.beginTime;
        data.endTime = teamInfo.endTime;
		data.unitList = new List<UnitBean>();
		for(int i = 0 ; i < teamInfo.units.Count ; i++)
		{
			UnitBean bean = new UnitBean();
            bean.id = teamInfo.units[i].id;
            bean.c = teamInfo.units[i].count;
			data.unitList.Add(bean);
		}
		return data;
	}
}

public class YijiData
{
	public int type;
	public YijiIslandeInfo self;
	public List<YijiPosData> posList;
    public int curUnits;
    public int maxUnits;

	/// <summary>
	/// Room role and guild ids are always copied. Guild, name and hero fields are filled only when
	/// their sub-records are present, otherwise they keep their defaults of zero or null. The team
	/// list is read without a null check, so it must exist, though it may be empty.
	/// </summary>
	public static YijiData CreateData(int type, YijiSimpleInfo info)
	{
        YijiData data = new YijiData();
		data.type = type;
        data.curUnits = info.info.currentUnits;
        data.maxUnits = info.info.maxUnits;
        data.self = new YijiIslandeInfo();
		data.self.roleid = info.info.roomRoleId;
		data.self.gid = info.info.roomGuildId;

        if(info.info.atkerInfo != null) data.self.guildIcon = info.info.atkerInfo.guildIcon;
        if(info.info.atkerInfo != null) data.self.guildName = info.info.atkerInfo.guildName;
		if(info.info.heroInfo != null)
		{
            data.self.heroId = info.info.heroInfo.id;
            data.self.heroQuailty = info.info.heroInfo.pinzhi;
            data.self.heroStar = info.info.heroInfo.star;
            data.self.heroLv = info.info.heroInfo.lv;
		}
		if(info.info.atkerInfo != null) data.self.name = info.info.atkerInfo.name;
        data.self.x = info.x;
        data.self.y = info.y;
        data.posList = new List<YijiPosData>();
        for (int i = 0; i < info.info.teamInfo.Count; i++)
		{
            data.posList.Add(YijiPosData.createData(info.info.teamInfo[i]));
		}
		return data;
	}
}
