/*
 * Protobuf-net message contract whose only content is a repeated list of long roleId values under
 * tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="CS_GetLastChatContent")]
	[System.Serializable]
	public class CS_GetLastChatContent : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// The list is readonly and getter-only, so callers fill it with Add and deserialization
		/// appends to it; an empty list writes nothing.
		/// </summary>
		private readonly List<long> _roleId = new List<long>();
		[global::ProtoBuf.ProtoMember(1, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<long> roleId
			{
			get { return _roleId; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
