/*
 * Empty contract: nothing is serialized, and the type alone identifies the request to the
 * receiver.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Get_Jiemian_Info")]
  public class CS_Get_Jiemian_Info : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
