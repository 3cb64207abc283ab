/*
 * A protobuf-net message that declares no fields. Unknown fields read into it go to
 * extensionObject and are written back out on serialization.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_TanchuGuild")]
  public class CS_TanchuGuild : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
