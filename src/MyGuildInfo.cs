/*
 * Guild state bundling public info, members, entry time and post. The apply id list and ChatInfo
 * are created empty up front.
 */
using System.Collections.Generic;

public class MyGuildInfo
{
	public GuildInfo info;

	public List<GuildMemberInfo> memberList;

	public long canEnterTime;

	public int post;

	public List<long> applyList = new List<long>();

	public ChatInfo chatinfo = new ChatInfo();
}
