/*
 * Protobuf-net message with no declared fields; it serializes to zero bytes unless unknown fields
 * were kept.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ChangeIcon")]
  public class SC_ChangeIcon : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
