/*
 * Holds one entry's id, level, icon, type and star count.
 */
using UnityEngine;

public class NextLvunLockItem {
	public int id;
	public int lv;
	public int icon;
	public int type;
	public int star;
}
