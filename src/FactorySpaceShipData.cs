/*
 * Ship or resource-point stats shown by the factory screens, built through two CreateData
 * overloads: a short one that sets only identity, text and cost, and a full one, which
 * UI_FactoryDetail.CreateData calls, that fills every stat.
 */
using System.Collections.Generic;

/// <summary>
/// 飞船结构数据
/// </summary>
public class FactorySpaceShipData
{
    public int tid;               //上级id
    public int icon;              //图标
    public string des;            //描述
    public string name;           //名字
    public int atk1;              //对空攻击
    public int atk2;              //对地攻击
    public int def;               //防御   
    public int hp;                //生命值
    public int volume;            //容量
    public int speed;             //速度
    public int recover;           //修理值
    public int dockyard;          //需要占用的船坞空间	
    public int pop;               //需要人口	
    public int recycle;           //回收值	
    public int time;              //建造时间
    /// <summary>
    /// UI_FactoryPopup1 branches on this value: 1 shows the unit stat layout, and any other value
    /// shows the resource-point layout.
    /// </summary>
    public int type;              //类型 1.单位 2.资源点	
    public string intend;         //用于UI_Factory01中的意向
    public int intend2;           //用于细节界面的意向
    public int star;              //星级
    public Dictionary<int, int> pItemList = new Dictionary<int, int>();    //所需消耗物列表  key为itemId  value为数量

    /// <summary>
    /// Short overload: every stat, type, star and both intend fields stay at their defaults (0 or
    /// null), so type is 0 and UI_FactoryPopup1 would take its non-unit branch for such data.
    /// </summary>
    public static FactorySpaceShipData CreateData(int tid, int icon, string name, string des, Dictionary<int, int> pItemList)
    {
        FactorySpaceShipData data = new FactorySpaceShipData();
        data.tid = tid;
        data.icon = icon;
        data.name = name;
        data.des = des;
        data.pItemList = pItemList;
        return data;
    }

    //机库界面数据创建
    public static FactorySpaceShipData CreateData(int tid, int icon,
        string name,
        int atk1,
        int atk2,
        int def,
        int hp,
        int volume,
        int speed,
        int recover,
        int dockyard,
        int pop,
        int time,
        Dictionary<int, int> pItemList,
        string des,
        int recycle,
        int type = 1, string intend = "", int star = 0, int intend2 = 0)
    {
        // Optional arguments default to type 1, an empty intend, star 0 and intend2 0; pItemList
        // is kept as the caller's instance.
        FactorySpaceShipData data = new FactorySpaceShipData();
        data.tid = tid;
        data.icon = icon;
        data.name = name;
        data.pItemList = pItemList;
        data.atk1 = atk1;
        data.atk2 = atk2;
        data.def = def;
        data.hp = hp;
        data.volume = volume;
        data.speed = speed;
        data.recover = recover;
        data.dockyard = dockyard;
        data.pop = pop;
        data.time = time;
        data.des = des;
        data.recycle = recycle;
        data.type = type;
        data.intend = intend;
        data.star = star;
        data.intend2 = intend2;
        return data;
    }
}
