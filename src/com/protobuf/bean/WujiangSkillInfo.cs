/*
 * Protobuf-net record of a required int id, an int lv and a 64-bit useDate, listed inside
 * WujiangInfo.skillInfo.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"WujiangSkillInfo")]
  public class WujiangSkillInfo : IExtensible
  {
    private int _id;
    private int _lv;
    /// <summary>
    /// useDate is a long with no unit defined here. Being required, it is written even when zero,
    /// as a one-byte tag and a one-byte value.
    /// </summary>
    private long _useDate;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"useDate")]
    public long useDate
    {
      get { return _useDate; }
      set { _useDate = value; }
    }

    /// <summary>
    /// Stores fields not declared in this class for round trips.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
