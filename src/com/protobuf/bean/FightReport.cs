/*
 * Request and response contracts for fight reports: fetching summaries, opening one report,
 * marking reports read, deleting them, and fetching a report file. There is also a broadcast
 * announcing a new report. Each CS_ message has an SC_ message of the same name. Every SC_ reply
 * except the summary list puts an int errorCode at tag 1. The replies reuse SimpleFightReportInfo
 * and FightReportInfo from the mail contracts, so changing those types changes these messages too.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace com.protobuf.bean
{
        /// <summary>
        /// Takes a list of ids rather than a single one. The list is never null, and an empty one
        /// produces a message with no fields.
        /// </summary>
        [ProtoContract(Name = "CS_GetFightReportList")]
	[Serializable]
	public class CS_GetFightReportList: IExtensible
	{
		
		public CS_GetFightReportList() {}
		
		private readonly List<long> _reportId = new List<long>();
		/// <summary>
		/// The list is not marked IsPacked, so each id is written as its own tag-1 varint. Three
		/// ids cost three tag bytes plus three varints.
		/// </summary>
		[ProtoMember(1, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public List<long> reportId
		{
			get { return _reportId; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// The reply holds summaries only. Full content comes through CS_OpenFightReport for one id at
	/// a time.
	/// </summary>
	[ProtoContract(Name = "SC_GetFightReportList")]
	[Serializable]
	public class SC_GetFightReportList: IExtensible
	{
		
		public SC_GetFightReportList() {}
		
		private readonly List<SimpleFightReportInfo> _info = new List<SimpleFightReportInfo>();
		[ProtoMember(1, Name = "info", DataFormat = DataFormat.Default)]
		public List<SimpleFightReportInfo> info
		{
			get { return _info; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Names a single report by a required id.
	/// </summary>
	[ProtoContract(Name = "CS_OpenFightReport")]
	[Serializable]
	public class CS_OpenFightReport: IExtensible
	{
		
		public CS_OpenFightReport() {}
		
		private long _reportId;
		[ProtoMember(1, IsRequired = true, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public long reportId
		{
			get { return _reportId; }
			set { _reportId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// The reply has a required errorCode and an optional full report.
	/// </summary>
	[ProtoContract(Name = "SC_OpenFightReport")]
	[Serializable]
	public class SC_OpenFightReport: IExtensible
	{
		
		public SC_OpenFightReport() {}
		
		private int _errorCode;
		[ProtoMember(1, IsRequired = true, Name = "errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		/// <summary>
		/// Starts null. With IsRequired false and a null default, a null report leaves tag 2 out of
		/// the message, and the receiver's copy stays null. Code that reads reportInfo must handle
		/// null.
		/// </summary>
		private FightReportInfo _reportInfo = default(FightReportInfo);
		[ProtoMember(2, IsRequired = false, Name = "reportInfo", DataFormat = DataFormat.Default)]
		[DefaultValue(default(FightReportInfo))]
		public FightReportInfo reportInfo
		{
			get { return _reportInfo; }
			set { _reportInfo = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Takes the same repeated-id shape as the list request.
	/// </summary>
	[ProtoContract(Name = "CS_SetFightReportRead")]
	[Serializable]
	public class CS_SetFightReportRead: IExtensible
	{
		
		public CS_SetFightReportRead() {}
		
		private readonly List<long> _reportId = new List<long>();
		[ProtoMember(1, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public List<long> reportId
		{
			get { return _reportId; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	[ProtoContract(Name = "SC_SetFightReportRead")]
	[Serializable]
	public class SC_SetFightReportRead: IExtensible
	{
		
		public SC_SetFightReportRead() {}
		
		private int _errorCode;
		[ProtoMember(1, IsRequired = true, Name = "errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		/// <summary>
		/// The reply returns full FightReportInfo objects rather than ids. This list is empty, not
		/// null, when the message carries none.
		/// </summary>
		private readonly List<FightReportInfo> _infos = new List<FightReportInfo>();
		[ProtoMember(2, Name = "infos", DataFormat = DataFormat.Default)]
		public List<FightReportInfo> infos
		{
			get { return _infos; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Names the reports to delete by id.
	/// </summary>
	[ProtoContract(Name = "CS_DelFightReport")]
	[Serializable]
	public class CS_DelFightReport: IExtensible
	{
		
		public CS_DelFightReport() {}
		
		private readonly List<long> _reportId = new List<long>();
		[ProtoMember(1, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public List<long> reportId
		{
			get { return _reportId; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	[ProtoContract(Name = "SC_DelFightReport")]
	[Serializable]
	public class SC_DelFightReport: IExtensible
	{
		
		public SC_DelFightReport() {}
		
		private int _errorCode;
		[ProtoMember(1, IsRequired = true, Name = "errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		/// <summary>
		/// The reply carries a reportId list of its own, after the required errorCode.
		/// </summary>
		private readonly List<long> _reportId = new List<long>();
		[ProtoMember(2, Name = "reportId", DataFormat = DataFormat.TwosComplement)]
		public List<long> reportId
		{
			get { return _reportId; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// The file is addressed by three required longs, not by a report id alone. All three are
	/// written even when 0.
	/// </summary>
	[ProtoContract(Name = "CS_getFightReportFile")]
	[Serializable]
	public class CS_getFightReportFile: IExtensible
	{
		
		public CS_getFightReportFile() {}
		
		private long _sendTime;
		[ProtoMember(1, IsRequired = true, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		private long _sendRoleId;
		[ProtoMember(2, IsRequired = true, Name = "sendRoleId", DataFormat = DataFormat.TwosComplement)]
		public long sendRoleId
		{
			get { return _sendRoleId; }
			set { _sendRoleId = value; }
		}

		private long _id;
		[ProtoMember(3, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	[ProtoContract(Name = "SC_getFightReportFile")]
	[Serializable]
	public class SC_getFightReportFile: IExtensible
	{
		
		public SC_getFightReportFile() {}
		
		private int _errorCode;
		[ProtoMember(1, IsRequired = true, Name = "errorCode", DataFormat = DataFormat.TwosComplement)]
		public int errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		/// <summary>
		/// Starts as string.Empty and declares "" as its default. An empty string is not written,
		/// and a message without tag 2 reads back as empty, not null.
		/// </summary>
		private string _content = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = "content", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}

		/// <summary>
		/// Because 0 is the declared default and the field is optional, a 0 is omitted on the wire
		/// and an absent tag reads back as 0. A sent 0 and a missing value cannot be told apart.
		/// The same holds for sendTime below.
		/// </summary>
		private long _id = default(long);
		[DefaultValue(default(long))]
		[ProtoMember(3, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}

		private long _sendTime = default(long);
		[ProtoMember(4, IsRequired = false, Name = "sendTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// New-report broadcast. Its id property is spelled reportid, and the proto name matches that
	/// spelling. It uses tag 1 like the others, so only the name differs.
	/// </summary>
	[ProtoContract(Name = "SC_NewFightReportBroadcast")]
	[Serializable]
	public class SC_NewFightReportBroadcast: IExtensible
	{
		
		public SC_NewFightReportBroadcast() {}
		
		private long _reportid;
		[ProtoMember(1, IsRequired = true, Name = "reportid", DataFormat = DataFormat.TwosComplement)]
		public long reportid
		{
			get { return _reportid; }
			set { _reportid = value; }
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

		private int _subType;
		[ProtoMember(4, IsRequired = true, Name = "subType", DataFormat = DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}

		/// <summary>
		/// The list starts empty and is filled by appending during decode. An empty list writes
		/// nothing for tag 5.
		/// </summary>
		private readonly List<string> _param = new List<string>();
		[ProtoMember(5, Name = "param", DataFormat = DataFormat.Default)]
		public List<string> param
		{
			get { return _param; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
