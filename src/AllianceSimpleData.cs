/*
 * One alliance summary with its member count and limit; allianceLbl has no initialiser, so it is
 * null until assigned.
 */
using System.Collections.Generic;

public class AllianceSimpleData {
    public long id;
    public int icon;
    public string name;
    public int memNum;
    public int memMax;
    public long fightP;
    public string commanderName;
    public long commanderid;
    public int langtype;
    public bool isApply;
    public List<string> allianceLbl;
}
