/*
 * Member-less contract: its serialized body is empty and the type itself selects the request,
 * while unknown tags are kept.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_GetShenmiShop")]
  public class CS_GetShenmiShop : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
