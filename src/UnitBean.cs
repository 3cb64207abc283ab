/// <summary>
/// Unit id with count c and four further tallies: sh, lost, hf and lt.
/// </summary>
public class UnitBean
{
	public int id;

	public int c;
	public int sh, lost, hf, lt;
}
