/*
 * Protobuf-net message contract with one required int errorCode under tag 1.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="SC_Jubao")]
	[System.Serializable]
	public class SC_Jubao : IExtensible
	{
		private int _errorCode;
		/// <summary>
		/// Keeps unknown fields read from the wire.
		/// </summary>
		private IExtension extensionObject;

		public SC_Jubao()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int errorCode
			{
			get { return _errorCode; }
			set { _errorCode = value; }
			}
	}
	
}
