public class ChatInfo
{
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
