/*
 * A message with one required long, roleId, as field 1. It is written even when 0. As a plain
 * varint, a roleId of 1 takes one byte and -1 takes ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Tick")]
  public class CS_Tick : IExtensible
  {
    private long _roleId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
