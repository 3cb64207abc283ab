/*
 * A main icon id plus a list of further icon ids.
 */
using System.Collections.Generic;

public class JijieGeneralInfo
{
	public int mainIcon;

	public List<int> icons;
}
