/*
 * Plain data record of a team: names, leader, level, map position and its list of unit entries.
 */
using System.Collections.Generic;

public class XiefangInfo
{
	public long id;
	public string teamName;
	public string roleName;
	public int leaderId;
	public int lv;
	public int pinzhi;
	public int x;
	public int y;
	public List<ZhanjianInfo> info;
}
