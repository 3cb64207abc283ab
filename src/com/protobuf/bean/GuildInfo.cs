/*
 * A message of fourteen fields describing one entry. It has required numbers such as id, icon,
 * leaderId, count, limit, fightScore, zijin and exp. It also has optional strings (name,
 * leaderName, xuanyan) and a repeated int list, label, in field 6. Required numbers are written
 * even when zero. The label list is created with the object and is never null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace com.protobuf.bean
{
  [Serializable, ProtoContract(Name=@"GuildInfo")]
  public class GuildInfo : IExtensible
  {
    private long _id;
    private string _name = string.Empty;
    private int _icon;
    private long _leaderId;
    private string _leaderName = string.Empty;
    private readonly List<int> _label = new List<int>();
    private int _count;
    private int _limit;
    private int _langue;
    private long _fightScore;
    private long _zijin;
    private string _xuanyan = string.Empty;
    private int _addType;
    private long _exp;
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
    [ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"icon")]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    [ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"leaderId")]
    public long leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    [ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"leaderName"), DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    /// <summary>
    /// There is no IsPacked flag, so each int is written as a separate field-6 entry: labels {3, 7}
    /// produce tag, 3, tag, 7, which is four bytes. The property is get-only, so reading appends to
    /// the existing list. An empty list writes nothing.
    /// </summary>
    [ProtoMember(6, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"label")]
    public List<int> label
    {
      get { return _label; }
    }
    /// <summary>
    /// count and limit are independent values. Nothing here caps count at limit.
    /// </summary>
    [ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"count")]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    [ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"limit")]
    public int limit
    {
      get { return _limit; }
      set { _limit = value; }
    }
    [ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"langue")]
    public int langue
    {
      get { return _langue; }
      set { _langue = value; }
    }
    /// <summary>
    /// fightScore, zijin and exp are longs, so values past int.MaxValue fit. As plain varints,
    /// 3,000,000,000 takes five bytes.
    /// </summary>
    [ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"fightScore")]
    public long fightScore
    {
      get { return _fightScore; }
      set { _fightScore = value; }
    }
    [ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"zijin")]
    public long zijin
    {
      get { return _zijin; }
      set { _zijin = value; }
    }
    /// <summary>
    /// An empty xuanyan, like an empty name or leaderName, is not sent and reads back as
    /// string.Empty rather than null.
    /// </summary>
    [ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"xuanyan"), DefaultValue("")]
    public string xuanyan
    {
      get { return _xuanyan; }
      set { _xuanyan = value; }
    }
    [ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"addType")]
    public int addType
    {
      get { return _addType; }
      set { _addType = value; }
    }
    [ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"exp")]
    public long exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    /// <summary>
    /// This field holds fields whose numbers this class does not declare.
    /// Extensible.GetExtensionObject creates it on demand, so extra fields from other peers survive
    /// a read followed by a rewrite.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
