/*
 * A message with no declared fields. When it is deserialized, unrecognized fields are stored in
 * extensionObject rather than dropped, and they are emitted again on write.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Refresh_GuildCoin")]
  public class CS_Refresh_GuildCoin : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
