/// <summary>
/// Unit id and count pair listed in JijieTeamInfo.units.
/// </summary>
public class JijieUnitInfo
{
	public int id;

	public int count;
}
