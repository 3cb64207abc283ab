using System.Collections.Generic;

/// <summary>
/// Short report summary with param strings; hasChange starts true, so a new instance counts as
/// changed.
/// </summary>
public class SimpleFightReportInfo
{
	public long reportId;
	public long sendTime;
	public int status;
	public int type;
	public int subType;
	public List<string> param;
	public bool hasChange = true;
}
