/*
 * Protobuf-net message contract with five required varint fields: int tmpId (tag 1), long endTime
 * (2), long count (3), long beginTime (4) and int guildHelp (5). Because every field is required,
 * each is written on every serialization, even when it is zero. Members are written in tag order,
 * so the order of declaration does not change the bytes.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
	[global::ProtoBuf.ProtoContract(Name="FangyuBuildingUnit")]
	[System.Serializable]
	public class FangyuBuildingUnit : IExtensible
	{
		private int _tmpId;
		private long _endTime;
		private long _count;
		private long _beginTime;
		private int _guildHelp;
		private IExtension extensionObject;

		public FangyuBuildingUnit()
			{
			}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="tmpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tmpId
			{
			get { return _tmpId; }
			set { _tmpId = value; }
			}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long endTime
			{
			get { return _endTime; }
			set { _endTime = value; }
			}

		/// <summary>
		/// Unlike count in CS_JiasuFangyuBuilding, this count is a long, so values above
		/// int.MaxValue (2147483647) fit.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long count
			{
			get { return _count; }
			set { _count = value; }
			}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long beginTime
			{
			get { return _beginTime; }
			set { _beginTime = value; }
			}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="guildHelp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int guildHelp
			{
			get { return _guildHelp; }
			set { _guildHelp = value; }
			}
	}
	
}
