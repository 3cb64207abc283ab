/*
 * A protobuf-net message with no fields of its own. Any unknown fields read into it are kept in
 * extensionObject and written back when it is serialized again.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Jiesan")]
  public class CS_Jiesan : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
