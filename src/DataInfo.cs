/*
 * Plain data holders with public fields and no methods. YijiSimpleInfo places one YijiInfo at a
 * grid point, YijiInfo holds a list of YijiTeamInfo, and each team lists its YijiUnitInfo entries.
 * The remaining classes are separate records for online rewards, gifts, month cards and guild
 * gifts.
 */
using System.Collections.Generic;

public class YijiTeamInfo {
    public string teamName;
    /// <summary>
    /// Starts null, unlike YijiInfo.teamInfo, so it must be assigned before use.
    /// </summary>
    public List<YijiUnitInfo> units;
    public string name; //团名字
    public long endTime; //结束时间
    public long beginTime; //开始时间
    public int icon; //头像
    public long roleId;
    public long teamId;
    public long islandId;
}

public class YijiSimpleInfo {
    public int x, y;//矩阵的点坐标x，y
    public YijiInfo info;//戎机标识
}

public class YijiInfo {
    public int maxPos;//排数
    public YijiFigterInfo atkerInfo;
    public YijiHeroInfo heroInfo;
    public long roomRoleId;
    public long roomGuildId;
    public int maxUnits; //房间出战士兵数
    public int currentUnits;//当前上阵士兵数
    public List<YijiTeamInfo> teamInfo = new List<YijiTeamInfo>();//编制队伍
}
public class OnlineRewardInfo
{
    public long nextTime;
    public int count;
    public int id;
}

public class GiftsInfo
{
    public int index;
    public int subid;
    public string version;
}

public class MonthCardInfo
{
    public int id;
    public long endtime;
    public long lastrewardtime;
}

public class GuildGiftInfo
{
    public int id;
    public long endtime;
    public int status;
    public int rewardid;
    public int index;
}
