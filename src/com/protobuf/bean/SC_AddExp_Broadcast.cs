/*
 * Protobuf-net message carrying one required long at field 1, written even when zero, plus a
 * lazily created extension object that keeps fields this contract doesn't declare.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_AddExp_Broadcast")]
  public class SC_AddExp_Broadcast : IExtensible
  {
    private long _exp;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"exp")]
    public long exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
