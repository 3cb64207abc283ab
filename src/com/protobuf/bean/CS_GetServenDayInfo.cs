/*
 * Empty protobuf-net message; its encoded form has no bytes of its own, and undeclared incoming
 * fields are kept by the extension store.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
    [Serializable, ProtoContract(Name = @"CS_GetServenDayInfo")]
    public class CS_GetServenDayInfo : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
