/*
 * A message of three required numbers: wujiangId as a long in field 1, skillId in field 2 and type
 * in field 3, both as ints. All are written even when zero, as plain varints. A negative skillId
 * or type therefore takes ten bytes.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_UpSkill")]
  public class CS_UpSkill : IExtensible
  {
    private long _wujiangId;
    private int _skillId;
    private int _type;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"wujiangId")]
    public long wujiangId
    {
      get { return _wujiangId; }
      set { _wujiangId = value; }
    }
    /// <summary>
    /// Because skillId is required, a value of 0 is still sent, as a tag byte plus a one-byte
    /// varint.
    /// </summary>
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"skillId")]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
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
