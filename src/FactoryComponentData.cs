using System.Collections.Generic;

/// <summary>
/// 零件数据结构
/// </summary>
public class FactoryComponentData
{
    /// <summary>
    /// Parallel lists: index i in name, pid, icon and time describes the same sub-part.
    /// </summary>
    public List<string> name = new List<string>();  //名字
    public List<int> pid = new List<int>();         //图片id
    public List<int> icon = new List<int>();        //图标
    public List<int> time = new List<int>();        //时间
}
