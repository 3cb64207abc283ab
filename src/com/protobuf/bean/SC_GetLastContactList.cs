/*
 * Protobuf-net message contract whose only content is a repeated list of LastContactInfo messages
 * under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{

	
	[global::ProtoBuf.ProtoContract(Name="SC_GetLastContactList")]
	[System.Serializable]
	public class SC_GetLastContactList : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Each entry is written length-prefixed with its own tag key, and entries read from the
		/// wire are appended.
		/// </summary>
		private readonly List<LastContactInfo> _info = new List<LastContactInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<LastContactInfo> info
			{
			get { return _info; }
			}
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
