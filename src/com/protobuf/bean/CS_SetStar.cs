/*
 * A message of two required numbers: roleId as a long in field 1 and star as an int in field 2.
 * Both are written even when zero. A star of 3 costs one varint byte, and a negative star costs
 * ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_SetStar")]
  public class CS_SetStar : IExtensible
  {
    private long _roleId;
    private int _star;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"star")]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
