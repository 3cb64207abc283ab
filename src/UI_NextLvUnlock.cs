/*
 * Holds one condition's name, level, time, icon, unlock flag, type and id.
 */
using UnityEngine;

public class Condition
{
	public string name;
	public int lv;
	public long time;
	public int icon;
	public bool unlock;
	public int type;
	public int id;
}
