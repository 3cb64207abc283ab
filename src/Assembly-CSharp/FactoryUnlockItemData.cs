/// <summary>
/// 第二界面列表item数据结构
/// </summary>
public class FactoryUnlockItemData
{
    /// <summary>
    /// Each row packs three entries side by side. Fields ending in the same digit (1, 2 or 3)
    /// belong to one entry and are read together.
    /// </summary>
    public int id1;                     //类型1的ID
    public int lv1;                     //类型1的等级
    public int type1;                   //类型1的类型
    public int icon1;                   //图标1
    public int unlock1;                 //需求，解锁或者已解锁
    public string des1;                 //描述1
    public int id2;                     //类型2的ID
    public int lv2;                     //类型2的等级
    public int type2;                   //类型2的类型
    public int icon2;                   //图标2
    public int unlock2;                 //需求，解锁或者已解锁
    public string des2;                 //描述2
    public int id3;                     //类型3的ID
    public int lv3;                     //类型3的等级
    public int type3;                   //类型3的类型
    public int icon3;                   //图标3
    public int unlock3;                 //需求，解锁或者已解锁
    public string des3;                 //描述3
}
