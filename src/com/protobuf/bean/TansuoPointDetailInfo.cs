/*
 * Detail message with three optional fields: a name and a begin/end time pair. It is the type of
 * the tag-3 member of SC_GetPointDetailInfo. Each member is skipped on write while it equals its
 * starting value, so a new instance encodes to zero bytes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"TansuoPointDetailInfo")]
    public class TansuoPointDetailInfo : IExtensible
    {
        /// <summary>
        /// Starts empty rather than null, matching DefaultValue(""), so a message without tag 1
        /// reads back with an empty name.
        /// </summary>
        private string _name = "";
        private long _beginTime;
        private long _endTime;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]

        public string name
        {
            get => _name;
            set => _name = value;
        }
        /// <summary>
        /// Tags 1 to 3 have the same names and types as in ResourcePointDetailInfo. This message
        /// stops there, with no total or rate.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name=@"beginTime", DataFormat = DataFormat.TwosComplement)]

        public long beginTime
        {
            get => _beginTime;
            set => _beginTime = value;
        }
        [DefaultValue(default(long))]
        [ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]

        public long endTime
        {
            get => _endTime;
            set => _endTime = value;
        }
    }
}
