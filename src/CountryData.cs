/*
 * Holds the RoleInfo role record, despite the file name. Its fields cover identity, diamond and
 * tech point balances, guild coin counters, tili with its refresh time, and login and course data.
 * The last block tallies battles, split into overall, attack and defence counts.
 */
using UnityEngine;

public class RoleInfo
{
	public string name;

	public long diamond;

	public int firstJoinGuild;

	public long roleId;

	public string userId;

	public long techPoint;

	public int needModiName;

	public int reputation;

	public int countryID;

	public long fightP;

	public int icon;

	public long createtime;

	public int curLv;

	public int outSide;

	public long courseFlag1;

	public int todayGuildCoin;

	public long totalGuildCoin;

	public int tili;

	public long tiliRefresh;

	public int searchcount;

	public int tiliusercount;

	public long gongxun;

	public int firstRechargeReward;

	public int loginDays;

	public long endGameCourseTime;

	/// <summary>
	/// Overall win and fail counts are kept apart from the attack and defence splits that follow.
	/// </summary>
	public int winTimes;

	public int failedTimes;

	public int attwinTimes;

	public int attfailedTimes;

	public int defwinTimes;

	public int recceTimes;
}
