/*
 * Record of coordinates, id, seconds and team name, with three Bean2 lists that start empty rather
 * than null.
 */
using System.Collections.Generic;

public class CaijiBean
{
	public int x;

	public int y;

	public int id;

	public int seconds;

	public string teamName;

	public List<Bean2> res = new List<Bean2>();

	public List<Bean2> goods = new List<Bean2>();

	public List<Bean2> ships = new List<Bean2>();
}
