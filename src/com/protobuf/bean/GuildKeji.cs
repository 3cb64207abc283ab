/*
 * Message contracts for guild Keji operations, in CS_ and SC_ pairs serialized by protobuf-net.
 * Requests send either an int tmpId or a long id. Replies return a required errorCode with an
 * optional endTime and id, both defaulting to 0. The create reply also returns tmpId, but as an
 * optional field, so a tmpId of 0 is not written and reads back as 0. The list reply holds a
 * getter-only collection of GuildKejiInfo entries.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.protobuf.bean
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_CreateGuildKeji")]
	public class CS_CreateGuildKeji : IExtensible
	{
        public CS_CreateGuildKeji() { }

        /// <summary>
        /// tmpId is required, so a value of 0 is still written.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tmpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int tmpId { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_CreateGuildKeji")]
	public class SC_CreateGuildKeji : IExtensible
	{

        public SC_CreateGuildKeji() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        /// <summary>
        /// This field is optional with a default of 0, so a reader cannot tell a tmpId of 0 from a
        /// reply that left the field out.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"tmpId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int tmpId { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_UpgradeGuildKeji")]
	public class CS_UpgradeGuildKeji : IExtensible
	{
        public CS_UpgradeGuildKeji() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_UpgradeGuildKeji")]
	public class SC_UpgradeGuildKeji : IExtensible
	{

        public SC_UpgradeGuildKeji() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// endTime and id are both optional with a default of 0, so a reply may carry only
        /// errorCode. A reader then sees 0 for both.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_Get_GuildKejiList")]
	public class CS_Get_GuildKejiList : IExtensible
	{
        /// <summary>
        /// The type has no fields. With no extension data it encodes to zero bytes, so the outer
        /// framing alone identifies it.
        /// </summary>
        public CS_Get_GuildKejiList() {}

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_Get_GuildKejiList")]
	public class SC_Get_GuildKejiList : IExtensible
	{
		public SC_Get_GuildKejiList() {}
		/// <summary>
		/// The list is readonly and created once. Deserialization appends to this instance, so info
		/// starts empty and is never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GuildKejiInfo> _info = new global::System.Collections.Generic.List<GuildKejiInfo>();
        /// <summary>
        /// This is a repeated field with no IsRequired. Each GuildKejiInfo entry is written as a
        /// separate nested message under field 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildKejiInfo> info
        {
            get { return _info; }
        }

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_JiasuGuildKeji")]
	public class CS_JiasuGuildKeji : IExtensible
	{
        public CS_JiasuGuildKeji() {}

        /// <summary>
        /// The long id at field 1 is required, so every request names exactly one item.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
