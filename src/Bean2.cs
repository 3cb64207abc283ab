/// <summary>
/// Minimal int id and value pair, held in the Bean2 lists of several other records.
/// </summary>
public class Bean2
{
	public int id;

	public int value;
}
