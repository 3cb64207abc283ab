/*
 * Plain holder for one collection report: the collection result, time, title, report id and two
 * type codes, all set by the constructor.
 */
using UnityEngine;



public class CollectionInfo
{
    public CaijiBean caijiInfo;
    public long time;
    public string title;
    public long id;
    public int type1;
    public int type2;

    public CollectionInfo(CaijiBean info, long time, string title, long id,int type1,int type2)
    {
        caijiInfo = info;
        this.time = time;
        this.title = title;

        this.id = id;
        this.type1 = type1;
        this.type2 = type2;
    }
}
