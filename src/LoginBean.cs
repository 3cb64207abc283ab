/// <summary>
/// Login result holding an error code plus a ServerBean with ip, port and server id.
/// </summary>
public class LoginBean
{
	public int errorCode;

	public ServerBean sbean;
}
