/*
 * Team summary with nm, c, cz, star, lv, pz and an initially empty UnitBean list.
 */
using System.Collections.Generic;

public class TeamBean
{
	public string nm;

	public string c;

	public int cz;

	public int star;

	public int lv;

	public int pz;

	public List<UnitBean> l1 = new List<UnitBean>();
}
