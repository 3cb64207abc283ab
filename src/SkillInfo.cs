/// <summary>
/// Skill id and level with a useDate timestamp.
/// </summary>
public class SkillInfo
{
	public int id;

	public int lv;

	public long useDate;
}
