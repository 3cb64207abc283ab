/*
 * One page of a given type, holding guild rows, role rows and the next refresh time.
 */
using System.Collections.Generic;

public class Paihangbang
{
	public int page;

	public int type;

	public List<PaihangbangGuild> ginfo;

	public List<PaihangbangRole> rinfo;

	public long nextRefreshTime;
}
