/*
 * A protobuf-net message with no members of its own. Fields it does not know are kept in
 * extensionObject, created on demand, and written back on serialization.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_RefreshShenmiShop_ByRole")]
  public class CS_RefreshShenmiShop_ByRole : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
