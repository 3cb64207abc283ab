/*
 * A message that declares no members. Unknown fields read into it are held in extensionObject, so
 * re-serializing it reproduces them.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Process_GuildHelp_All")]
  public class CS_Process_GuildHelp_All : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
