/*
 * Protobuf-net message describing another role: roleId, name, icon, vipLevel, countryId,
 * zhandouli, guildId and gongxun are required, while guildName and a nested OtherHeroInfo are
 * optional. Required members are always written; optional ones are left out when they equal their
 * DefaultValue, and on read an absent optional keeps its field initializer. Tags 1 to 10 fix the
 * wire layout, so they must not be renumbered.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"OtherRoleInfo")]
    public class OtherRoleInfo : IExtensible
    {
        private long _roleId;

        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private string _name;

        /// <summary>
        /// A required string is written as length-prefixed UTF-8; an empty name still produces its
        /// tag and a zero length.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _icon;

        [ProtoMember(3, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Initialized to string.Empty to match DefaultValue(""), so a message without tag 4 reads
        /// back as an empty guildName, and an empty guildName is not sent.
        /// </summary>
        private string _guildName = string.Empty;

        [global::System.ComponentModel.DefaultValue(""), ProtoMember(4, IsRequired = false, Name = @"guildName", DataFormat = DataFormat.Default)]
        public string guildName
        {
            get { return _guildName; }
            set { _guildName = value; }
        }

        private int _vipLevel;

        [ProtoMember(5, IsRequired = true, Name = @"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        private int _countryId;

        [ProtoMember(6, IsRequired = true, Name = @"countryId", DataFormat = DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        private int _zhandouli;

        [ProtoMember(7, IsRequired = true, Name = @"zhandouli", DataFormat = DataFormat.TwosComplement)]
        public int zhandouli
        {
            get { return _zhandouli; }
            set { _zhandouli = value; }
        }

        private long _guildId;

        [ProtoMember(8, IsRequired = true, Name = @"guildId", DataFormat = DataFormat.TwosComplement)]
        public long guildId
        {
            get { return _guildId; }
            set { _guildId = value; }
        }

        private OtherHeroInfo _otherHeroInfo;

        /// <summary>
        /// Optional nested message: null is omitted from the output, and when tag 9 is absent the
        /// property stays null, so callers must check it before use.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null), ProtoMember(9, IsRequired = false, Name = @"otherHeroInfo", DataFormat = DataFormat.Default)]
        public OtherHeroInfo otherHeroInfo
        {
            get { return _otherHeroInfo; }
            set { _otherHeroInfo = value; }
        }

        private long _gongxun;

        [ProtoMember(10, IsRequired = true, Name = @"gongxun", DataFormat = DataFormat.TwosComplement)]
        public long gongxun
        {
            get { return _gongxun; }
            set { _gongxun = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
