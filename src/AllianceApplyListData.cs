/*
 * Holds a list of ApplyData records, each with id, name, icon, fightP and time; the list starts
 * empty, not null.
 */
using System.Collections.Generic;

public class AllianceApplyListData
{
    public List<ApplyData> applyList = new List<ApplyData>();
}

public class ApplyData
{
    public long id;
    public string name;
    public int icon;
    public long fightP;
    public long time;
}
