/*
 * Defines protobuf-net message contracts for mail and fight reports. The types are a new-mail
 * broadcast, a mail summary, a fight report summary, a full fight report, a full mail, and the two
 * entry types the full mail nests. MailInfo holds lists of AttchInfo and ChuanzhangInfo.
 * SimpleFightReportInfo and FightReportInfo are also the payloads of the fight report request and
 * response messages. Each property is bound to a fixed tag number, and the tag, not the C# name,
 * is what reaches the wire. Renumbering a tag breaks decoding against any peer built from the old
 * numbers.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace com.protobuf.bean
{
        /// <summary>
        /// New-mail broadcast. It overlaps MailSimpleInfo, but the tags differ: sendTime is tag 2
        /// here and 3 there, and type is tag 3 here and 2 there. Bytes of one therefore do not
        /// decode correctly as the other.
        /// </summary>
        [ProtoContract(Name = "SC_NewMail_Broadcast")]
	[Serializable]
	public class SC_NewMail_Broadcast: IExtensible
	{
		
		/// <summary>
		/// protobuf-net builds instances through this parameterless constructor when it decodes, so
		/// field initializers such as the readonly lists run before any field is read.
		/// </summary>
		public SC_NewMail_Broadcast() {}
		
		private long _mailId;
		/// <summary>
		/// IsRequired = true writes the value even when it is 0, so 0 is sent explicitly.
		/// TwosComplement is a plain varint: 1 takes one byte, but -1 as a long takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "mailId", DataFormat = DataFormat.TwosComplement)]
		public long mailId
		{
			get { return _mailId; }
			set { _mailId = value; }
		}

		private long _sendTime;
		[ProtoMember(2, IsRequired = true, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		private int _type;
		[ProtoMember(3, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private long _canGainTime;
		[ProtoMember(4, IsRequired = true, Name = "canGainTime", DataFormat = DataFormat.TwosComplement)]
		public long canGainTime
		{
			get { return _canGainTime; }
			set { _canGainTime = value; }
		}

		/// <summary>
		/// The list is created once and never replaced, so it is never null. protobuf-net fills it
		/// by adding to what the getter returns, which means decoding into an instance that already
		/// holds entries appends to them. An empty list writes nothing for tag 5.
		/// </summary>
		private readonly List<string> _param = new List<string>();
		[ProtoMember(5, Name = "param", DataFormat = DataFormat.Default)]
		public List<string> param
		{
			get { return _param; }
		}

		private int _subType;
		[ProtoMember(6, IsRequired = true, Name = "subType", DataFormat = DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}

		private int _attch;
		[ProtoMember(7, IsRequired = true, Name = "attch", DataFormat = DataFormat.TwosComplement)]
		public int attch
		{
			get { return _attch; }
			set { _attch = value; }
		}

		/// <summary>
		/// Holds fields with tags this contract does not know, so a decode followed by an encode
		/// passes them through. GetExtensionObject creates the holder only when createIfMissing is
		/// true; otherwise it can return null.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Mail summary. It has status where the broadcast has canGainTime, and sendTime and type sit
	/// at swapped tags relative to the broadcast.
	/// </summary>
	[ProtoContract(Name = "MailSimpleInfo")]
	[Serializable]
	public class MailSimpleInfo: IExtensible
	{
		
		public MailSimpleInfo() {}
		
		private long _mailId;
		[ProtoMember(1, IsRequired = true, Name = "mailId", DataFormat = DataFormat.TwosComplement)]
		public long mailId
		{
			get { return _mailId; }
			set { _mailId = value; }
		}

		private int _type;
		[ProtoMember(2, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private long _sendTime;
		[ProtoMember(3, IsRequired = true, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		private int _status;
		[ProtoMember(4, IsRequired = true, Name = "status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}

		private readonly List<string> _param = new List<string>();
		[ProtoMember(5, Name = "param", DataFormat = DataFormat.Default)]
		public List<string> param
		{
			get { return _param; }
		}

		private int _subType;
		[ProtoMember(6, IsRequired = true, Name = "subType", DataFormat = DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}

		private int _attch;
		[ProtoMember(7, IsRequired = true, Name = "attch", DataFormat = DataFormat.TwosComplement)]
		public int attch
		{
			get { return _attch; }
			set { _attch = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Fight report summary, used as the entries of SC_GetFightReportList. Here param is tag 6 and
	/// subType is tag 5, the reverse of the mail messages' order.
	/// </summary>
	[ProtoContract(Name = "SimpleFightReportInfo")]
	[Serializable]
	public class SimpleFightReportInfo: IExtensible
	{
		
		public SimpleFightReportInfo() {}
		
		private long _reportId;
		[ProtoMember(1, IsRequired = true, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public long reportId
		{
			get { return _reportId; }
			set { _reportId = value; }
		}

		private long _sendTime;
		[ProtoMember(2, IsRequired = true, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		private int _status;
		[ProtoMember(3, IsRequired = true, Name = "status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}

		private int _type;
		[ProtoMember(4, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private int _subType;
		[ProtoMember(5, IsRequired = true, Name = "subType", DataFormat = DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}

		private readonly List<string> _param = new List<string>();
		[ProtoMember(6, Name = "param", DataFormat = DataFormat.Default)]
		public List<string> param
		{
			get { return _param; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Full fight report: an id plus one string of content.
	/// </summary>
	[ProtoContract(Name = "FightReportInfo")]
	[Serializable]
	public class FightReportInfo: IExtensible
	{
		
		public FightReportInfo() {}
		
		private long _reportId;
		[ProtoMember(1, IsRequired = true, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public long reportId
		{
			get { return _reportId; }
			set { _reportId = value; }
		}

		/// <summary>
		/// Has no initializer, unlike SC_getFightReportFile.content, so it stays null on a new
		/// instance until it is set or decoded.
		/// </summary>
		private string _content;
		[ProtoMember(2, IsRequired = true, Name = "content", DataFormat = DataFormat.Default)]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Full mail. Besides mailId, status and sendTime it carries five nested-message lists and a
	/// string list, all repeated and never null.
	/// </summary>
	[ProtoContract(Name = "MailInfo")]
	[Serializable]
	public class MailInfo: IExtensible
	{
		
		public MailInfo() {}
		
		private long _mailId;
		[ProtoMember(1, IsRequired = true, Name = "mailId", DataFormat = DataFormat.TwosComplement)]
		public long mailId
		{
			get { return _mailId; }
			set { _mailId = value; }
		}

		private int _status;
		[ProtoMember(2, IsRequired = true, Name = "status", DataFormat = DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}

		private long _sendTime;
		[ProtoMember(3, IsRequired = true, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		/// <summary>
		/// items, goods, feichuan and resource all hold AttchInfo and differ only by tag (4 to 7).
		/// An entry's group is known only from which list it was decoded into.
		/// </summary>
		private readonly List<AttchInfo> _items = new List<AttchInfo>();
		[ProtoMember(4, Name = "items", DataFormat = DataFormat.Default)]
		public List<AttchInfo> items
		{
			get { return _items; }
		}

		private readonly List<AttchInfo> _goods = new List<AttchInfo>();
		[ProtoMember(5, Name = "goods", DataFormat = DataFormat.Default)]
		public List<AttchInfo> goods
		{
			get { return _goods; }
		}

		private readonly List<AttchInfo> _feichuan = new List<AttchInfo>();
		[ProtoMember(6, Name = "feichuan", DataFormat = DataFormat.Default)]
		public List<AttchInfo> feichuan
		{
			get { return _feichuan; }
		}

		private readonly List<AttchInfo> _resource = new List<AttchInfo>();
		[ProtoMember(7, Name = "resource", DataFormat = DataFormat.Default)]
		public List<AttchInfo> resource
		{
			get { return _resource; }
		}

		/// <summary>
		/// heros uses ChuanzhangInfo, which adds a third field to the templateId and count pair.
		/// </summary>
		private readonly List<ChuanzhangInfo> _heros = new List<ChuanzhangInfo>();
		[ProtoMember(8, Name = "heros", DataFormat = DataFormat.Default)]
		public List<ChuanzhangInfo> heros
		{
			get { return _heros; }
		}

		/// <summary>
		/// param is tag 9 here, not 5 as in the summary messages.
		/// </summary>
		private readonly List<string> _param = new List<string>();
		[ProtoMember(9, Name = "param", DataFormat = DataFormat.Default)]
		public List<string> param
		{
			get { return _param; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// A templateId and count pair. Both are required, so zeros are still written.
	/// </summary>
	[ProtoContract(Name = "AttchInfo")]
	[Serializable]
	public class AttchInfo: IExtensible
	{
		
		public AttchInfo() {}
		
		private int _templateId;
		[ProtoMember(1, IsRequired = true, Name = "templateId", DataFormat = DataFormat.TwosComplement)]
		public int templateId
		{
			get { return _templateId; }
			set { _templateId = value; }
		}

		private int _count;
		[ProtoMember(2, IsRequired = true, Name = "count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Tags 1 and 2 have the same names and types as AttchInfo, and tag 3 carries pinzhi.
	/// </summary>
	[ProtoContract(Name = "ChuanzhangInfo")]
	[Serializable]
	public class ChuanzhangInfo: IExtensible
	{
		
		public ChuanzhangInfo() {}
		
		private int _templateId;
		[ProtoMember(1, IsRequired = true, Name = "templateId", DataFormat = DataFormat.TwosComplement)]
		public int templateId
		{
			get { return _templateId; }
			set { _templateId = value; }
		}

		private int _count;
		[ProtoMember(2, IsRequired = true, Name = "count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private int _pinzhi;
		[ProtoMember(3, IsRequired = true, Name = "pinzhi", DataFormat = DataFormat.TwosComplement)]
		public int pinzhi
		{
			get { return _pinzhi; }
			set { _pinzhi = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
