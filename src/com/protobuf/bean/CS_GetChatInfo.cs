/*
 * Protobuf-net message contract with three required fields, time, type and groupId, under tags 1
 * to 3. Required members are written on every serialization, even when they are zero.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_GetChatInfo")]
	[System.Serializable]
	public class CS_GetChatInfo : IExtensible
	{
		private long _time;
		private int _type;
		private long _groupId;
		private IExtension extensionObject;

		public CS_GetChatInfo()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// TwosComplement means a plain varint: a time of 300 takes two bytes (0xAC 0x02), while
		/// any negative long takes the full ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time
			{
			get { return _time; }
			set { _time = value; }
			}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long groupId
			{
			get { return _groupId; }
			set { _groupId = value; }
			}
	}
	
}
