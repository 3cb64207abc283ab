/*
 * Data carried from UI_FactoryUnlock.CreateData to its layout code. FactoryUnlockItemData is one
 * row with three slots, and FactoryUnlockData holds the resource snapshot plus the rows grouped by
 * section.
 */
using System.Collections.Generic;

/// <summary>
/// 解锁项信息
/// </summary>
public class FactoryUnlockItemData
{
    public int icon1;//icon
    public int type1;//跳转界面
    public int id1;//界面id
    public int lv1;//界面等级
    public int unlock1;//解锁状态 1:无 2:未解锁 3:已解锁
    public string des1;

    /// <summary>
    /// Slots 2 and 3 use the same meaning for each field as slot 1; an icon of 0 makes the panel
    /// hide that slot.
    /// </summary>
    public int icon2;
    public int type2;
    public int id2;
    public int lv2;
    public int unlock2;
    public string des2;

    public int icon3;
    public int type3;
    public int id3;
    public int lv3;
    public int unlock3;
    public string des3;
}
/// <summary>
/// 解锁信息
/// </summary>
public class FactoryUnlockData
{
    public int type;
    public long oreCnt;
    public long oreCntMax;
    public long gasCnt;
    public long gasCntMax;
    public long oilCnt;
    public long oilCntMax;
    public int popCnt;
    public int popCntMax;
    public int diamond;
    public string name;
    public int pid;
    public int sid;
    /// <summary>
    /// Keys are sections 1, 2 and 3; a key can be absent or map to an empty list.
    /// </summary>
    public Dictionary<int, List<FactoryUnlockItemData>> unlockDict = new Dictionary<int, List<FactoryUnlockItemData>>();
}
