/*
 * One captain entry with level, star, exp, quality, team and island ids, and an initially empty
 * SkillInfo list.
 */
using System.Collections.Generic;

public class Captain
{
	public long id;

	public int tmpId;

	public int lv;

	public int star;

	public int exp;

	public long teamId;

	public long islandId;

	public int quality;

	public List<SkillInfo> skillInfo = new List<SkillInfo>();
}
