using UnityEngine;
/// <summary>
/// 地图数据
/// </summary>
public class MapData
{
    public int x;//点击的x的大小
    public int y;//点击的y的大小
    public int icon;//流放之地的文本id
    public int type;//类型
    public string name;//名称
}
