/*
 * Defines a protobuf-net message contract for a single friend entry with ten numbered fields.
 * Required fields are written on every serialization. The optional guildName, guildId and beizhu
 * carry DefaultValue, so protobuf-net leaves them out while they hold that default, and a reader
 * that does not find them sees the default.
 */
using ProtoBuf;
using System.ComponentModel;

namespace com.protobuf.bean
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"FriendInfo")]
	public class FriendInfo : IExtensible
	{
		public FriendInfo() {}
        /// <summary>
        /// Starting the backing strings at string.Empty makes guildName and beizhu read as ""
        /// rather than null when a message omits them, which matches their DefaultValue of "".
        /// </summary>
        private string _guildName = string.Empty;
		private string _beizhu = string.Empty;

        /// <summary>
        /// Field numbers, not property names, identify values on the wire, so changing a number
        /// breaks exchange with peers that still use the old one. TwosComplement writes a plain
        /// varint, so a negative roleId takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long roleId { get; set; }

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name { get; set; }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guildName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string guildName
        {
            get { return _guildName; }
            set { _guildName = value; }
        }

        [DefaultValue(default(long))]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guildId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long guildId { get; set; }

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"vipLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int vipLevel { get; set; }

        [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"star", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int star { get; set; }

        [DefaultValue("")]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"beizhu", DataFormat = ProtoBuf.DataFormat.Default)]
        public string beizhu
        {
            get { return _beizhu; }
            set { _beizhu = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"countryId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int countryId { get; set; }

        [ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"fightScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long fightScore { get; set; }

        [ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"icon", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int icon { get; set; }
        /// <summary>
        /// Holds fields that this class does not declare, so they are kept when a message is read
        /// and written again.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
