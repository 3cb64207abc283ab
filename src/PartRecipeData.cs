/// <summary>
/// 建造队列结构体
/// </summary>
public class PartRecipeData
{
    public int pid;      //ID
    public int icon;       //图标
    public int num1;       //剩余数量
    public long num2;       //剩余时间
    public long num3;       //全部时间
    public string name;         //名字
    public string partName;     //零件化名字

    /// <summary>
    /// num3 is set from the same num2 argument, so a fresh entry starts with remaining time equal
    /// to total time; e.g. num2 = 600 gives num2 = num3 = 600. partName defaults to an empty
    /// string.
    /// </summary>
    public static PartRecipeData CreateData(int pid, int icon, int num1, long num2, string name, string partName = "")
    {
        PartRecipeData data = new PartRecipeData();
        data.pid = pid;
        data.icon = icon;
        data.num1 = num1;
        data.num2 = num2;
        data.num3 = num2;
        data.name = name;
        data.partName = partName;
        return data;
    }

}
