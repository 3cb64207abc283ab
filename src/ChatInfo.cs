/// <summary>
/// Summary record for one chat conversation and its last message.
/// </summary>
public class ChatInfo
{
	/// <summary>
	/// Channel codes and read states share one int space, so READED equals CHAT.
	/// </summary>
	public const int CHAT = 1, GUILD = 2, WORLD = 3, UNREAD = 0, READED = 1;
	public int icon;

	public int status;

	public long chatID;

	public long playerID;

	public long contentTime;

	public string lastContentroleName;

	public string lastContent;

	public string roleName;

	public string guildName;

	public bool hasChange = true;
}
