/// <summary>
/// Plain record for one applicant role, with its name, icon, VIP level, time and fightP.
/// </summary>
public class AllianceApplyInfo
{
	public long roleId;

	public string name;

	public int vipLv;

	public int icon;

	public long time;

	public long fightP;
}
