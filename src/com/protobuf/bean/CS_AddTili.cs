/*
 * Request with no fields: it serializes to an empty message, so its type alone carries the
 * request.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_AddTili")]
  public class CS_AddTili : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
