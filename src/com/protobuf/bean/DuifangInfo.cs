/*
 * Protobuf-net message contract holding one required string name under tag 1, written as
 * length-prefixed UTF-8. LastContactInfo embeds it as optional tag 10.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="DuifangInfo")]
	[System.Serializable]
	public class DuifangInfo : IExtensible
	{
		private string _name;
		/// <summary>
		/// Keeps unknown fields read from the wire so they can be written back out.
		/// </summary>
		private IExtension extensionObject;

		public DuifangInfo()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
			{
			get { return _name; }
			set { _name = value; }
			}
	}
	
}
