/// <summary>
/// Two list-entry records with the same fields (id, name, icon, time, allSec); each CreateData
/// returns a blank instance for the caller to fill in.
/// </summary>
public class BuildListData
{
	public int id;
	public string name;
	public int icon;
	public long time;
	public int allSec;

	public static BuildListData CreateData()
	{
		return new BuildListData();
	}
}

public class ScienceListData
{
	public int id;
	public string name;
	public int icon;
	public long time;
	public int allSec;

	public static ScienceListData CreateData()
	{
		return new ScienceListData();
	}
}
