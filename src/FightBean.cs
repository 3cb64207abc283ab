/*
 * One battle: attacker, defender, result, a per-round list that starts empty, and map coordinates.
 */
using System.Collections.Generic;

public class FightBean
{
	public AtkBean atk;
	public DefBean def;
	public ResultBean res;
	public List<RoundBean> round = new List<RoundBean>();
	public int x;
	public int y;
}
