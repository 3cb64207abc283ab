/*
 * Same shape as CaijiBean but with a name in place of the id; its three Bean2 lists start as empty
 * lists.
 */
using System.Collections.Generic;

public class TansuoBean
{
	public int x;

	public int y;

	public string name;

	public int seconds;

	public string teamName;

	public List<Bean2> res = new List<Bean2>();

	public List<Bean2> goods = new List<Bean2>();

	public List<Bean2> ships = new List<Bean2>();
}
