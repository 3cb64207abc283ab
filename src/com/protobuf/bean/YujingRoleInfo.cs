/*
 * Flat protobuf-net message of three optional strings and six required integers, with tags running
 * 1 to 9 in field order. Each integer is written as a plain varint even when zero because
 * IsRequired is set. Each string is skipped while it equals the empty default. Any tag outside 1
 * to 9 is kept in the extension object for reserialization.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"YujingRoleInfo")]
  public class YujingRoleInfo : IExtensible
  {
    private string _name = string.Empty;
    /// <summary>
    /// Carried as a string, not a number, so it travels as length-delimited UTF-8 text and no
    /// numeric check is made on it here.
    /// </summary>
    private string _count = string.Empty;
    /// <summary>
    /// The integer fields from here on are required members and are written on every serialization;
    /// a zero x still takes two bytes, one for the key and one for the value.
    /// </summary>
    private int _x;
    private int _y;
    private string _guildName = string.Empty;
    private int _heroId;
    private int _star;
    private int _pinzhi;
    private int _lv;
    [ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"count"), DefaultValue("")]
    public string count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"guildName"), DefaultValue("")]
    public string guildName
    {
      get { return _guildName; }
      set { _guildName = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"heroId")]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"star")]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"pinzhi")]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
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
