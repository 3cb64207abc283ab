/*
 * Attacker side of a fight record: names, levels, x/y position and the tm RoleInfoBean list, which
 * starts empty.
 */
using System.Collections.Generic;

public class AtkBean
{
	public string name;
	public string guildName;
	public string teamName;
	public int leaderId;
	public int lv;
	public int pz;
	public int star;
	public int x;
	public int y;
	public List<RoleInfoBean> tm = new List<RoleInfoBean>();
}
