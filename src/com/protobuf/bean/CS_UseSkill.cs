/*
 * A message of two required numbers: id as an int in field 1 and wujiangId as a long in field 2.
 * Both are written even when zero. A wujiangId of 300 encodes as a two-byte varint, and a negative
 * id as ten bytes.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_UseSkill")]
  public class CS_UseSkill : IExtensible
  {
    private int _id;
    private long _wujiangId;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"wujiangId")]
    public long wujiangId
    {
      get { return _wujiangId; }
      set { _wujiangId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
