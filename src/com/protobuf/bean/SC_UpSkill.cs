/*
 * Protobuf-net message returning a required errorCode with a 64-bit wujiangId, an int skillId and
 * its lv, fields 1 to 4.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"SC_UpSkill")]
  public class SC_UpSkill : IExtensible
  {
    private int _errorCode;
    /// <summary>
    /// wujiangId is long, matching WujiangInfo.id, while skillId is int, matching
    /// WujiangSkillInfo.id; keep these widths when moving values across.
    /// </summary>
    private long _wujiangId;
    private int _skillId;
    private int _lv;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"errorCode")]
    public int errorCode
    {
      get { return _errorCode; }
      set { _errorCode = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"wujiangId")]
    public long wujiangId
    {
      get { return _wujiangId; }
      set { _wujiangId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"skillId")]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    /// <summary>
    /// lv is written even at zero, since every field here is IsRequired, so a zero lv still appears
    /// on the wire.
    /// </summary>
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
