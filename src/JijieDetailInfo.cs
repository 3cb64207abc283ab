/*
 * Detail payload referenced by JijieInfo.info. It holds position and unit capacity with curUnits
 * against maxUnits, speedAdd, attacker and defender sides, a hero, the team list and the
 * defender's general icons.
 */
using System.Collections.Generic;

public class JijieDetailInfo
{
	public int maxPos;

	public int speedAdd;

	public int curUnits;

	public int maxUnits;

	public JijieFigterInfo atkerInfo;

	public JijieFigterInfo definerInfo;

	public JijieHeroInfo heroInfo;

	public List<JijieTeamInfo> teamInfo;

	public JijieGeneralInfo definerGeInfo;
}
