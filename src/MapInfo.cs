/// <summary>
/// One map cell with id, coordinates, template, and island, resource and YiPointInfo detail
/// references.
/// </summary>
public class MapInfo
{
	public long id;

	public int x;

	public int y;

	public int templateId;

	public IslandPointInfo iInfo;

	public ResourcePointInfo rInfo;

	public YiPointInfo yInfo;
}
