/*
 * Detail message for a yiji point with eight optional fields: an end time, guild and leader names,
 * an int coordinate pair, two icons and a status. Each member starts at 0 or the empty string,
 * matching its DefaultValue, so protobuf-net writes only the members that differ. An instance left
 * at its defaults encodes to nothing. It is the type of the tag-5 member of SC_GetPointDetailInfo.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"YijiPointDetailInfo")]
    public class YijiPointDetailInfo : IExtensible
    {
        private long _endTime;
        /// <summary>
        /// Both name strings start empty instead of null. Reading a message that lacks tags 2 or 3
        /// keeps them empty.
        /// </summary>
        private string _guildName  = "";
        private string _leaderName  = "";
        private int _x;
        private int _y;
        private int _roleIcon;
        private int _guildIcon;
        private int _status;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]

        public long endTime
        {
            get => _endTime;
            set => _endTime = value;
        }
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name=@"guildName", DataFormat = DataFormat.Default)]

        public string guildName
        {
            get => _guildName;
            set => _guildName = value;
        }
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name=@"leaderName", DataFormat = DataFormat.Default)]

        public string leaderName
        {
            get => _leaderName;
            set => _leaderName = value;
        }
        /// <summary>
        /// x and y are optional here, unlike the required pairs in the broadcast messages. A point
        /// at 0,0 sends neither tag, and it reads back as 0,0 only because 0 is the starting value.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name=@"x", DataFormat = DataFormat.TwosComplement)]

        public int x
        {
            get => _x;
            set => _x = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"y", DataFormat = DataFormat.TwosComplement)]

        public int y
        {
            get => _y;
            set => _y = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name=@"roleIcon", DataFormat = DataFormat.TwosComplement)]

        public int roleIcon
        {
            get => _roleIcon;
            set => _roleIcon = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name=@"guildIcon", DataFormat = DataFormat.TwosComplement)]

        public int guildIcon
        {
            get => _guildIcon;
            set => _guildIcon = value;
        }
        /// <summary>
        /// A status of 0 is never written, so a reader cannot tell it apart from an absent status.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int status
        {
            get => _status;
            set => _status = value;
        }
    }
}
