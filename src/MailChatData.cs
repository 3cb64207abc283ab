/*
 * Plain data holders for chat mail: ChatData is one message, built field by field from a
 * ChatContentInfo by CreateData, MailChatData groups message lists under int keys for one
 * conversation, and ContentTime holds a min and max time pair.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatData{
	public long id;
	public int icon;
	public string name;
	public string guildName = string.Empty;
	public string content;
	public long time;
	public long attachmentId;
	public long attachmentTime;
	public bool isShowtime = true;
	public int type;
	public JijieChatInfo jijieinfo;
	/// <summary>
	/// Copies the network record into a new instance; roleid becomes id and contentType becomes
	/// type, while the caller decides isShowtime.
	/// </summary>
	public static ChatData CreateData(ChatContentInfo data, bool isShowTime){
		ChatData tempreturn = new ChatData();
		tempreturn.icon = data.icon;
		tempreturn.id = data.roleid;
		tempreturn.time = data.time;
		tempreturn.isShowtime = isShowTime;
		tempreturn.content = data.content;
		tempreturn.name = data.name;
		tempreturn.attachmentId = data.attachmentId;
		tempreturn.attachmentTime = data.attachmentTime;
		tempreturn.guildName = data.guildname;
		tempreturn.type = data.contentType;
		tempreturn.jijieinfo = data.jijieinfo;
		return tempreturn;
	}
}
public class MailChatData{
	public Dictionary<int, List<ChatData>> chatlist = new Dictionary<int, List<ChatData>>();
	public long id;
	public string rolename;
	public int maxPage;
	public long maxTime;
	public bool isover = false;
}
public class ContentTime {
	public long minTime;
	public long maxTime; 
}
