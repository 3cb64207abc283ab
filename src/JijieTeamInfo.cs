/*
 * One team in a Jijie, with owner role, team and island ids, team name, unit list, begin and end
 * times, type and icon.
 */
using System.Collections.Generic;

public class JijieTeamInfo
{
	public long roleid;

	public long teamid;

	public long islandid;

	public string teamName;

	public List<JijieUnitInfo> units;

	public string name;

	public long endTime;

	public long beginTime;

	public int type;

	public int icon;
}
