/*
 * A message of two required numbers: type as an int in field 1 and vl as a long in field 2. Both
 * are written even when zero. As plain varints, a type of 1 takes one byte and a negative vl takes
 * ten.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Xinshoujiaocheng")]
  public class CS_Xinshoujiaocheng : IExtensible
  {
    private int _type;
    private long _vl;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"vl")]
    public long vl
    {
      get { return _vl; }
      set { _vl = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
