/*
 * A message of four required numbers in fields 1 to 4: id and type as ints, islandId and roleId as
 * longs. All four are written as plain varints even when zero, so a zero value still appears on
 * the wire as a tag and one byte.
 */
using System;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"CS_Process_GuildHelp")]
  public class CS_Process_GuildHelp : IExtensible
  {
    private int _id;
    private long _islandId;
    private int _type;
    private long _roleId;
    /// <summary>
    /// The wire carries field numbers, not property names. Renaming a property leaves the encoding
    /// unchanged, but renumbering breaks compatibility with peers that still use the old numbers.
    /// </summary>
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
