/*
 * One team's state, holding its ZhanjianInfo list, status, action, timing, current, departure and
 * arrival coordinates, task id, xiefang id and name, and line id.
 */
using System.Collections.Generic;

public class TeamInfo
{
	public long id;

	public string name;

	/// <summary>
	/// Has no initialiser, so it is null until assigned.
	/// </summary>
	public List<ZhanjianInfo> info;

	public int status;

	public int action;

	public long leaderId;

	public int type;

	public long endTime;

	public long startTime;

	public int x;

	public int y;

	public int arrX;

	public int arrY;

	public int departX;

	public int departY;

	public int taskID;

	public long xiefangid;

	public string xiefangName;

	public long lineid;
}
