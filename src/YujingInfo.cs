/*
 * Pairs a YujingRoleInfo with a list of YujingTeamInfo entries.
 */
using System.Collections.Generic;

public class YujingInfo
{
	public YujingRoleInfo roleInfo;

	public List<YujingTeamInfo> teamInfo;
}
