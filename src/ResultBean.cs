/*
 * Battle outcome: the winning camp, matching attacker and defender stat sets, and three ResBean
 * lists that start empty.
 */
using System.Collections.Generic;

public class ResultBean
{
	public int winCamp;
	public int type;
	public int atkkill, atkdead, atkhf, atksb, atklast, atkry, atkExp;
	public int defkill, defdead, defhf, defsb, deflast, defry, defExp;
	public List<ResBean> luoduo = new List<ResBean>();
	public List<ResBean> goods = new List<ResBean>();
	public List<ResBean> ships = new List<ResBean>();
}
