/// <summary>
/// Pairs a type code with a value kept as a string.
/// </summary>
public class ResBean
{
	public int type;
	public string value;
}
