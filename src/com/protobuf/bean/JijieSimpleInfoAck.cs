/*
 * Reply entry that pairs begin and end coordinates with an optional JijieInfo, and SC_GetJijieInfo
 * carries a list of these. Unlike in JijieSimpleInfoReq, where the coordinates are required, all
 * four are optional here, so a zero coordinate is left off the wire and reads back as 0.
 */
namespace com.protobuf.bean {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JijieSimpleInfoAck")]
  public partial class JijieSimpleInfoAck : global::ProtoBuf.IExtensible {
    
    private int _beginX;
    private int _beginY;
    private int _endX;
    private int _endY;
    private JijieInfo _info;
    /// <summary>
    /// Example: with beginX 0 and beginY 3, only beginY is written, and the reader takes beginX
    /// from the backing field's initial 0, which is the same value the sender had.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"beginX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginX
    {
      get { return _beginX; }
      set { _beginX = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"beginY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int beginY
    {
      get { return _beginY; }
      set { _beginY = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"endX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endX
    {
      get { return _endX; }
      set { _endX = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int endY
    {
      get { return _endY; }
      set { _endY = value; }
    }

    /// <summary>
    /// A null info is not written, so a reply entry may carry coordinates alone, and the reader
    /// then sees info as null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public JijieInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
