/*
 * Request message naming one point by a long id in required tag 1. Because the field is required,
 * it is written even when id is 0, so the encoded message is never empty.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"CS_GetPointDetailInfo")]
    public class CS_GetPointDetailInfo : IExtensible
    {
        private long _id;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]

        public long id
        {
            get => _id;
            set => _id = value;
        }
    }
}
