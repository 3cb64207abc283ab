/*
 * Holds one ranking row's fields, including rank change and leader id.
 */
using UnityEngine;

public class RankItemData
{
    public int rank;
    public int rankChange;
    public int icon;
    public string name;
    public long fightP;
    public long id;
    public string leader;
    public long leaderid;
}
