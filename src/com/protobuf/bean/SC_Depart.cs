/*
 * Server reply to a depart request: a required errorCode followed by six optional fields. Five of
 * them share names with CS_Depart's fields, and the sixth is a time. The tag numbers differ from
 * CS_Depart, for example teamId is tag 5 here and tag 2 there, so the two classes cannot decode
 * each other's bytes. Optional members that hold 0 are not written, so a reader sees 0 whether the
 * field was absent or was zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"SC_Depart")]
    public class SC_Depart : IExtensible
    {
        private int _errorCode;
        private long _departIslandId;
        private int _endX;
        private int _endY;
        private long _teamId;
        private long _time;
        private int _action;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Always written, even when 0, so a reader can rely on it being present before looking at
        /// the optional fields, which may be missing.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = DataFormat.TwosComplement)]

        public int errorCode
        {
            get => _errorCode;
            set => _errorCode = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name=@"departIslandId", DataFormat = DataFormat.TwosComplement)]

        public long departIslandId
        {
            get => _departIslandId;
            set => _departIslandId = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name=@"endX", DataFormat = DataFormat.TwosComplement)]

        public int endX
        {
            get => _endX;
            set => _endX = value;
        }
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name=@"endY", DataFormat = DataFormat.TwosComplement)]

        public int endY
        {
            get => _endY;
            set => _endY = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(5, IsRequired = false, Name=@"teamId", DataFormat = DataFormat.TwosComplement)]

        public long teamId
        {
            get => _teamId;
            set => _teamId = value;
        }
        [ProtoMember(6, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]

        public long time
        {
            get => _time;
            set => _time = value;
        }
        /// <summary>
        /// action is tag 7 here but tag 5 in CS_Depart. Copying between the two classes must go by
        /// property name, not by tag.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"action", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]

        public int action
        {
            get => _action;
            set => _action = value;
        }
    }

}
