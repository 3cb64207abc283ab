/// <summary>
/// Unit id and count pair used in YujingTeamInfo.units.
/// </summary>
public class YujingUnitInfo
{
	public int id;

	public int count;
}
