/*
 * Protobuf-net message contract carrying two required values, isLandId (tag 1, long) and tempId
 * (tag 2, int). SC_CancelFangyuBuilding returns the same pair under tags 2 and 3, next to an
 * errorCode.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_CancelFangyuBuilding")]
	[System.Serializable]
	public class CS_CancelFangyuBuilding : IExtensible
	{
		private long _isLandId;
		private int _tempId;
		/// <summary>
		/// Holds unknown fields read from the wire, so they survive re-serialization.
		/// </summary>
		private IExtension extensionObject;

		public CS_CancelFangyuBuilding()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="isLandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long isLandId
			{
			get { return _isLandId; }
			set { _isLandId = value; }
			}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="tempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tempId
			{
			get { return _tempId; }
			set { _tempId = value; }
			}
	}
	
}
