/*
 * Name, icon, ry value and an initially empty list of TeamNameBean entries.
 */
using System.Collections.Generic;

public class RoleInfoBean
{
	public string name;

	public int icon;

	public int ry;

	public List<TeamNameBean> teams = new List<TeamNameBean>();
}
