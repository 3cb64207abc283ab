/*
 * A protobuf-net message with no declared fields; its only state is the extension object, which
 * holds any unknown fields received.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Jiemian_Baocun")]
  public class SC_Jiemian_Baocun : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
