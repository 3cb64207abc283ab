/*
 * Message holding a single required roleId, written as a varint in tag 1 even when 0.
 * IslandPointInfo also has roleId at tag 1, but there it is optional and 0 is omitted.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"ResourcePointInfo")]
    public class ResourcePointInfo : IExtensible
    {
        private long _roleId;
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]

        public long roleId
        {
            get => _roleId;
            set => _roleId = value;
        }
    }

}
