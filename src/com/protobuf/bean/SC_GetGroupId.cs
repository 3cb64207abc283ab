/*
 * Protobuf-net message contract with two required longs, roleId (tag 1) and groupId (tag 2).
 * CS_GetGroupId also has roleId at tag 1.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="SC_GetGroupId")]
	[System.Serializable]
	public class SC_GetGroupId : IExtensible
	{
		private long _roleId;
		private long _groupId;
		private IExtension extensionObject;

		public SC_GetGroupId()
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
		/// Under TwosComplement, a negative groupId takes ten varint bytes, while zero takes one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long groupId
			{
			get { return _groupId; }
			set { _groupId = value; }
			}
	}
	
}
