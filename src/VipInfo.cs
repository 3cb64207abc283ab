/*
 * VIP progress, holding exp, login exp and gift lists; the level comes from
 * GameLocalData.GetVipLvByExp.
 */
using System.Collections.Generic;

public class VipInfo
{
	public int exp;

	public int loginexp;

	public long addexpTime;

	public List<int> freegiftlist = new List<int>();

	public List<int> paygiftlist = new List<int>();

	/// <summary>
	/// True when full exp maps to a higher level than exp minus loginexp, meaning login exp alone
	/// crossed a level boundary.
	/// </summary>
	public bool IsLvUp
	{
		get
		{
			int num = this.exp - this.loginexp;
			int vipLvByExp = GameLocalData.GetVipLvByExp(num);
			int vipLvByExp2 = GameLocalData.GetVipLvByExp(this.exp);
			return vipLvByExp2 > vipLvByExp;
		}
	}

	public int lv
	{
		get
		{
			return GameLocalData.GetVipLvByExp(this.exp);
		}
	}
}
