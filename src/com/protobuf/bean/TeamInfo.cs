/*
 * Protobuf-net record with fifteen fields: required numbers such as id, leaderId, beginTime,
 * endTime, x, y, taskId and lineId; optional name, target and xiefangData, which are skipped at
 * their defaults; and a repeated ZhanjianInfo list. Unknown fields are kept for round trips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"TeamInfo")]
  public class TeamInfo : IExtensible
  {
    private long _id;
    /// <summary>
    /// Initialized to string.Empty to match DefaultValue(""), so an empty name is not written, and
    /// a reader that gets no field 2 keeps this empty string.
    /// </summary>
    private string _name = string.Empty;
    /// <summary>
    /// Readonly list filled by Add. Decoding appends, so reusing a TeamInfo for a second read mixes
    /// old and new ZhanjianInfo entries.
    /// </summary>
    private readonly List<ZhanjianInfo> _info = new List<ZhanjianInfo>();
    private int _status;
    private int _action;
    private long _leaderId;
    private int _type;
    /// <summary>
    /// beginTime and endTime are independent long fields 8 and 9, and the class relates them in no
    /// way.
    /// </summary>
    private long _beginTime;
    private long _endTime;
    /// <summary>
    /// x and y are ints at fields 10 and 11 and are always written, so a team at 0,0 still sends
    /// both values.
    /// </summary>
    private int _x;
    private int _y;
    /// <summary>
    /// target is optional with a null default: null is left off the wire, and a reader without
    /// field 12 keeps null.
    /// </summary>
    private Point _target;
    private int _taskId;
    private long _lineId;
    /// <summary>
    /// xiefangData follows the same rule at field 15; when present, it carries a Team_XiefangData
    /// with a roleId and a roleName.
    /// </summary>
    private Team_XiefangData _xiefangData;
    [ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"id")]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    [ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"name"), DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    [ProtoMember(3, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"info")]
    public List<ZhanjianInfo> info
    {
      get { return _info; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    [ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"action")]
    public int action
    {
      get { return _action; }
      set { _action = value; }
    }
    [ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"leaderId")]
    public long leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"type")]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"beginTime")]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endTime")]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    [ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public int x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public int y
    {
      get { return _y; }
      set { _y = value; }
    }
    [ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"target"), DefaultValue(null)]
    public Point target
    {
      get { return _target; }
      set { _target = value; }
    }
    [ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"taskId")]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    [ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"lineId")]
    public long lineId
    {
      get { return _lineId; }
      set { _lineId = value; }
    }
    [ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"xiefangData"), DefaultValue(null)]
    public Team_XiefangData xiefangData
    {
      get { return _xiefangData; }
      set { _xiefangData = value; }
    }

    /// <summary>
    /// Fields with numbers outside 1 to 15 are kept here when read and written back when
    /// serialized.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
