/// <summary>
/// One movement line on the map, with depart and arrive coordinates, timing, speed, team and island
/// ids, action and type codes, and attacker and defender ids.
/// </summary>
public class LineInfo
{
	public int departX;

	public int departY;

	public int arriveX;

	public int arriveY;

	public long time;

	public long teamId;

	public int speed;

	public long seconds;

	public int action;

	public int jijieType;

	public long islandid;

	public int cnt;

	public long atkerId;

	public long definerId;

	public int chuzhengType;
}
