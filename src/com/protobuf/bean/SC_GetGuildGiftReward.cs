/*
 * Contracts for claiming and deleting guild gift rewards and for broadcasting one gift's new
 * state, serialized by protobuf-net. Single-item requests name a gift by a required int index at
 * field 1. Their replies return a required errorCode and an optional index with a default of 0, so
 * an index of 0 is left off the wire and reads back as 0 whether or not it was sent. The
 * delete-all request has no fields, and its reply returns a list of GuildGiftInfo records.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.protobuf.bean
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_GetGuildGiftReward")]
	public class CS_GetGuildGiftReward : IExtensible
	{

		public CS_GetGuildGiftReward() {}

        /// <summary>
        /// index is required, so an index of 0 is still sent.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_GetGuildGiftReward")]
	public class SC_GetGuildGiftReward : IExtensible
	{

		public SC_GetGuildGiftReward() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// This field is optional with a default of 0, so a reply may carry only errorCode. A
        /// reader then sees index 0 whether the field was sent as 0 or left out.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_GuildGift_Broadcast")]
	public class SC_GuildGift_Broadcast : IExtensible
	{
        public SC_GuildGift_Broadcast() {}

        /// <summary>
        /// The broadcast wraps one nested GuildGiftInfo under field 1, the same record type the
        /// list replies hold.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildGiftInfo info { get; set; }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_DelGuildGift_Reward_Single")]
	public class CS_DelGuildGift_Reward_Single : IExtensible
	{
        public CS_DelGuildGift_Reward_Single() {}

        /// <summary>
        /// The index is required, so this request always names one entry.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_DelGuildGift_Reward_Single")]
	public class SC_DelGuildGift_Reward_Single : IExtensible
	{

		public SC_DelGuildGift_Reward_Single() {}

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int errorCode { get; set; }

        /// <summary>
        /// As in the claim reply, index is optional with a default of 0, so an omitted index and an
        /// index of 0 decode the same way.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index { get; set; }
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CS_DelGuildGift_Reward_All")]
	public class CS_DelGuildGift_Reward_All : IExtensible
	{
	    /// <summary>
	    /// The type has no fields. With no extension data it encodes to zero bytes, so the outer
	    /// framing alone identifies it.
	    /// </summary>
	    public CS_DelGuildGift_Reward_All() {}

	    private IExtension extensionObject;

	    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
	    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SC_DelGuildGift_Reward_All")]
	public class SC_DelGuildGift_Reward_All : IExtensible
	{
		public SC_DelGuildGift_Reward_All() {}
		
        /// <summary>
        /// The list is readonly and exposed only through a getter. protobuf-net adds decoded
        /// entries to this instance, so info is empty, not null, when none arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GuildGiftInfo> _info = new global::System.Collections.Generic.List<GuildGiftInfo>();
        [ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildGiftInfo> info
        {
            get { return _info; }
        }
  
		/// <summary>
		/// Holds unrecognized fields so they are kept when the message is read and written again.
		/// The storage is created only when GetExtensionObject is called with createIfMissing set
		/// to true.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
