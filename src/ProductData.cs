/// <summary>
/// 产品数据结构
/// </summary>
public class ProductData
{
    public int icon;               //图标
    public int tid;                //船的ID/数值ID
    public int pid;                //产品id
    public int num;                //队列数
    public int showNum;            //队列数显示
    public int timeSec;            //队列的时间

    /// <summary>
    /// num always starts at 0 whatever the arguments are, while showNum, the displayed queue count,
    /// comes from the caller, so the two can differ right after creation.
    /// </summary>
    public static ProductData CreateData(int icon, int tid, int pid, int showNum, int timeSec)
    {
        ProductData data = new ProductData();
        data.icon = icon;
        data.tid = tid;
        data.pid = pid;
        data.num = 0;
        data.showNum = showNum;
        data.timeSec = timeSec;
        return data;
    }
}
