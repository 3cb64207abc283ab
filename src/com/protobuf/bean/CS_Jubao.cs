/*
 * Protobuf-net message contract with one required long roleId under tag 1. SC_Jubao holds a single
 * required errorCode.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_Jubao")]
	[System.Serializable]
	public class CS_Jubao : IExtensible
	{
		private long _roleId;
		private IExtension extensionObject;

		public CS_Jubao()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Tag 1 and the varint format fix the binary layout; renaming the C# property leaves
		/// encoded data compatible.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long roleId
			{
			get { return _roleId; }
			set { _roleId = value; }
			}
	}
}
