using System.Collections.Generic;

/// <summary>
/// A team name with its UnitBean list, which starts empty.
/// </summary>
public class TeamNameBean
{
	public string teamName;
	public List<UnitBean> units = new List<UnitBean>();
}
