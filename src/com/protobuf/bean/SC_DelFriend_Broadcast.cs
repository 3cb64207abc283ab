/*
 * Protobuf-net message with no declared fields, so its encoding is empty apart from any unknown
 * fields it has kept.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_DelFriend_Broadcast")]
  public class SC_DelFriend_Broadcast : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
