/*
 * One chat thread: ids, role name and its ChatContentInfo list, which is null until assigned.
 */
using System.Collections.Generic;

public class ChatDetailInfo
{
	public long chatID;
	public long playerID;
	public string roleName;
	public List<ChatContentInfo> chatContentList;
}
