/// <summary>
/// One report with id, time, two type codes and six payload beans, each null until assigned.
/// </summary>
public class FightReportDetailInfo
{
	public long reportid;
	public long time;
	public int type;
	public int type2;
	public FightBean fightBean;
	public ZhenchaBean spyBean;
	public TansuoBean tsBean;
	public CaijiBean caijiBean;
	public YunshuBean yunshuBean;
	public NormalBean normalBean;
}
