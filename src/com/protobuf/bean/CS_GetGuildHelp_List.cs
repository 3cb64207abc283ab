/*
 * Zero-field request whose wire form is empty; undeclared incoming tags are kept through the
 * extension object.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetGuildHelp_List")]
  public class CS_GetGuildHelp_List : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
