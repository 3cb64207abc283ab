/// <summary>
/// Minimal mail reference holding only an id and a time.
/// </summary>
public class MailIDInfo
{
	public long id;

	public long time;
}
