/*
 * Request message with no fields of its own: it encodes to zero bytes, and any fields a sender
 * adds are kept only through the extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [global::System.Serializable, ProtoContract(Name = @"CS_GetLineList")]
    public class CS_GetLineList : IExtensible
    {
        private IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Reflection.Obfuscation(Exclude=true, Feature="renaming-")]
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
