public class UnitBean
{
	public int id;

	public int c;
}
