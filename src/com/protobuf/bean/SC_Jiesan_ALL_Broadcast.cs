/*
 * Declares an empty protobuf-net message; decoding stores any fields it receives in the extension
 * object and nowhere else.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_Jiesan_ALL_Broadcast")]
  public class SC_Jiesan_ALL_Broadcast : IExtensible
  {
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
