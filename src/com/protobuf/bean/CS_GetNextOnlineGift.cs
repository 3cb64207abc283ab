/*
 * Protobuf-net message with no declared fields; it serializes to zero bytes unless unknown fields
 * were captured, so only its type carries meaning.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"CS_GetNextOnlineGift")]
    public class CS_GetNextOnlineGift : IExtensible
    {

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
