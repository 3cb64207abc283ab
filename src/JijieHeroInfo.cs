/// <summary>
/// Hero summary with id, pinzhi, star and level, used by JijieDetailInfo.
/// </summary>
public class JijieHeroInfo
{
	public int id;

	public int pinzhi;

	public int star;

	public int lv;
}
