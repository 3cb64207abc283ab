/// <summary>
/// Task id, type, status and count.
/// </summary>
public class TaskInfo
{
	public int id;

	public int type;

	public int status;

	public int count;
}
