/*
 * Plain data holders: AllianceMemberData carries member counts, a selfRight value and a MemberData
 * list, and each MemberData holds one member's fields plus x and y.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceMemberData
{
    public int memNum;

    public int memNumMax;

    public int selfRight;

    public List<MemberData> memberList = new List<MemberData>();
}

public class MemberData
{
    public long id;

    public string name;

    public int rank;

    public long fightP;

    public bool isSelect;

    public int icon;

    public long lastLogoutTime;

    public int x;

    public int y;

    public MemberData()
    {
    }
}
