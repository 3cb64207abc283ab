/*
 * Data holder for one gift reward entry; the constructor only copies its five arguments into the
 * public fields.
 */
using UnityEngine;

public class GiftsRewardInfo
{
    public int      id;
    public int      type;
    public int      icon;
    public int      count;
    public string   name;
    public GiftsRewardInfo( int id,int type,int icon,int count,string name)
    {
        this.id = id;
        this.type = type;
        this.icon = icon;
        this.count = count;
        this.name = name;
    }
}
