/*
 * Contracts for requesting guild gift information and returning it, serialized by protobuf-net.
 * CS_GetGuildGifInfo has no fields, and SC_GetGuildGiftInfo returns a repeated list of
 * GuildGiftInfo records. Each record has four required numeric fields, so all of them are written
 * even when they are 0.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace com.protobuf.bean
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_GetGuildGifInfo")]
	public class CS_GetGuildGifInfo : IExtensible
	{
		public CS_GetGuildGifInfo() {}
		/// <summary>
		/// With no fields and no extension data, this request encodes to zero bytes.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_GetGuildGiftInfo")]
	public class SC_GetGuildGiftInfo : IExtensible
	{
		public SC_GetGuildGiftInfo() {}
		
        /// <summary>
        /// The list is created once and never replaced. Deserialization appends decoded entries to
        /// it, so it starts empty and is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GuildGiftInfo> _info = new global::System.Collections.Generic.List<GuildGiftInfo>();
        [ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildGiftInfo> info
        {
            get { return _info; }
        }
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"GuildGiftInfo")]
	public class GuildGiftInfo : IExtensible
	{
		public GuildGiftInfo() {}

        /// <summary>
        /// itemId and rewardItemId are ints and endTime is a long. Each is written as a varint, so
        /// negative values take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemId { get; set; }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long endTime { get; set; }

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int status { get; set; }

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int rewardItemId { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
