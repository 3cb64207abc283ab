/*
 * Protobuf-net message contract describing one contact entry with twelve fields. Nine are required
 * (roleId, name, icon, lastTime, content, status, vipLevel, groupId, type) and three are optional
 * (guildName, info, jijieInfo). It appears as a repeated element of SC_GetLastContactList and as
 * the optional info of SC_GetPubContact. Optional members are skipped on write when they equal
 * their defaults, so a reader sees the initializer value when a field is absent.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="LastContactInfo")]
	[System.Serializable]
	public class LastContactInfo : IExtensible
	{
		private long _roleId;
		private string _name;
		private int _icon;
		/// <summary>
		/// Starts as an empty string, matching DefaultValue(""). An empty guildName is not written,
		/// and a missing one reads back as empty, not null.
		/// </summary>
		private string _guildName = string.Empty;
		private long _lastTime;
		private string _content;
		private int _status;
		private int _vipLevel;
		private long _groupId;
		/// <summary>
		/// Nested messages start as null and are omitted while null, so readers must check info and
		/// jijieInfo before use.
		/// </summary>
		private DuifangInfo _info = null;
		private JijieChatInfo _jijieInfo = null;
		private int _type;
		private IExtension extensionObject;

		public LastContactInfo()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long roleId
			{
			get { return _roleId; }
			set { _roleId = value; }
			}

		/// <summary>
		/// name has no initializer, so it stays null until it is set or read from the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
			{
			get { return _name; }
			set { _name = value; }
			}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int icon
			{
			get { return _icon; }
			set { _icon = value; }
			}

		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="guildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string guildName
			{
			get { return _guildName; }
			set { _guildName = value; }
			}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long lastTime
			{
			get { return _lastTime; }
			set { _lastTime = value; }
			}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string content
			{
			get { return _content; }
			set { _content = value; }
			}

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
			{
			get { return _status; }
			set { _status = value; }
			}

		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int vipLevel
			{
			get { return _vipLevel; }
			set { _vipLevel = value; }
			}

		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long groupId
			{
			get { return _groupId; }
			set { _groupId = value; }
			}

		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public DuifangInfo info
			{
			get { return _info; }
			set { _info = value; }
			}

		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="jijieInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public JijieChatInfo jijieInfo
			{
			get { return _jijieInfo; }
			set { _jijieInfo = value; }
			}

		/// <summary>
		/// At tag 12, type still gets a one-byte key (12 &lt;&lt; 3 = 0x60); tags above 15 would
		/// need two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}
	}
	
}
