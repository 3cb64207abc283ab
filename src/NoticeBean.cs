/*
 * Timed notice with begin and end times, code, parameter strings, lastplayTime and space.
 */
using System.Collections.Generic;

public class NoticeBean
{
	public long id;

	public long endTime;

	public long beginTime;

	public List<string> param;

	public int code;

	public long lastplayTime;

	public int space;
}
