/*
 * Protobuf-net message contract carrying one required int type under tag 1. SC_GetPubContact holds
 * a type and an optional LastContactInfo.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_GetPubContact")]
	[System.Serializable]
	public class CS_GetPubContact : IExtensible
	{
		private int _type;
		private IExtension extensionObject;

		public CS_GetPubContact()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Required, so a type of 0 is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
			{
			get { return _type; }
			set { _type = value; }
			}
	}
	
}
