/*
 * Protobuf-net record with eight required numbers, id, tmpId, lv, star, exp, pinzhi, teamId and
 * islandId, and a repeated skillInfo list of WujiangSkillInfo under field 9. Unknown fields are
 * kept so they survive re-serialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"WujiangInfo")]
  public class WujiangInfo : IExtensible
  {
    /// <summary>
    /// id, teamId and islandId are long while the rest are int; SC_UpSkill and SC_UseSkill also
    /// carry wujiangId as a long.
    /// </summary>
    private long _id;
    private int _tmpId;
    private int _lv;
    private int _star;
    /// <summary>
    /// exp is an int, so a negative exp would take ten bytes as a TwosComplement varint.
    /// </summary>
    private int _exp;
    private int _pinzhi;
    /// <summary>
    /// teamId and islandId are required, so a zero is written like any other value, and nothing
    /// here tells zero apart from absent.
    /// </summary>
    private long _teamId;
    private long _islandId;
    /// <summary>
    /// Readonly and getter-only: decoding appends each WujiangSkillInfo to this list, so merging
    /// into an existing WujiangInfo adds to its entries instead of replacing them.
    /// </summary>
    private readonly List<WujiangSkillInfo> _skillInfo = new List<WujiangSkillInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tmpId")]
    public int tmpId
    {
      get { return _tmpId; }
      set { _tmpId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"star")]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"exp")]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"pinzhi")]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"teamId")]
    public long teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(9, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"skillInfo")]
    public List<WujiangSkillInfo> skillInfo
    {
      get { return _skillInfo; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
