/*
 * Protobuf-net message combining required long and int values, two optional strings and a repeated
 * list of nested TeamItemInfo messages. Field numbers stop following declaration order near the
 * end (endTime is 7, beginTime 8), so peers match values by number, not position. The optional
 * strings are dropped when empty. Unknown fields are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"JijieTeamInfo")]
  public class JijieTeamInfo : IExtensible
  {
    private long _roleId;
    private long _teamId;
    private long _islandId;
    private string _teamName = string.Empty;
    /// <summary>
    /// Each TeamItemInfo is written as a length-prefixed nested message under field 5. The list is
    /// created once and has no setter, so callers add to it rather than replace it, and reading
    /// appends entries.
    /// </summary>
    private readonly List<TeamItemInfo> _units = new List<TeamItemInfo>();
    private string _name = string.Empty;
    private long _endTime;
    private long _beginTime;
    private int _type;
    private int _icon;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"roleId")]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"teamId")]
    public long teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"islandId")]
    public long islandId
    {
      get { return _islandId; }
      set { _islandId = value; }
    }
    /// <summary>
    /// Optional with an empty default: written only when non-empty, and left as string.Empty when
    /// absent from the input.
    /// </summary>
    [ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"teamName"), DefaultValue("")]
    public string teamName
    {
      get { return _teamName; }
      set { _teamName = value; }
    }
    [ProtoMember(5, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"units")]
    public List<TeamItemInfo> units
    {
      get { return _units; }
    }
    [ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Field 7 comes before field 8 even though beginTime is declared later. Swapping the numbers
    /// would make peers read each value as the other.
    /// </summary>
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginTime")]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
