/*
 * One fight round: hurt totals, skill id lists and per-side UnitBean lists, all created empty.
 */
using System.Collections.Generic;

public class RoundBean
{
	public int atkHurt;
	public int defHurt;
	public List<int> atkerSkillList = new List<int>();
	public List<int> deferSkillList = new List<int>();
	public List<UnitBean> atklast = new List<UnitBean>();
	public List<UnitBean> deflast = new List<UnitBean>();
}
