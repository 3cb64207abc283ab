/*
 * Protobuf-net message with no declared fields; its payload is empty apart from any stored unknown
 * fields.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Xinshoujiaocheng")]
  public class SC_Xinshoujiaocheng : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
