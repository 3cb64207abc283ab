/*
 * Snapshot record with a HeroBean, resource list, wz and lj strings, bdScore, kjScore, qiya,
 * FyBuild list, area, dizhi, names, position, level, type and icon. It also holds two TeamBean
 * lists and a UnitBean list. Every list starts empty, while hb has no initialiser and stays null
 * until assigned.
 */
using System.Collections.Generic;

public class ZhenchaBean
{
	public HeroBean hb;

	public List<ResBean> res = new List<ResBean>();

	public string wz;

	public string lj;

	public int bdScore;

	public int kjScore;

	public int qiya;

	public List<FyBuild> bds = new List<FyBuild>();

	public int area;

	public string dizhi;

	public string gname;

	public string name;

	public int x;

	public int y;

	public int lv;

	public int type;

	public int icon;

	public List<TeamBean> tm1 = new List<TeamBean>();

	public List<TeamBean> tm2 = new List<TeamBean>();

	public List<UnitBean> us = new List<UnitBean>();
}
