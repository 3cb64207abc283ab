/*
 * Describes one protobuf-net message with eight scalar fields under tags 1 to 8 and a repeated
 * list of ZhanjianInfo messages under tag 9, all read and written through the properties below.
 * Integer fields are plain varints and always written. The string fields are skipped while they
 * equal their empty default. Fields with tags the contract doesn't declare are kept in the
 * extension object, so a read-then-write round trip carries them along.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"XiefangTeamInfo")]
  public class XiefangTeamInfo : IExtensible
  {
    /// <summary>
    /// Written as a 64-bit two's complement varint, so a negative id takes ten bytes on the wire.
    /// </summary>
    private long _id;
    /// <summary>
    /// Both strings start as the empty string to match DefaultValue(""), so a message without tag 2
    /// or 3 reads back as "" rather than null.
    /// </summary>
    private string _teamName = string.Empty;
    private string _roleName = string.Empty;
    private int _leaderId;
    private int _lv;
    private int _pinzhi;
    private int _x;
    private int _y;
    /// <summary>
    /// Never replaced: protobuf-net adds decoded elements to this instance, so merging into an
    /// object that already holds items appends to them; each element is written as its own tagged
    /// nested message.
    /// </summary>
    private readonly List<ZhanjianInfo> _info = new List<ZhanjianInfo>();
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"teamName"), DefaultValue("")]
    public string teamName
    {
      get { return _teamName; }
      set { _teamName = value; }
    }
    [ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"roleName"), DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"leaderId")]
    public int leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"pinzhi")]
    public int pinzhi
    {
      get { return _pinzhi; }
      set { _pinzhi = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    [ProtoMember(9, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ZhanjianInfo> info
    {
      get { return _info; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
