/*
 * Record of coordinates, name, icon, type code and a list of parameter strings.
 */
using System.Collections.Generic;

public class NormalBean
{
	public int x;

	public int y;

	public string name;

	public int icon;

	public List<string> param;

	public int type;
}
