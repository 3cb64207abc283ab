/*
 * Plain data holder for one alliance's summary fields, its friendly and hostile alliance entries
 * and a last-chat string, with no behavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceMainData
{
	public long aid;
	public int icon;
	public string name;
	public string commanderName;
	public long fightP;
	public int memNum;
	public int memMax;
	public int langType;
	public long cashCnt;
	public string declaration;

	public List<string> friendAlliance;
	public List<string> hostileAlliance;
	public string lastChat;
}
