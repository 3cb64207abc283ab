/*
 * Protobuf-net message contract with a required errorCode (tag 1), a repeated list of long groupId
 * values (tag 2) and an optional type (tag 3). In CS_SetRead, type is required at tag 1; here it
 * is optional at tag 3, so a type of 0 is omitted.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="SC_SetRead")]
	[System.Serializable]
	public class SC_SetRead : IExtensible
	{
		private int _errorCode;
		private int _type = default(int);
		private IExtension extensionObject;
		/// <summary>
		/// The list is readonly, so callers fill it with Add, and reads append to it.
		/// </summary>
		private readonly List<long> _groupId = new List<long>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int errorCode
			{
			get { return _errorCode; }
			set { _errorCode = value; }
			}

		[global::ProtoBuf.ProtoMember(2, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<long> groupId
			{
			get { return _groupId; }
			}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
