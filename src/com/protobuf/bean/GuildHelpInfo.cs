/*
 * A message of seven required numbers in fields 1 to 7: type, id, lv, maxCount and curCount as
 * ints, and islandId and roleId as longs. All are written even when zero, as plain varints, so a
 * negative value in any of them takes ten bytes. It has no strings or lists, so every field
 * decodes to a number, and an absent field stays 0.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"GuildHelpInfo")]
  public class GuildHelpInfo : IExtensible
  {
    private int _type;
    private int _id;
    private long _islandId;
    private int _lv;
    private long _roleId;
    private int _maxCount;
    private int _curCount;
    /// <summary>
    /// type is field 1 here but field 3 in CS_Process_GuildHelp, and id is field 2 here but field 1
    /// there. The two messages are therefore not interchangeable on the wire.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lv")]
    public int lv
    {
      get { return _lv; }
      set { _lv = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// maxCount and curCount are set and sent independently. Nothing in this class keeps curCount
    /// at or below maxCount, so a reader must not assume that order holds.
    /// </summary>
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"maxCount")]
    public int maxCount
    {
      get { return _maxCount; }
      set { _maxCount = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"curCount")]
    public int curCount
    {
      get { return _curCount; }
      set { _curCount = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
