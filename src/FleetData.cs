using UnityEngine;

/// <summary>
/// 舰队数据
/// </summary>
public class FleetData
{
	/// <summary>
	/// 舰队id
	/// </summary>
	public long id;
	
	/// <summary>
	/// 首领头像
	/// </summary>
	public int icon;
	
	/// <summary>
	/// 舰队名称
	/// </summary>
	public string name;
	
	/// <summary>
	/// 舰队数量
	/// </summary>
	public int num;
	
	/// <summary>
	/// 舰队状态
	/// </summary>
	public int state;
	
	/// <summary>
	/// 舰队任务类型
	/// </summary>
	public int taskType;
	
	/// <summary>
	/// 舰队时间
	/// </summary>
	public long time;
	
	/// <summary>
	/// 舰队位置
	/// </summary>
	public Vector2 pos;
	
	/// <summary>
	/// 是否已选择
	/// </summary>
	public bool isChoose;
	
	/// <summary>
	/// 舰队空间
	/// </summary>
	public int spaceAll;
	
	/// <summary>
	/// Factory that copies each argument into a new instance unchanged. No value is checked, so a
	/// null name, a negative num or a zero spaceAll is stored exactly as given.
	/// </summary>
	public static FleetData CreateData(long id, int icon, string name, int num, int state, int taskType, long time, Vector2 pos, bool isChoose, int spaceAll)
	{
		FleetData data = new FleetData ();
		data.id = id;
		data.icon = icon;
		data.name = name;
		data.num = num;
		data.state = state;
		data.taskType = taskType;
		data.time = time;
		data.pos = pos;
		data.isChoose = isChoose;
		data.spaceAll = spaceAll;
		return data;
	}
	
}
