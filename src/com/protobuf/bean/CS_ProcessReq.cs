/*
 * A message of two required numbers: roleId as a long in field 1 and type as an int in field 2.
 * Both are written even when zero, as plain varints. A negative type therefore takes ten bytes on
 * the wire.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_ProcessReq")]
  public class CS_ProcessReq : IExtensible
  {
    private long _roleId;
    private int _type;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
