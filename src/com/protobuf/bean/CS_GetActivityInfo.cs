/*
 * Field-free request: it encodes to zero bytes, so the message type alone tells the receiver what
 * is asked.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetActivityInfo")]
  public class CS_GetActivityInfo : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
