/*
 * Protobuf-net message contract carrying a repeated list of long ids under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="CS_GetLastContactList")]
	[System.Serializable]
	public class CS_GetLastContactList : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// The list is unpacked, so ids {5, 7} are written as 08 05 08 07, with one key byte per
		/// element.
		/// </summary>
		private readonly List<long> _ids = new List<long>();
		[global::ProtoBuf.ProtoMember(1, Name="ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<long> ids
			{
			get { return _ids; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
