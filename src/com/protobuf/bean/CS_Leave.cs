/*
 * A message with no declared fields. Fields it does not know are read into extensionObject,
 * created when first needed, so they survive a later re-serialization.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Leave")]
  public class CS_Leave : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
