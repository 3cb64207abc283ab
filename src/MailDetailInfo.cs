/*
 * One mail with its param strings and five attachment lists; none of the lists is initialised, so
 * each is null until assigned.
 */
using System.Collections.Generic;
using com.protobuf.bean;

public class MailDetailInfo
{
	public long mailId;
	public int type;
	public int processType;
	public long sendTime;
	public int status;
	public List<string> param;
	public List<AttchInfo> items;
	public List<AttchInfo> goods;
	public List<AttchInfo> feichuan;
	public List<AttchInfo> resource;
	public List<ChuanzhangInfo> heros;
}
