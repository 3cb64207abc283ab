/*
 * Message contracts for guild building operations, serialized with protobuf-net and grouped in CS_
 * and SC_ pairs with matching names. The create, upgrade, Jiasu and cancel replies carry a
 * required errorCode at field 1. Create sends an int tmpId, while upgrade, Jiasu and cancel
 * address a building by a long id. Both the list reply and the status broadcast reuse
 * GuildBuildingInfo, so any change to that type alters both messages.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.protobuf.bean
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_CreateGuildBuilding")]
	public class CS_CreateGuildBuilding : IExtensible
	{
		public CS_CreateGuildBuilding() {}

        /// <summary>
        /// tmpId is required, so it is written even when it is 0.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tmpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int tmpId { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_CreateGuildBuilding")]
	public class SC_CreateGuildBuilding : IExtensible
	{
        public SC_CreateGuildBuilding() { }

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// endTime and id are optional with a default of 0. A writer omits them while they are 0,
        /// and a reader that finds them missing leaves them at 0, so a 0 here cannot be told apart
        /// from an absent field.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        /// <summary>
        /// tmpId is required even though the endTime and id fields before it are optional, so this
        /// reply always carries it.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"tmpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int tmpId { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_UpgradeGuildBuilding")]
	public class CS_UpgradeGuildBuilding : IExtensible
	{
        public CS_UpgradeGuildBuilding() {}

        /// <summary>
        /// The building is addressed by a long id, not by the int tmpId used in the create request.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_UpgradeGuildBuilding")]
	public class SC_UpgradeGuildBuilding : IExtensible
	{
        public SC_UpgradeGuildBuilding() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// Unlike the create reply, id is required here, while endTime stays optional with a
        /// default of 0.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        /// <summary>
        /// Because id is required, it is written even when it is 0.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_GetGuildBuildingList")]
	public class CS_GetGuildBuildingList : IExtensible
	{
        /// <summary>
        /// The type has no fields. With no extension data it serializes to zero bytes, so whatever
        /// framing carries it must identify it.
        /// </summary>
        public CS_GetGuildBuildingList() {}

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_GetGuildBuildingList")]
	public class SC_GetGuildBuildingList : IExtensible
	{
		public SC_GetGuildBuildingList() {}
		/// <summary>
		/// The list is created once and exposed only through a getter. protobuf-net adds decoded
		/// entries to this same instance, so info is never null and is empty when the reply has no
		/// entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GuildBuildingInfo> _info = new global::System.Collections.Generic.List<GuildBuildingInfo>();
        /// <summary>
        /// There is no IsRequired because this is a repeated field. Each GuildBuildingInfo is
        /// written as its own nested, length-delimited entry under field 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildBuildingInfo> info
        {
            get { return _info; }
        }
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_JiasuGuildBuilding")]
	public class CS_JiasuGuildBuilding : IExtensible
	{
        public CS_JiasuGuildBuilding() {}

        /// <summary>
        /// The request carries only the long id at field 1. The reply returns an id together with
        /// its errorCode.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_JiasuGuildBuilding")]
	public class SC_JiasuGuildBuilding : IExtensible
	{
        public SC_JiasuGuildBuilding() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_CancelGuildBuilding")]
	public class CS_CancelGuildBuilding : IExtensible
	{
        public CS_CancelGuildBuilding() { }

        /// <summary>
        /// The only member uses field number 2, and there is no field 1. The number on the wire
        /// must match the peer's definition, so it stays 2 unless both sides change together.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_CancelGuildBuilding")]
	public class SC_CancelGuildBuilding : IExtensible
	{
        public SC_CancelGuildBuilding() { }

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// id is required, so the cancel reply always includes it, even alongside a nonzero
        /// errorCode.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_GuildBuildStatus_Broadcast")]
	public class SC_GuildBuildStatus_Broadcast : IExtensible
	{
        public SC_GuildBuildStatus_Broadcast() { }

        /// <summary>
        /// info is a nested GuildBuildingInfo message under field 1 and is marked required.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildBuildingInfo info { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// This building record is shared by the list reply and the status broadcast. All five fields
	/// are required, so each one is written even when it is 0.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"GuildBuildingInfo")]
	public class GuildBuildingInfo : IExtensible
	{
        public GuildBuildingInfo() { }

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tmpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int tmpId { get; set; }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int level { get; set; }

        /// <summary>
        /// endTime is a long written as a plain varint, like the other numeric fields in this
        /// record.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int status { get; set; }
        /// <summary>
        /// Holds unrecognized fields read from the wire. GetExtensionObject creates the storage on
        /// first need only when createIfMissing is true; otherwise it returns the current value,
        /// which may be null.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
