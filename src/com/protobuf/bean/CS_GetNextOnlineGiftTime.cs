/*
 * Field-less protobuf-net message: an instance serializes to an empty body, and fields read from
 * the wire are retained only through extensionObject.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"CS_GetNextOnlineGiftTime")]
    public class CS_GetNextOnlineGiftTime : IExtensible
    {

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
