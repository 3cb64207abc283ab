/// <summary>
/// Record of four string settings named vs, pt, rtads and zbads.
/// </summary>
public class ConfigBean
{
	public string vs;

	public string pt;

	public string rtads;

	public string zbads;
}
