/*
 * Protobuf-net message contract pairing a required int type (tag 1) with a repeated list of long
 * groupId values (tag 2). SC_SetRead holds the list at tag 2 and the type as optional tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="CS_SetRead")]
	[System.Serializable]
	public class CS_SetRead : IExtensible
	{
		private int _type;
		private IExtension extensionObject;
		/// <summary>
		/// An empty list sends nothing for tag 2.
		/// </summary>
		private readonly List<long> _groupId = new List<long>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}

		[global::ProtoBuf.ProtoMember(2, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<long> groupId
			{
			get { return _groupId; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
