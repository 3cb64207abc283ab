/// <summary>
/// Carries a single roleId.
/// </summary>
public class ResourcePointInfo
{
	public long roleId;
}
