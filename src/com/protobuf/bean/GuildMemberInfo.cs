/*
 * A message of nine fields. roleId, fightScore and lastLogoutDate are required longs, and icon,
 * post, vipLv, x and y are required ints. name is an optional string in field 2. Every number is
 * written even when zero. An empty name is omitted and reads back as string.Empty. The field
 * numbers run 1 to 9 in declaration order.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"GuildMemberInfo")]
  public class GuildMemberInfo : IExtensible
  {
    private long _roleId;
    private string _name = string.Empty;
    private int _icon;
    private int _post;
    private int _vipLv;
    private long _fightScore;
    private long _lastLogoutDate;
    private int _x;
    private int _y;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"post")]
    public int post
    {
      get { return _post; }
      set { _post = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"vipLv")]
    public int vipLv
    {
      get { return _vipLv; }
      set { _vipLv = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"fightScore")]
    public long fightScore
    {
      get { return _fightScore; }
      set { _fightScore = value; }
    }
    /// <summary>
    /// Because lastLogoutDate is a required long, 0 is still written. As a plain varint, a value
    /// near 2^40 takes six bytes.
    /// </summary>
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lastLogoutDate")]
    public long lastLogoutDate
    {
      get { return _lastLogoutDate; }
      set { _lastLogoutDate = value; }
    }
    /// <summary>
    /// x and y are required, so both are sent even when 0. As plain varints rather than ZigZag,
    /// each negative value takes ten bytes, while 0 to 127 take one.
    /// </summary>
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
