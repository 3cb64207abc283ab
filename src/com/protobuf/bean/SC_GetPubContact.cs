/*
 * Protobuf-net message contract holding a required int type (tag 1) and an optional nested
 * LastContactInfo (tag 2). The nested message defaults to null and is left off the wire when null.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="SC_GetPubContact")]
	[System.Serializable]
	public class SC_GetPubContact : IExtensible
	{
		private int _type;
		/// <summary>
		/// Callers must check info for null, because a message without tag 2 reads back with the
		/// initializer's null.
		/// </summary>
		private LastContactInfo _info = null;
		private IExtension extensionObject;

		public SC_GetPubContact()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}

		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public LastContactInfo info
			{
			get { return _info; }
			set { _info = value; }
			}
	}
	
}
