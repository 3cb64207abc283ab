/*
 * Mail data holders: a reward entry, and a mail with its text, a resource dictionary and a reward
 * list. Each is built by a static factory that copies its arguments into a new instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardData
{
    public int id;
    public int cnt;
    public int icon;

    public string name;

    public int type;
    
    public static RewardData CreateData(int id,int cnt,int icon,int type,string name)
    {
        RewardData data = new RewardData ();
        data.id = id;
        data.cnt = cnt;
        data.icon = icon;
        data.type = type;
        data.name = name;
        return data;
    }
}
public class MailContentData
{
    public long id;//邮件唯一ID
    public long time;
    public string name;
    public string content;
    public Dictionary<int,int> resDic = new Dictionary<int, int> ();
    public List<RewardData> rewardList = new List<RewardData> ();
    public bool isgetAtt;
    public static MailContentData CreateData(long id,long time,string name,string content,Dictionary<int,int> resDic,List<RewardData> rewardList,bool isgetatt = false)
    {
        MailContentData data = new MailContentData ();
        data.id = id;
        data.time = time;
        data.name = name;
        data.content = content;
        // Stores the passed collections themselves, replacing the empty ones from the
        // initializers. A null argument leaves the field null.
        data.resDic = resDic;
        data.rewardList = rewardList;
        data.isgetAtt = isgetatt;

        return data;
    }
}
