/*
 * Protobuf-net message contract with required time and groupId (tags 1 and 2), an optional roleId
 * (tag 3, omitted when 0) and a repeated list of ChatInfo messages (tag 4). It shares time and
 * groupId with CS_GetChatInfo but has no type field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="SC_GetChatInfo")]
	[System.Serializable]
	public class SC_GetChatInfo : IExtensible
	{
		private long _time;
		private long _groupId;
		private long _roleId = default(long);
		private IExtension extensionObject;
		/// <summary>
		/// Each ChatInfo is written as its own length-prefixed entry under tag 4. The list is
		/// readonly, so callers use Clear and Add instead of replacing it, and deserializing into
		/// an existing instance appends.
		/// </summary>
		private readonly List<ChatInfo> _chatInfo = new List<ChatInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
			{
			get { return _time; }
			set { _time = value; }
			}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long groupId
			{
			get { return _groupId; }
			set { _groupId = value; }
			}

		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long roleId
			{
			get { return _roleId; }
			set { _roleId = value; }
			}

		[global::ProtoBuf.ProtoMember(4, Name="chatInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ChatInfo> chatInfo
			{
			get { return _chatInfo; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
