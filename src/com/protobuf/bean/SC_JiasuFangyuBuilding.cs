/*
 * Protobuf-net message contract with a required errorCode (tag 1) and optional islandId, tempId
 * and endTime (tags 2 to 4), each defaulting to 0. Optional fields equal to 0 are omitted on
 * write, and the initializers restore 0 when a field is absent, so zero and missing read the same.
 * Its member name is islandId, while CS_JiasuFangyuBuilding uses isLandId; binary encoding goes by
 * tag number, not name.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="SC_JiasuFangyuBuilding")]
	[System.Serializable]
	public class SC_JiasuFangyuBuilding : IExtensible
	{
		/// <summary>
		/// errorCode is required despite the initializer, so it is written even when it is 0.
		/// </summary>
		private int _errorCode = default(int);
		private long _islandId;
		private int _tempId = default(int);
		private long _endTime = default(long);
		private IExtension extensionObject;

		public SC_JiasuFangyuBuilding()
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

		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="islandId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long islandId
			{
			get { return _islandId; }
			set { _islandId = value; }
			}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="tempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tempId
			{
			get { return _tempId; }
			set { _tempId = value; }
			}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long endTime
			{
			get { return _endTime; }
			set { _endTime = value; }
			}
	}
	
}
