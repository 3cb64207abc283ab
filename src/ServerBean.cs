/// <summary>
/// Server address as ip and port, together with its server id.
/// </summary>
public class ServerBean
{
	public string ip;

	public int port;

	public int serverId;
}
