/*
 * Message describing one island point with thirteen fields, of which only type (tag 3) is
 * required. Every other member carries a DefaultValue equal to its starting value, either 0 or the
 * empty string. protobuf-net therefore skips the member when writing if it still holds that value,
 * and a reader that gets no such tag keeps the same starting value. A receiver cannot tell an
 * absent field from one that held 0 or empty.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"IslandPointInfo")]
    public class IslandPointInfo : IExtensible
    {
        private long _roleId;
        /// <summary>
        /// Starts as the empty string rather than null, matching DefaultValue(""). An empty name is
        /// not written, and a message without tag 2 reads back as empty. A name set to null is also
        /// not written, so the reader sees empty, not null.
        /// </summary>
        private string _name  = "";
        private int _type;
        private long _guildId;
        private string _guildName  = "";
        private int _guildIcon;
        private int _icon;
        private int _hudunType;
        private int _level;
        private long _createTime;
        /// <summary>
        /// zhaohuoEndTime is optional here but required in SC_Zhaohuo_Broadcast. Here a value of 0
        /// is left off the wire, while there it is always sent.
        /// </summary>
        private long _zhaohuoEndTime;
        private long _zhandouli;
        private long _gongxun;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [DefaultValue(default(long))]
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]

        public long roleId
        {
            get => _roleId;
            set => _roleId = value;
        }
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]

        public string name
        {
            get => _name;
            set => _name = value;
        }
        /// <summary>
        /// The only required member: it is written even when 0, so every encoded IslandPointInfo
        /// contains tag 3.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]

        public int type
        {
            get => _type;
            set => _type = value;
        }
        /// <summary>
        /// The attributes appear in a different order than on the neighbouring members.
        /// protobuf-net reads them the same either way, so reordering them changes nothing.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"guildId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long guildId
        {
            get => _guildId;
            set => _guildId = value;
        }
        [ProtoMember(5, IsRequired = false, Name=@"guildName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string guildName
        {
            get => _guildName;
            set => _guildName = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name=@"guildIcon", DataFormat = DataFormat.TwosComplement)]

        public int guildIcon
        {
            get => _guildIcon;
            set => _guildIcon = value;
        }
        [ProtoMember(7, IsRequired = false, Name=@"icon", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]

        public int icon
        {
            get => _icon;
            set => _icon = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(8, IsRequired = false, Name=@"hudunType", DataFormat = DataFormat.TwosComplement)]

        public int hudunType
        {
            get => _hudunType;
            set => _hudunType = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(9, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]

        public int level
        {
            get => _level;
            set => _level = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(10, IsRequired = false, Name=@"createTime", DataFormat = DataFormat.TwosComplement)]

        public long createTime
        {
            get => _createTime;
            set => _createTime = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(11, IsRequired = false, Name=@"zhaohuoEndTime", DataFormat = DataFormat.TwosComplement)]

        public long zhaohuoEndTime
        {
            get => _zhaohuoEndTime;
            set => _zhaohuoEndTime = value;
        }
        [ProtoMember(12, IsRequired = false, Name=@"zhandouli", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]

        public long zhandouli
        {
            get => _zhandouli;
            set => _zhandouli = value;
        }
        [ProtoMember(13, IsRequired = false, Name=@"gongxun", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long gongxun
        {
            get => _gongxun;
            set => _gongxun = value;
        }
    }

}
