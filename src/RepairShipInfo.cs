/// <summary>
/// Holds only an end time as a long.
/// </summary>
public class RepairShipInfo
{
	public long endTime;
}
