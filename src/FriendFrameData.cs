/*
 * FriendFrameData pairs two counts with two lists that start empty. FriendData describes one
 * friend, with remark, last chat and star flag, and FriendApplyData describes one pending request.
 */
using System.Collections.Generic;

public class FriendFrameData
{
	public int friendNum;
	public int applyNum;
	public List<FriendData> friendList = new List<FriendData>();
	public List<FriendApplyData> friendApplyList = new List<FriendApplyData>();
}

public class FriendData
{
	public long roleid;
	public string name;
	public string beizhu;
	public string guildName;
	public string lastChat;
	public bool isStar;
	public string islandNo;
	public int icon;
	public long fightP;
}

public class FriendApplyData
{
	public long roleid;
	public string name;
	public string guildName;
	public int icon;
	public long fightP;
	public string islandNo;
}
