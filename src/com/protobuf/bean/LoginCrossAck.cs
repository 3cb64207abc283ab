/*
 * Protobuf-net message with no declared fields, so an instance encodes as an empty body apart from
 * any retained unknown fields.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"LoginCrossAck")]
    public class LoginCrossAck : IExtensible
    {

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
