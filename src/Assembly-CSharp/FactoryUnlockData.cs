/*
 * Plain data holder for the second screen: current and maximum counts of ore, gas, oil and
 * population, a diamond count, and lists of item rows grouped by an int key in unlockDict.
 */
using System.Collections.Generic;

/// <summary>
/// 第二界面数据结构
/// </summary>
public class FactoryUnlockData
{
    //资源变化数
    public long oreCnt;
    public long oreCntMax;
    public long gasCnt;
    public long gasCntMax;
    public long oilCnt;
    public long oilCntMax;
    public int popCnt;
    public int popCntMax;
    public int diamond;
    //Dictionary数据初始化
    public int type;                        //类型
    public int pid;                         //Pid
    public string name;                     //名字
    public Dictionary<int, List<FactoryUnlockItemData>> unlockDict = new Dictionary<int, List<FactoryUnlockItemData>>();     //类型，数据列表
}
