/*
 * Coordinates, subType and name, plus res and cailiao Bean2 lists that both start empty.
 */
using System.Collections.Generic;

public class YunshuBean
{
	public int x;

	public int y;

	public int subType;

	public string name;

	public List<Bean2> res = new List<Bean2>();

	public List<Bean2> cailiao = new List<Bean2>();
}
