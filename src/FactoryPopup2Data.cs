/*
 * Data for the second factory popup, filled by the static Create factory, which copies each
 * argument into the matching field; unlockList is stored as given, so a null argument replaces the
 * empty default list and the caller's list is shared rather than copied.
 */
using System.Collections.Generic;

/// <summary>
/// 工厂气泡2数据结构
/// </summary>
public class FactoryPopup2Data
{
    public int type;        //界面样式
    public int pid;         //本身PID
    public int icon;        //图标
    public string name;     //名字
    public string des;      //描述
    public bool isUnlock;   //解锁
    public List<string> unlockList = new List<string>();    //解锁信息
    public int factoryType1;    //工厂类型1
    public int factoryType2;    //工厂类型2
    public int pid2;        //返回PID

    //创建数据结构
    public static FactoryPopup2Data Create(int type, int pid, int icon, string name, string des, bool isUnlock, List<string> unlockList, int factorytype1, int factoryType2, int pid2)
    {
        FactoryPopup2Data data = new FactoryPopup2Data();
        data.type = type;
        data.pid = pid;
        data.icon = icon;
        data.name = name;
        data.des = des;
        data.isUnlock = isUnlock;
        data.unlockList = unlockList;
        data.factoryType1 = factorytype1;
        data.factoryType2 = factoryType2;
        data.pid2 = pid2;
        return data;
    }
}
