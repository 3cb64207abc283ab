/*
 * Protobuf-net message with no declared fields; its wire form holds only unknown fields kept in
 * extensionObject.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_ProcessYaoqing")]
  public class SC_ProcessYaoqing : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
