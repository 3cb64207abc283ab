/*
 * Summary message for a yiji point with five optional fields: role and guild ids, guild name,
 * status and end time. guildName, status and endTime also appear in YijiPointDetailInfo, but under
 * different tags: 3, 4 and 5 here against 2, 8 and 1 there. The two classes share names, not wire
 * layout.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"YijiPointInfo")]
    public class YijiPointInfo : IExtensible
    {
        /// <summary>
        /// roleId and guildId start at 0 and are written only when non-zero. A reader therefore
        /// sees 0 both when the sender wrote nothing and when it held 0.
        /// </summary>
        private long _roleId;
        private long _guildId;
        /// <summary>
        /// Starts empty, not null, and the empty string is the value skipped when writing.
        /// </summary>
        private string _guildName  = "";
        private int _status;
        private long _endTime;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId
        {
            get => _roleId;
            set => _roleId = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name=@"guildId", DataFormat = DataFormat.TwosComplement)]

        public long guildId
        {
            get => _guildId;
            set => _guildId = value;
        }
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name=@"guildName", DataFormat = DataFormat.Default)]

        public string guildName
        {
            get => _guildName;
            set => _guildName = value;
        }
        [ProtoMember(4, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]

        public int status
        {
            get => _status;
            set => _status = value;
        }
        [ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]

        public long endTime
        {
            get => _endTime;
            set => _endTime = value;
        }
    }
}
