/*
 * Composite message that bundles two JijieFigterInfo sides, a JijieHeroInfo, a repeated list of
 * JijieTeamInfo, a JijieGeneralInfo, two long ids and three int counters. Every scalar and
 * submessage field is optional, so a sender can leave out any part; an absent scalar reads as 0
 * and an absent submessage as null. JijieSimpleInfoAck nests one of these as its info field, and
 * SC_GetJijieInfo carries a list of those acks.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JijieInfo")]
  public partial class JijieInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// These backing fields start at their type defaults, which match the DefaultValue attributes
    /// below. A field left off the wire and one explicitly set to its default therefore look the
    /// same to the reader.
    /// </summary>
    private int _maxPos;
    private JijieFigterInfo _atkerInfo;
    private JijieFigterInfo _definerInfo;
    /// <summary>
    /// A read-only list created once with the object. Merging data into an instance that already
    /// has entries appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<JijieTeamInfo> _teamInfo = new global::System.Collections.Generic.List<JijieTeamInfo>();
    
    private JijieHeroInfo _heroInfo;
    private JijieGeneralInfo _definerGeInfo;
    private long _roomRoleId;
    private long _roomGuildId;
    private int _speedAdd;
    private int _maxUnits;
    private int _currentUnits;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"maxPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int maxPos
    {
      get { return _maxPos; }
      set { _maxPos = value; }
    }

    /// <summary>
    /// For submessage fields, null is not written, and a null after reading means the sender left
    /// that part out, so readers must check before dereferencing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"atkerInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieFigterInfo atkerInfo
    {
      get { return _atkerInfo; }
      set { _atkerInfo = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"definerInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieFigterInfo definerInfo
    {
      get { return _definerInfo; }
      set { _definerInfo = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"heroInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieHeroInfo heroInfo
    {
      get { return _heroInfo; }
      set { _heroInfo = value; }
    }

    /// <summary>
    /// Tag 5 is declared after tag 4, but the encoding is keyed by tag rather than by position, so
    /// the order of declarations here has no effect on the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"teamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<JijieTeamInfo> teamInfo
    {
      get { return _teamInfo; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"definerGeInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieGeneralInfo definerGeInfo
    {
      get { return _definerGeInfo; }
      set { _definerGeInfo = value; }
    }

    /// <summary>
    /// The long ids use 64-bit varints; a value set to 0 is omitted and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"roomRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long roomRoleId
    {
      get { return _roomRoleId; }
      set { _roomRoleId = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roomGuildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long roomGuildId
    {
      get { return _roomGuildId; }
      set { _roomGuildId = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"speedAdd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int speedAdd
    {
      get { return _speedAdd; }
      set { _speedAdd = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"maxUnits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int maxUnits
    {
      get { return _maxUnits; }
      set { _maxUnits = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"currentUnits", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int currentUnits
    {
      get { return _currentUnits; }
      set { _currentUnits = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
