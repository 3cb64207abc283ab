/*
 * Notice store holding a NoticeBean list and WorningInfo entries keyed by long id.
 */
using System.Collections.Generic;

public class SysNotice
{
	public List<NoticeBean> SyNotice = new List<NoticeBean>();

	public Dictionary<long, WorningInfo> WorNotice = new Dictionary<long, WorningInfo>();
}
