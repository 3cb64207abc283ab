/*
 * A message that declares no fields. Its only state is extensionObject, which keeps any
 * unrecognized fields read in and writes them back out.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_RefreshShenmiShop")]
  public class CS_RefreshShenmiShop : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
