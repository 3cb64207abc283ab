/*
 * Team and role names with an initially empty YujingUnitInfo list.
 */
using System.Collections.Generic;

public class YujingTeamInfo
{
	public string teamName;

	public string roleName;

	public List<YujingUnitInfo> units = new List<YujingUnitInfo>();
}
