/*
 * Detail message holding one required long, endTime, which is written as a varint even when 0. It
 * is the type of the optional tag-4 member of SC_GetPointDetailInfo.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"FeixuPointDetailInfo")]
    public class FeixuPointDetailInfo : IExtensible
    {
        private long _endTime;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]

        public long endTime
        {
            get => _endTime;
            set => _endTime = value;
        }
    }

}
