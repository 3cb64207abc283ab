/*
 * A message declaring no fields. Extension data read from the wire is held in extensionObject and
 * preserved when the object is serialized again.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_ResetIslandInMap")]
  public class CS_ResetIslandInMap : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
