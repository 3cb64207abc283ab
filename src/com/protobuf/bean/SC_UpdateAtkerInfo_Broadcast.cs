/*
 * Broadcast message whose fields are all optional: a long delRoleId, a JijieTeamInfo to add, a
 * JijieSimpleTeamInfo to update, and begin and end coordinates. Any mix of these may be present.
 * An unsent delRoleId reads as 0 and an unsent team as null, so 0 and null are the only signs that
 * a part was not sent.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SC_UpdateAtkerInfo_Broadcast")]
  public partial class SC_UpdateAtkerInfo_Broadcast : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// A delRoleId of 0 is not written and cannot be told apart from one that was never set.
    /// </summary>
    private long _delRoleId;
    private JijieTeamInfo _addTeamInfo;
    private int _beginX;
    private int _beginY;
    private int _endX;
    private int _endY;
    private JijieSimpleTeamInfo _updateTeamInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"delRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
    public long delRoleId
    {
      get { return _delRoleId; }
      set { _delRoleId = value; }
    }

    /// <summary>
    /// addTeamInfo and updateTeamInfo are different types at tags 2 and 7. After reading, either
    /// one, both or neither may be null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"addTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieTeamInfo addTeamInfo
    {
      get { return _addTeamInfo; }
      set { _addTeamInfo = value; }
    }

    /// <summary>
    /// Here the coordinates sit at tags 3 to 6, between the two team fields, so their tag numbers
    /// differ from those in the coordinate messages where they start at 1 or 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"beginX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginX
    {
      get { return _beginX; }
      set { _beginX = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"beginY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginY
    {
      get { return _beginY; }
      set { _beginY = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endX
    {
      get { return _endX; }
      set { _endX = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endY
    {
      get { return _endY; }
      set { _endY = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"updateTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieSimpleTeamInfo updateTeamInfo
    {
      get { return _updateTeamInfo; }
      set { _updateTeamInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
