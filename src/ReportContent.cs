/// <summary>
/// Report line: a type code, two integer values b1 and b2, and text.
/// </summary>
public class ReportContent
{
	public int type;
	public int b1;
	public int b2;
	public string content;
}
