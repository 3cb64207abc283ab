/// <summary>
/// 工厂细节数据结构
/// </summary>
public class FactoryDetailData
{
    public int pid;                                 //图片ID
    public string name;                            //名字
    public string des;                              //描述
    public int icon;                                //图标
    public int space;                               //空间
    /// <summary>
    /// UI_FactoryDetail.CreateData sets at most one of feichuanData and componentData. Create
    /// chooses the layout from whichever is set.
    /// </summary>
    public FactorySpaceShipData feichuanData;       //飞船数据
    public FactoryComponentData componentData;      //零件数据
}
