/*
 * A protobuf-net message with no declared fields; only unknown fields kept in its extension object
 * are ever written back.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Fenghao_Broadcast")]
  public class SC_Fenghao_Broadcast : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
