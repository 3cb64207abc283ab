/*
 * Protobuf-net message contract with required isLandId and tempId (tags 1 and 2) and optional
 * itemId and count (tags 3 and 4). The optional pair defaults to 0. A zero value is left off the
 * wire, and a reader that finds the field absent keeps the 0 from the initializer, so zero and
 * absent look the same.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="CS_JiasuFangyuBuilding")]
	[System.Serializable]
	public class CS_JiasuFangyuBuilding : IExtensible
	{
		private long _isLandId;
		private int _tempId;
		/// <summary>
		/// The initializer matches the DefaultValue of 0, so an unset field and an omitted one
		/// agree.
		/// </summary>
		private int _itemId = default(int);
		private int _count = default(int);
		private IExtension extensionObject;

		public CS_JiasuFangyuBuilding()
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

		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
			{
			get { return _itemId; }
			set { _itemId = value; }
			}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
			{
			get { return _count; }
			set { _count = value; }
			}
	}
	
}
