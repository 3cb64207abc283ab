/*
 * One mail with type, send time, status, parameter strings and attch; hasChange starts true.
 */
using System.Collections.Generic;

public class MailInfo
{
	public long id;

	public int type;

	public long sendTime;

	public int status;

	public List<string> param;

	public int attch;

	public bool hasChange = true;
}
