/*
 * Public summary of one guild with leader, labels, member count against limit, fightP, cash,
 * declaration and exp.
 */
using System.Collections.Generic;

public class GuildInfo
{
	public long id;

	public long leaderID;

	public string leaderName;

	/// <summary>
	/// Has no initialiser, so it is null until assigned.
	/// </summary>
	public List<int> label;

	public int count;

	public int limit;

	public string name;

	public int langtype;

	public int icon;

	public long fightP;

	public long cash;

	public string declaration;

	public int addtype;

	public long exp;
}
