/// <summary>
/// One chat message record with sender, guild name, timestamps, content, attachment id and time,
/// and a JijieChatInfo reference.
/// </summary>
public class ChatContentInfo
{
	public int icon;

	public int type;

	public int contentType;

	public long attachmentId;

	public long attachmentTime;

	public long roleid;

	public long time;

	public string name;

	public string content;

	public string guildname;

	public JijieChatInfo jijieinfo;
}
