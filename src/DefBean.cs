/*
 * Defender side of a fight record, with position and two RoleInfoBean lists, fs and xf, both
 * created empty.
 */
using System.Collections.Generic;

public class DefBean
{
	public string name;
	public string guildName;
	public int tp;
	public int leaderId;
	public int lv;
	public int pz;
	public int x;
	public int y;
	public List<RoleInfoBean> fs = new List<RoleInfoBean>();
	public List<RoleInfoBean> xf = new List<RoleInfoBean>();
}
