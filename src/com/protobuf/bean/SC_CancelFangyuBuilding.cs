/*
 * Protobuf-net message contract with a required errorCode (tag 1) and optional isLandId and tempId
 * (tags 2 and 3), matching the values in CS_CancelFangyuBuilding. The optional pair is omitted
 * when zero, so a reader cannot tell a zero id from an absent one.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="SC_CancelFangyuBuilding")]
	[System.Serializable]
	public class SC_CancelFangyuBuilding : IExtensible
	{
		private int _errorCode;
		private long _isLandId;
		private int _tempId;
		private IExtension extensionObject;

		public SC_CancelFangyuBuilding()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Always written, so even an errorCode of 0 appears on the wire as 08 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int errorCode
			{
			get { return _errorCode; }
			set { _errorCode = value; }
			}

		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long isLandId
			{
			get { return _isLandId; }
			set { _isLandId = value; }
			}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="tempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tempId
			{
			get { return _tempId; }
			set { _tempId = value; }
			}
	}
	
}
