using UnityEngine;

/// <summary>
/// 运转体数据类
/// </summary>
public class TransportData
{
	/// <summary>// 运输类型 0=人；1=油；2=钢；3-- 白金；4--稀有金属；
	/// 
	/// </summary>
	public int id;
	/// <summary>
	/// 资源图标
	/// </summary>
	public int icon;
	/// <summary>
	/// 资源名物
	/// </summary>
	public string name;
	/// <summary>
	/// 资源个数
	/// </summary>
	public long maxCnt;
	/// 运转体计数
	/// NOTE maxcnt - CurCnt就是真实输出的count
	public long CurCnt;
	/// <summary>
	/// 资源体积
	/// </summary>
	public int volume;
	
	
	/// <summary>
	/// CurCnt defaults to 0 and volume to 1. Per the field note, maxCnt minus CurCnt is the count
	/// actually output.
	/// </summary>
	public static TransportData CreateData(int id, int icon, string name, long maxCnt, long CurCnt = 0, int volume = 1)
	{
		TransportData data = new TransportData ();
		data.id = id;
		data.icon = icon;
		data.name = name;
		data.maxCnt = maxCnt;
		data.CurCnt = CurCnt;
		data.volume = volume;
		return data;
	}
	
}
